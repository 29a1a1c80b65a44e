// Stand-in for the Unity engine, which cannot be had here; not Unity itself. It keeps the loaded
// scene's GameObjects and runs the frame loop the way the engine calls this game's scripts, with
// only the members that src/, example/ and tests/ use. Drawing, physics and sound are not rebuilt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) {
			return !ReferenceEquals (o, null);
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		public readonly List<Component> components = new List<Component> ();
		internal bool awake;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Frames.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }

		public void SetActive (bool value) {
			if (value != active && awake) {
				Send (value ? "OnEnable" : "OnDisable");
			}
			active = value;
		}

		public T AddComponent<T> () where T : Component, new () {
			var c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Sees active objects only, as in the engine.
		public static GameObject Find (string name) {
			return Frames.objects.FirstOrDefault (o => o.active && o.name == name);
		}

		public void SendMessage (string methodName, object value) {
			Send (methodName, value);
		}

		internal void Send (string methodName, params object[] args) {
			foreach (var b in components.OfType<MonoBehaviour> ().ToList ()) {
				b.Call (methodName, args);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public bool CompareTag (string tag) {
			return gameObject.tag == tag;
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T> ();
		}

		// This object first, then its children, depth first.
		public T[] GetComponentsInChildren<T> () where T : Component {
			return transform.Tree ().Select (t => t.GetComponent<T> ()).Where (c => c != null).ToArray ();
		}
	}

	public class Transform : Component {
		readonly List<Transform> children = new List<Transform> ();
		Transform up;
		public Vector3 localScale = Vector3.one;
		// Rotate adds to these angles, which is exact for the turns about one axis that the game makes.
		public Vector3 eulerAngles;

		public Transform parent {
			get { return up; }
			set { up = value; value.children.Add (this); }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public void Rotate (float x, float y, float z) {
			eulerAngles = new Vector3 ((eulerAngles.x + x) % 360, (eulerAngles.y + y) % 360, (eulerAngles.z + z) % 360);
		}

		// The engine's order: about z, then x, then y.
		public Quaternion rotation {
			get {
				Func<float, double> c = a => Math.Cos (a * Math.PI / 360), s = a => Math.Sin (a * Math.PI / 360);
				var e = eulerAngles;
				return new Quaternion { x = (float)(c (e.y) * s (e.x) * c (e.z) + s (e.y) * c (e.x) * s (e.z)) };
			}
		}

		internal IEnumerable<Transform> Tree () {
			return new[] { this }.Concat (children.SelectMany (c => c.Tree ()));
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print (object message) {
			Debug.Log (message);
		}

		// Runs the routine up to its first yield now, the rest in the frames to come.
		public void StartCoroutine (IEnumerator routine) {
			Frames.Resume (new Frames.Routine { steps = routine });
		}

		public void Invoke (string methodName, float time) {
			StartCoroutine (Later (methodName, time));
		}

		IEnumerator Later (string methodName, float time) {
			yield return new WaitForSeconds (time);
			Call (methodName);
		}

		// Calls a message method, public or not, if the script has it; its exception is logged.
		internal void Call (string methodName, params object[] args) {
			var m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				if (m != null) {
					m.Invoke (this, args);
				}
			} catch (TargetInvocationException e) {
				Debug.LogException (e.InnerException);
			}
		}
	}

	/// <summary>
	/// The engine's frame loop and its one loaded scene, which the example and the tests drive.
	/// </summary>
	public static class Frames {
		internal class Routine {
			public IEnumerator steps;
			public float wait;
		}

		public static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		internal static readonly List<AsyncOperation> loading = new List<AsyncOperation> ();
		internal static string next;
		public static string scene;
		public static bool quit;
		// Makes the named scene's objects, as its scene file would.
		public static Action<string> build;

		/// <summary>
		/// Starts a run at the named scene.
		/// </summary>
		public static void Open (string name) {
			Time.timeScale = 1;
			quit = false;
			Switch (name);
		}

		// Frames of 1/30 s for the given seconds, or until the game quits.
		public static void Run (float seconds) {
			for (int n = (int)Math.Round (seconds * 30); n > 0 && !quit; n--) {
				Frame ();
			}
		}

		static void Frame () {
			Input.Next ();
			Wake ();
			Each (b => {
				if (!b.started) {
					b.started = true;
					b.Call ("Start");
				}
			});
			Each (b => b.Call ("Update"));
			foreach (var a in loading.ToList ()) {
				a.Step ();
			}
			foreach (var r in routines.ToList ()) {
				r.wait -= Time.deltaTime;
				if (r.wait <= 1e-4f) {
					routines.Remove (r);
					Resume (r);
				}
			}
			Each (b => b.Call ("LateUpdate"));
			if (next != null) {
				Switch (next);
			}
		}

		// Objects that are active and not yet awake: a new scene's, or those added since.
		static void Wake () {
			foreach (var o in objects.ToList ().Where (o => o.activeSelf && !o.awake)) {
				o.awake = true;
				o.Send ("Awake");
				o.Send ("OnEnable");
			}
		}

		static void Each (Action<MonoBehaviour> act) {
			foreach (var o in objects.ToList ().Where (o => o.activeSelf && o.awake)) {
				foreach (var b in o.components.OfType<MonoBehaviour> ().ToList ()) {
					act (b);
				}
			}
		}

		internal static void Resume (Routine r) {
			if (r.steps.MoveNext ()) {
				var w = r.steps.Current as WaitForSeconds;
				r.wait = w == null ? 0 : w.seconds;
				routines.Add (r);
			}
		}

		static void Switch (string name) {
			foreach (var o in objects.Where (o => o.awake)) {
				if (o.activeSelf) {
					o.Send ("OnDisable");
				}
				o.Send ("OnDestroy");
			}
			objects.Clear ();
			routines.Clear ();
			loading.Clear ();
			next = null;
			scene = name;
			build (name);
			Wake ();
		}
	}

	public class AsyncOperation {
		internal string scene;
		public float progress { get; private set; }
		public bool isDone { get; private set; }

		internal void Step () {
			if (progress < 0.9f) {
				progress = Math.Min (progress + 0.3f, 0.9f);
			} else {
				isDone = true;
				Frames.next = scene;
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get { return timeScale / 30f; } }
	}

	public static class Application {
		public static void LoadLevel (string name) {
			SceneManagement.SceneManager.LoadScene (name);
		}

		public static void Quit () {
			Frames.quit = true;
		}

		public static void OpenURL (string url) {
			Console.WriteLine ("open " + url);
		}
	}

	public enum KeyCode { C, Escape }

	public static class Input {
		static HashSet<KeyCode> pressed = new HashSet<KeyCode> (), now = new HashSet<KeyCode> ();

		// Pressed and released in the next frame.
		public static void Press (KeyCode key) {
			pressed.Add (key);
		}

		public static bool GetKeyDown (KeyCode key) {
			return now.Contains (key);
		}

		public static bool GetKeyUp (KeyCode key) {
			return now.Contains (key);
		}

		internal static void Next () {
			now = pressed;
			pressed = new HashSet<KeyCode> ();
		}
	}

	// Kept in memory for the run.
	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, object> all = new SortedDictionary<string, object> ();

		public static int GetInt (string key, int defaultValue = 0) {
			object v;
			return all.TryGetValue (key, out v) && v is int ? (int)v : defaultValue;
		}

		public static void SetInt (string key, int value) {
			all [key] = value;
		}

		public static string GetString (string key, string defaultValue = "") {
			object v;
			return all.TryGetValue (key, out v) && v is string ? (string)v : defaultValue;
		}

		public static void SetString (string key, string value) {
			all [key] = value;
		}

		public static void Save () {
		}

		public static void DeleteAll () {
			all.Clear ();
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}

		public static void LogException (Exception exception) {
			Console.Error.WriteLine (exception);
		}
	}

	public static class Mathf {
		public static float Floor (float f) {
			return (float)Math.Floor (f);
		}

		public static float Clamp01 (float value) {
			return Math.Clamp (value, 0f, 1f);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static readonly Vector3 one = new Vector3 (1, 1, 1);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Quaternion {
		public float x;
	}

	public class Collider : Component {
	}

	public class WheelCollider : Collider {
		// What the wheel rests on, or null.
		public Collider ground;

		public bool GetGroundHit (out WheelHit hit) {
			hit = new WheelHit { collider = ground };
			return ground != null;
		}
	}

	public struct WheelHit {
		public Collider collider;
	}

	public class AudioSource : Component {
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}

		public void Stop () {
			isPlaying = false;
		}
	}

	public class Light : Component {
		public float intensity = 1;
	}

	public class Material : Object {
	}

	public static class RenderSettings {
		public static Material skybox;
	}

	public class RequireComponent : Attribute {
		public RequireComponent (Type type) {
		}
	}
}

namespace UnityEngine.SceneManagement {
	// Loads happen at the end of the current frame.
	public static class SceneManager {
		public static void LoadScene (string sceneName) {
			Frames.next = sceneName;
		}

		public static AsyncOperation LoadSceneAsync (string sceneName) {
			var a = new AsyncOperation { scene = sceneName };
			Frames.loading.Add (a);
			return a;
		}
	}
}

namespace UnityEngine.UI {
	public class Button : Component {
	}

	public class Slider : Component {
		public float value;
	}

	public class Image : Component {
		public float fillAmount;
	}

	public class Text : Component {
		public string text = "";
	}
}
