/*
 * Resets PlayerPrefs, loads a scene and runs host commands while Console.Out is redirected,
 * returning the game's printed text; the other helpers read UI objects by name.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// Loads a scene as the example host does, with PlayerPrefs as the game's menus leave them, and plays the
// host's commands; both return what the game printed.
static class Play
{
	public static string load (string scene, params string[] prefs)
	{
		PlayerPrefs.DeleteAll ();
		foreach (string pref in prefs) {
			// Splits only at the first '=', so values may themselves hold '='; every pref is
			// stored as a string.
			string[] pair = pref.Split ('=', 2);
			PlayerPrefs.SetString (pair [0], pair [1]);
		}
		// The static game-over flag outlives a scene, so it is cleared on each load.
		GamePlayController.isOver = false;
		Scenes.register ();
		return capture (output => Engine.load (scene));
	}

	public static string level (string series = "Primary", params string[] prefs)
	{
		string[] level = { "GPSeason=S1", "GPSeries=" + series, "GPTarget=Chiefs", "GPChiefs=1", "GPCommandors=0", "GPRangers=1", "GPSoldiers=1",
			"GPTime=120", "S1" + series + "_Level=1", "S1" + series + "_LevelComp=2", "Musics=False", "Sounds=True", "Hint=Done" };
		// Extra prefs come after the defaults and win; for example, GPTime=3 replaces GPTime=120.
		return load ("GamePlay", [.. level, .. prefs]);
	}

	public static string run (params string[] lines)
	{
		return capture (output => {
			foreach (string line in lines)
				output.WriteLine (Program.command (line));
		});
	}

	static string capture (Action<TextWriter> play)
	{
		var output = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (output);
		try {
			play (output);
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}

	public static int count (string said, string line)
	{
		// Splitting on the line yields one more piece than there are matches; for example, two
		// matches give three pieces.
		return said.Split (line).Length - 1;
	}

	public static string text (string name)
	{
		return GameObject.Find (name).GetComponent<Text> ().text;
	}

	public static T find<T> (string name)
	{
		return GameObject.Find (name).GetComponent<T> ();
	}
}
