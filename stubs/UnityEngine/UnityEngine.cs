// Plain stand-in for Unity 4.6: the members the game's scripts call, and a frame loop (Engine.Frame).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;
		public static implicit operator bool(Object o) => o != null && !((o as Component)?.gameObject ?? o).destroyed;
		internal Object Clone() => (Object)MemberwiseClone();
		/// <summary>
		/// Only a GameObject works here, since a component fails the cast, unlike Unity; removal
		/// happens in a routine pass of Engine.Frame once t seconds have passed.
		/// </summary>
		public static void Destroy(Object obj, float t = 0) { Engine.Run(obj, Later((GameObject)obj, t)); }
		static IEnumerator Later(GameObject g, float t) {
			yield return new WaitForSeconds(t);
			g.Remove();
		}
		/// <summary>
		/// Unlike Unity, this accepts only GameObjects and keeps the name without the (Clone)
		/// suffix.
		/// </summary>
		public static Object Instantiate(Object original) => ((GameObject)original).Copy();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D>();
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => gameObject.Tree().SelectMany(g => g.components.OfType<T>()).ToArray();
		/// <summary>
		/// A message no method answers is ignored silently, where Unity by default logs an error.
		/// </summary>
		public void SendMessage(string name, object value) {
			foreach (var b in gameObject.components.OfType<MonoBehaviour>().ToList()) b.Send(name, value);
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		public void StartCoroutine(IEnumerator routine) { Engine.Run(this, routine); }
		internal void Send(string message, object value = null) {
			var m = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length > 0 ? new[] { value } : null);
		}
	}

	public class GameObject : Object {
		public int layer;
		public Transform transform;
		internal List<Component> components = new();

		public GameObject(string name, params Type[] types) {
			this.name = name;
			transform = (Transform)Add(types.FirstOrDefault(t => t == typeof(RectTransform)) ?? typeof(Transform));
			foreach (var t in types.Where(t => t != typeof(RectTransform))) Add(t);
			Engine.scene.Add(this);
		}

		Component Add(Type type) {
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			(c as MonoBehaviour)?.Send("Awake");
			return c;
		}
		public T AddComponent<T>() where T : Component => (T)Add(typeof(T));
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		internal IEnumerable<GameObject> Tree() => transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);

		internal GameObject Copy() {
			var g = (GameObject)Clone();
			g.components = components.Select(c => (Component)c.Clone()).ToList();
			g.components.ForEach(c => c.gameObject = g);
			g.transform = (Transform)g.components[0];
			g.transform.children = new();
			foreach (var child in transform.children) child.gameObject.Copy().transform.SetParent(g.transform);
			Engine.scene.Add(g);
			foreach (var b in g.components.OfType<MonoBehaviour>()) b.Send("Awake");
			return g;
		}

		internal void Remove() {
			transform.SetParent(null);
			foreach (var g in Tree()) {
				g.destroyed = true;
				Engine.scene.Remove(g);
			}
		}
	}

	public class Transform : Component {
		public Vector3 localPosition;
		internal Transform parent;
		internal List<Transform> children = new();
		/// <summary>
		/// Sum of local positions only; unlike Unity, parents' rotation and scale are ignored.
		/// </summary>
		public Vector3 position => parent ? parent.position + localPosition : localPosition;
		public Transform Find(string path) => path.Split('/').Aggregate(this, (t, n) => t?.children.FirstOrDefault(c => c.gameObject.name == n));
		/// <summary>
		/// Keeps localPosition unchanged, whereas Unity's SetParent(p) keeps the world position.
		/// </summary>
		public void SetParent(Transform p) {
			parent?.children.Remove(this);
			parent = p;
			p?.children.Add(this);
		}
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition, sizeDelta;
	}

	public class Canvas : Component { }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D {
		public Vector2 center, size = new(1, 1);
	}

	/// <summary>
	/// Velocity and gravity are only stored; nothing integrates them, so bodies never move, unlike
	/// Unity.
	/// </summary>
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
	}

	public class AudioSource : Component {
		public bool isPlaying;
		public void Play() { isPlaying = true; }
	}

	public class Animator : Component {
		public float speed = 1;
		Dictionary<string, float> values = new();
		public void SetBool(string name, bool value) { values[name] = value ? 1 : 0; }
		public void SetInteger(string name, int value) { values[name] = value; }
		public void SetFloat(string name, float value) { values[name] = value; }
		public bool GetBool(string name) => GetFloat(name) != 0;
		public int GetInteger(string name) => (int)GetFloat(name);
		public float GetFloat(string name) => values.GetValueOrDefault(name);
	}

	public class Sprite : Object { }
	public class SpriteRenderer : Component {
		public Sprite sprite;
	}

	public record struct Vector2(float x, float y) {
		public static Vector2 right => new(1, 0);
		public static Vector2 operator -(Vector2 v) => new(-v.x, -v.y);
	}
	public record struct Vector3(float x, float y, float z) {
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	}
	public record struct Rect(float x, float y, float width, float height);
	public struct LayerMask {
		public int value;
	}
	public record struct RaycastHit2D(Collider2D collider);
	public record struct ContactPoint2D(Vector2 point);
	public class Collision2D {
		public Collider2D collider;
		public ContactPoint2D[] contacts;
	}

	public static class Physics2D {
		// The scripts cast only axis-aligned rays; touching an edge is a hit.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
			var end = new Vector2(origin.x + direction.x * distance, origin.y + direction.y * distance);
			// Returns the first matching box in scene order, whereas Unity returns the hit nearest
			// the origin.
			return new RaycastHit2D(Engine.Live.Where(g => (layerMask >> g.layer & 1) != 0).SelectMany(g => g.components.OfType<BoxCollider2D>())
				.FirstOrDefault(b => b.enabled && Overlap(origin.x, end.x, b.transform.position.x + b.center.x, b.size.x / 2)
					&& Overlap(origin.y, end.y, b.transform.position.y + b.center.y, b.size.y / 2)));
		}
		static bool Overlap(float from, float to, float center, float half) => Math.Min(from, to) <= center + half && Math.Max(from, to) >= center - half;
	}

	public static class Resources {
		public static Dictionary<string, GameObject> prefabs = new();
		public static Object Load(string path) => prefabs.GetValueOrDefault(path);
		public static T Load<T>(string path) where T : Object, new() =>
			File.Exists(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png")) ? new T { name = path } : null;
	}

	public static class Random {
		static System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Mathf {
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Input {
		public static Dictionary<string, float> axes = new();
		public static float GetAxis(string name) => axes.GetValueOrDefault(name);
	}

	public static class Time {
		public static float timeSinceLevelLoad { get; internal set; }
		public static float timeScale = 1;
	}

	public record WaitForSeconds(float seconds);

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute {
		/// <summary>
		/// The type is ignored here; Unity adds the required component if it is missing.
		/// </summary>
		public RequireComponent(Type type) { }
	}

	public static class Engine {
		internal static List<GameObject> scene = new();
		static List<(Object owner, IEnumerator e, float due)> routines = new();
		internal static IEnumerable<GameObject> Live => scene.Except(Resources.prefabs.Values.SelectMany(p => p.Tree()));

		internal static void Run(Object owner, IEnumerator e) {
			if (e.MoveNext()) routines.Add((owner, e, Due(e)));
		}
		static float Due(IEnumerator e) => Time.timeSinceLevelLoad + ((e.Current as WaitForSeconds)?.seconds ?? 0);

		public static void Frame(float deltaTime) {
			Time.timeSinceLevelLoad += deltaTime * Time.timeScale;
			var behaviours = Live.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => !b.started)) {
				b.started = true;
				b.Send("Start");
			}
			behaviours.ForEach(b => b.Send("FixedUpdate"));
			behaviours.ForEach(b => b.Send("Update"));
			// A Destroy called meanwhile is carried out in this pass too.
			for (int i = 0; i < routines.Count; i++) {
				var (owner, e, due) = routines[i];
				if (due > Time.timeSinceLevelLoad) continue;
				if (owner && e.MoveNext()) routines[i] = (owner, e, Due(e));
				else routines.RemoveAt(i--);
			}
		}

		public static void Clear() {
			scene.Clear();
			routines.Clear();
			Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1;
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
