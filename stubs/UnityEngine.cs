// Stand-in for the Unity engine (Unity 4 API), which is not rebuilt here: only the members that the
// game's scripts call, doing their plain work, plus Engine, the host's frame call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude == 0 ? zero : this / magnitude;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Quaternion
	{
		public static Quaternion identity => new Quaternion();
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color white => new Color(1, 1, 1, 1);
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

	/// <summary>A destroyed object compares equal to null and is false.</summary>
	public class Object
	{
		internal bool destroyed;
		public virtual string name { get; set; }

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
		public static bool operator ==(Object a, Object b) => !a && !b || ReferenceEquals(a, b);
		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object o) => base.Equals(o);
		public override int GetHashCode() => base.GetHashCode();

		/// <summary>
		/// In this stub, Destroy only accepts GameObjects. Passing a component fails on the cast
		/// with an InvalidCastException. Unity instead removes just that component at the end of
		/// the frame.
		/// </summary>
		public static void Destroy(Object o) => Engine.destroyQueue.Add((GameObject)o);

		public static Object Instantiate(Object original) => Instantiate(original, ((GameObject)original).transform.position, Quaternion.identity);

		/// <summary>Deep-copies the hierarchy; fields that point inside it point at the copies.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var map = new Dictionary<Object, Object>();
			GameObject copy = Engine.Copy((GameObject)original, map);
			foreach (Component c in map.Values.OfType<Component>())
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (typeof(Object).IsAssignableFrom(f.FieldType) && f.GetValue(c) is Object v && map.TryGetValue(v, out Object n))
							f.SetValue(c, n);
			copy.activeSelf = false;
			copy.name += "(Clone)";
			copy.transform.position = position;
			// The clone is always left active here. In Unity a clone keeps the original's active
			// state, so an inactive original gives an inactive clone.
			copy.SetActive(true);
			return copy;
		}

		public static Object[] FindObjectsOfType(Type type) =>
			Engine.Active().SelectMany(g => g.components.Cast<Object>().Prepend(g)).Where(type.IsInstanceOfType).ToArray();
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		internal bool activeSelf = true;
		internal readonly List<Component> components = new List<Component>();
		public readonly Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Renderer renderer => GetComponent<Renderer>();

		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy)
				Engine.Activate(this, value);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			components.Add(c);
			if (c is MonoBehaviour m && activeInHierarchy)
				Engine.Awaken(m);
			return c;
		}

		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault(c => c is Object o && o);

		/// <summary>
		/// The name is matched whole, so a name containing slashes never finds a child here. Unity
		/// reads such a name as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) => Engine.Active().FirstOrDefault(g => g.name == name);
		public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
		public static GameObject FindGameObjectWithTag(string tag) => Engine.Active().FirstOrDefault(g => g.tag == tag);
		public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(g => g.tag == tag).ToArray();

		public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
		public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Engine.Send(new[] { this }, methodName, value, options);
		public void BroadcastMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
			Engine.Send(Engine.Tree(this), methodName, value, options);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.rigidbody;
		public Renderer renderer => gameObject.renderer;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag => gameObject.tag;
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);
		public void BroadcastMessage(string methodName, object value) => gameObject.BroadcastMessage(methodName, value);
		internal virtual Component Clone() => (Component)MemberwiseClone();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;
		internal List<(string method, float time, float repeat)> invokes = new List<(string, float, float)>();

		public void Invoke(string methodName, float time) => invokes.Add((methodName, Time.time + time, -1));
		public void InvokeRepeating(string methodName, float time, float repeatRate) => invokes.Add((methodName, Time.time + time, repeatRate));
		public void CancelInvoke(string methodName) => invokes.RemoveAll(i => i.method == methodName);

		internal override Component Clone()
		{
			var m = (MonoBehaviour)base.Clone();
			m.awoken = m.started = false;
			m.invokes = new List<(string, float, float)>();
			return m;
		}
	}

	/// <summary>Translation only: a child's position is its parent's plus its localPosition.</summary>
	public class Transform : Component
	{
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		/// <summary>
		/// localScale is stored and tweened but never scales a child's position, and there is no
		/// rotation. In Unity both the parent's scale and its rotation move its children.
		/// </summary>
		public Vector3 localScale = Vector3.one;

		public Vector3 position
		{
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		/// <summary>Setting the parent keeps the world position.</summary>
		public Transform parent
		{
			get => parentTransform;
			set
			{
				Vector3 world = position;
				SetParent(value);
				position = world;
			}
		}

		internal void SetParent(Transform value)
		{
			parentTransform?.children.Remove(this);
			parentTransform = value;
			value?.children.Add(this);
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool useGravity = true;
		public bool isKinematic;

		/// <summary>Adds velocity away from the position, falling off to 0 at the radius.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			// The stub adds explosionForce straight to velocity, scaled linearly by distance.
			// Unity applies it as a force, so mass and the physics step change the result.
			Vector3 away = transform.position - explosionPosition;
			if (away.magnitude < explosionRadius)
				velocity = velocity + away.normalized * (explosionForce * (1 - away.magnitude / explosionRadius));
		}
	}

	public abstract class Collider : Component
	{
		public bool isTrigger;
		internal abstract Vector2 box { get; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		internal override Vector2 box => new Vector2(size.x, size.y);
	}

	public class BoxCollider2D : Collider
	{
		public Vector2 size = new Vector2(1, 1);
		internal override Vector2 box => size;
	}

	public class Collision
	{
		public Transform transform;
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer { }

	public class ParticleSystem : Component { }

	public class TextMesh : Component
	{
		public string text = "";
		public int fontSize;
	}

	public class AudioClip : Object
	{
		public AudioClip(string name) { this.name = name; }
	}

	/// <summary>Prints each clip it starts, so a run shows what a player hears.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("  (sound) " + clip?.name + (loop ? ", looped" : ""));
		}
		public void Stop() => isPlaying = false;
		public void PlayOneShot(AudioClip oneShot) => Console.WriteLine("  (sound) " + oneShot?.name);
	}

	public static class Screen
	{
		public static int width = 960, height = 640;
	}

	/// <summary>An orthographic camera: orthographicSize is half the screen's height in world units.</summary>
	public class Camera : Behaviour
	{
		public float depth;
		public float orthographicSize = 5;

		public static Camera main => Engine.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

		private float unitsPerPixel => 2 * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position +
			new Vector3((p.x - Screen.width / 2f) * unitsPerPixel, (p.y - Screen.height / 2f) * unitsPerPixel, p.z);

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 d = p - transform.position;
			return new Vector3(d.x / unitsPerPixel + Screen.width / 2f, d.y / unitsPerPixel + Screen.height / 2f, d.z);
		}

		public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0)), new Vector3(0, 0, 1));
	}

	/// <summary>The host presses, moves and releases; Down and Up are true in that frame only.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		private static bool down, up;

		/// <summary>
		/// Only button 0 ever reports a press or release here. Unity also tracks buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;

		public static void Press(float x, float y) { Move(x, y); down = true; }
		public static void Move(float x, float y) => mousePosition = new Vector3(x, y, 0);
		public static void Release(float x, float y) { Move(x, y); up = true; }
		internal static void EndFrame() => down = up = false;
	}

	/// <summary>Boxes in the xy plane: a collider's size centred on its object.</summary>
	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		private static HashSet<(Rigidbody, Collider)> touching = new HashSet<(Rigidbody, Collider)>();

		private static List<Collider> Colliders() => Engine.Active().SelectMany(g => g.components.OfType<Collider>()).ToList();

		private static bool Overlap(Collider a, Collider b)
		{
			Vector3 d = a.transform.position - b.transform.position;
			return Math.Abs(d.x) < (a.box.x + b.box.x) / 2 && Math.Abs(d.y) < (a.box.y + b.box.y) / 2;
		}

		private static float Distance(Collider c, Vector3 p)
		{
			Vector3 d = p - c.transform.position;
			return new Vector3(Math.Max(0, Math.Abs(d.x) - c.box.x / 2), Math.Max(0, Math.Abs(d.y) - c.box.y / 2), 0).magnitude;
		}

		/// <summary>The nearest box under the ray, triggers too.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit)
		{
			// The ray's direction is ignored: any box containing the origin in x and y counts as
			// hit, with the lowest z winning. Unity casts along the direction and picks the
			// nearest hit.
			hit = new RaycastHit { collider = Colliders().Where(c => Distance(c, ray.origin) == 0).OrderBy(c => c.transform.position.z).FirstOrDefault() };
			return hit.collider != null;
		}

		/// <summary>
		/// Distance is measured in the xy plane only, so z offsets never keep a collider out.
		/// Unity's sphere test is three-dimensional.
		/// </summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius) => Colliders().Where(c => Distance(c, position) < radius).ToArray();

		/// <summary>Moves each body; one that then overlaps a solid box goes back and stops, and a new touch is a collision for both.</summary>
		internal static void Step(float dt)
		{
			var now = new HashSet<(Rigidbody, Collider)>();
			List<Collider> colliders = Colliders();
			foreach (Rigidbody body in Engine.Active().SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.isKinematic).ToList())
			{
				if (body.useGravity)
					body.velocity = body.velocity + gravity * dt;
				Vector3 from = body.transform.position;
				body.transform.position = from + body.velocity * dt;
				Collider own = body.GetComponent<Collider>();
				Collider hit = own == null || own.isTrigger ? null : colliders.FirstOrDefault(c => c != own && !c.isTrigger && Overlap(own, c));
				if (hit == null)
					continue;
				// A blocked body goes back to its previous position and loses all velocity, so it
				// never bounces or slides. Unity's solver instead pushes bodies apart and keeps
				// some motion along the contact.
				body.transform.position = from;
				body.velocity = Vector3.zero;
				now.Add((body, hit));
				if (touching.Contains((body, hit)))
					continue;
				// Only OnCollisionEnter is ever sent, and the Collision carries just the other
				// transform. Unity also sends OnCollisionStay and OnCollisionExit, with contact
				// points and relative velocity.
				body.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = hit.transform }, SendMessageOptions.DontRequireReceiver);
				hit.gameObject.SendMessage("OnCollisionEnter", new Collision { transform = body.transform }, SendMessageOptions.DontRequireReceiver);
			}
			touching = now;
		}

		internal static void Reset() => touching.Clear();
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	/// <summary>Saved to a file that the next start reads.</summary>
	public static class PlayerPrefs
	{
		public static string path = "PlayerPrefs.txt";
		private static Dictionary<string, int> values;

		private static Dictionary<string, int> Values => values ??= File.Exists(path)
			? File.ReadAllLines(path).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void Save() => File.WriteAllLines(path, Values.Select(p => p.Key + "\t" + p.Value));
		internal static void Reload() => values = null;
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	/// <summary>The host's side of the engine: one frame at a time, and a new start.</summary>
	public static class Engine
	{
		public static float deltaTime = 1 / 60f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static IEnumerable<GameObject> Active() => objects.Where(g => g.activeInHierarchy).ToList();

		internal static List<GameObject> Tree(GameObject root) =>
			root.transform.children.SelectMany(c => Tree(c.gameObject)).Prepend(root).ToList();

		private static List<MonoBehaviour> Behaviours() => Active().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		/// <summary>One frame: Start for new behaviours, physics, Update, due invokes, then destroys.</summary>
		public static void Frame()
		{
			Time.time += deltaTime;
			foreach (MonoBehaviour m in Behaviours().Where(m => !m.started && m.enabled))
			{
				m.started = true;
				Call(m, "Start", null);
			}
			Physics.Step(deltaTime);
			foreach (MonoBehaviour m in Behaviours())
				if (m.started && m.enabled && m.gameObject.activeInHierarchy)
					Call(m, "Update", null);
			foreach (MonoBehaviour m in objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				foreach (var i in m.invokes.Where(i => i.time <= Time.time).ToList())
				{
					if (!m.invokes.Remove(i))
						continue;
					if (i.repeat > 0)
						m.invokes.Add((i.method, i.time + i.repeat, i.repeat));
					Call(m, i.method, null);
				}
			while (destroyQueue.Count > 0)
			{
				GameObject g = destroyQueue[0];
				destroyQueue.RemoveAt(0);
				if (!g.destroyed)
					DestroyNow(g);
			}
			Input.EndFrame();
		}

		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds; t += deltaTime)
				Frame();
		}

		/// <summary>A new start of the program: every object goes, and saved prefs are read again.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList())
				DestroyNow(g);
			destroyQueue.Clear();
			Time.time = 0;
			Physics.Reset();
			PlayerPrefs.Reload();
			Input.EndFrame();
			AdmobAd.instance = null;
		}

		private static void DestroyNow(GameObject g)
		{
			if (g.activeInHierarchy)
				Activate(g, false);
			g.transform.parent = null;
			foreach (GameObject o in Tree(g))
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				objects.Remove(o);
			}
		}

		internal static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localScale = original.transform.localScale;
			map[original] = copy;
			map[original.transform] = copy.transform;
			foreach (Component c in original.components.Where(c => !(c is Transform)))
			{
				Component k = c.Clone();
				k.gameObject = copy;
				copy.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in original.transform.children)
				Copy(child.gameObject, map).transform.SetParent(copy.transform);
			return copy;
		}

		internal static void Awaken(MonoBehaviour m)
		{
			if (!m.awoken)
			{
				m.awoken = true;
				Call(m, "Awake", null);
			}
			if (m.enabled)
				Call(m, "OnEnable", null);
		}

		/// <summary>Awake (first time) and OnEnable, or OnDisable, down the active part of the tree.</summary>
		internal static void Activate(GameObject g, bool active)
		{
			foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
				if (active)
					Awaken(m);
				else if (m.enabled)
					Call(m, "OnDisable", null);
			foreach (Transform child in g.transform.children.ToList())
				if (child.gameObject.activeSelf)
					Activate(child.gameObject, active);
		}

		internal static void Send(IEnumerable<GameObject> targets, string methodName, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject g in targets.Where(g => !g.destroyed && g.activeInHierarchy))
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
					received |= Call(m, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				throw new InvalidOperationException("SendMessage " + methodName + " has no receiver");
		}

		/// <summary>Calls the behaviour's method of that name, private too, with the value if it takes one.</summary>
		private static bool Call(MonoBehaviour m, string methodName, object value)
		{
			Type type = m.GetType();
			if (!methods.TryGetValue((type, methodName), out MethodInfo method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(x => x.Name == methodName);
				methods[(type, methodName)] = method;
			}
			if (method == null)
				return false;
			try
			{
				method.Invoke(m, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}
	}
}
