/*
 * Loads the Main scene with login prefs and checks the seven-day daily bonus panel, its claims and
 * rewards, and then the message box and exit panel. Login times are written by loggedIn as hours
 * in the past. The day after the last collected one is expected to be the only claimable button,
 * and only once a day has passed.
 */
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
		return Play.find<Button> ("Day" + number);
	}

	static string loggedIn (double hoursAgo)
	{
		// Invariant culture keeps the stored text in one format on any machine; for example, 25
		// gives a time one day and one hour back.
		return "LoginDayTime=" + DateTime.Now.AddHours (-hoursAgo).ToString (CultureInfo.InvariantCulture);
	}

	[Fact]
	public void launchOpensPanelWithOnlyTodaysButtonAfterADay ()
	{
		Play.load ("Main", "HasLogin=0", "CurrentGiftCollected=2", loggedIn (25));
		Assert.True (day (3).interactable);
		Assert.False (day (1).interactable || day (2).interactable || day (4).interactable);
		Play.load ("Main");
		Assert.True (day (1).interactable);
		Assert.False (day (2).interactable);
		Play.load ("Main", "HasLogin=0", loggedIn (23));
		// Twenty-three hours after the last login the panel does not open.
		Assert.Null (GameObject.Find ("DailyBonus"));
		Play.load ("Main", "HasLogin=0", "CurrentGiftCollected=1", "LoginDayTime=13.11.2026 19:32:24");
		Assert.True (day (2).interactable);
	}

	[Fact]
	public void panelShowsAmountsAndTicksOfCollectedDays ()
	{
		Play.load ("Main", "HasLogin=0", "CurrentGiftCollected=3", loggedIn (30));
		Assert.Equal ("X100", Play.text ("Amount1"));
		Assert.Equal ("X1000", Play.text ("Amount7"));
		Assert.NotNull (GameObject.Find ("Tick3"));
		Assert.Null (GameObject.Find ("Tick4"));
	}

	[Fact]
	public void claimCreditsRewardAndDisablesTheDay ()
	{
		Play.load ("Main", "Cash=5");
		string said = Play.run ("click Day1");
		// Day 1 pays 100, matching Amount1, so 5 becomes 105.
		Assert.Equal (105, PlayerPrefs.GetInt ("Cash"));
		Assert.Equal (1, PlayerPrefs.GetInt ("CurrentGiftCollected"));
		Assert.True (PlayerPrefs.HasKey ("HasLogin"));
		Assert.NotNull (GameObject.Find ("Tick1"));
		Assert.False (day (1).interactable);
		Assert.Contains ("sound: coins", said);
		Assert.DoesNotContain ("ad:", said);
		Assert.NotNull (GameObject.Find ("CoinsEffect(Clone)"));
		Play.run ("wait 3");
		Assert.Null (GameObject.Find ("CoinsEffect(Clone)"));
	}

	[Fact]
	public void claimOnLaterDaysAsksForAnAdAndTheSeventhWraps ()
	{
		Play.load ("Main", "HasLogin=0", "CurrentGiftCollected=6", loggedIn (48), "Cash=0");
		// Day 6 is already collected, so its click is refused.
		Assert.Contains ("Day6 can't be clicked", Play.run ("click Day6"));
		Assert.Equal (0, PlayerPrefs.GetInt ("Cash"));
		// Under a culture with a different date order, the saved LoginDayTime must still parse
		// with the invariant culture below.
		CultureInfo.CurrentCulture = new CultureInfo ("de-DE");
		string said = Play.run ("click Day7");
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Assert.Contains ("ad: video", said);
		Assert.Equal (1000, PlayerPrefs.GetInt ("Cash"));
		// Claiming day 7 pays 1000 and wraps the collected count back to 0.
		Assert.Equal (0, PlayerPrefs.GetInt ("CurrentGiftCollected"));
		Assert.True ((DateTime.Now - DateTime.Parse (PlayerPrefs.GetString ("LoginDayTime"), CultureInfo.InvariantCulture)).TotalMinutes < 1);
	}

	[Fact]
	public void closeShutsThePanel ()
	{
		Play.load ("Main");
		Play.run ("click Close");
		Assert.Null (GameObject.Find ("DailyBonus"));
	}

	[Fact]
	public void messageIsTypedAndANewOneRestartsCleanly ()
	{
		Play.load ("Main", "HasLogin=0", loggedIn (1));
		string said = Play.run ("click Talk", "wait 0.25");
		Assert.Equal ("We", Play.text ("Message"));
		// After 0.25 s two characters are shown, each with one typing sound.
		Assert.Equal (2, Play.count (said, "sound: typing"));
		Play.run ("call MessageBox UpdateMessage \"Go left\" 0.05", "wait 1");
		Assert.Equal ("Go left", Play.text ("Message"));
		Play.run ("call MessageBox UpdateMessage Hi", "wait 1");
		Assert.Equal ("Hi", Play.text ("Message"));
	}

	[Fact]
	public void exitFadesPanelAndShowsTheOthers ()
	{
		Play.load ("Main", "HasLogin=0", loggedIn (1));
		Play.run ("click Exit");
		Assert.Equal (0, Play.find<CanvasGroup> ("MoreGames").alpha);
		Assert.NotNull (GameObject.Find ("ExitMenu"));
		Assert.Equal (1, Play.find<RectTransform> ("ExitDialog").localScale.x);
		Assert.Contains ("Exit can't be clicked", Play.run ("click Exit"));
	}
}
