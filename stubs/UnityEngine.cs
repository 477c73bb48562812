// Stand-in for the Unity engine: only what the game calls. No renderer, no physics, no editor;
// Engine.Step() runs one frame as the Unity player would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}
	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 forward => new(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a) => a * -1;
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public static float Distance(Vector3 a, Vector3 b)
		{
			Vector3 d = a + -b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
	}
	public struct Quaternion
	{
		internal float yaw;
	}
	public struct Rect
	{
		float x, y, w, h;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; w = width; h = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + w && p.y >= y && p.y < y + h;
	}
	public enum KeyCode { None, LeftArrow, RightArrow, Escape }
	public static class Screen
	{
		public static int width = 1280, height = 720;
	}
	public static class Random
	{
		static System.Random r = new();
		// a field, so that a test can choose what the dice give
		public static Func<int, int, int> Range = r.Next;
	}
	public static class Time
	{
		public static float time, timeScale = 1;
		/// <summary>
		/// deltaTime is a fixed 0.02 seconds times timeScale in this stub, whereas Unity measures
		/// the real frame time.
		/// </summary>
		public static float deltaTime => 0.02f * timeScale;
	}
	public static class Input
	{
		// what happened this frame: set by the host, cleared by Engine.Step
		public static bool mouse, any;
		public static KeyCode key;
		public static Vector3 mousePosition;
		public static bool anyKeyDown => any || mouse;
		/// <summary>
		/// The button number is ignored here; Unity reports only the button asked for.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouse;
		public static bool GetKeyDown(KeyCode k) => key == k;
	}
	public class WaitForSeconds
	{
		public float t;
		public WaitForSeconds(float s) => t = Time.time + s;
	}
	public class Object
	{
		public string name;
		public static void Destroy(GameObject o, float t = 0) => Engine.dead.Add((o, Time.time + t));
		/// <summary>
		/// Only the owner's activeSelf is checked, so children of an inactive parent still count,
		/// unlike Unity, which skips objects inactive in the hierarchy.
		/// </summary>
		public static T[] FindObjectsOfType<T>() => Engine.all.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<T>()).ToArray();
		public static GameObject Instantiate(GameObject o, Vector3 position, Quaternion rotation)
		{
			Dictionary<object, object> m = new();
			void Copy(GameObject g)
			{
				m[g] = g.MemberwiseClone();
				foreach (Component c in g.components)
					m[c] = c.MemberwiseClone();
				foreach (Transform t in g.transform.children)
					Copy(t.gameObject);
			}
			Copy(o);
			foreach (object v in m.Values)
				for (Type t = v.GetType(); t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object x = f.GetValue(v);
						if (x is IList l && x is not Array)
						{
							IList n = (IList)Activator.CreateInstance(f.FieldType);
							foreach (object e in l)
								n.Add(m.GetValueOrDefault(e, e));
							f.SetValue(v, n);
						}
						else if (x != null && m.TryGetValue(x, out object y))
							f.SetValue(v, y);
					}
			GameObject k = (GameObject)m[o];
			Engine.all.AddRange(m.Values.OfType<GameObject>());
			k.transform.parentTransform = null;
			k.transform.position = position;
			k.transform.rotation = rotation;
			return k;
		}
	}
	public class GameObject : Object
	{
		/// <summary>
		/// A plain writable field here; in Unity activeSelf is read-only and changes through
		/// SetActive.
		/// </summary>
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new();
		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.all.Add(this);
		}
		public void SetActive(bool v)
		{
			activeSelf = v;
			Console.WriteLine($"{name} active {v} at x {transform.position.x:0.#}");
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new() { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	}
	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}
	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
		internal Transform parentTransform;
		internal List<Transform> children = new();
		float Y => rotation.yaw * MathF.PI / 180;
		public Vector3 localEulerAngles { get => new(0, rotation.yaw, 0); set => rotation.yaw = value.y; }
		public Vector3 forward => new(MathF.Sin(Y), 0, MathF.Cos(Y));
		public Vector3 up => new(0, 1, 0);
		public Transform parent
		{
			get => parentTransform;
			set
			{
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public int childCount => children.Count;
		public Transform GetChild(int i) => children[i];
		public void LookAt(Vector3 v) => rotation.yaw = MathF.Atan2(v.x - position.x, v.z - position.z) * 180 / MathF.PI;
		public void Translate(Vector3 v) => position += new Vector3(v.x * MathF.Cos(Y) + v.z * MathF.Sin(Y), v.y, v.z * MathF.Cos(Y) - v.x * MathF.Sin(Y));
	}
	public class Behaviour : Component
	{
		public bool enabled = true;
	}
	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator e) => Engine.Run(e);
	}
	public class AnimationClip : Object
	{
		/// <summary>
		/// A writable half second here, where Unity's clip length is read-only and comes from the
		/// clip's curves.
		/// </summary>
		public float length = 0.5f;
	}
	public class AudioClip : Object { }
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationClip> clips = new();
		string clip;
		float end;
		public bool isPlaying => clip != null && Time.time < end;
		public void AddClip(AnimationClip c, string name) => clips[name] = c;
		public void Play(string name) => Set(name, Time.time + clips[name].length);
		public void CrossFade(string name) => Set(name, float.MaxValue);
		public void Stop() => clip = null;
		void Set(string name, float e)
		{
			if (name != clip || e < float.MaxValue)
				Console.WriteLine($"{gameObject.name} plays {name}");
			clip = name;
			end = e;
		}
	}
	public class AudioSource : Behaviour
	{
		/// <summary>
		/// Prints the clip name instead of playing any sound.
		/// </summary>
		public void PlayOneShot(AudioClip c) => Console.WriteLine($"sound {c.name}");
	}
	public class Collider : Component
	{
		public bool isTrigger;
	}
	public class MeshCollider : Collider
	{
		public bool convex;
	}
	public class Rigidbody : Component
	{
		public float mass = 1;
		public bool isKinematic;
		public Vector3 velocity;
		public void AddForce(Vector3 f)
		{
			velocity += f * (1 / mass);
			Console.WriteLine($"{gameObject.name} pushed to {velocity.x:0.#}, {velocity.y:0.#}");
		}
		/// <summary>
		/// Position, radius and upwards are ignored and the whole force goes straight up, unlike
		/// Unity, which pushes away from the explosion point and weakens with distance.
		/// </summary>
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwards) => AddForce(new Vector3(0, force, 0));
	}
	public static class Engine
	{
		public static List<GameObject> all = new();
		public static List<(IEnumerator e, int f)> coroutines = new();
		public static List<(GameObject g, float t)> dead = new();
		static int frame;
		public static void Run(IEnumerator e)
		{
			if (e.MoveNext())
				coroutines.Add((e, frame));
		}
		static void Call(object o, string n) => o.GetType().GetMethod(n, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(o, null);
		static void Kill(GameObject g)
		{
			all.Remove(g);
			foreach (Transform t in g.transform.children)
				Kill(t.gameObject);
		}
		public static void Step()
		{
			foreach (GameObject g in all.ToArray())
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToArray())
					if (g.activeSelf && m.enabled)
					{
						if (!m.started)
							Call(m, "Start");
						m.started = true;
						Call(m, "Update");
					}
			foreach (var c in coroutines.ToArray())
				if (c.f < frame && !(c.e.Current is WaitForSeconds w && w.t > Time.time))
				{
					coroutines.Remove(c);
					Run(c.e);
				}
			foreach (var d in dead.ToArray())
				if (d.t <= Time.time)
				{
					dead.Remove(d);
					Kill(d.g);
				}
			Time.time += Time.deltaTime;
			frame++;
			Input.mouse = Input.any = false;
			Input.key = KeyCode.None;
		}
	}
}
