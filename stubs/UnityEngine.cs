// Stand-in for the Unity engine (UnityEngine), which is not on these machines and is not rebuilt.
// It holds only the members that the game's scripts and the example host call, and runs them as Unity
// would: Awake, Start, Update, coroutines and Invoke, advanced by Engine's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		internal Object clone ()
		{
			return (Object)MemberwiseClone ();
		}

		public static implicit operator bool (Object obj)
		{
			return obj != null && !(obj is Component c ? c.gameObject : obj).destroyed;
		}

		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be copied here, and a component passed in throws on the cast,
			// where Unity clones the component's object and returns the cloned component.
			Transform from = ((GameObject)original).transform;
			return Instantiate (original, from.position, from.rotation);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<object, object> ();
			GameObject copy = ((GameObject)original).copy (map);
			foreach (object component in map.Values)
				if (component is Component)
					remapFields (component, map);
			copy.name = original.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.awake ();
			return copy;
		}

		// Points references inside a copy at the copy, as Unity does for an instantiated prefab.
		internal static void remapFields (object target, Dictionary<object, object> map)
		{
			for (Type type = target.GetType (); type != null; type = type.BaseType)
				foreach (FieldInfo field in type.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					object value = field.GetValue (target);
					if (value is UnityEvent unityEvent)
						field.SetValue (target, unityEvent.copy (map));
					else if (value != null && map.TryGetValue (value, out object mapped))
						field.SetValue (target, mapped);
				}
		}

		public static void Destroy (Object obj, float t = 0)
		{
			// Only a GameObject can be destroyed here, and a component passed in throws on the
			// cast, where Unity removes just that component.
			Engine.destroyAt.Add (((GameObject)obj, Engine.now + t));
		}

		public static T FindObjectOfType<T> ()
		{
			return Engine.live<T> ().FirstOrDefault ();
		}

		public static T[] FindObjectsOfType<T> ()
		{
			return Engine.live<T> ().ToArray ();
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)add (types.Contains (typeof (RectTransform)) ? typeof (RectTransform) : typeof (Transform));
			foreach (Type type in types.Where (t => !typeof (Transform).IsAssignableFrom (t)))
				add (type);
			Engine.objects.Add (this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			// Activation calls Awake where it has not yet run, but neither change calls OnEnable
			// or OnDisable as Unity does.
			activeSelf = value;
			if (value)
				awake ();
		}

		Component add (Type type)
		{
			var component = (Component)Activator.CreateInstance (type);
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public T AddComponent<T> () where T : Component
		{
			return (T)add (typeof (T));
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> ()
		{
			return components.OfType<T> ().ToArray ();
		}

		public T GetComponentInChildren<T> ()
		{
			T own = GetComponent<T> ();
			if (own != null)
				return own;
			return transform.children.Select (child => child.gameObject.GetComponentInChildren<T> ()).FirstOrDefault (found => found != null);
		}

		public static GameObject Find (string name)
		{
			return Engine.objects.FirstOrDefault (g => g.activeInHierarchy && g.name == name);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			return Engine.objects.FirstOrDefault (g => g.activeInHierarchy && g.tag == tag);
		}

		internal void awake ()
		{
			if (!activeInHierarchy || !Engine.objects.Contains (this))
				return;
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToList ())
				if (!behaviour.awoken) {
					behaviour.awoken = true;
					Engine.call (behaviour, "Awake");
				}
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.awake ();
		}

		internal GameObject copy (Dictionary<object, object> map)
		{
			var copy = new GameObject (name, transform.GetType ()) { tag = tag, activeSelf = activeSelf };
			map [this] = copy;
			map [transform] = copy.transform;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.rotation = transform.rotation;
			copy.transform.localScale = transform.localScale;
			// Components are copied field by field, so a list or array field of the copy is the
			// prefab's own instance, where Unity gives the copy its own serialized list.
			foreach (Component component in components.Skip (1)) {
				var clone = (Component)component.clone ();
				clone.awoken = clone.started = false;
				copy.components.Add (clone);
				map [component] = clone;
			}
			foreach (Transform child in transform.children)
				child.gameObject.copy (map).transform.SetParent (copy.transform, false);
			return copy;
		}

		internal void destroy ()
		{
			destroyed = true;
			Engine.objects.Remove (this);
			// No OnDestroy is called, unlike Unity.
			Engine.routines.RemoveAll (r => r.owner.gameObject == this);
			transform.SetParent (null);
			foreach (Transform child in transform.children.ToList ())
				child.gameObject.destroy ();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool awoken, started;

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}

		public T GetComponentInChildren<T> ()
		{
			return gameObject.GetComponentInChildren<T> ();
		}
	}

	public class Transform : Component, IEnumerable
	{
		public Transform parent { get; private set; }
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;

		public Vector3 forward { get { return rotation * new Vector3 (0, 0, 1); } }

		public Vector3 position {
			// Position adds only the parent's position, without the parent rotation and scale that
			// Unity applies; rotation is likewise kept apart from the parent's.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public IEnumerator GetEnumerator ()
		{
			return children.ToList ().GetEnumerator ();
		}

		public Transform GetChild (int index)
		{
			return children [index];
		}

		public void SetParent (Transform newParent, bool worldPositionStays = true)
		{
			Vector3 world = position;
			parent?.children.Remove (this);
			parent = newParent;
			newParent?.children.Add (this);
			if (worldPositionStays)
				position = world;
		}
	}

	public class RectTransform : Transform
	{
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print (object message)
		{
			Console.WriteLine (message);
		}

		public void StartCoroutine (IEnumerator routine)
		{
			Engine.start (this, routine, false);
		}

		public void StopAllCoroutines ()
		{
			Engine.routines.RemoveAll (r => r.owner == this && !r.isInvoke);
		}

		public void Invoke (string methodName, float time)
		{
			InvokeRepeating (methodName, time, 0);
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate)
		{
			Engine.start (this, invoke (methodName, time, repeatRate), true);
		}

		IEnumerator invoke (string methodName, float time, float repeatRate)
		{
			yield return new WaitForSeconds (time);
			do {
				Engine.call (this, methodName);
				yield return new WaitForSeconds (repeatRate);
			} while (repeatRate > 0);
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main {
			get { return GameObject.FindGameObjectWithTag ("MainCamera")?.GetComponent<Camera> (); }
		}
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha = 1;
		public bool interactable = true, blocksRaycasts = true;
	}

	public class MeshRenderer : Component
	{
		public bool enabled = true;
	}

	public class NavMeshAgent : Behaviour
	{
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> floats = new Dictionary<string, float> ();
		Dictionary<string, bool> bools = new Dictionary<string, bool> ();

		public void SetFloat (string name, float value)
		{
			floats [name] = value;
		}

		public void SetBool (string name, bool value)
		{
			bools [name] = value;
		}

		public float GetFloat (string name)
		{
			return floats.TryGetValue (name, out float value) ? value : 0;
		}

		public bool GetBool (string name)
		{
			return bools.TryGetValue (name, out bool value) && value;
		}

		public void SetTrigger (string name)
		{
			// A trigger here stays set until SetBool clears it, where Unity resets it once a
			// transition uses it.
			bools [name] = true;
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		public void Play ()
		{
			Console.WriteLine ("sound: " + clip?.name);
		}

		/// <summary>
		/// Stop has an empty body here, where Unity stops the clip playing.
		/// </summary>
		public void Stop ()
		{
		}

		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("sound: " + clip?.name);
		}

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position)
		{
			Console.WriteLine ("sound: " + clip?.name);
		}
	}

	public static class Application
	{
		public static string loadedLevelName { get { return Engine.loadedLevel; } }

		public static void LoadLevel (string name)
		{
			Engine.nextLevel = name;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;

		public static float deltaTime { get { return Engine.step * timeScale; } }

		public static float time { get { return (float)Engine.now; } }

		public static float timeSinceLevelLoad { get { return (float)(Engine.now - Engine.levelStart); } }
	}

	public enum KeyCode
	{
		A,
		H,
	}

	public static class Input
	{
		internal static KeyCode? down, up;

		public static bool GetKeyDown (KeyCode key)
		{
			return down == key;
		}

		public static bool GetKeyUp (KeyCode key)
		{
			return up == key;
		}
	}
}
