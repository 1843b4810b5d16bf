/*
 * Keeps the game's saved tallies in PlayerPrefs: the daily mission's status as a string, and
 * running counts that each setter raises, by one or by the kills passed in.
 */
using UnityEngine;

public static class GameConstants
{
	public static void setDailyMission (string status)
	{
		PlayerPrefs.SetString ("DailyMission", status);
	}

	public static void setGameContracts ()
	{
		add ("GameContracts", 1);
	}

	public static void setDailyChiefs (int kills)
	{
		add ("DailyChiefs", kills);
	}

	public static void setDailyRangers (int kills)
	{
		add ("DailyRangers", kills);
	}

	public static void setDailySoldiers (int kills)
	{
		add ("DailySoldiers", kills);
	}

	public static void setGameChiefs ()
	{
		add ("GameChiefs", 1);
	}

	public static void setGameRangers ()
	{
		add ("GameRangers", 1);
	}

	public static void setGameSoldiers ()
	{
		add ("GameSoldiers", 1);
	}

	static void add (string key, int count)
	{
		// A key never set reads as 0, so its first add stores the count itself.
		PlayerPrefs.SetInt (key, PlayerPrefs.GetInt (key) + count);
	}
}
