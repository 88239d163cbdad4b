// Stand-in for the Unity engine: the members the game's scripts call, with Unity's lifecycle where
// they rely on it. What a player would see or hear is printed.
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
		public string name;

		public static GameObject Instantiate (GameObject original, Transform parent)
		{
			GameObject copy = original.Copy (null);
			copy.transform.parent = parent;
			copy.SetActive (true);
			return copy;
		}

		/// <summary>
		/// Unity destroys the object at the end of the frame and calls OnDisable and OnDestroy on
		/// its scripts. This stub only detaches it at once, and its cast accepts only a GameObject.
		/// </summary>
		public static void Destroy (Object obj)
		{
			((GameObject)obj).transform.parent = null;
			GameObject.roots.Remove ((GameObject)obj);
		}

		public static void DestroyImmediate (Object obj) => Destroy (obj);
		/// <summary>
		/// This stub does nothing, where Unity would keep the object alive across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad (Object obj) { }
	}

	public class GameObject : Object
	{
		internal static readonly List<GameObject> roots = new ();
		readonly List<Component> components = new ();
		public Transform transform { get; }
		public bool activeSelf { get; private set; }
		bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		// A root starts inactive, as a scene not yet loaded or a prefab.
		public GameObject (string name, Transform parent = null)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			transform.parent = parent;
			activeSelf = parent != null;
		}

		public T AddComponent<T> () where T : Component, new() => Attach (new T ());
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		T Attach<T> (T component) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			return component;
		}

		public static GameObject Find (string name) => roots.SelectMany (r => r.Active ()).FirstOrDefault (g => g.name == name);

		IEnumerable<GameObject> Active () =>
			activeSelf ? transform.children.SelectMany (c => c.gameObject.Active ()).Prepend (this) : Enumerable.Empty<GameObject> ();

		public void SetActive (bool value)
		{
			if (activeSelf == value)
				return;
			activeSelf = true;
			List<MonoBehaviour> scripts = Active ().SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			activeSelf = value;
			if (transform.parent != null && !transform.parent.gameObject.activeInHierarchy)
				return;
			List<MonoBehaviour> awoken = scripts.Where (s => value && !s.awake).ToList ();
			foreach (MonoBehaviour script in scripts) {
				if (awoken.Contains (script)) {
					script.awake = true;
					script.Call ("Awake");
				}
				script.Call (value ? "OnEnable" : "OnDisable");
			}
			awoken.ForEach (s => s.Call ("Start"));
		}

		internal GameObject Copy (Transform parent)
		{
			var copy = new GameObject (name, parent) { activeSelf = activeSelf };
			foreach (Component component in components.Skip (1))
				copy.Attach (component.Copy ());
			foreach (Transform child in transform.children)
				child.gameObject.Copy (copy.transform);
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal Component Copy () => (Component)MemberwiseClone ();
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new ();
		Transform parentTransform;
		public Vector3 localScale, localPosition;
		public Transform root => parent == null ? this : parent.root;
		public int childCount => children.Count;

		public Transform parent {
			get => parentTransform;
			set {
				if (parentTransform == null) GameObject.roots.Remove (gameObject); else parentTransform.children.Remove (this);
				parentTransform = value;
				if (value == null) GameObject.roots.Add (gameObject); else value.children.Add (this);
			}
		}

		public Transform GetChild (int index) => children [index];
	}

	public class MonoBehaviour : Component
	{
		internal bool awake;

		internal void Call (string method) => GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke (this, null);

		/// <summary>
		/// This stub runs the whole iterator at once, ignoring what each step yields, where Unity
		/// resumes it frame by frame.
		/// </summary>
		public void StartCoroutine (IEnumerator routine)
		{
			while (routine.MoveNext ()) { }
		}

		public static void print (object message) => Debug.Log (message);
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero, one = new () { x = 1, y = 1, z = 1 };
	}

	public class SerializeField : Attribute { }

	public class ContextMenu : Attribute
	{
		public ContextMenu (string itemName) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// This stub keeps prefs in memory only, where Unity saves them to disk.
		/// </summary>
		static readonly Dictionary<string, int> prefs = new ();

		public static int GetInt (string key, int defaultValue) => prefs.GetValueOrDefault (key, defaultValue);
		public static void SetInt (string key, int value) => prefs [key] = value;
		public static void DeleteAll () => prefs.Clear ();
	}

	public static class Debug
	{
		public static void Log (object message) => Console.WriteLine (message);
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class Application
	{
		/// <summary>
		/// This stub only logs the URL instead of opening it.
		/// </summary>
		public static void OpenURL (string url) => Debug.Log ("[url] " + url);
	}

	public class AsyncOperation { }

	public class Camera : Component
	{
		public static Camera main;
	}

	public class Canvas : Component
	{
		public Camera worldCamera;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;

		public void Play () => Debug.Log ("[audio] " + clip.name + (loop ? " (loop)" : ""));
		public void PlayOneShot (AudioClip oneShot) => Debug.Log ("[audio] " + oneShot.name);
	}
}

namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		float fill;
		public float fillAmount { get => fill; set => fill = Math.Clamp (value, 0, 1); }
	}

	public class Button : Component
	{
		public bool interactable = true;
		public UnityEvent onClick;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	// A struct, so that each copy of a button has its own listeners.
	public struct UnityEvent
	{
		UnityAction calls;

		public void AddListener (UnityAction call) => calls += call;
		public void Invoke () => calls?.Invoke ();
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>
		/// This stub only logs the name and loads no scene.
		/// </summary>
		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			Debug.Log ("[scene] " + sceneName);
			return new AsyncOperation ();
		}

		public static AsyncOperation LoadSceneAsync (int sceneBuildIndex) => LoadSceneAsync ("#" + sceneBuildIndex);
	}
}
