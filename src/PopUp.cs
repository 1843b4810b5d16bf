/*
 * Fills a pop-up's title, message and button texts and remembers its type. Closing destroys the
 * pop-up, and for type "sens" first unpauses the first GamePlayController found.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUp : MonoBehaviour
{
	public Text titleText;
	public Text messageText;
	public Text buttonText;
	string type;

	public void setPopUp (string title, string message, string button, string popUpType)
	{
		titleText.text = title;
		messageText.text = message;
		buttonText.text = button;
		type = popUpType;
	}

	public void closePopUp ()
	{
		if (type == "sens")
			FindObjectOfType<GamePlayController> ().setPauseStatus (false);
		Destroy (gameObject);
	}
}
