using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class MainSceneTests
{
	static Button day (int number)
	{
		return GameObject.Find ("Day" + number).GetComponent<Button> ();
	}

	static void launch (Action setPrefs = null)
	{
		PlayerPrefs.DeleteAll ();
		setPrefs?.Invoke ();
		Scenes.register ();
		Engine.load ("Main");
	}

	[Fact]
	public void firstLaunchOpensPanelWithOnlyTodaysButton ()
	{
		launch (() => {
			PlayerPrefs.SetInt ("HasLogin", 0);
			PlayerPrefs.SetInt ("CurrentGiftCollected", 2);
			PlayerPrefs.SetString ("LoginDayTime", DateTime.Now.AddHours (-25).ToString ());
		});
		Assert.True (day (3).interactable);
		Assert.False (day (1).interactable || day (2).interactable || day (4).interactable);
		launch ();
		Assert.True (day (1).interactable);
		Assert.False (day (2).interactable);
		launch (() => {
			PlayerPrefs.SetInt ("HasLogin", 0);
			PlayerPrefs.SetString ("LoginDayTime", DateTime.Now.AddHours (-23).ToString ());
		});
		Assert.Null (GameObject.Find ("DailyBonus"));
	}
}
