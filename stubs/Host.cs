// Stand-in for the Unity engine: the host calls that Unity has no name for (scenes, frames, input,
// platform, screen), all in this one place, and the engine loop.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public static class Host {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string level;
		public static List<GameObject> objects = new List<GameObject>();
		// What OnGUI drew in the last frame.
		public static List<string> draws = new List<string>();

		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static bool isMouseHeld;
		public static RuntimePlatform platform;
		public static int screenWidth = 1280;
		public static int screenHeight = 720;
		internal static string pendingLevel;

		/// <summary>
		/// Starts afresh in a scene: no objects, preferences or input left, the clock at 0, and the first
		/// frame run.
		/// </summary>
		public static void Start(string scene) {
			foreach(GameObject o in objects) { o.destroyed = true; }
			objects.Clear();
			PlayerPrefs.ints.Clear();
			Physics2D.ignored.Clear();
			axes.Clear();
			touches = new Touch[0];
			isMouseHeld = false;
			platform = RuntimePlatform.WindowsPlayer;
			Time.time = 0;
			Time.timeScale = 1;
			Load(scene);
			Frames(1);
		}

		/// <summary>
		/// A touch held at a point, in pixels from the bottom left: it begins, then moves or stays.
		/// </summary>
		public static void Touch(float x, float y) {
			TouchPhase phase = touches.Length > 0 ? TouchPhase.Moved : TouchPhase.Began;
			touches = new[] { new Touch { position = new Vector2(x, y), phase = phase } };
		}

		public static void Frames(int count) {
			for(int i = 0; i < count; i++) {
				Time.deltaTime = Physics2D.step * Time.timeScale;
				Time.time += Time.deltaTime;
				Send(null);
				if(Time.timeScale > 0) {
					Send("FixedUpdate");
					Physics2D.Step();
				}
				Send("Update");
				Send("LateUpdate");
				draws.Clear();
				Send("OnGUI");
				for(int t = 0; t < touches.Length; t++) { touches[t].phase = TouchPhase.Stationary; }
				if(pendingLevel != null) { Load(pendingLevel); }
			}
		}

		/// <summary>
		/// "/Parent/Child" for a child of a root object.
		/// </summary>
		public static string Path(GameObject o) {
			return (o.transform.parent == null ? "" : Path(o.transform.parent.gameObject)) + "/" + o.name;
		}

		internal static void Destroy(GameObject o) {
			o.destroyed = true;
			objects.Remove(o);
			foreach(Transform child in o.transform.children.ToArray()) { Destroy(child.gameObject); }
		}

		// The old screen and every object not kept go, the scene's builder runs, and each of its
		// behaviours wakes.
		static void Load(string scene) {
			pendingLevel = null;
			draws.Clear();
			foreach(GameObject o in objects.Where(o => !o.kept).ToArray()) { Destroy(o); }
			Physics2D.ignored.RemoveWhere(pair => !pair.Item1 || !pair.Item2);
			int kept = objects.Count;
			level = scene;
			scenes[scene]();
			foreach(GameObject o in objects.Skip(kept).ToArray()) {
				if(!o.destroyed) { o.SendMessage("Awake"); }
			}
		}

		// Enabled behaviours of live objects; Start comes first for one that has not started.
		static void Send(string message) {
			foreach(GameObject o in objects.ToArray()) {
				foreach(MonoBehaviour behaviour in o.components.OfType<MonoBehaviour>().ToArray()) {
					if(o.destroyed || !behaviour.enabled) { continue; }
					if(!behaviour.started) {
						behaviour.started = true;
						behaviour.Call("Start");
					}
					if(message != null) { behaviour.Call(message); }
				}
			}
		}
	}
}
