// Stand-in for Unity's UI (UnityEngine.UI) and its events (UnityEngine.Events): only the members the game's
// scripts and the example host call. What a player would see is kept in fields that the host prints.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		float from = 1, to = 1;
		double fadeStart, fadeDuration;

		public float alpha {
			get { return fadeDuration <= 0 ? to : Mathf.Lerp (from, to, (float)((Engine.now - fadeStart) / fadeDuration)); }
		}

		public void CrossFadeAlpha (float alpha, float duration, bool ignoreTimeScale)
		{
			from = this.alpha;
			to = alpha;
			fadeStart = Engine.now;
			fadeDuration = duration;
		}
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		public float fillAmount = 1;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;

		// A button under a CanvasGroup that is not interactable can't be used.
		public bool IsInteractable ()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.GetComponent<CanvasGroup> () is CanvasGroup group && !group.interactable)
					return false;
			return interactable;
		}
	}

	public class Button : Selectable
	{
		public UnityEvent onClick = new UnityEvent ();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		List<UnityAction> calls = new List<UnityAction> ();

		public void AddListener (UnityAction call)
		{
			calls.Add (call);
		}

		public void Invoke ()
		{
			foreach (UnityAction call in calls.ToList ())
				call ();
		}

		// A copied prefab's listeners call the copy where they called the prefab, as Unity's saved calls do.
		internal UnityEvent copy (Dictionary<object, object> map)
		{
			var copy = new UnityEvent ();
			foreach (UnityAction call in calls) {
				object target = call.Target;
				if (target is Object)
					target = map.TryGetValue (target, out object mapped) ? mapped : target;
				else if (target != null && target.GetType ().IsDefined (typeof (CompilerGeneratedAttribute), false)) {
					target = typeof (object).GetMethod ("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke (target, null);
					Object.remapFields (target, map);
				}
				copy.calls.Add ((UnityAction)Delegate.CreateDelegate (typeof (UnityAction), target, call.Method));
			}
			return copy;
		}
	}
}
