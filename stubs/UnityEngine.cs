// Stand-in for the Unity engine, which is not on this machine: only the members the game's scripts
// call, plus Scene.Play and Scene.SetField, which do the player loop's and a scene file's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

#pragma warning disable CS0660, CS0661

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// The object leaves at the end of the frame.
		public static void Destroy (Object obj) {
			Scene.destroying.Add(obj);
		}

		// Prefabs here are blank placeholders, so a copy is a new empty object.
		public static Object Instantiate (Object original) {
			return new GameObject(original.name + "(Clone)");
		}

		// As in Unity, a destroyed object equals null.
		public static bool operator == (Object a, Object b) {
			return Dead(a) ? Dead(b) : ReferenceEquals(a, b);
		}
		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}
		static bool Dead (Object obj) {
			return ReferenceEquals(obj, null) || obj.destroyed;
		}
	}

	public class GameObject : Object {
		Transform body;
		public bool activeSelf = true;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) : this(name, true) {
		}

		// A destroyed object throws when it is read, as in Unity.
		public Transform transform {
			get {
				if (destroyed) throw new NullReferenceException(name + " is destroyed");
				return body;
			}
			private set { body = value; }
		}

		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = AddComponent<Transform>();
			if (inScene) Scene.objects.Add(this);
		}

		internal bool activeInHierarchy {
			get { return activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			if (component is Transform) {
				// A RectTransform takes the place of the plain Transform.
				components.Remove(transform);
				transform = component as Transform;
			}
			components.Add(component);
			Scene.Call(component, "Awake");
			return component;
		}

		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject Find (string name) {
			return Scene.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}

		// Calls the method on each script of the object, as an animation event does.
		public void SendMessage (string methodName) {
			foreach (Component component in components.ToList()) Scene.Call(component, methodName);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform {
			get { return gameObject.transform; }
		}

		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Runs to the first yield at once; Scene.Play resumes it.
		public void StartCoroutine (IEnumerator routine) {
			Scene.Resume(new Scene.Routine { owner = this, body = routine });
		}
	}

	public class Transform : Component, IEnumerable {
		public Vector3 position;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform Find (string path) {
			Transform found = this;
			foreach (string part in path.Split('/')) {
				found = found.children.FirstOrDefault(c => c.gameObject.name == part);
				if (found is null) return null;
			}
			return found;
		}

		public IEnumerator GetEnumerator () {
			return children.ToList().GetEnumerator();
		}
	}

	public class RectTransform : Transform {
		public Vector2 sizeDelta;
	}

	public struct Vector2 {
		public float x, y;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
	}

	public struct Color {
		public float r, g, b, a;
		public static Color clear = new Color(0, 0, 0, 0);

		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public class Sprite : Object {
	}

	public class TextAsset : Object {
		public string text;
	}

	public class SpriteRenderer : Component {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1, 1);
		public int sortingOrder;
	}

	public class TextMesh : Component {
		public string text;
	}

	public class BoxCollider2D : Behaviour {
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class SerializeField : Attribute {
	}

	public class TooltipAttribute : Attribute {
		public TooltipAttribute (string tooltip) {
		}
	}

	public static class Resources {
		// Text assets are read from the Resources folder beside the program; art and prefabs are
		// not shipped, so they load as blank placeholders named after their path.
		public static Object Load (string path, Type type = null) {
			if (type == typeof(Sprite)) return new Sprite { name = path };
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file != null) return new TextAsset { name = path, text = File.ReadAllText(file) };
			return new GameObject(path, false);
		}
	}

	public static class Debug {
		public static void Log (object message) {
			Console.WriteLine(message);
		}

		public static void LogError (object message) {
			Console.WriteLine("Error: " + message);
		}
	}

	// Kept in memory: there is no device storage here.
	public static class PlayerPrefs {
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey (string key) {
			return prefs.ContainsKey(key);
		}

		public static int GetInt (string key) {
			object value;
			return prefs.TryGetValue(key, out value) ? (int)value : 0;
		}

		public static void SetInt (string key, int value) {
			prefs[key] = value;
		}

		public static void SetString (string key, string value) {
			prefs[key] = value;
		}

		public static void Save () {
		}
	}

	public static class Time {
		public static float deltaTime;
	}

	public enum NetworkReachability {
		NotReachable,
		ReachableViaLocalAreaNetwork
	}

	public static class Application {
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class Mathf {
		public static float Clamp01 (float value) {
			return Math.Clamp(value, 0f, 1f);
		}
	}

	/// <summary>
	/// Stand-in only: the player loop and what a scene file sets.
	/// </summary>
	public static class Scene {
		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public double until;
		}

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> destroying = new List<Object>();
		static List<Routine> routines = new List<Routine>();
		static int frame;
		static double time;

		// Plays frames of the given length: Start before the first Update, Update on enabled scripts
		// of active objects, then the coroutines that are due; destroyed objects leave at the end.
		public static void Play (int frames, float seconds) {
			for (int i = 0; i < frames; i++) {
				frame++;
				time += seconds;
				Time.deltaTime = seconds;
				List<MonoBehaviour> scripts = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
				foreach (MonoBehaviour script in scripts) {
					if (!script.started && script.enabled) {
						script.started = true;
						Call(script, "Start");
					}
				}
				foreach (MonoBehaviour script in scripts) {
					if (script.started && script.enabled && script.gameObject.activeInHierarchy) Call(script, "Update");
				}
				foreach (Routine routine in routines.ToList()) {
					if (routine.frame < frame && routine.until <= time + 1e-6) {
						routines.Remove(routine);
						Resume(routine);
					}
				}
				foreach (Object obj in destroying.ToList()) Remove(obj);
				destroying.Clear();
			}
		}

		// Sets a serialized field, as a scene file does.
		public static void SetField (Object target, string field, object value) {
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
		}

		// An empty scene and empty PlayerPrefs, as at a new start of the game.
		public static void Reset () {
			foreach (GameObject obj in objects.ToList()) Remove(obj);
			destroying.Clear();
			routines.Clear();
			PlayerPrefs.prefs.Clear();
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		}

		internal static void Call (Component component, string method) {
			MethodInfo info = component is MonoBehaviour ? component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) : null;
			if (info != null) ((Action)info.CreateDelegate(typeof(Action), component))();
		}

		internal static void Resume (Routine routine) {
			if (routine.owner == null || !routine.body.MoveNext()) return;
			WaitForSeconds wait = routine.body.Current as WaitForSeconds;
			routine.frame = frame;
			routine.until = time + (wait == null ? 0 : wait.seconds);
			routines.Add(routine);
		}

		// OnDestroy runs once, before the object is gone.
		static void Remove (Object obj) {
			if (obj.destroyed) return;
			if (obj is Component component) {
				Call(component, "OnDestroy");
				obj.destroyed = true;
				component.gameObject.components.Remove(component);
				return;
			}
			GameObject gameObject = (GameObject)obj;
			foreach (Component part in gameObject.components.ToList()) Call(part, "OnDestroy");
			objects.Remove(gameObject);
			gameObject.transform.parent = null;
			foreach (Transform child in gameObject.transform.children.ToList()) Remove(child.gameObject);
			obj.destroyed = true;
			foreach (Component part in gameObject.components) part.destroyed = true;
		}
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text;
		public Color color = new Color(1, 1, 1, 1);
	}

	public class Image : Behaviour {
		public float fillAmount = 1;
	}
}
