using UnityEngine;
using System;
using System.Globalization;


public class CheckDailyBonuns : MonoBehaviour {


	public GameObject DailyBonus;
	private DailyBonusUiController refDailyBonusUIController;


	// Use this for initialization
	void Start () {

		DateTime now = DateTime.Now;

		// check if user has login first time . or isin't
		if (!PlayerPrefs.HasKey("HasLogin"))
		{
			// store time 

			print ("user has login first time");
			

			PlayerPrefs.SetString ("LoginDayTime", now.ToString (CultureInfo.InvariantCulture));
			print ("use is login first time . give reward");
			ShowDailyBonusPopUp ();
			ShowRewardButton ();
		} 
		else
		{
			DateTime loginTime;
			DateTime.TryParse (PlayerPrefs.GetString ("LoginDayTime"), CultureInfo.InvariantCulture, DateTimeStyles.None, out loginTime);
			print ("pprevious time is :  " + loginTime);



			// The stored time is written and read in the invariant culture, so a change of device
			// language keeps it readable; a time that can't be read counts as long ago.
			TimeSpan timeDifference = now - loginTime;

			print ("time difference is : " + timeDifference.Hours + " dfsd" + timeDifference.TotalHours + "days : "+timeDifference.TotalDays);
			// it is login after 24 hours or not

			if (timeDifference.TotalHours > 24 || timeDifference.TotalDays >1)
			{
				print ("it is login after 24 hours");

				// give reward
				ShowDailyBonusPopUp();
				ShowRewardButton ();
			}

		}



	}


						
	

	void Awake()
	{
		refDailyBonusUIController = DailyBonus.GetComponent<DailyBonusUiController>();


	}

	// Update is called once per frame
	void Update () {
	
	}

	public void ShowDailyBonusPopUp()
	{
		DailyBonus.SetActive (true);
	}

	public void ShowRewardButton()
	{
		if (refDailyBonusUIController!=null)
			refDailyBonusUIController.ActiveRewardImage();
	}

	public int CurrentGiftStatus()
	{
		int status = PlayerPrefs.GetInt ("CurrentGiftCollected",0); 
		print ("current gift status is : " + status );
		return status;
	}

	/// <summary>
	/// Advances the gift step 0..6 and wraps to 0 after the seventh collection; e.g. a stored 6 is
	/// written as 7, then overwritten with 0. The login time restarts from now.
	/// </summary>
	public void RewardCollected(int reward)
	{
		// Creating the key marks that the first-login branch in Start has been used; its value is
		// never read, only its presence.
		PlayerPrefs.SetInt ("HasLogin",0);
		int currentGiftStatus = PlayerPrefs.GetInt ("CurrentGiftCollected",0); 
		PlayerPrefs.SetInt ("CurrentGiftCollected",currentGiftStatus+1);
		GetComponent<GameController> ().UpdateCash (reward);


		if (currentGiftStatus>=6)
		{
			PlayerPrefs.SetInt ("CurrentGiftCollected",0);
		}

		ResetTime ();
	}

	public void ResetTime()
	{
		DateTime now = DateTime.Now;
		PlayerPrefs.SetString ("LoginDayTime", now.ToString (CultureInfo.InvariantCulture));
	}
}
