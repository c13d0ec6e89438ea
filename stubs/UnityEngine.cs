// Plain stand-in for the Unity engine: only the types and members that the game's scripts call, plus Engine, which runs the frames.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3(float x, float y) : this(x, y, 0) { }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 left { get { return new Vector3(-1, 0, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		// Critically damped spring toward target over smoothTime, on this frame's deltaTime.
		public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 currentVelocity, float smoothTime)
		{
			float omega = 2f / Math.Max(0.0001f, smoothTime);
			float step = omega * Time.deltaTime;
			float decay = 1f / (1f + step + 0.48f * step * step + 0.235f * step * step * step);
			Vector3 change = current - target;
			Vector3 pull = (currentVelocity + change * omega) * Time.deltaTime;
			currentVelocity = (currentVelocity - pull * omega) * decay;
			return target + (change + pull) * decay;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
		}
	}

	public struct Quaternion
	{
		public static readonly Quaternion identity;
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static readonly System.Random source = new System.Random();
		public static int Range(int min, int max) { return source.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)source.NextDouble() * (max - min); }
		public static Vector3 insideUnitSphere
		{
			get
			{
				Vector3 p;
				do p = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
				while (p.x * p.x + p.y * p.y + p.z * p.z > 1);
				return p;
			}
		}
	}

	public enum KeyCode { Escape, LeftArrow, RightArrow, UpArrow, DownArrow }

	public enum AudioRolloffMode { Linear }

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 × 800 and writable here, while Unity reports the size of the real display.
		/// </summary>
		public static int width = 480, height = 800, sleepTimeout;
	}

	public static class PlayerPrefs
	{
		internal static SortedDictionary<string, object> values = new SortedDictionary<string, object>();
		static T Get<T>(string key, T unset) { object v; return values.TryGetValue(key, out v) && v is T ? (T)v : unset; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key) { return Get(key, 0); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
	}

	public static class Time
	{
		public static float deltaTime, timeScale = 1;
	}

	// The host sets this state for each frame; the frame step clears what lasts one frame.
	public static class Input
	{
		public static Vector3 mousePosition, acceleration;
		internal static bool down, up;
		internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>();
		/// <summary>
		/// The button argument is ignored, so every button reads the same state; Unity tracks each
		/// mouse button separately.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
		public static bool GetKey(KeyCode key) { return held.Contains(key) || pressed.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message.ToString()); }
	}

	public static class Application
	{
		public static int loadedLevel;
		public static string loadedLevelName;
		public static void LoadLevel(string name) { Engine.pending = name; }
		public static void LoadLevel(int index) { LoadLevel(Engine.Levels[index]); }
		public static void Quit() { Engine.quit = true; Engine.Log("quit"); }
		public static void OpenURL(string url) { Engine.Log("open " + url); }
	}

	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be copied here, since anything else throws
			// InvalidCastException. Each component is copied field by field with MemberwiseClone;
			// Unity's Instantiate also accepts components.
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.transform.position = position;
			copy.transform.localScale = source.transform.localScale;
			foreach (var c in source.components) copy.components.Add(c.CloneFor(copy));
			Engine.Objects.Add(copy);
			return copy;
		}

		public static void Destroy(Object o)
		{
			// Takes effect at once: the object leaves Engine.Objects now and its components are
			// flagged, while Unity destroys at the end of the frame.
			o.destroyed = true;
			var component = o as Component;
			if (component != null) component.gameObject.components.Remove(component);
			var gameObject = o as GameObject;
			if (gameObject == null) return;
			Engine.Objects.Remove(gameObject);
			foreach (var c in gameObject.components) c.destroyed = true;
		}
	}

	public class GameObject : Object
	{
		public string tag;
		public Transform transform;
		internal bool active = true;
		internal List<Component> components = new List<Component>();

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
		}

		public void SetActive(bool value) { active = value; }
		public T GetComponent<T>() where T : Component { return (T)components.Find(c => c is T); }

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal Component CloneFor(GameObject owner)
		{
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Transform : Component
	{
		public Vector3 position, localScale = new Vector3(1, 1, 1);
		public void Translate(Vector3 translation) { position = position + translation; }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
	}

	public class MonoBehaviour : Component
	{
		internal bool started;
		public AudioSource audio { get { return gameObject.GetComponent<AudioSource>(); } }
		public Camera camera { get { return gameObject.GetComponent<Camera>(); } }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Repeat(this, methodName, time, repeatRate); }
		public static void print(object message) { Debug.Log(message); }
	}

	// Orthographic view: half height 5, width from the screen's aspect.
	public class Camera : Component
	{
		const float halfHeight = 5;
		static float halfWidth { get { return halfHeight * Screen.width / Screen.height; } }

		public static Camera main
		{
			get { var o = Engine.Objects.Find(g => g.active && g.GetComponent<Camera>() != null); return o == null ? null : o.GetComponent<Camera>(); }
		}

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / (2 * halfWidth) + 0.5f, (p.y - c.y) / (2 * halfHeight) + 0.5f, p.z - c.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (v.x - 0.5f) * 2 * halfWidth, c.y + (v.y - 0.5f) * 2 * halfHeight, c.z + v.z);
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			return new Ray(ViewportToWorldPoint(new Vector3(point.x / Screen.width, point.y / Screen.height, 0)), new Vector3(0, 0, 1));
		}
	}

	public static class Physics
	{
		/// <summary>
		/// Ignores the ray's direction and tests only whether the origin's x and y fall inside a
		/// box the size of the object's localScale. The first match in Engine.Objects order wins,
		/// whereas Unity casts through 3D collider shapes and returns the nearest hit.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			hit = new RaycastHit();
			foreach (var o in Engine.Objects)
			{
				var c = o.GetComponent<Collider>();
				if (o.active && c != null && Engine.Overlap(o.transform, ray.origin, Vector3.zero))
				{
					hit.collider = c;
					return true;
				}
			}
			return false;
		}
	}

	public class AudioClip : Object { }
	public class Sprite : Object { }
	public class GUIStyle { public int fontSize; }
	public class Collider : Component { }
	public class Collider2D : Component { }
	public class Collision2D { public Collider2D collider; }
	public class GUIText : Component { public string text; }
	public class TextMesh : Component { }
	public class SpriteRenderer : Component { public Sprite sprite; }

	public class AudioSource : Component
	{
		public AudioRolloffMode rolloffMode;
		/// <summary>
		/// Only writes a log line and plays nothing; Stop does nothing.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { Engine.Log("sound " + clip.name); }
		public void Stop() { }
	}

	public static class GUI
	{
		internal static string typed;
		/// <summary>
		/// Draws no field. It returns the host's typed text during the frame it was given, and
		/// otherwise the text passed in.
		/// </summary>
		public static string TextField(Rect position, string text, GUIStyle style) { return typed ?? text; }
	}

	// The engine's own loop: the scene, the frame step, invokes, 2D collisions and level loads.
	public static class Engine
	{
		class Repeating { public MonoBehaviour target; public string method; public float due, rate; }

		public static List<GameObject> Objects = new List<GameObject>();
		public static string[] Levels;
		public static Action<string> Build;
		internal static TextWriter Out = Console.Out;
		internal static string pending;
		internal static bool quit;
		static float clock;
		static List<Repeating> repeating = new List<Repeating>();
		static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

		public static void Log(string line) { Out.WriteLine(line); }

		public static void Reset(TextWriter output)
		{
			Out = output;
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
			Input.acceleration = Input.mousePosition = Vector3.zero;
			Input.held.Clear();
			quit = false;
		}

		public static void Load(string level)
		{
			pending = null;
			Objects.Clear();
			repeating.Clear();
			touching.Clear();
			Application.loadedLevel = Array.IndexOf(Levels, level);
			Application.loadedLevelName = level;
			Build(level);
		}

		internal static void Repeat(MonoBehaviour target, string method, float delay, float rate)
		{
			repeating.Add(new Repeating { target = target, method = method, due = clock + delay, rate = rate });
		}

		public static void Step(float seconds)
		{
			Time.deltaTime = seconds * Time.timeScale;
			var fresh = Scripts().FindAll(s => !s.started);
			foreach (var s in fresh) s.started = true;
			// Awake and Start both run at the first Step after an object appears, Awake just
			// before Start, while Unity calls Awake as soon as the object is created or loaded.
			foreach (var s in fresh) Call(s, "Awake");
			foreach (var s in fresh) Call(s, "Start");
			foreach (var s in Scripts()) if (Live(s)) Call(s, "Update");
			clock += Time.deltaTime;
			foreach (var r in repeating.ToArray())
				for (; r.due <= clock + 0.001f && Live(r.target); r.due += r.rate) Call(r.target, r.method);
			Collide();
			foreach (var s in Scripts()) if (Live(s)) Call(s, "OnGUI");
			Input.down = Input.up = false;
			Input.pressed.Clear();
			GUI.typed = null;
			if (pending != null) Load(pending);
		}

		internal static bool Overlap(Transform a, Vector3 point, Vector3 size)
		{
			return Math.Abs(a.position.x - point.x) < (a.localScale.x + size.x) / 2
				&& Math.Abs(a.position.y - point.y) < (a.localScale.y + size.y) / 2;
		}

		static void Collide()
		{
			var bodies = Objects.FindAll(o => o.active && o.GetComponent<Collider2D>() != null);
			var now = new HashSet<(GameObject, GameObject)>();
			for (int i = 0; i < bodies.Count; i++)
				for (int j = i + 1; j < bodies.Count; j++)
				{
					GameObject a = bodies[i], b = bodies[j];
					// Contacts come from axis-aligned boxes the size of localScale.
					// OnCollisionEnter2D fires only in the first frame of an overlap, and no stay
					// or exit message is sent, unlike Unity's physics.
					if (!Overlap(a.transform, b.transform.position, b.transform.localScale)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Hit(a, b);
					Hit(b, a);
				}
			touching = now;
		}

		static void Hit(GameObject target, GameObject other)
		{
			var collision = new Collision2D { collider = other.GetComponent<Collider2D>() };
			foreach (var c in target.components.ToArray())
				if (c is MonoBehaviour) Call(c, "OnCollisionEnter2D", collision);
		}

		static List<MonoBehaviour> Scripts()
		{
			var scripts = new List<MonoBehaviour>();
			foreach (var o in Objects)
				if (o.active)
					foreach (var c in o.components)
						if (c is MonoBehaviour) scripts.Add((MonoBehaviour)c);
			return scripts;
		}

		static bool Live(MonoBehaviour s) { return s && s.gameObject && s.gameObject.active; }

		static void Call(object target, string method, params object[] args)
		{
			var m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke(target, args);
		}
	}
}
