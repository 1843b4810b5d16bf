/*
 * Plays the GamePlay scene through Play and checks the level's countdown, hint, pause menu, win
 * and loss paths, and what each leaves in PlayerPrefs. Assertions read the game's printed lines
 * (sounds, ads, analytics) and UI text found by object name, so renaming scene objects or changing
 * printed wording breaks them. Most tests start from Play.level's defaults: a 120-second Primary
 * level with one Chief as the target.
 */
using UnityEngine;
using Xunit;

public class GamePlayTests
{
	[Fact]
	public void levelStartsWithHintPausingTheCountdownUntilOk ()
	{
		// Loaded without Play.level and with Hint unset, so the hint screen shows.
		string said = Play.load ("GamePlay", "GPSeason=S1", "GPSeries=Daily", "GPTarget=Soldiers", "GPSoldiers=2", "GPTime=60", "S1Daily_Level=2", "Musics=True");
		Assert.Contains ("sound: music", said);
		Assert.Contains ("analytics screen: Game Play Screen", said);
		Assert.Contains ("analytics event: Game Play  Daily Level 2 / Playing", said);
		Assert.Equal ("Sensitivity Option", Play.text ("Title"));
		Assert.NotNull (GameObject.Find ("Soldier"));
		Assert.Null (GameObject.Find ("Level1"));
		Assert.Equal ("2", Play.text ("Target"));
		Assert.Equal ("Soldiers Remaining", Play.text ("Progress"));
		Play.run ("wait 2");
		// The timer stays blank while the hint is open.
		Assert.Equal ("", Play.text ("Timer"));
		said = Play.run ("click OK", "wait 10.5");
		Assert.Null (GameObject.Find ("Hint"));
		// After OK, 10.5 of the 60 seconds pass, leaving 49.5, which is shown as 00:0:49.
		Assert.Equal ("00:0:49", Play.text ("Timer"));
		Assert.Equal (3, Play.count (said, "ad: banner hidden"));
		// Play.level sets Musics=False and Hint=Done, so no music line is printed and no hint
		// appears.
		Assert.DoesNotContain ("sound: music", Play.level ());
		Assert.Null (GameObject.Find ("Hint"));
	}

	[Fact]
	public void timeUpEndsTheDailyMissionAndReturnsToMain ()
	{
		Play.level ("Daily", "GPTime=3");
		string said = Play.run ("wait 1.5");
		// With GPTime=3, waiting 1.5 s leaves 1.5, shown as 00:0:01; the next 0.6 s runs out the
		// time.
		Assert.Equal ("00:0:01", Play.text ("Timer"));
		said = Play.run ("wait 0.6");
		Assert.Equal ("GameOver", PlayerPrefs.GetString ("GameStatus"));
		Assert.Equal ("NotDone", PlayerPrefs.GetString ("DailyMission"));
		Assert.Null (GameObject.Find ("Pause"));
		Assert.Contains ("ad: rewarded video", said);
		Play.run ("wait 1");
		// The return to Main comes about a second after time runs out.
		Assert.Equal ("Main", Application.loadedLevelName);
	}

	[Fact]
	public void playerDeathEndsTheGame ()
	{
		Play.level ("Primary");
		Play.run ("call GamePlay PlayerDead");
		Assert.Equal ("GameOver", PlayerPrefs.GetString ("GameStatus"));
		Assert.False (PlayerPrefs.HasKey ("DailyMission"));
		Play.run ("wait 1");
		Assert.Equal ("Main", Application.loadedLevelName);
	}

	[Fact]
	public void hitPointShowsThenFades ()
	{
		Play.level ();
		Play.run ("call GamePlay getHitPoint Chief", "wait 0.3");
		Assert.Equal ("Chief Shot", Play.text ("Hit"));
		Assert.Equal (1, Play.find<UnityEngine.UI.Text> ("Hit").alpha);
		Play.run ("wait 2");
		Assert.Equal (0, Play.find<UnityEngine.UI.Text> ("Hit").alpha);
	}

	[Fact]
	public void targetsCountDownToAWin ()
	{
		Play.level ("Primary", "GPChiefs=2");
		Play.run ("call GamePlay getTarget 1");
		Assert.Equal ("1", Play.text ("Target"));
		// GetString with a null default returns null only if GameStatus was never written, so the
		// first of two targets must not end the level.
		Assert.Null (PlayerPrefs.GetString ("GameStatus", null));
		string said = Play.run ("call GamePlay getTarget 1");
		Assert.Equal ("0", Play.text ("Target"));
		Assert.Equal ("GameUp", PlayerPrefs.GetString ("GameStatus"));
		Assert.Contains ("ad: video", said);
		// The scene change comes between 1.9 and 2.1 s after the win.
		Play.run ("wait 1.9");
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Play.run ("wait 0.2");
		Assert.Equal ("Main", Application.loadedLevelName);
		Play.level ("Primary", "GPChiefs=2");
		// Killing both remaining targets in one shotgun call also wins.
		Play.run ("call GamePlay getTargetKilledShotgun 2");
		Assert.Equal ("GameUp", PlayerPrefs.GetString ("GameStatus"));
	}

	[Theory]
	[InlineData ("Primary", 3, 4, 5)]
	[InlineData ("Primary", 2, 4, 4)]
	[InlineData ("Primary", 10, 4, 4)]
	[InlineData ("Daily", 3, 4, 5)]
	[InlineData ("Daily", 10, 4, 2)]
	[InlineData ("Support", 3, 4, 5)]
	[InlineData ("Support", 10, 4, 2)]
	public void winRaisesLevelCompOnlyByTheSeriesRule (string series, int level, int levelComp, int expected)
	{
		// The level number is written after the scene loads, overriding the S1<series>_Level=1
		// that Play.level set.
		Play.level (series, "S1" + series + "_LevelComp=" + levelComp);
		PlayerPrefs.SetInt ("S1" + series + "_Level", level);
		Play.run ("call GamePlay getTarget 1");
		// Per the rows, Primary raises 4 to 5 only at level 3, while Daily and Support raise it at
		// level 3 and drop it to 2 at level 10.
		Assert.Equal (expected, PlayerPrefs.GetInt ("S1" + series + "_LevelComp"));
		Assert.Equal (series == "Daily" ? "Done" : "", PlayerPrefs.GetString ("DailyMission"));
		// 86400 is one day in seconds, and it is written only on a Daily win.
		Assert.Equal (series == "Daily" ? 86400 : 0, PlayerPrefs.GetFloat ("DailyMissionRemainingTime"));
		Assert.Equal (series == "Daily", PlayerPrefs.HasKey ("DailyMissionTime"));
		Assert.Equal (series == "Support" ? 1 : 0, PlayerPrefs.GetInt ("GameContracts"));
	}

	[Fact]
	public void scoreAndBonusAreSaved ()
	{
		Play.level ();
		// The calls add up: a score of 100+20 gives 120 and a bonus of 50+5 gives 55.
		Play.run ("call GamePlay addScoreBonus 100 50", "call GamePlay addScoreBonus 20 5");
		Assert.Equal ("120", Play.text ("Score"));
		Assert.Equal (120, PlayerPrefs.GetInt ("PlayerGameScore"));
		Assert.Equal (55, PlayerPrefs.GetInt ("LevelBonus"));
	}

	[Fact]
	public void pauseFreezesTheCountdownUntilResume ()
	{
		Play.level ();
		string said = Play.run ("wait 1", "click Pause", "wait 3");
		Assert.Contains ("sound: click", said);
		Assert.Contains ("ad: video", said);
		Assert.NotNull (GameObject.Find ("Resume"));
		// The countdown stays frozen through the 3 s of pause, then drops 2 more once resumed.
		Assert.Equal ("00:1:58", Play.text ("Timer"));
		Play.run ("click Resume", "wait 2");
		Assert.Null (GameObject.Find ("PauseMenu"));
		Assert.Equal ("00:1:56", Play.text ("Timer"));
		Play.level ("Primary", "Sounds=False");
		// With Sounds=False the pause button plays no click.
		Assert.DoesNotContain ("sound: click", Play.run ("click Pause"));
	}

	[Fact]
	public void pauseMenuReplaysOrGoesToMain ()
	{
		Play.level ();
		string said = Play.run ("wait 1", "click Pause", "click Replay");
		Assert.Contains ("ad: interstitial", said);
		Assert.Equal ("GamePlay", Application.loadedLevelName);
		Assert.Null (GameObject.Find ("PauseMenu"));
		// The saved Timer holds elapsed time and keeps counting across Replay: about 1 s here and
		// about 2 s after one more second.
		Assert.InRange (PlayerPrefs.GetFloat ("Timer"), 1, 1.1f);
		Play.run ("wait 1", "click Pause", "click MainMenu");
		Assert.Equal ("Main", Application.loadedLevelName);
		Assert.Equal ("NONE", PlayerPrefs.GetString ("GameStatus"));
		Assert.InRange (PlayerPrefs.GetFloat ("Timer"), 2, 2.2f);
	}
}
