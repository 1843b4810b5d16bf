/*
 * Types a message into a UI text one character at a time, waiting characterDelay seconds before
 * each and playing the box's AudioSource if it has one. UpdateMessage swaps the text, stops any
 * typing in progress and restarts through InteractEvent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MessageBoxSady : MonoBehaviour {
	public GameObject messageBox;
	public Text messageBoxText;
	public string message;
	public float characterDelay = 0.1f;
	public void InteractEvent()
	{
		messageBox.SetActive(true);
		// Stopping first keeps two typing coroutines from interleaving characters in the same
		// text.
		StopAllCoroutines();
		StartCoroutine(TypeMessage());
	}
	IEnumerator TypeMessage()
	{
		messageBoxText.text = string.Empty;
		
		foreach (char c in message)
		{
			
			yield return new WaitForSeconds(characterDelay);
			
			messageBoxText.text += c;
			
			if (messageBox.GetComponent<AudioSource>() != null)
			{
				messageBox.GetComponent<AudioSource>().Play();
			}
		}
	}
	public void UpdateMessage(string msg)
	{
		
		message = msg;
		
		StopAllCoroutines();
		
		messageBox.SetActive(false);
				
		InteractEvent();
	}
	public void UpdateMessage (string msg, float speed)
	{
		
		message = msg;
		
		characterDelay = speed;
		
		StopAllCoroutines();
		
		messageBox.SetActive(false);
				
		InteractEvent();
	}
}
