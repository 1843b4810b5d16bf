/*
 * Drives a seven-slot daily bonus panel. Awake finds a CheckDailyBonuns instance, disables each
 * slot button, labels it with its reward amount and marks as collected every slot before the index
 * that CurrentGiftStatus returns. ActiveRewardImage then enables the slot at that index. Each
 * per-day handler passes that day's amount to RewardCollected, marks and disables the slot, and
 * plays a coin effect and sound; days two to seven also call ShowUnityAds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusUiController : MonoBehaviour
{

	/// <summary>
	/// Set in Awake; the handlers and ActiveRewardImage call it directly, so they depend on that
	/// lookup having found an instance.
	/// </summary>
	CheckDailyBonuns refCheckDailyBonus;

	/// <summary>
	/// Indexed 0 to 6 by day. On each button, child 0 is the collected marker and child 1 holds the
	/// Text that shows the amount.
	/// </summary>
	public List<Button> RewardImages;

	public List<int> RewardAmount;

	public GameObject CoinsEffect;

	public AudioClip CoinSound;

	void Start ()
	{
	
	}

	void Awake()
	{
		refCheckDailyBonus = FindObjectOfType <CheckDailyBonuns> ();
		if (refCheckDailyBonus != null)
		{
			int day = refCheckDailyBonus.CurrentGiftStatus ();

			// The count is fixed at seven, so RewardImages and RewardAmount each need at least
			// seven entries.
			for (int i = 0; i < 7; i++)
			{
				RewardImages [i].interactable = false;

				RewardImages [i].gameObject.transform.GetChild (1).transform.gameObject.GetComponent<Text> ().text = "X" + RewardAmount [i];

				print ("name is :" + RewardImages [i].gameObject.transform.GetChild (1).transform.gameObject.name);
			}

			// day is the number of slots already collected; for example, day 3 shows the marker on
			// slots 0, 1 and 2.
			if (day != 0)
			{
				for (int i = 0; i < day; i++)
				{
					RewardImages [i].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
				}
			}
		}
	}

	void Update ()
	{

	}

	public void ClosePress ()
	{
		this.gameObject.SetActive (false);
	}

	public void RewardCollected_Day1 ()
	{
		refCheckDailyBonus.RewardCollected (RewardAmount [0]);
		RewardImages [0].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [0].interactable = false;
		ShowCoins_Effect_And_Sound (0);
	}

	public void RewardCollected_Day2 ()
	{
		refCheckDailyBonus.RewardCollected (RewardAmount [1]);
		RewardImages [1].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [1].interactable = false;
		ShowCoins_Effect_And_Sound (1);
		AllAds.Instance.ShowUnityAds ();
	}

	public void RewardCollected_Day3 ()
	{
		refCheckDailyBonus.RewardCollected (RewardAmount [2]);
		RewardImages [2].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [2].interactable = false;
		ShowCoins_Effect_And_Sound (2);
		AllAds.Instance.ShowUnityAds ();
	}

	public void RewardCollected_Day4 ()
	{
		refCheckDailyBonus.RewardCollected (RewardAmount [3]);
		RewardImages [3].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [3].interactable = false;
		ShowCoins_Effect_And_Sound (3);
		AllAds.Instance.ShowUnityAds ();
	}

	public void RewardCollected_Day5 ()
	{
		refCheckDailyBonus.RewardCollected (RewardAmount [4]);
		RewardImages [4].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [4].interactable = false;
		ShowCoins_Effect_And_Sound (4);
		AllAds.Instance.ShowUnityAds ();
	}

	public void RewardCollected_Day6 ()
	{
		refCheckDailyBonus.RewardCollected (RewardAmount [5]);
		RewardImages [5].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [5].interactable = false;
		ShowCoins_Effect_And_Sound (5);
		AllAds.Instance.ShowUnityAds ();
	}

	public void RewardCollected_Day7 ()
	{
		refCheckDailyBonus.RewardCollected (RewardAmount [6]);
		RewardImages [6].gameObject.transform.GetChild (0).transform.gameObject.SetActive (true);
		RewardImages [6].interactable = false;
		ShowCoins_Effect_And_Sound (6);
		AllAds.Instance.ShowUnityAds ();
	}

	public void ShowCoins_Effect_And_Sound (int id)
	{
		GameObject particle = (GameObject)Instantiate (CoinsEffect);
		// Passing false keeps the effect's local position, so it appears over this button.
		particle.transform.SetParent (RewardImages [id].gameObject.transform, false);
		AudioSource.PlayClipAtPoint (CoinSound, Camera.main.transform.position);
		print ("particle has been shown");
		// The effect instance is removed three seconds after it is created.
		Destroy (particle, 3.0f);
	}

	public void ActiveRewardImage ()
	{
		// The returned value is used as an index here, so it must be 0 to 6 for this line to find
		// a slot.
		int day = refCheckDailyBonus.CurrentGiftStatus ();
		RewardImages [day].interactable = true;
	}
}
