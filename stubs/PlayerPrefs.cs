// Stand-in for Unity's PlayerPrefs (UnityEngine): the game's saved values, kept in PlayerPrefs.txt in the
// working folder, one key=value a line, read at the first use and written by Save.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> saved {
			get {
				if (values == null)
					values = File.Exists (file)
						? File.ReadAllLines (file).Where (l => l.Contains ('=')).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1])
						: new Dictionary<string, string> ();
				return values;
			}
		}

		public static bool HasKey (string key)
		{
			return saved.ContainsKey (key);
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return saved.TryGetValue (key, out string value) ? value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return int.TryParse (GetString (key), NumberStyles.Integer, CultureInfo.InvariantCulture, out int value) ? value : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue = 0)
		{
			return float.TryParse (GetString (key), NumberStyles.Float, CultureInfo.InvariantCulture, out float value) ? value : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			saved [key] = value;
		}

		public static void SetInt (string key, int value)
		{
			saved [key] = value.ToString (CultureInfo.InvariantCulture);
		}

		public static void SetFloat (string key, float value)
		{
			saved [key] = value.ToString (CultureInfo.InvariantCulture);
		}

		public static void DeleteAll ()
		{
			saved.Clear ();
		}

		public static void Save ()
		{
			// Only this call writes the file, where Unity also writes the preferences when the
			// application quits.
			File.WriteAllLines (file, saved.Select (p => p.Key + "=" + p.Value));
		}
	}
}
