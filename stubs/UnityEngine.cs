// Stand-in for the Unity engine, which is not rebuilt here: only the members that the game's scripts
// call, with no rendering. Engine runs it frame by frame for the start in example/, and writes a line
// for what a player would see or hear.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		// The build list: each scene's name and what makes its objects.
		public static (string name, Action make)[] Scenes;
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static int frame, scene, next = -1;
		class Routine { public GameObject owner; public IEnumerator body; public float until; }
		static List<Routine> routines = new List<Routine> ();

		public static void Load (int index) {
			objects.Clear ();
			routines.Clear ();
			scene = index;
			Debug.Log ("scene " + Scenes[index].name);
			Scenes[index].make ();
		}

		internal static void Run (GameObject owner, IEnumerator body) {
			var r = new Routine { owner = owner, body = body };
			if (Step (r)) routines.Add (r);
		}

		static bool Step (Routine r) {
			if (!r.body.MoveNext ()) return false;
			r.until = Time.time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0);
			return true;
		}

		// Starts, then the player's input of this frame (taps), then Updates and coroutines.
		public static void Frame (Action input = null) {
			frame++;
			Each (c => { if (!c.started) { c.started = true; c.Send ("Start"); } });
			input?.Invoke ();
			Each (c => { if (c.started) c.Send ("Update"); });
			foreach (var r in routines.ToArray ())
				if (r.owner.activeSelf && Time.time >= r.until - 0.001f && !Step (r)) routines.Remove (r);
			Input.pressed = KeyCode.None;
			if (next >= 0) Load (next);
			next = -1;
		}

		static void Each (Action<MonoBehaviour> act) {
			foreach (var c in objects.ToArray ().SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ())
				if (c.enabled && c.gameObject.activeSelf && c.gameObject.components.Contains (c)) act (c);
		}

		internal static object Call (object o, string name) {
			for (var t = o.GetType (); t != null; t = t.BaseType) {
				var m = t.GetMethod (name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (m != null) return m.Invoke (o, null);
			}
			return null;
		}
	}

	public class GameObject {
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component> ();

		public GameObject (string name, params Type[] parts) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
			foreach (var t in parts) AddComponent (t);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get; private set; } = true;
		public void SetActive (bool value) { activeSelf = value; }

		public static GameObject Find (string name) {
			return Engine.objects.Find (o => o.activeSelf && o.name == name);
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T AddComponent<T> () where T : Component { return (T) AddComponent (typeof (T)); }

		public Component AddComponent (Type type) {
			var c = (Component) Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			(c as MonoBehaviour)?.Send ("Awake");
			return c;
		}

		public void SendMessage (string name) {
			// A message that no component handles passes silently here; Unity by default logs an
			// error.
			foreach (var c in components.OfType<MonoBehaviour> ().ToArray ()) c.Send (name);
		}
	}

	public class Component {
		public GameObject gameObject;
		public bool enabled = true;
		public string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		// Calls the method of that name, and runs it as a coroutine when it is one.
		internal void Send (string method) {
			if (Engine.Call (this, method) is IEnumerator routine) StartCoroutine (routine);
		}

		public void StartCoroutine (IEnumerator routine) { Engine.Run (gameObject, routine); }
		public static void print (object message) { Debug.Log (message); }
		/// <summary>
		/// Removes the component at once; Unity waits until the end of the frame.
		/// </summary>
		public static void Destroy (Component c) { c?.gameObject.components.Remove (c); }

		public static T FindObjectOfType<T> () {
			return Engine.objects.Where (o => o.activeSelf).Select (o => o.GetComponent<T> ()).FirstOrDefault (c => c != null);
		}
	}

	// No object has a parent here, so local and world positions are one.
	public class Transform : Component {
		public Vector3 position, localScale = new Vector3 (1, 1, 1);
		public Vector3 localPosition { get { return position; } set { position = value; } }
	}

	public struct Color { public float a; }
	public class SpriteRenderer : Component { public Color color; }

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play () { isPlaying = true; Debug.Log (name + " plays"); }
		public void Stop () { isPlaying = false; }
	}

	public class ParticleSystem : Component {
		public void Play () { Debug.Log (name + " emits"); }
		public void Stop () { }
	}

	public class BoxCollider : Component { public Vector3 center, size = new Vector3 (1, 1, 1); }

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float k) { return new Vector3 (a.x * k, a.y * k, a.z * k); }
		public static Vector3 LerpUnclamped (Vector3 a, Vector3 b, float k) { return a + (b - a) * k; }
		public override string ToString () { return FormattableString.Invariant ($"({x:0.00}, {y:0.00}, {z:0.00})"); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0); }
	}

	public static class Mathf {
		public static float Abs (float f) { return Math.Abs (f); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class HideInInspector : Attribute { }

	public static class Time {
		/// <summary>
		/// Time advances a fixed 1/30 s each frame, whereas Unity measures real time.
		/// </summary>
		public static float time { get { return Engine.frame / 30f; } }
		public static float deltaTime { get { return 1 / 30f; } }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (FormattableString.Invariant ($"[{Time.time:0.00}] {message}")); }
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		public static Vector3 mousePosition;
		public static KeyCode pressed;
		public static bool GetKey (KeyCode key) { return key == pressed; }
	}

	public class Camera {
		public static Camera main = new Camera ();
		/// <summary>
		/// Returns the point unchanged; Unity converts screen pixels into world space.
		/// </summary>
		public Vector3 ScreenToWorldPoint (Vector3 p) { return p; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		/// <summary>
		/// Values live in memory only, for this run; Unity saves them to disk.
		/// </summary>
		public static int GetInt (string key, int fallback = 0) { return ints.TryGetValue (key, out int v) ? v : fallback; }
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class Application {
		public static int loadedLevel { get { return Engine.scene; } }
		public static void LoadLevel (int index) { SceneManagement.SceneManager.LoadScene (index); }
		public static void OpenURL (string url) { Debug.Log ("open " + url); }
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene { public int buildIndex; }

	public static class SceneManager {
		public static void LoadScene (int index) { Engine.next = index; }
		public static void LoadScene (string name) { LoadScene (Array.FindIndex (Engine.Scenes, s => s.name == name)); }
		public static Scene GetActiveScene () { return new Scene { buildIndex = Engine.scene }; }
	}
}

// Imported by two scripts that use none of its types.
namespace UnityEngine.UI {
	public class Text : Component { }
}
