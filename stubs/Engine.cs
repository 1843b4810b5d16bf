// Stand-in for the part of the Unity engine that runs a game: the loaded scene's objects, the frame loop,
// coroutines, scene loading and key presses. The example host and the tests drive the game through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame adds this fixed 0.02 s, scaled by Time.timeScale, where Unity's frame time
		/// varies with the machine; run(1) is thus 50 frames.
		/// </summary>
		public const float step = 0.02f;
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<(GameObject obj, double time)> destroyAt = new List<(GameObject, double)> ();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		internal static double now, levelStart;
		internal static int frameCount;
		internal static string loadedLevel, nextLevel;

		internal class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public bool isInvoke;
			public double wake;
			public int frame;
		}

		public static void register (string name, Action build)
		{
			scenes [name] = build;
		}

		// Takes a prefab out of the scene: it is not awoken, updated or found, only copied.
		public static GameObject prefab (GameObject obj)
		{
			objects.Remove (obj);
			foreach (Transform child in obj.transform.children)
				prefab (child.gameObject);
			return obj;
		}

		public static void load (string name)
		{
			foreach (GameObject obj in objects)
				obj.destroyed = true;
			objects.Clear ();
			routines.Clear ();
			destroyAt.Clear ();
			nextLevel = null;
			loadedLevel = name;
			levelStart = now;
			scenes [name] ();
			foreach (GameObject obj in objects.Where (g => g.transform.parent == null).ToList ())
				obj.awake ();
			frame ();
		}

		public static void run (float seconds)
		{
			for (int i = 0; i < Math.Round (seconds / step); i++)
				frame ();
		}

		public static void press (KeyCode key)
		{
			Input.down = key;
			frame ();
			Input.down = null;
			Input.up = key;
			frame ();
			Input.up = null;
		}

		public static void frame ()
		{
			frameCount++;
			now += Time.deltaTime;
			List<MonoBehaviour> behaviours = live<MonoBehaviour> ().Where (b => b.enabled).ToList ();
			foreach (MonoBehaviour behaviour in behaviours.Where (b => !b.started)) {
				behaviour.started = true;
				call (behaviour, "Start");
			}
			foreach (MonoBehaviour behaviour in behaviours)
				if (behaviour.gameObject.activeInHierarchy && !behaviour.gameObject.destroyed)
					call (behaviour, "Update");
			// A coroutine whose object is inactive waits here and resumes once the object is
			// active again, where Unity stops an object's coroutines when it is deactivated.
			foreach (Routine routine in routines.ToList ())
				if (routines.Contains (routine) && routine.frame < frameCount && now >= routine.wake && routine.owner.gameObject.activeInHierarchy)
					resume (routine);
			foreach (var due in destroyAt.Where (d => d.time <= now).ToList ()) {
				destroyAt.Remove (due);
				due.obj.destroy ();
			}
			if (nextLevel != null)
				load (nextLevel);
		}

		internal static IEnumerable<T> live<T> ()
		{
			return objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().ToList ();
		}

		internal static void call (object target, string method)
		{
			target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
				?.Invoke (target, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void start (MonoBehaviour owner, IEnumerator routine, bool isInvoke)
		{
			var started = new Routine { owner = owner, routine = routine, isInvoke = isInvoke };
			routines.Add (started);
			resume (started);
		}

		static void resume (Routine routine)
		{
			if (!routine.routine.MoveNext ()) {
				routines.Remove (routine);
				return;
			}
			var wait = routine.routine.Current as WaitForSeconds;
			routine.wake = now + (wait == null ? 0 : wait.seconds);
			routine.frame = frameCount;
		}
	}
}
