// Stand-in for the Unity engine (UnityEngine), not the engine itself: a plain world of GameObjects that runs the
// scripts' life cycle (Awake, OnEnable, Start, Update, coroutines) in a frame loop with a fixed Time.deltaTime,
// loads scenes from builders that the start registers, and has only the members that src/ and the start call.
// Nothing is drawn; transforms carry positions only; the die's physics is a random face turned up.
using System;
using System.Buffers.Binary;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		/// <summary>
		/// Only GameObjects can be copied here, and the copy gets no Awake or OnEnable. Unity also
		/// instantiates components and wakes active copies.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object => (T)(Object)(original as GameObject).Copy(null);
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
		public T GetComponentInChildren<T>() where T : Component => gameObject.GetComponentInChildren<T>();
		internal Component Clone(GameObject owner) {
			var copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		readonly List<(IEnumerator routine, float at)> routines = new List<(IEnumerator, float)>();
		internal void Call(string method) => GetType().GetMethod(method, GameObject.Any)?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
		internal void Wake() {
			if (!awoken) {
				awoken = true;
				Call("Awake");
			}
			Call("OnEnable");
		}
		public void StartCoroutine(IEnumerator routine) {
			if (routine.MoveNext())
				routines.Add((routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
		}
		internal void Resume() {
			foreach (var due in routines.Where(r => r.at <= Time.time).ToList()) {
				routines.Remove(due);
				StartCoroutine(due.routine);
			}
		}
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class GameObject : Object {
		internal const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static List<GameObject> all = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		internal bool kept;
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public GameObject(string name = "New Game Object") {
			this.name = name;
			transform = new Transform { gameObject = this };
			all.Add(this);
		}
		/// <summary>
		/// Deactivating calls nothing, unlike Unity, which calls OnDisable.
		/// </summary>
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (!was && activeInHierarchy)
				Enable();
		}
		internal void Enable() {
			if (Application.building)
				return;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
				behaviour.Wake();
			foreach (Transform child in transform)
				if (child.gameObject.activeSelf)
					child.gameObject.Enable();
		}
		public T AddComponent<T>() where T : Component, new() {
			var component = new T { gameObject = this };
			components.Add(component);
			if (component is MonoBehaviour behaviour && activeInHierarchy && !Application.building)
				behaviour.Wake();
			return component;
		}
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public T GetComponentInChildren<T>() where T : Component =>
			GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		public void SendMessage(string method, object value = null) {
			foreach (var component in components.ToList()) {
				var m = component.GetType().GetMethod(method, Any);
				m?.Invoke(component, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
		internal bool Kept() => kept || transform.parent != null && transform.parent.gameObject.Kept();
		internal GameObject Copy(Transform parent) {
			var copy = new GameObject(name) { activeSelf = activeSelf };
			copy.transform.SetParent(parent);
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localEulerAngles = transform.localEulerAngles;
			copy.transform.localScale = transform.localScale;
			copy.components.AddRange(components.Select(c => c.Clone(copy)));
			foreach (Transform child in transform)
				child.gameObject.Copy(copy.transform);
			return copy;
		}
	}

	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		public Transform parent { get; private set; }
		public Vector3 localPosition, localEulerAngles, localScale = Vector3.one;
		public Vector3 position {
			// World position here is the sum of local offsets, ignoring the parent's rotation and
			// scale, which Unity applies.
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
		/// <summary>
		/// This returns the local angles, while Unity's eulerAngles is the world rotation.
		/// </summary>
		public Vector3 eulerAngles { get => localEulerAngles; set => localEulerAngles = value; }
		public Vector3 forward => Rotate(new Vector3(0, 0, 1));
		public Vector3 up => Rotate(Vector3.up);
		public Vector3 right => Rotate(new Vector3(1, 0, 0));
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public int GetSiblingIndex() => parent.children.IndexOf(this);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
		public void SetParent(Transform newParent) {
			var world = position;
			parent?.children.Remove(this);
			parent = newParent;
			newParent?.children.Add(this);
			position = world;
		}
		public void LookAt(Vector3 target) {
			var d = target - position;
			localEulerAngles = new Vector3(-MathF.Atan2(d.y, MathF.Sqrt(d.x * d.x + d.z * d.z)), MathF.Atan2(d.x, d.z), 0) * (180 / MathF.PI);
		}
		// Unity's order: z, then x, then y
		Vector3 Rotate(Vector3 v) {
			var e = localEulerAngles * (MathF.PI / 180);
			float c = MathF.Cos(e.z), s = MathF.Sin(e.z);
			v = new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
			c = MathF.Cos(e.x); s = MathF.Sin(e.x);
			v = new Vector3(v.x, v.y * c - v.z * s, v.y * s + v.z * c);
			c = MathF.Cos(e.y); s = MathF.Sin(e.y);
			return new Vector3(v.x * c + v.z * s, v.y, v.z * c - v.x * s);
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(float f, Vector3 a) => new Vector3(f * a.x, f * a.y, f * a.z);
		public static Vector3 operator *(Vector3 a, float f) => f * a;
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color red => new Color(1, 0, 0, 1);
		public static Color green => new Color(0, 1, 0, 1);
		public static Color blue => new Color(0, 0, 1, 1);
		public static Color yellow => new Color(1, .92f, .016f, 1);
		public static Color white => new Color(1, 1, 1, 1);
		public override string ToString() => $"RGBA({r:F3}, {g:F3}, {b:F3}, {a:F3})";
	}

	public static class Random {
		static readonly System.Random random = new System.Random();
		public static int Range(int min, int max) => random.Next(min, max);
	}

	public static class Time {
		/// <summary>
		/// Every frame lasts a fixed 0.02 seconds, while Unity's deltaTime varies from frame to
		/// frame.
		/// </summary>
		public static float deltaTime => .02f;
		internal static float time;
	}

	public static class Debug {
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		/// <summary>
		/// The button argument is ignored; Unity tells mouse buttons apart.
		/// </summary>
		public static bool GetMouseButton(int button) => mouseHeld;
	}

	public static class Application {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string loadedLevelName;
		internal static bool building;
		/// <summary>
		/// Dropped objects get no OnDisable or OnDestroy call, as they would in Unity.
		/// </summary>
		public static void LoadLevel(string name) {
			GameObject.all.RemoveAll(g => !g.Kept());
			int kept = GameObject.all.Count;
			building = true;
			scenes[loadedLevelName = name]();
			building = false;
			foreach (var g in GameObject.all.Skip(kept).ToList())
				if (g.transform.parent == null && g.activeSelf)
					g.Enable();
		}
		public static void Run(float seconds) {
			for (int frames = (int)MathF.Round(seconds / Time.deltaTime); frames > 0; frames--) {
				Time.time += Time.deltaTime;
				foreach (var behaviour in Behaviours()) {
					if (!behaviour.started) {
						behaviour.started = true;
						behaviour.Call("Start");
					}
					behaviour.Call("Update");
				}
				foreach (var behaviour in Behaviours())
					behaviour.Resume();
			}
		}
		/// <summary>
		/// The enabled flag is not checked, so disabled behaviours still get Start and Update,
		/// which Unity skips.
		/// </summary>
		static List<MonoBehaviour> Behaviours() => GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
	}

	public static class Resources {
		public static Object Load(string path) => LoadAll(path).FirstOrDefault();
		public static T Load<T>(string path) where T : Object => (T)Load(path);
		public static Object[] LoadAll(string path) {
			string root = Path.Combine(AppContext.BaseDirectory, "Resources");
			string file = Directory.EnumerateFiles(root, "*", SearchOption.AllDirectories).FirstOrDefault(f => Path.ChangeExtension(Path.GetRelativePath(root, f), null) == path);
			string name = Path.GetFileNameWithoutExtension(file);
			switch (Path.GetExtension(file)) {
			case ".prefab":
				var prefab = new GameObject(name);
				GameObject.all.Remove(prefab);
				return new Object[] { prefab };
			case ".mat":
				return new Object[] { new Material { name = name } };
			case ".png":
				var png = File.ReadAllBytes(file);
				// PNG stores width at byte 16 and height at byte 20, so the strip is cut into
				// width/height square sprites rather than Unity's import slicing.
				int frames = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)) / BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20));
				return new Object[] { new Texture2D { name = name } }.Concat(Enumerable.Range(0, frames).Select(i => new Sprite { name = name + "_" + i })).ToArray();
			}
			return new Object[0];
		}
	}

	public class Material : Object { }
	public class Sprite : Object { }
	public class Texture2D : Object { }

	public class MeshRenderer : Component {
		public Material material;
	}

	public class Animator : Behaviour {
		public void Play(string stateName) { }
	}

	public class AudioSource : Behaviour {
		public void Play() => Console.WriteLine("sound: " + name);
	}

	public class Rigidbody : Component {
		static readonly Vector3[] faces = { new Vector3(0, 0, 0), new Vector3(90, 0, 0), new Vector3(180, 0, 0), new Vector3(270, 0, 0), new Vector3(0, 0, 90), new Vector3(0, 0, 270) };
		public int solverIterations;
		/// <summary>
		/// No force or physics is applied; the die just turns to one of six faces and one of four
		/// turns about y.
		/// </summary>
		public void AddForce(Vector3 force) => transform.eulerAngles = faces[Random.Range(0, 6)] + new Vector3(0, 90 * Random.Range(0, 4), 0);
	}

	public class Collider : Component {
		public float radius = .5f;
	}

	public struct Ray {
		public Vector3 origin, direction;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public class Camera : Behaviour {
		/// <summary>
		/// This takes the first camera found. Unity's Camera.main takes the one tagged MainCamera.
		/// </summary>
		public static Camera main => GameObject.all.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);
		// looking straight down: screen x, y over world x, z
		public Ray ScreenPointToRay(Vector3 point) => new Ray { origin = new Vector3(point.x, transform.position.y, point.y), direction = -Vector3.up };
	}

	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			hit = default;
			float nearest = float.MaxValue;
			foreach (var collider in GameObject.all.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Collider>()).Where(c => c != null)) {
				var to = collider.transform.position - ray.origin;
				float along = Vector3.Dot(to, ray.direction), aside = Vector3.Dot(to, to) - along * along, r2 = collider.radius * collider.radius;
				float at = along - MathF.Sqrt(r2 - aside);
				if (aside <= r2 && along >= 0 && at < nearest) {
					nearest = at;
					hit.collider = collider;
				}
			}
			return hit.collider != null;
		}
	}
}
