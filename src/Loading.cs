/*
 * Loads the scene with the given name in place of the current one.
 */
using UnityEngine;

public class Loading : MonoBehaviour
{
	public void levelName (string name)
	{
		Application.LoadLevel (name);
	}
}
