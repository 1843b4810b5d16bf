/*
 * Adds the given amount to the saved Cash total, which starts at 0 when unset.
 */
using UnityEngine;

public class GameController : MonoBehaviour
{
	public void UpdateCash (int cash)
	{
		PlayerPrefs.SetInt ("Cash", PlayerPrefs.GetInt ("Cash") + cash);
	}
}
