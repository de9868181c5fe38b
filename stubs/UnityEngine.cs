// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement),
// which can't be had here: only what the game's scripts, the example and the tests call. No rendering, physics or
// real time: the host (example/) builds the scenes with SceneManager.builders, steps them with SceneManager.Frame,
// and sends the taps and physics messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool dead;

		static bool Dead (Object o) { return (object)o == null || o.dead; }
		public static bool operator == (Object a, Object b) { return Dead (a) ? Dead (b) : (object)a == b; }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		/// <summary>
		/// Destroy acts at once in this stub, so Find and == null see the object gone right away;
		/// Unity destroys it after the current Update loop.
		/// </summary>
		public static void Destroy (Object o) {
			if (o == null) return;
			o.dead = true;
			if (o is GameObject g) {
				foreach (var t in g.transform.children.ToArray ()) Destroy (t.gameObject);
				g.transform.parent = null;
				foreach (var c in g.comps) c.dead = true;
				GameObject.all.Remove (g);
			} else {
				((Component)o).gameObject.comps.Remove ((Component)o);
			}
		}

		public static void DontDestroyOnLoad (Object o) {
			((o as Component)?.gameObject ?? (GameObject)o).kept = true;
		}

		public static Object[] FindObjectsOfType (Type t) {
			return GameObject.all.Where (g => g.activeInHierarchy).SelectMany (g => g.comps).Where (t.IsInstanceOfType).ToArray<Object> ();
		}
		public static Object FindObjectOfType (Type t) { return FindObjectsOfType (t).FirstOrDefault (); }
		public static T FindObjectOfType<T> () where T : Object { return (T)FindObjectOfType (typeof (T)); }

		// a copy of the prefab, active, whose fields that pointed inside the prefab point to the matching part of the copy
		public static T Instantiate<T> (T original) where T : Object {
			var map = new Dictionary<Object, Object> ();
			var copy = Copy ((GameObject)(Object)original, null, map);
			foreach (var c in map.Values.OfType<Component> ())
				for (var t = c.GetType (); t != typeof (Object); t = t.BaseType)
					foreach (var f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (f.GetValue (c) is Object v && map.ContainsKey (v)) f.SetValue (c, map [v]);
			// The copy is always active and keeps the prefab's name in this stub, unlike Unity,
			// which keeps the original's active state and adds "(Clone)" to the name.
			copy.SetActive (true);
			return (T)(Object)copy;
		}

		static GameObject Copy (GameObject o, Transform parent, Dictionary<Object, Object> map) {
			var n = new GameObject (o.name) { layer = o.layer, active = false };
			map [o] = n;
			n.comps.Clear ();
			foreach (var c in o.comps) {
				var k = (Component)c.MemberwiseClone ();
				k.gameObject = n;
				n.comps.Add (k);
				map [c] = k;
				if (k is MonoBehaviour b) { b.awoken = b.started = false; b.routines = new List<IEnumerator> (); }
				if (k is Transform t) { n.transform = t; t.children = new List<Transform> (); t._parent = null; t.parent = parent; }
			}
			foreach (var t in o.transform.children) Copy (t.gameObject, n.transform, map).active = t.gameObject.active;
			return n;
		}
	}

	public sealed class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal static bool loading;
		internal List<Component> comps = new List<Component> ();
		internal bool active = true, kept;
		public int layer;
		public Transform transform;

		public GameObject (string name) {
			this.name = name;
			AddComponent<Transform> ();
			all.Add (this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool on) {
			active = on;
			if (on) Wake ();
		}

		public Component AddComponent (Type t) {
			var c = (Component)Activator.CreateInstance (t);
			c.gameObject = this;
			if (c is Transform tr) {
				comps.Remove (transform);
				transform = tr;
			}
			comps.Add (c);
			Wake ();
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }
		public T GetComponent<T> () { return comps.OfType<T> ().FirstOrDefault (); }
		public T GetComponentInChildren<T> () { return Tree ().OfType<T> ().FirstOrDefault (); }
		public T[] GetComponentsInChildren<T> () { return Tree ().OfType<T> ().ToArray (); }
		IEnumerable<Component> Tree () {
			return activeInHierarchy ? comps.Concat (transform.children.SelectMany (t => t.gameObject.Tree ())) : new Component[0];
		}

		/// <summary>
		/// A message no component handles is silently ignored here, whereas Unity's default
		/// SendMessage logs an error when there is no receiver.
		/// </summary>
		public void SendMessage (string method, object arg = null) {
			foreach (var c in comps.ToArray ()) Call (c, method, arg);
		}

		internal static void Call (Component c, string method, object arg = null) {
			var m = c.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (c, m.GetParameters ().Length == 0 ? null : new[] { arg });
		}

		// Awake for each behaviour on an active object that has not had it; none while a scene is being built
		internal static void Wake () {
			if (loading) return;
			foreach (MonoBehaviour b in FindObjectsOfType (typeof (MonoBehaviour)))
				if (!b.awoken && !b.dead) {
					b.awoken = true;
					Call (b, "Awake");
				}
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
	}

	public class Transform : Component {
		internal Transform _parent;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 position, eulerAngles, localScale = Vector3.one;
		public Transform parent {
			get { return _parent; }
			set {
				_parent?.children.Remove (this);
				_parent = value;
				value?.children.Add (this);
			}
		}
		public void Rotate (float x, float y, float z) {
			eulerAngles = new Vector3 (eulerAngles.x + x, eulerAngles.y + y, eulerAngles.z + z);
		}
	}
	public class RectTransform : Transform { }

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		internal List<IEnumerator> routines = new List<IEnumerator> ();
		public static void print (object message) { Debug.Log (message); }
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ()) routines.Add (routine);
		}
	}

	public class WaitForSeconds {
		/// <summary>
		/// The seconds are ignored: a coroutine that yields this resumes on the next Frame, while
		/// Unity waits that long in scaled time.
		/// </summary>
		public WaitForSeconds (float seconds) { }
	}

	public class SerializeField : Attribute { }
	public class HideInInspector : Attribute { }

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 one = new Vector3 (1f, 1f, 1f);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3 (v.x * f, v.y * f, v.z * f); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Time {
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		public static int frameCount;
		public static float deltaTime { get { return 0.02f * timeScale; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch {
		public TouchPhase phase;
	}
	public static class Input {
		public static Touch[] touches = new Touch[0];
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	// kept in a small text file in the working folder, so that a second start is a second launch
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;
		static Dictionary<string, int> Prefs {
			get {
				return prefs ??= File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p [0], p => int.Parse (p [1])) : new Dictionary<string, int> ();
			}
		}
		public static bool HasKey (string key) { return Prefs.ContainsKey (key); }
		public static int GetInt (string key) { return Prefs.TryGetValue (key, out var v) ? v : 0; }
		/// <summary>
		/// SetInt and DeleteAll write the file at once, while Unity stores values on
		/// PlayerPrefs.Save or on quit.
		/// </summary>
		public static void SetInt (string key, int value) { Prefs [key] = value; Save (); }
		public static void DeleteAll () { Prefs.Clear (); Save (); }
		static void Save () { File.WriteAllLines (file, Prefs.Select (p => p.Key + "=" + p.Value)); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }
		// the build's bundle identifier: this build has none
		public static string identifier { get { return ""; } }
		public static void Unload () {
			Debug.Log ("Unload: the player is gone");
			foreach (var g in GameObject.all.ToArray ()) Object.Destroy (g);
		}
		/// <summary>
		/// Quit and OpenURL only print a line here; Unity closes the player or opens the URL.
		/// </summary>
		public static void Quit () { Debug.Log ("Quit"); }
		public static void OpenURL (string url) { Debug.Log ("Open URL " + url); }
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class TextAsset : Object {
		public string text;
	}
	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) { Debug.Log ("Sound " + clip.name); }
	}
	public static class AudioListener {
		public static float volume = 1f;
	}
	public class Animator : Behaviour { }

	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { }
	public class Rigidbody2D : Component {
		public bool simulated = true;
	}
	public class Collision2D {
		public GameObject gameObject;
	}

	public static class Resources {
		public static T Load<T> (string path) where T : Object {
			// Only a TextAsset can be loaded, and any other T gives null. A missing file throws,
			// whereas Unity's Resources.Load returns null.
			return new TextAsset { text = File.ReadAllText (Path.Combine (AppContext.BaseDirectory, "Assets", "Resources", path + ".txt")) } as T;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		// the host's part: the scene builders, as the scene files would hold the objects
		public static Action[] builders;

		/// <summary>
		/// The new scene is built within this call here, while Unity finishes a LoadScene on the
		/// next frame.
		/// </summary>
		public static void LoadScene (int index) {
			foreach (var g in GameObject.all.ToArray ())
				if (g.transform.parent == null && !g.kept) Object.Destroy (g);
			Application.loadedLevel = index;
			Debug.Log ("Scene " + index + " loaded");
			GameObject.loading = true;
			builders [index] ();
			GameObject.loading = false;
			GameObject.Wake ();
		}

		// the host's part: one frame
		public static void Frame () {
			Run ("Start");
			if (Time.timeScale > 0f) Run ("FixedUpdate");
			Run ("Update");
			Run (null);
			Time.frameCount++;
		}

		static void Run (string method) {
			foreach (MonoBehaviour b in Object.FindObjectsOfType (typeof (MonoBehaviour))) {
				if (b.dead || !b.enabled || !b.gameObject.activeInHierarchy) continue;
				if (!b.started) {
					b.started = true;
					GameObject.Call (b, "Start");
				}
				if (method == null) b.routines.RemoveAll (r => !r.MoveNext ());
				else if (method != "Start") GameObject.Call (b, method);
			}
		}
	}
}

namespace UnityEngine.Events {

	public delegate void UnityAction ();

	public class UnityEvent {
		List<UnityAction> calls = new List<UnityAction> ();
		public void AddListener (UnityAction call) { calls.Add (call); }
		public void RemoveAllListeners () { calls.Clear (); }
		public void Invoke () {
			foreach (var call in calls.ToArray ()) call ();
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
	}
	public class Image : Behaviour {
		public Sprite sprite;
	}
	public class Button : Behaviour {
		public bool interactable = true;
		public Events.UnityEvent onClick = new Events.UnityEvent ();
	}
}
