// Stands in for Unity (not on these machines): the running scene and its frame, time, input, preferences and levels.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> loaded = new List<string>(), sounds = new List<string>();
		public static bool quit;
		internal static string pendingScene;
		internal static readonly List<(Object obj, float time)> destroys = new List<(Object, float)>();
		private static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		private const BindingFlags members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		public static void Load(string scene) {
			clearScene();
			loaded.Add(scene);
			scenes[scene]();
		}

		private static void clearScene() {
			objects.Clear();
			destroys.Clear();
			touching.Clear();
		}

		// Takes an object out of the scene, to be instantiated later.
		public static GameObject Prefab(GameObject prefab) {
			remove(prefab);
			return prefab;
		}

		// Empties the scene and the engine's state, as a new start of the game.
		public static void Reset() {
			clearScene();
			loaded.Clear();
			sounds.Clear();
			quit = false;
			pendingScene = null;
			Time.time = 0;
			PlayerPrefs.values.Clear();
			Input.Reset();
			GUI.drawn.Clear();
		}

		public static void Frame() {
			List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
			// Start goes to every new script here, enabled or not, while Unity calls Start only
			// once a script is enabled.
			foreach (MonoBehaviour script in scripts.Where(s => !s.started)) {
				script.started = true;
				call(script, "Start");
			}
			foreach (MonoBehaviour script in scripts.Where(s => s.enabled))
				call(script, "Update");
			triggers();
			// As in Unity, a click is its own OnGUI pass before the one that draws.
			for (int pass = GUI.click == null ? 1 : 0; pass < 2; pass++) {
				GUI.drawn.Clear();
				foreach (MonoBehaviour script in scripts.Where(s => s.enabled))
					call(script, "OnGUI");
				GUI.click = null;
			}
			Input.EndFrame();
			foreach (var due in destroys.Where(d => d.time <= Time.time).ToList()) {
				destroys.Remove(due);
				if (due.obj is GameObject gameObject)
					remove(gameObject);
				else if (due.obj is Component component)
					component.gameObject.components.Remove(component);
			}
			Time.time += Time.deltaTime;
			if (pendingScene != null) {
				string scene = pendingScene;
				pendingScene = null;
				Load(scene);
			}
		}

		// Sends OnTriggerEnter to the scripts of both objects when two enabled boxes start to overlap.
		// As in Unity, one of them must move with a Rigidbody, and a body's own colliders never meet.
		private static void triggers() {
			// Every enabled box acts as a trigger here, with no isTrigger flag, and only entering
			// is sent. Unity sends OnTriggerEnter only when one of the colliders is a trigger, and
			// it also sends stay and exit.
			List<BoxCollider> boxes = objects.SelectMany(o => o.components.OfType<BoxCollider>()).Where(b => b.enabled).ToList();
			List<Rigidbody> bodies = boxes.Select(body).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++)
					if (bodies[i] != bodies[j] && boxes[i].overlaps(boxes[j]) && now.Add((boxes[i], boxes[j])) && !touching.Contains((boxes[i], boxes[j]))) {
						Send(boxes[i].gameObject, "OnTriggerEnter", boxes[j]);
						Send(boxes[j].gameObject, "OnTriggerEnter", boxes[i]);
					}
			touching = now;
		}

		private static Rigidbody body(Component collider) {
			for (Transform t = collider.transform; t != null; t = t.parent)
				if (t.GetComponent<Rigidbody>() != null)
					return t.GetComponent<Rigidbody>();
			return null;
		}

		internal static bool Send(GameObject target, string method, object value) {
			bool received = false;
			foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList()) {
				MethodInfo m = script.GetType().GetMethod(method, members);
				if (m == null)
					continue;
				received = true;
				invoke(script, m, m.GetParameters().Length == 0 ? null : new[] { value });
			}
			return received;
		}

		private static void call(MonoBehaviour script, string method) {
			MethodInfo m = script.GetType().GetMethod(method, members);
			if (m != null)
				invoke(script, m, null);
		}

		// As Unity does, an exception in a script is logged and the frame goes on.
		private static void invoke(MonoBehaviour script, MethodInfo m, object[] args) {
			try {
				m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, args, null);
			} catch (Exception e) {
				Debug.Log(e);
			}
		}

		private static void remove(GameObject gameObject) {
			gameObject.transform.parent = null;
			foreach (Transform t in all(gameObject.transform))
				objects.Remove(t.gameObject);
		}

		private static IEnumerable<Transform> all(Transform t) => new[] { t }.Concat(t.children.SelectMany(all));

		// Clones a GameObject with its children and components; references inside it point at the clones.
		internal static GameObject Clone(GameObject original) {
			var map = new Dictionary<Object, Object>();
			GameObject copy = copyOf(original, null, map);
			foreach (Component component in map.Values.OfType<Component>())
				foreach (FieldInfo field in fields(component.GetType()))
					if (field.GetValue(component) is Object value && map.TryGetValue(value, out Object clone))
						field.SetValue(component, clone);
			return copy;
		}

		private static GameObject copyOf(GameObject original, Transform parent, Dictionary<Object, Object> map) {
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component component in original.components.Where(c => !(c is Transform))) {
				Component clone = (Component)Activator.CreateInstance(component.GetType(), true);
				foreach (FieldInfo field in fields(component.GetType()))
					field.SetValue(clone, field.GetValue(component));
				if (clone is MonoBehaviour script)
					script.started = false;
				clone.gameObject = copy;
				copy.components.Add(clone);
				map[component] = clone;
			}
			foreach (Transform child in original.transform.children)
				copyOf(child.gameObject, copy.transform, map);
			return copy;
		}

		private static IEnumerable<FieldInfo> fields(Type type) {
			for (; type != typeof(Component); type = type.BaseType)
				foreach (FieldInfo field in type.GetFields(members | BindingFlags.DeclaredOnly))
					yield return field;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		/// <summary>
		/// Each frame is exactly 0.02 game seconds here, while Unity's deltaTime is the measured
		/// length of the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
	}

	public static class Screen {
		/// <summary>
		/// The screen is always 1024 by 768 here, unlike Unity's, which reports the real window.
		/// </summary>
		public static int width => 1024;
		public static int height => 768;
		public static bool showCursor;
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Preferences live only in memory here until Reset clears them, while Unity's PlayerPrefs
		/// are saved and outlive the game.
		/// </summary>
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out object v) ? (int)v : 0;
		public static float GetFloat(string key) => values.TryGetValue(key, out object v) ? (float)v : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
	}

	public static class Application {
		// The scene is swapped at the end of the frame.
		public static void LoadLevel(string name) => Engine.pendingScene = name;
		public static void Quit() => Engine.quit = true;
	}

	public static class Debug {
		public static void Log(object message) => Console.Error.WriteLine(message);
	}

	public static class Resources {
		public static Object Load(string name) => Engine.resources.TryGetValue(name, out Object asset) ? asset : null;
	}

	public enum KeyCode { Escape }

	// Keys, buttons and axes by the names the scripts use; the player sets them.
	public static class Input {
		private static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector3 mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);

		public static void Press(string name) {
			held.Add(name);
			down.Add(name);
		}

		public static void Release(string name) {
			held.Remove(name);
			up.Add(name);
		}

		public static void SetAxis(string name, float value) => axes[name] = value;

		internal static void EndFrame() {
			down.Clear();
			up.Clear();
		}

		internal static void Reset() {
			EndFrame();
			held.Clear();
			axes.Clear();
			mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		}

		public static bool GetKeyDown(string name) => down.Contains(name);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key.ToString());
		public static bool GetButton(string name) => held.Contains(name);
		public static bool GetButtonDown(string name) => down.Contains(name);
		public static bool GetButtonUp(string name) => up.Contains(name);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
	}
}
