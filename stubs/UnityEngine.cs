// Stand-in for the Unity engine: what src/ calls, and the host's part (Engine, Application.LoadLevel).
// Nothing is drawn or heard: Engine.Trigger plays a trigger contact, AudioSource and Animation count plays.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool dead;
		string n;
		public string name { get => this is Component c ? c.gameObject.name : n; set => n = value; }

		public static implicit operator bool(Object o) => o is not null && !(o is Component c ? c.gameObject : o).dead;

		// Removes the GameObject with its children.
		public static void Destroy(Object o)
		{
			// Destroying a Component removes nothing here, and a destroyed GameObject goes at
			// once. Unity removes just that component, and only at the end of the frame.
			foreach (var g in GameObject.all.ToArray())
				for (var t = g.transform; t != null; t = t.parent)
					if (t.gameObject == o) { GameObject.all.Remove(g); g.dead = true; }
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var from = ((Component)original).gameObject;
			var go = new GameObject(from.name + "(Clone)") { tag = from.tag };
			// Children are not copied, and the result is the clone's GameObject. Unity clones the
			// whole hierarchy and returns a component when given one.
			foreach (var c in from.components.Skip(1)) go.Add((Component)c.MemberwiseClone());
			go.transform.position = position;
			go.transform.rotation = rotation;
			return go;
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new();
		internal List<Component> components = new();
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			all.Add(this);
			AddComponent<Transform>();
		}

		public Transform transform => (Transform)components[0];
		public GameObject gameObject => this;
		public Collider collider => GetComponent<Collider>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Animation animation => GetComponent<Animation>();
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component, new() => Add(new T());

		internal T Add<T>(T c) where T : Component
		{
			c.gameObject = this;
			components.Add(c);
			// A new MonoBehaviour gets Awake and Start only at the next Engine.Frame. Unity calls
			// Awake inside AddComponent.
			if (c is MonoBehaviour b) Engine.pending.Add(b);
			return c;
		}

		public void SendMessage(string method, object value = null)
		{
			foreach (var c in components.ToArray()) Engine.Call(c, method, value);
		}

		/// <summary>
		/// Only the object's own flag is checked, so a child of an inactive parent is still found.
		/// Unity skips objects that are inactive in the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.activeSelf && g.tag == tag);
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public Collider collider => gameObject.collider;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.Start(new Engine.Routine { owner = this, it = routine });
		public void StartCoroutine(string method, object value = null) => StartCoroutine((IEnumerator)Engine.Call(this, method, value));

		public void InvokeRepeating(string method, float time, float repeatRate) =>
			Engine.Start(new Engine.Routine { owner = this, it = Repeat(method, time, repeatRate), invoke = true });

		IEnumerator Repeat(string method, float next, float rate)
		{
			for (next += Time.time; ; next += rate)
			{
				while (Time.time < next) yield return null;
				Engine.Call(this, method);
			}
		}

		public void CancelInvoke() => Engine.routines.RemoveAll(r => r.owner == this && r.invoke);
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;
	}

	public class Collider : Component { public bool enabled = true, isTrigger; }
	public class Rigidbody : Component { public float mass = 1, drag; public bool isKinematic; }
	public class Camera : Behaviour { }
	public class AudioSource : Component { internal int plays; public void Play() => plays++; }
	public class Animation : Component { internal int plays; public void Play() => plays++; }

	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 one => new(1, 1, 1);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity => new(0, 0, 0, 1);

		// Turns z toward forward with y up: a yaw about y after a pitch about x.
		public static Quaternion LookRotation(Vector3 forward)
		{
			float yaw = MathF.Atan2(forward.x, forward.z) / 2;
			float pitch = -MathF.Asin(forward.y / MathF.Sqrt(forward.x * forward.x + forward.y * forward.y + forward.z * forward.z)) / 2;
			float sy = MathF.Sin(yaw), cy = MathF.Cos(yaw), sx = MathF.Sin(pitch), cx = MathF.Cos(pitch);
			return new(cy * sx, sy * cx, -sy * sx, cy * cx);
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			float u = 1 - t, s = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -t : t;
			var q = new Quaternion(u * a.x + s * b.x, u * a.y + s * b.y, u * a.z + s * b.z, u * a.w + s * b.w);
			float l = MathF.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new(q.x / l, q.y / l, q.z / l, q.w / l);
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color red => new(1, 0, 0, 1);
		public static Color yellow => new(1, 0.92f, 0.016f, 1);
	}

	public class WaitForSeconds { internal float seconds; public WaitForSeconds(float seconds) => this.seconds = seconds; }
	public class AsyncOperation { public float progress; public bool isDone, allowSceneActivation; }
	public static class Time { public static float time, deltaTime, fixedDeltaTime = 0.02f, timeScale = 1; }

	public static class Application
	{
		public static string loadedLevelName = "";

		// Opens a scene: every object of the old one goes, with its coroutines and invokes.
		public static void LoadLevel(string name)
		{
			// The load finishes inside this call. Unity completes a LoadLevel in the next frame.
			foreach (var g in GameObject.all) g.dead = true;
			GameObject.all.Clear();
			Engine.pending.Clear();
			Engine.routines.Clear();
			loadedLevelName = name;
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			var op = new AsyncOperation();
			Engine.Start(new Engine.Routine { it = Load(op, name) });
			return op;
		}

		static IEnumerator Load(AsyncOperation op, string name)
		{
			while (op.progress < 0.9f)
			{
				// Progress goes 0.3 at the call, then 0.6 and 0.9 over two frames, and the scene
				// loads on the third frame. It never reaches 1, and allowSceneActivation is
				// ignored, unlike Unity, which holds at 0.9 while that flag is false.
				op.progress = Math.Min(op.progress + 0.3f, 0.9f);
				yield return null;
			}
			LoadLevel(name);
			op.isDone = true;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new();
		public static void SetInt(string key, int value) => ints[key] = value;
		/// <summary>
		/// Values live only in memory for the process, so they carry from one test to the next.
		/// Unity saves them between runs.
		/// </summary>
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
	}

	public static class Random
	{
		static readonly System.Random random = new();
		public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
	}

	public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }
	public static class Handheld { public static void Vibrate() => Console.WriteLine("Handheld: vibrated"); }

	public static class Screen { public static int sleepTimeout; }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	// The host's part: frames, trigger contacts and messages.
	public static class Engine
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator it; public bool invoke; public int frame; public float until; }

		internal static List<MonoBehaviour> pending = new();
		internal static List<Routine> routines = new();
		static int frames;

		// Calls a method by name, private or on a base class, with the value if it takes one.
		internal static object Call(object target, string method, object value = null)
		{
			for (var t = target.GetType(); t != null; t = t.BaseType)
			{
				var m = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) return m.Invoke(target, m.GetParameters().Length > 0 ? new[] { value } : null);
			}
			return null;
		}

		internal static void Start(Routine r)
		{
			routines.Add(r);
			Step(r);
		}

		// Runs a coroutine to its next yield; WaitForSeconds waits game time, any other yield one frame.
		static void Step(Routine r)
		{
			if ((r.owner == null || r.owner) && r.it.MoveNext())
			{
				r.frame = frames;
				r.until = Time.time + (r.it.Current is WaitForSeconds w ? w.seconds : 0);
			}
			else routines.Remove(r);
		}

		public static void Frame()
		{
			frames++;
			Time.time += Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			var added = pending.ToArray();
			pending.Clear();
			foreach (var b in added) Call(b, "Awake");
			foreach (var b in added) Call(b, "Start");
			var behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
			foreach (var method in new[] { "FixedUpdate", "Update", "LateUpdate" })
				foreach (var b in behaviours)
					if (b && b.enabled && b.gameObject.activeSelf) Call(b, method);
			foreach (var r in routines.ToArray())
				if (routines.Contains(r) && frames > r.frame && Time.time >= r.until) Step(r);
		}

		public static void Run(float seconds)
		{
			for (float end = Time.time + seconds; Time.time < end;) Frame();
		}

		public static void Trigger(Collider zone, Collider other, bool enter)
		{
			if (zone.enabled && zone.gameObject.activeSelf)
				zone.gameObject.SendMessage(enter ? "OnTriggerEnter" : "OnTriggerExit", other);
		}
	}
}

namespace UnityEngine.SocialPlatforms { }
