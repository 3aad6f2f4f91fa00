// Stand-in for the Unity engine: its objects, components and static services, only the members that
// the game calls. Nothing is drawn; the host prints what would be.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		// False once the object, or a component's game object, is destroyed, as in Unity.
		public static implicit operator bool(Object o) { return o != null && !(o is Component c ? c.gameObject : o).destroyed; }

		/// <summary>
		/// Destroys at once and takes only game objects, so a component argument fails the cast;
		/// Unity's DestroyObject waits until the end of the frame and also accepts components.
		/// </summary>
		public static void DestroyObject(Object obj) { Host.Destroy((GameObject)obj); }
		public static void DontDestroyOnLoad(Object target) { ((GameObject)target).kept = true; }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		internal List<Component> components = new List<Component>();
		internal bool kept;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Host.objects.Add(this);
		}

		/// <summary>
		/// A name with '/' is a path of names: from a root when it starts with '/', else from any object.
		/// </summary>
		public static GameObject Find(string name) {
			return Host.objects.FirstOrDefault(o => name.StartsWith("/") ? Host.Path(o) == name : Host.Path(o).EndsWith("/" + name));
		}
		public static GameObject FindGameObjectWithTag(string tag) { return Host.objects.FirstOrDefault(o => o.tag == tag); }

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public T AddComponent<T>() where T : Component, new() {
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		/// <summary>
		/// A name that no behaviour defines is passed over silently; Unity by default logs an error
		/// when no receiver is found.
		/// </summary>
		public void SendMessage(string methodName, object value = null) {
			foreach(MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray()) {
				behaviour.Call(methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Unity's messages are private methods found by name.
		internal void Call(string methodName, object value = null) {
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null) {
				object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
				method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
		}
	}

	/// <summary>
	/// Parents only offset their children's positions; rotation and scale are kept but not applied.
	/// </summary>
	public class Transform : Component {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Quaternion rotation;
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null) { parentTransform.children.Remove(this); }
				parentTransform = value;
				if(value != null) { value.children.Add(this); }
			}
		}
		public Vector3 position {
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		/// <summary>
		/// Matches only a direct child's exact name; Unity also accepts a path such as "a/b".
		/// </summary>
		public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
	}

	public class Sprite : Object {}
	public class Texture : Object {}
	public class AudioClip : Object {}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioSource : Component {
		/// <summary>
		/// Prints the clip's name instead of playing it.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Console.WriteLine("PlayOneShot " + clip.name); }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5;

		public static Camera main { get { return GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>(); } }

		public Vector3 ScreenToWorldPoint(Vector3 position) {
			Vector3 centre = transform.position;
			return new Vector3(centre.x + (position.x / Screen.width * 2 - 1) * halfWidth, centre.y + (position.y / Screen.height * 2 - 1) * orthographicSize, centre.z + position.z);
		}

		internal float halfWidth { get { return orthographicSize * Screen.width / Screen.height; } }
	}

	public static class GeometryUtility {
		public static Plane[] CalculateFrustumPlanes(Camera camera) {
			float halfHeight = camera.orthographicSize;
			float halfWidth = camera.halfWidth;
			Vector3 centre = camera.transform.position;
			// Near and far at Unity's default clip distances, 0.3 and 1000.
			float[] distances = { halfWidth - centre.x, halfWidth + centre.x, halfHeight - centre.y, halfHeight + centre.y, -centre.z - 0.3f, centre.z + 1000 };
			return distances.Select(d => new Plane { distance = d }).ToArray();
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>
	/// Unity also has Ended and Canceled; here a lifted touch just leaves Host.touches.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary }

	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input {
		public static Touch[] touches { get { return Host.touches; } }
		public static Vector3 mousePosition { get { return Host.mousePosition; } }

		public static float GetAxis(string axisName) { return Host.axes.TryGetValue(axisName, out float value) ? value : 0; }
		/// <summary>
		/// The button index is ignored, so every button reads as the one mouse state; Unity tells
		/// buttons 0, 1 and 2 apart.
		/// </summary>
		public static bool GetMouseButton(int button) { return Host.isMouseHeld; }
	}

	public enum RuntimePlatform { WindowsEditor, WindowsPlayer, IPhonePlayer, Android }

	public static class Application {
		public static RuntimePlatform platform { get { return Host.platform; } }

		public static void LoadLevel(string name) {
			Console.WriteLine("LoadLevel " + name);
			Host.pendingLevel = name;
		}
		public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Screen {
		public static int width { get { return Host.screenWidth; } }
		public static int height { get { return Host.screenHeight; } }
	}

	public static class GUI {
		public static void DrawTexture(Rect position, Texture image) { Host.draws.Add(position + " " + image.name); }
	}

	public static class Resources {
		/// <summary>
		/// Reads the files under Resources/path beside the program, in name order.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object, new() {
			string[] files = Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path));
			return files.OrderBy(f => f, StringComparer.Ordinal).Select(f => new T { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Held only in memory while the process runs; Unity saves preferences so that they last
		/// across runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();

		public static void SetInt(string key, int value) { ints[key] = value; }
		public static int GetInt(string key) { return ints.TryGetValue(key, out int value) ? value : 0; }
	}
}
