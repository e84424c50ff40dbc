// Stand-in for the Unity engine, not the engine: the types and members that the game's scripts call,
// one scene list and a frame loop that sends the engine's messages. No physics and no drawing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		// A copy with the original's tag, active state and copies of its components, Transform too.
		public static GameObject Instantiate(GameObject original)
		{
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.activeSelf = original.activeSelf;
			copy.components.Clear();
			foreach (Component c in original.components)
			{
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			return copy;
		}

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = Instantiate(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public string name;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag is not
		/// defined in the project's tag list.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get { return GetComponent<Transform>(); } }
		public bool activeSelf { get; internal set; } = true;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add(this);
		}

		public void SetActive(bool value) { activeSelf = value; }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public void SendMessage(string methodName, object value)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Engine.Call(c, methodName, value);
			if (!received)
				Debug.Log("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class MonoBehaviour : Component { }

	public class Collider2D : Component { }

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Here localRotation is the same value as rotation, and parent moves nothing, unlike
		/// Unity, where local values are relative to the parent transform.
		/// </summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Vector2
	{
		public float x, y;

		public static implicit operator Vector2(Vector3 v) { return new Vector2 { x = v.x, y = v.y }; }
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		// Degrees, turned about z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			float h = MathF.PI / 360f, cx = MathF.Cos(x * h), sx = MathF.Sin(x * h), cy = MathF.Cos(y * h), sy = MathF.Sin(y * h), cz = MathF.Cos(z * h), sz = MathF.Sin(z * h);
			return new Quaternion(cy * sx * cz + sy * cx * sz, sy * cx * cz - cy * sx * sz, cy * cx * sz - sy * sx * cz, cy * cx * cz + sy * sx * sz);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Math.Clamp(t, 0f, 1f);
			float d = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w, sign = d < 0 ? -1 : 1, wa = 1 - t, wb = t;
			float angle = MathF.Acos(Math.Min(d * sign, 1f));
			if (angle > 0.001f)
			{
				wa = MathF.Sin(wa * angle) / MathF.Sin(angle);
				wb = MathF.Sin(t * angle) / MathF.Sin(angle);
			}
			wb *= sign;
			return new Quaternion(wa * a.x + wb * b.x, wa * a.y + wb * b.y, wa * a.z + wb * b.z, wa * a.w + wb * b.w);
		}
	}

	public static class Mathf
	{
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random
	{
		static System.Random source = new System.Random();

		public static void InitState(int seed) { source = new System.Random(seed); }

		// Floats take max too; ints stop short of it.
		public static float Range(float min, float max) { return min + (max - min) * source.Next(16777217) / 16777216f; }

		public static int Range(int min, int max) { return source.Next(min, max); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		/// <summary>
		/// The width is fixed at 800 in this stub, unlike Unity, which reports the window's pixel
		/// width.
		/// </summary>
		public static int width = 800;
	}

	// What is touched or pressed is set by the host.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static bool[] mouseButtons = new bool[3];
		public static Vector3 mousePosition;
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetMouseButton(int button) { return mouseButtons[button]; }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Engine
	{
		public static readonly List<GameObject> scene = new List<GameObject>();
		static readonly HashSet<(Component, string)> begun = new HashSet<(Component, string)>();

		// One frame of 0.02 s: on each active GameObject each MonoBehaviour gets Awake once, then
		// Start once, then Update and FixedUpdate, each found by name as the engine sends them.
		public static void Frame()
		{
			// Every frame lasts exactly 0.02 s here, and Awake waits for the next frame. In Unity,
			// deltaTime varies, Awake runs as an active object is created, and FixedUpdate runs on
			// its own timestep before Update, zero or more times a frame.
			Time.deltaTime = 0.02f;
			Time.time += 0.02f;
			foreach (string message in new[] { "Awake", "Start", "Update", "FixedUpdate" })
				foreach (GameObject g in scene.ToArray())
					foreach (Component c in g.components.ToArray())
						if (g.activeSelf && c is MonoBehaviour && (message.EndsWith("Update") || begun.Add((c, message))))
							Call(c, message, null);
		}

		internal static bool Call(Component c, string message, object value)
		{
			MethodInfo m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null)
				return false;
			m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			return true;
		}
	}
}
