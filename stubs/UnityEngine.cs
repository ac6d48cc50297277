// Stand-in for the Unity engine (UnityEngine 4 API): only the members that src/ and the start call.
// It keeps the engine's bookkeeping (scene objects, tags, components, frames, GUI hit tests, prefs)
// and simulates no physics: the host sets velocities and positions and reports contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
	/// <summary>The engine's loop and the host's hooks into it.</summary>
	public static class Engine
	{
		public static TextWriter output = Console.Out;
		public static Action<string> build;		// the host builds the named scene
		public static bool quit;
		public static Vector3? click;			// a click this frame, in screen pixels from the top left

		public static void Print(string line) { output.WriteLine(line); }

		public static void Reset()
		{
			GameObject.scene.Clear();
			PlayerPrefs.DeleteAll();
			Input.acceleration = Vector3.zero;
			Input.axes.Clear();
			Input.buttons.Clear();
			Input.keys.Clear();
			Screen.width = 1280;
			Screen.height = 800;
			quit = false;
			click = null;
		}

		public static void Frame()
		{
			var all = GameObject.scene.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			// Awake runs at the start of the next Frame here, where Unity calls it when the
			// component is added to an active object.
			foreach (var b in all.Where(b => !b.awoken)) { b.awoken = true; b.Call("Awake"); }
			foreach (var b in all.Where(b => !b.started)) { b.started = true; b.Call("Start"); }
			// FixedUpdate runs exactly once a frame here, where Unity calls it zero or more times
			// a frame to keep a fixed physics step.
			foreach (var b in all) b.Call("FixedUpdate");
			foreach (var b in all) b.Call("Update");
			GUI.drawn.Clear();
			foreach (var b in all) { GUI.matrix = Matrix4x4.identity; b.Call("OnGUI"); }
			Input.keys.Clear();
			click = null;
			Load();
		}

		/// <summary>Carries out a pending LoadLevel: the scene's objects go and the host builds the next.</summary>
		public static void Load()
		{
			string next = Application.pending;
			if (next == null) return;
			Application.pending = null;
			GameObject.scene.Clear();
			Application.loadedLevel = Array.IndexOf(Application.levels, next);
			Print("scene " + next);
			build(next);
		}
	}

	public class Object
	{
		public virtual string name { get; set; }
		/// <summary>
		/// Any non-null reference is true here; in Unity a destroyed object is false too.
		/// </summary>
		public static implicit operator bool(Object o) { return o != null; }
		public override string ToString() { return name; }
	}

	public class GameObject : Object
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		public string tag = "Untagged";
		public readonly List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) { return components.Find(type.IsInstanceOfType); }

		/// <summary>
		/// Only whole names match here, where Unity's Find also takes a path such as "a/b" and
		/// skips inactive objects.
		/// </summary>
		public static GameObject Find(string name) { return scene.Find(g => g.name == name); }
		/// <summary>
		/// A tag that no object has gives null here for any string, unlike Unity, which throws for
		/// a tag that is not defined.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return scene.Find(g => g.tag == tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.FindAll(g => g.tag == tag).ToArray(); }

		public void SendMessage(string method, object value)
		{
			// A message that no behaviour takes is dropped here, where Unity, with default
			// options, logs an error.
			foreach (var b in components.OfType<MonoBehaviour>().ToList()) b.Call(method, value);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
		public Collider collider { get { return gameObject.collider; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
	}

	public class Behaviour : Component { }

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		/// <summary>Calls a message by name, private or not, as the engine and SendMessage do.</summary>
		internal void Call(string method, params object[] args)
		{
			var m = GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
			if (m != null) m.Invoke(this, args);
		}
	}

	public class Transform : Component
	{
		private Vector3 at;
		private Transform above;
		private readonly List<Transform> children = new List<Transform>();
		/// <summary>
		/// This is a plain field: setting it turns and moves no child, unlike Unity, where children
		/// follow the parent's rotation.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		/// <summary>World position; children move with it.</summary>
		public Vector3 position
		{
			get { return at; }
			set { var d = value - at; at = value; foreach (var c in children) c.position += d; }
		}
		public Vector3 up { get { return rotation * Vector3.up; } }

		/// <summary>Setting a parent keeps the world position.</summary>
		public Transform parent
		{
			get { return above; }
			set { if (above != null) above.children.Remove(this); above = value; if (value != null) value.children.Add(this); }
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 centerOfMass;
		public bool isKinematic;
	}

	/// <summary>A box of the size the host gives, centred on its object.</summary>
	public class Collider : Component
	{
		public Vector3 size;
		/// <summary>
		/// The box ignores rotation here, unlike Unity, whose world-space bounds enclose a turned
		/// collider.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class WheelCollider : Collider
	{
		public float motorTorque, brakeTorque, steerAngle, radius, suspensionDistance, rpm;
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	public struct Bounds
	{
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
		public Vector3 min { get { return center - size / 2; } }
		public Vector3 max { get { return center + size / 2; } }
		public bool Contains(Vector3 p)
		{
			Vector3 lo = min, hi = max;
			return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The ray against the boxes of the scene's colliders, wheel colliders left out.
		/// A box that holds the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance)
		{
			var d = direction.normalized;
			float best = float.MaxValue;
			foreach (var c in GameObject.scene.SelectMany(g => g.components).OfType<Collider>())
			{
				if (c is WheelCollider) continue;
				Vector3 min = c.bounds.min, max = c.bounds.max;
				float near = float.MinValue, far = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float o = origin[i], v = d[i], lo = min[i], hi = max[i];
					if (v == 0) { if (o < lo || o > hi) far = -1; continue; }
					float t1 = (lo - o) / v, t2 = (hi - o) / v;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near >= 0 && near <= far && near <= distance && near < best) best = near;
			}
			hit = new RaycastHit { point = origin + d * best };
			return best != float.MaxValue;
		}
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float this[int i] { get { return i == 0 ? x : i == 1 ? y : z; } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		/// <summary>
		/// A zero vector gives NaN here, where Unity returns the zero vector for one too short to
		/// normalize.
		/// </summary>
		public Vector3 normalized { get { return this / magnitude; } }
		internal N.Vector3 n { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 From(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0, 1); }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator /(Vector3 a, float f) { return new Vector3(a.x / f, a.y / f, a.z / f); }
		public static bool operator ==(Vector3 a, Vector3 b) { return (a - b).magnitude < 1e-5f; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals(object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode() { return n.GetHashCode(); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Quaternion
	{
		internal N.Quaternion q;
		public static Quaternion identity { get { return new Quaternion { q = N.Quaternion.Identity }; } }
		/// <summary>Degrees about z, then x, then y.</summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			const float rad = (float)(Math.PI / 180);
			return new Quaternion { q = N.Quaternion.CreateFromYawPitchRoll(y * rad, x * rad, z * rad) };
		}
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion { q = a.q * b.q }; }
		public static Vector3 operator *(Quaternion a, Vector3 v) { return Vector3.From(N.Vector3.Transform(v.n, a.q)); }
		public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2}, {3:F2})", q.X, q.Y, q.Z, q.W); }
	}

	public struct Matrix4x4
	{
		internal N.Matrix4x4 m;
		public static Matrix4x4 identity { get { return new Matrix4x4 { m = N.Matrix4x4.Identity }; } }
		public static Matrix4x4 TRS(Vector3 pos, Quaternion rot, Vector3 scale)
		{
			return new Matrix4x4 { m = N.Matrix4x4.CreateScale(scale.n) * N.Matrix4x4.CreateFromQuaternion(rot.q) * N.Matrix4x4.CreateTranslation(pos.n) };
		}
		public Vector3 MultiplyPoint(Vector3 p) { return Vector3.From(N.Vector3.Transform(p.n, m)); }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return Math.Min(a, b); }
	}

	public enum KeyCode { Escape, R, F1 }

	/// <summary>The host sets the device's state; keys last one frame, pressed and released.</summary>
	public static class Input
	{
		public static Vector3 acceleration;
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static readonly HashSet<string> buttons = new HashSet<string>();
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetButton(string name) { return buttons.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// This is true whenever GetKeyDown is, on the press itself, where Unity's is true in the
		/// frame the key is released.
		/// </summary>
		public static bool GetKeyUp(KeyCode key) { return keys.Contains(key); }
	}

	public static class Time
	{
		/// <summary>
		/// This is a fixed 0.02 s every frame, where Unity's is the measured length of the last
		/// frame.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}

	public static class Screen
	{
		public static int width = 1280, height = 800, sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Application
	{
		public static string[] levels = new string[0];	// the build list, from the host
		public static int loadedLevel;
		public static bool runInBackground;
		internal static string pending;
		public static int levelCount { get { return levels.Length; } }
		public static void LoadLevel(string name) { pending = name; }
		public static void LoadLevel(int index) { pending = levels[index]; }
		/// <summary>
		/// Prints the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Engine.Print("url " + url); }
		public static void Quit() { Engine.Print("quit"); Engine.quit = true; }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static void DeleteAll() { prefs.Clear(); }
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) ? (int)v : 0; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static string GetString(string key) { object v; return prefs.TryGetValue(key, out v) ? (string)v : ""; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Print("log " + message); }
	}

	public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }

	/// <summary>Immediate-mode GUI: each call of the last frame is kept with its rect in screen pixels.</summary>
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static int depth;
		public static readonly List<string> drawn = new List<string>();
		private static GUISkin current = new GUISkin();
		public static GUISkin skin { get { return current; } set { current = value ?? new GUISkin(); } }

		public static void DrawTexture(Rect rect, Texture image, ScaleMode mode, bool alphaBlend = true, float imageAspect = 0) { Draw("texture", rect, image?.name); }
		public static bool Button(Rect rect, Texture image, GUIStyle style) { return Draw("button", rect, image?.name); }
		public static bool Button(Rect rect, string text, GUIStyle style) { return Draw("button", rect, text != "" ? text : style?.name); }
		public static void Label(Rect rect, string text, GUIStyle style) { Draw("label", rect, text != "" ? text : style?.name); }

		/// <summary>Records the call and tells whether this frame's click falls inside its rect.</summary>
		private static bool Draw(string kind, Rect rect, string what)
		{
			Vector3 a = matrix.MultiplyPoint(new Vector3(rect.x, rect.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(rect.x + rect.width, rect.y + rect.height, 0));
			drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1} {2:0.#} {3:0.#} {4:0.#} {5:0.#}", kind, what, a.x, a.y, b.x - a.x, b.y - a.y));
			Vector3? c = Engine.click;
			return c.HasValue && c.Value.x >= a.x && c.Value.x < b.x && c.Value.y >= a.y && c.Value.y < b.y;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle label = "label";
	}

	public class GUIStyle
	{
		public string name;
		public static implicit operator GUIStyle(string name) { return new GUIStyle { name = name }; }
	}

	public class GUITexture : Behaviour
	{
		public Rect pixelInset;
	}

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// Width and height are ignored here; Unity makes a texture of that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class HideInInspector : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		public readonly Type type;
		public RequireComponent(Type type) { this.type = type; }
	}
}
