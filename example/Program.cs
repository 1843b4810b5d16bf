/*
 * Registers the scenes, loads the one named by the first argument or else "Main", then runs one
 * command per non-blank line of standard input, printing each reply, and saves the preferences
 * when input ends. "wait" runs frames for some seconds, and "key" presses and releases a key.
 * "click" and "call" act on an active object found by name and, when they succeed, run one frame.
 * "show" lists the active object tree with a few details of each component.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

// The host's part: loads the scene named on the command line and plays a player's typed commands.
public static class Program
{
	public static void Main (string[] args)
	{
		Scenes.register ();
		Engine.load (args.Length > 0 ? args [0] : "Main");
		string line;
		while ((line = Console.ReadLine ()) != null)
			if (line.Trim () != "")
				Console.WriteLine (command (line));
		PlayerPrefs.Save ();
	}

	public static string command (string line)
	{
		// A double-quoted span counts as one word without its quotes: call Box Say "good day"
		// gives the words call, Box, Say and good day.
		string[] words = Regex.Matches (line, "\"[^\"]*\"|\\S+").Select (m => m.Value.Trim ('"')).ToArray ();
		switch (words [0]) {
		case "wait":
			// The seconds are read with a dot as decimal point whatever the culture, as are all
			// numbers printed back.
			Engine.run (float.Parse (words [1], CultureInfo.InvariantCulture));
			return "> " + Application.loadedLevelName + " at " + Time.timeSinceLevelLoad.ToString ("0.00", CultureInfo.InvariantCulture) + " s";
		case "key":
			Engine.press (Enum.Parse<KeyCode> (words [1]));
			return "> key " + words [1];
		case "click":
			return click (words [1]);
		case "call":
			return call (words [1], words [2], words.Skip (3).ToArray ());
		case "show":
			return "> " + Application.loadedLevelName + show (Engine.objects.Where (g => g.transform.parent == null).Select (g => g.transform), "");
		}
		return "> unknown command: " + words [0];
	}

	static string click (string name)
	{
		Button button = GameObject.Find (name)?.GetComponent<Button> ();
		// A missing object, one without a Button, or a button that IsInteractable rejects is
		// refused without a frame passing.
		if (button == null || !button.IsInteractable ())
			return "> " + name + " can't be clicked";
		button.onClick.Invoke ();
		Engine.frame ();
		return "> clicked " + name;
	}

	static string call (string name, string method, string[] args)
	{
		GameObject obj = GameObject.Find (name);
		foreach (Component component in obj == null ? new Component[0] : obj.GetComponents<Component> ())
			foreach (MethodInfo info in component.GetType ().GetMethods ().Where (m => m.Name == method && m.GetParameters ().Length == args.Length)) {
				// Each text argument is converted to its parameter's type, so "3" becomes the int
				// 3 for an int parameter.
				info.Invoke (component, args.Select ((arg, i) => Convert.ChangeType (arg, info.GetParameters () [i].ParameterType, CultureInfo.InvariantCulture)).ToArray ());
				Engine.frame ();
				return "> called " + name + "." + method;
			}
		return "> no " + method + " on " + name;
	}

	static string show (System.Collections.IEnumerable level, string indent)
	{
		string shown = "";
		// An inactive object is left out with all its children, and each child is indented two
		// spaces more than its parent.
		foreach (Transform t in level)
			if (t.gameObject.activeSelf)
				shown += "\n" + indent + t.name + string.Concat (t.gameObject.GetComponents<Component> ().Select (describe)) + show (t, indent + "  ");
		return shown;
	}

	static string describe (Component c)
	{
		string alpha = c is Graphic graphic ? " alpha " + graphic.alpha.ToString ("0.##", CultureInfo.InvariantCulture) : "";
		return c is Text text ? " text \"" + text.text + "\"" + alpha
			: c is Image image ? " image fill " + image.fillAmount.ToString ("0.##", CultureInfo.InvariantCulture) + alpha + (image.enabled ? "" : " off")
			: c is Button button ? (button.interactable ? " button" : " button disabled")
			: c is CanvasGroup group ? " group alpha " + group.alpha
			: c is RectTransform rect ? " scale " + rect.localScale.x
			: "";
	}
}
