// Stand-in for the Unity engine (UnityEngine), which is not here: objects, components, frames,
// coroutines, saved values and the other engine parts that the game's scripts call, written from
// those calls. Host at the bottom lets a test or the example play Unity's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
	public class Object
	{
		internal bool dead;
		public virtual string name { get; set; }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b) => a is null || a.dead ? b is null || b.dead : ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(GameObject original, Vector3 position, Quaternion rotation)
		{
			var copy = Host.Copy(original);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void Destroy(Object obj) => Host.Destroy(obj);
		public static void DontDestroyOnLoad(GameObject target) => target.keep = true;
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool active = true, prefab, keep;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
		}
		public bool activeSelf => active;
		// Active here and in every parent, and not part of a prefab: what the engine runs and finds.
		internal bool live => active && !prefab && (transform.parent is null || transform.parent.gameObject.live);
		public void SetActive(bool value) => active = value;
		/// <summary>
		/// Only adds and registers the component, unlike Unity, which calls Awake and OnEnable at
		/// once. Start follows on the next frame, and the host sends no messages but Start,
		/// FixedUpdate, Update and what SendMessage names.
		/// </summary>
		public T AddComponent<T>() where T : Component, new() => (T)Host.Add(this, new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		// Its own and its children's, leaving out inactive objects and what lies under them.
		public T[] GetComponentsInChildren<T>() =>
			active ? components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray() : new T[0];
		public void SendMessage(string methodName, object value)
		{
			foreach (var c in components.ToArray()) Host.Call(c, methodName, value);
		}
		public static GameObject Find(string name) => Host.Scene().FirstOrDefault(g => g.name == name);
		public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
		/// <summary>
		/// Any string works as a tag here. Unity throws for a tag that is not defined in its tag
		/// list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) => Host.Scene().Where(g => g.tag == tag).ToArray();
	}

	public class Component : Object
	{
		internal bool dying;
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		public void StartCoroutine(IEnumerator routine) => Host.Run(this, routine);
		public void StartCoroutine(string methodName, object value) => Host.Run(this, (IEnumerator)Host.Call(this, methodName, value), methodName);
		// Stops only what was started by that name, as in Unity.
		public void StopCoroutine(string methodName) => Host.Stop(this, methodName);
		public void StopAllCoroutines() => Host.Stop(this, null);
	}

	public class Transform : Component
	{
		public Vector3 localPosition, localScale = new Vector3(1, 1, 1);
		public Quaternion localRotation = Quaternion.identity;
		Transform up;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 position
		{
			get => up is null ? localPosition : up.position + up.rotation * localPosition;
			set => localPosition = up is null ? value : Quaternion.Inverse(up.rotation) * (value - up.position);
		}
		public Quaternion rotation
		{
			get => up is null ? localRotation : up.rotation * localRotation;
			set => localRotation = up is null ? value : Quaternion.Inverse(up.rotation) * value;
		}
		public Vector3 localEulerAngles
		{
			get => localRotation.eulerAngles;
			set => localRotation = Quaternion.Euler(value);
		}
		public Transform parent { get => up; set => SetParent(value); }
		// The object keeps its place in the world, as in Unity.
		public void SetParent(Transform parent)
		{
			var p = position;
			var r = rotation;
			up?.children.Remove(this);
			up = parent;
			up?.children.Add(this);
			position = p;
			rotation = r;
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
		// Turns the forward axis (z) toward the target, keeping the world's up.
		public void LookAt(Transform target)
		{
			var d = target.position - position;
			rotation = Quaternion.Euler(new Vector3(-MathF.Asin(d.y / d.magnitude) * 180 / MathF.PI, MathF.Atan2(d.x, d.z) * 180 / MathF.PI, 0));
		}
	}

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
	}

	public static class Time
	{
		public static float time => (float)Host.Now;
		/// <summary>
		/// Always 0.02, one fixed step per frame, in Update too. Unity's deltaTime in Update is the
		/// real time since the last frame.
		/// </summary>
		public static float deltaTime => Host.Step;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static void LoadLevel(int index) => Host.Load(index);
		public static AsyncOperation LoadLevelAsync(string levelName) => Host.Load(levelName);
		public static void Quit() => Host.QuitAsked = true;
	}

	// Kept in memory; an unset key reads 0, 0 or "".
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static T Get<T>(string key, T unset) => values.TryGetValue(key, out var v) && v is T t ? t : unset;
		public static int GetInt(string key) => Get(key, 0);
		public static float GetFloat(string key) => Get(key, 0f);
		public static float GetFloat(string key, float defaultValue) => Get(key, defaultValue);
		public static string GetString(string key) => Get(key, "");
		public static void SetInt(string key, int value) => values[key] = value;
		public static void SetFloat(string key, float value) => values[key] = value;
		public static void SetString(string key, string value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public enum KeyCode { Escape }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key);
		/// <summary>
		/// Only the scroll wheel has a value, and only for the frame after Host.Wheel. Every other
		/// axis reads 0, while Unity reads live input.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? Host.wheel : 0;
	}

	public static class Random
	{
		internal static System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
		public static float Range(float min, float max) => min + (max - min) * (float)(random.Next() / (double)(int.MaxValue - 1));
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public struct Resolution { public int width, height; }

	public static class Screen
	{
		public static int width = 1920, height = 1080;
		/// <summary>
		/// Empty, so code that goes through the resolutions finds none. Unity lists the display's
		/// supported ones.
		/// </summary>
		public static Resolution[] resolutions = new Resolution[0];
	}

	public static class Cursor { public static bool visible = true; }

	public static class QualitySettings { public static int antiAliasing; }

	public class AudioClip : Object
	{
		public float length;
	}

	// Plays its clip for the clip's length of game time.
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		double until;
		public bool isPlaying => Host.Now < until;
		public void Play() => until = clip is null ? 0 : Host.Now + clip.length;
		public void Stop() => until = 0;
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class MeshRenderer : Component { public Material material; }
	public class TextMesh : Component { public string text; }
	/// <summary>
	/// Only the flag. Nothing here moves a body or sends OnCollisionEnter or OnTriggerStay, so
	/// these reach scripts only through SendMessage. Unity simulates the body and sends them
	/// itself.
	/// </summary>
	public class Rigidbody : Component { public bool isKinematic; }
	public class Collider : Component { }
	public struct ContactPoint { public Vector3 point, normal; }

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
	}

	/// <summary>
	/// The host's part: runs frames as Unity does, presses keys, turns the wheel, keeps prefabs out
	/// of the scene and starts afresh, with the same random numbers each time. One frame is one
	/// fixed step: Start for new components, then FixedUpdate, Update, the coroutines whose wait is
	/// over, the destroys and a level load.
	/// </summary>
	public static class Host
	{
		internal const float Step = 0.02f;
		static readonly List<Component> all = new List<Component>();
		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static float wheel;
		static int frame;
		static AsyncOperation loading;
		public static object Level { get; private set; }
		public static bool QuitAsked { get; internal set; }
		// Counted in whole steps of exactly 0.02 s, so a 1 s clip has ended after 50 frames.
		internal static double Now => frame * 0.02;

		class Routine { public MonoBehaviour owner; public IEnumerator steps; public string name; public double due; }

		public static void Reset()
		{
			all.Clear();
			routines.Clear();
			keys.Clear();
			wheel = 0;
			frame = 0;
			loading = null;
			Level = null;
			QuitAsked = false;
			PlayerPrefs.DeleteAll();
			Random.random = new System.Random(0);
		}
		public static void Press(KeyCode key) => keys.Add(key);
		public static void Wheel(float value) => wheel = value;
		public static void Prefab(GameObject prefab) => prefab.prefab = true;
		public static void Frames(int count)
		{
			for (; count > 0; count--) Frame();
		}
		public static void Seconds(float seconds) => Frames((int)Math.Round(seconds / Step));

		static void Frame()
		{
			for (int i = 0; i < all.Count; i++)
			{
				if (all[i] is MonoBehaviour m && !m.started && Runs(m))
				{
					m.started = true;
					if (Call(m, "Start") is IEnumerator steps) Run(m, steps);
				}
			}
			Each("FixedUpdate");
			Each("Update");
			foreach (var r in routines.ToArray())
				if (r.due <= Now + 1e-6 && routines.Contains(r) && !r.owner.dying) Next(r);
			if (loading != null)
			{
				foreach (var c in all.ToArray())
					if (c is Transform t && t.parent is null && !t.gameObject.prefab && !t.gameObject.keep) Destroy(t.gameObject);
				loading.isDone = true;
				loading = null;
			}
			foreach (var c in all.Where(c => c.dying))
			{
				c.dead = true;
				c.gameObject.components.Remove(c);
				if (c is Transform t)
				{
					t.gameObject.dead = true;
					t.parent?.children.Remove(t);
				}
			}
			all.RemoveAll(c => c.dead);
			routines.RemoveAll(r => r.owner.dead);
			keys.Clear();
			wheel = 0;
			frame++;
		}
		static bool Runs(Behaviour b) => b.enabled && !b.dying && b.gameObject.live;
		static void Each(string method)
		{
			foreach (var c in all.ToArray())
				if (c is MonoBehaviour m && m.started && Runs(m)) Call(m, method);
		}
		internal static object Call(Component c, string method, params object[] args)
		{
			var m = c.dying ? null : c.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}
		internal static IEnumerable<GameObject> Scene() =>
			all.OfType<Transform>().Select(t => t.gameObject).Where(g => g.live).ToList();
		internal static Component Add(GameObject g, Component c)
		{
			c.gameObject = g;
			g.components.Add(c);
			all.Add(c);
			return c;
		}

		internal static void Run(MonoBehaviour owner, IEnumerator steps, string name = null)
		{
			var r = new Routine { owner = owner, steps = steps, name = name };
			routines.Add(r);
			Next(r);
		}
		static void Next(Routine r)
		{
			if (r.steps.MoveNext()) r.due = Now + Math.Max((r.steps.Current as WaitForSeconds)?.seconds ?? 0, Step / 2);
			else routines.Remove(r);
		}
		// Without a name, stops all of the owner's coroutines.
		internal static void Stop(MonoBehaviour owner, string name) =>
			routines.RemoveAll(r => ReferenceEquals(r.owner, owner) && (name == null || r.name == name));

		internal static void Destroy(Object o)
		{
			if (o is Component c) c.dying = true;
			if (o is GameObject g)
			{
				foreach (var each in g.components) each.dying = true;
				foreach (var child in g.transform.children) Destroy(child.gameObject);
			}
		}
		internal static AsyncOperation Load(object level)
		{
			Level = level;
			return loading = new AsyncOperation();
		}

		// A copy with its children and components; references into the original point into the copy.
		internal static GameObject Copy(GameObject original)
		{
			var map = new Dictionary<Object, Object>();
			var copy = Clone(original, null, map);
			// Only public instance fields are carried over and remapped. Unity's Instantiate also
			// copies private fields marked SerializeField, which here keep the defaults of a
			// freshly made component.
			foreach (var pair in map)
				if (pair.Key is Component c)
					foreach (var f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
						f.SetValue(pair.Value, Remap(f.GetValue(c), map));
			copy.name = original.name + "(Clone)";
			return copy;
		}
		static GameObject Clone(GameObject g, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(g.name) { tag = g.tag, active = g.active };
			copy.transform.SetParent(parent);
			map[g] = copy;
			map[g.transform] = copy.transform;
			foreach (var c in g.components.Where(c => !(c is Transform)))
				map[c] = Add(copy, (Component)Activator.CreateInstance(c.GetType()));
			foreach (var child in g.transform.children) Clone(child.gameObject, copy.transform, map);
			return copy;
		}
		static object Remap(object value, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out var copy) ? copy : o;
			if (!(value is Array a)) return value;
			a = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++) a.SetValue(Remap(a.GetValue(i), map), i);
			return a;
		}
	}
}
