// Stand-in for the Unity 4 engine, which can't be had here: not the engine, only the members the
// scripts call, with the plainest form of the engine rules that the game rests on. Player is the
// host's side: the host (example/) gives the build order, builds each scene and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		public static List<GameObject> all = new List<GameObject>();
		public string name;
		public string tag;
		public GameObject parent;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject (string name, GameObject parent = null)
		{
			this.name = name;
			this.parent = parent;
			transform = AddComponent<Transform>();
			all.Add(this);
		}

		public bool activeInHierarchy { get { return active && (parent == null || parent.activeInHierarchy); } }

		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T GetComponent<T> () where T : class { return components.OfType<T>().FirstOrDefault(); }

		// Active objects only; "a/b" is an object named b under one named a.
		public static GameObject Find (string path) { return all.FirstOrDefault(g => g.activeInHierarchy && g.Is(path)); }

		public static GameObject FindWithTag (string tag) { return all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag); }

		bool Is (string path)
		{
			int slash = path.LastIndexOf('/');
			return name == path.Substring(slash + 1) && (slash < 0 || parent != null && parent.Is(path.Substring(0, slash)));
		}
	}

	public class Component {
		public GameObject gameObject;
		public string name { get { return gameObject.name; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T>(); }
	}

	public class Transform : Component { public Vector3 position; }
	public class Behaviour : Component { public bool enabled = true; }
	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }
	public class Renderer : Component { public bool enabled = true; public Material[] materials; }
	public class SpriteRenderer : Renderer { public Color color = Color.white; }
	public class TextMesh : Component { public string text; }
	public class Material { }
	public class AudioClip { }

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) { Debug.Log("sound: one shot"); }
	}

	public class Camera : Behaviour {
		public static Camera main { get { return GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>(); } }
		public Ray ScreenPointToRay (Vector3 point) { return new Ray { origin = point }; }
	}

	public struct Ray { public Vector3 origin; }
	public struct RaycastHit { public Collider collider; }

	public static class Physics {
		// Hits the enabled BoxCollider of an active object whose box holds the ray's point.
		public static bool Raycast (Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			hit.collider = GameObject.all.Select(g => g.GetComponent<BoxCollider>()).FirstOrDefault(box => box != null && box.enabled && box.gameObject.activeInHierarchy
				&& Math.Abs(ray.origin.x - box.transform.position.x) <= box.size.x / 2 && Math.Abs(ray.origin.y - box.transform.position.y) <= box.size.y / 2);
			return hit.collider != null;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color {
		public float r, g, b;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
		public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
		public static Color white { get { return new Color(1, 1, 1); } }
	}

	public class RangeAttribute : Attribute {
		public RangeAttribute (float min, float max) { }
	}

	public enum KeyCode { Escape = 27 }
	public enum RuntimePlatform { Android = 11 }

	public static class Input {
		public static Vector3 mousePosition;
		// Set by the host for one frame: the left button went down, or a key was pressed.
		public static bool mouseDown;
		public static string key;

		public static bool GetMouseButtonDown (int button) { return button == 0 && mouseDown; }
		public static bool GetKeyUp (KeyCode code) { return GetKeyDown(code.ToString()); }
		public static bool GetKeyDown (string name) { return string.Equals(key, name, StringComparison.OrdinalIgnoreCase); }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	public static class Application {
		public static RuntimePlatform platform;
		public static int loadedLevel;
		internal static int levelToLoad = -1;

		// Takes effect at the end of the frame.
		public static void LoadLevel (int index) { levelToLoad = index; }
		public static void LoadLevel (string name) { levelToLoad = Array.IndexOf(Player.scenes, name); }
		public static void OpenURL (string url) { Debug.Log("open url: " + url); }
	}

	public static class Debug {
		public static void Log (object message) { Console.Error.WriteLine(message); }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static int GetInt (string key) { int value; ints.TryGetValue(key, out value); return value; }
		public static void SetInt (string key, int value) { ints[key] = value; }
	}

	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine (IEnumerator routine) { Player.Resume(routine); }
	}

	public static class Player {
		public static string[] scenes;
		public static Action<int> buildScene;
		static double now;
		static Dictionary<IEnumerator, double> waiting = new Dictionary<IEnumerator, double>();

		// Awake, then Start, of each new script on an active object; Update of every enabled one;
		// then each coroutine whose wait has run out; then a level load asked for in the frame.
		public static void Frame (float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			now += Time.deltaTime;
			List<MonoBehaviour> scripts = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			List<MonoBehaviour> fresh = scripts.Where(s => !s.started).ToList();
			fresh.ForEach(s => Call(s, "Awake"));
			fresh.ForEach(s => { s.started = true; Call(s, "Start"); });
			scripts.ForEach(s => { if (s.enabled && s.gameObject.activeInHierarchy) Call(s, "Update"); });
			waiting.Where(w => w.Value <= now).Select(w => w.Key).ToList().ForEach(Resume);
			Input.mouseDown = false;
			Input.key = null;
			if (Application.levelToLoad >= 0)
				Load(Application.levelToLoad);
		}

		// The scene's objects go and the host builds the scene at index.
		public static void Load (int index)
		{
			GameObject.all.Clear();
			waiting.Clear();
			Application.levelToLoad = -1;
			Application.loadedLevel = index;
			buildScene(index);
		}

		internal static void Resume (IEnumerator routine)
		{
			waiting.Remove(routine);
			if (routine.MoveNext())
				waiting[routine] = now + ((routine.Current as WaitForSeconds)?.seconds ?? 0);
		}

		static void Call (MonoBehaviour script, string method)
		{
			script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, null);
		}
	}
}
