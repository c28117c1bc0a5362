// A plain stand-in for the part of the Unity engine that the scripts in src/ call, plus what the
// host (example/) needs to drive them: the scene's objects, the frame loop and the finger. It is
// not the engine: there is no picture, sound or physics device. It does the maths and keeps what
// is set, so the host can print it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static implicit operator bool (Object o) {
			return o != null;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		public List<Component> components = new List<Component> ();

		// A RectTransform among the types takes the place of the plain Transform.
		public GameObject (string name, params Type[] types) {
			this.name = name;
			Engine.scene.Add (this);
			transform = (Transform)AddComponent (types.Contains (typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (var t in types.Where (t => t != typeof(RectTransform))) {
				AddComponent (t);
			}
		}

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive (bool value) {
			activeSelf = value;
		}

		public Component AddComponent (Type type) {
			var c = (Component)Activator.CreateInstance (type);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () {
			return components.OfType<T> ().FirstOrDefault ();
		}

		// Finds active objects only.
		public static GameObject Find (string name) {
			return Engine.scene.Find (g => g.name == name && g.activeInHierarchy);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public string tag { get => gameObject.tag; set => gameObject.tag = value; }

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}

		// This object and its descendants that are active in the hierarchy.
		public T[] GetComponentsInChildren<T> () {
			return transform.Tree ().Where (t => t.gameObject.activeInHierarchy).SelectMany (t => t.gameObject.components.OfType<T> ()).ToArray ();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		// Calls the script's own Start or Update, public or not, as the engine does.
		internal void Send (string message) {
			var m = GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
			if (m != null) {
				((Action)Delegate.CreateDelegate (typeof(Action), this, m)) ();
			}
		}
	}

	// World position and rotation combine the parents'; scale is kept but not passed on.
	public class Transform : Component {
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Transform parent { get; private set; }
		public List<Transform> children = new List<Transform> ();

		public void SetParent (Transform p) {
			parent?.children.Remove (this);
			parent = p;
			p?.children.Add (this);
		}

		public Quaternion rotation {
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse (parent.rotation) * value;
		}

		public Vector3 position {
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse (parent.rotation) * (value - parent.position);
		}

		public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler (value); }

		internal IEnumerable<Transform> Tree () {
			return new[] { this }.Concat (children.SelectMany (c => c.Tree ()));
		}
	}

	public struct Rect {
		public float width, height;
	}

	// Anchors are taken as one point, so the rect is the size itself.
	public class RectTransform : Transform {
		public Vector2 sizeDelta = new Vector2 (100, 100);
		public Rect rect => new Rect { width = sizeDelta.x, height = sizeDelta.y };
	}

	public struct Vector2 {
		public float x, y;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero => new Vector2 (0, 0);
		public static Vector2 one => new Vector2 (1, 1);

		public static Vector2 Lerp (Vector2 a, Vector2 b, float t) {
			t = Mathf.Clamp (t, 0, 1);
			return new Vector2 (a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
		}

		public static Vector2 operator * (Vector2 v, float d) => new Vector2 (v.x * d, v.y * d);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override string ToString () => $"({x:F2}, {y:F2})";
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z = 0) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 one => new Vector3 (1, 1, 1);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 right => new Vector3 (1, 0, 0);
		public static Vector3 forward => new Vector3 (0, 0, 1);

		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator - (Vector3 v) => new Vector3 (-v.x, -v.y, -v.z);
		public static Vector3 operator * (Vector3 v, float d) => new Vector3 (v.x * d, v.y * d, v.z * d);
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		public static Quaternion AngleAxis (float angle, Vector3 axis) {
			double r = angle * Math.PI / 360, s = Math.Sin (r) / Math.Sqrt (Vector3.Dot (axis, axis));
			return new Quaternion ((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos (r));
		}

		// The engine's order: about z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z) {
			return AngleAxis (y, Vector3.up) * AngleAxis (x, Vector3.right) * AngleAxis (z, Vector3.forward);
		}

		public static Quaternion Euler (Vector3 e) => Euler (e.x, e.y, e.z);
		public static Quaternion Inverse (Quaternion q) => new Quaternion (-q.x, -q.y, -q.z, q.w);

		public static Quaternion operator * (Quaternion a, Quaternion b) => new Quaternion (
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator * (Quaternion q, Vector3 v) {
			var p = q * new Quaternion (v.x, v.y, v.z, 0) * Inverse (q);
			return new Vector3 (p.x, p.y, p.z);
		}

		// Degrees from 0 to 360, read off the rotation matrix in the order Euler builds it.
		public Vector3 eulerAngles {
			get {
				double m02 = 2 * (x * z + w * y), m12 = 2 * (y * z - w * x), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3 (Degrees (Math.Asin (Math.Clamp (-m12, -1, 1))), Degrees (Math.Atan2 (m02, m22)), Degrees (Math.Atan2 (m10, m11)));
			}
		}

		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2}, {w:F2})";

		static float Degrees (double radians) {
			var d = (float)(radians * 180 / Math.PI) % 360;
			return d < 0 ? d + 360 : Math.Abs (d);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => value < min ? min : value > max ? max : value;
	}

	public struct Color {
		public float r, g, b, a;

		public Color (float r, float g, float b, float a = 1) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white => new Color (1, 1, 1);
		public static Color gray => new Color (0.5f, 0.5f, 0.5f);
		public static Color red => new Color (1, 0, 0);
		public static Color blue => new Color (0, 0, 1);
		public override string ToString () => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
	}

	public static class Time {
		public static float deltaTime, time;
	}

	public struct Touch {
		public Vector2 deltaPosition;
	}

	// The host puts the finger down or lifts it (touching) and moves it (mousePosition); a frame
	// turns that into a press, a hold and the move since the last frame. With mouse set, the same
	// press is a mouse button's, and there are no touches.
	public static class Input {
		public static bool touching, mouse;
		public static Vector3 mousePosition;
		static bool held, down;
		static Vector3 last, delta;

		public static bool GetMouseButton (int button) => held;
		public static bool GetMouseButtonDown (int button) => down;
		public static int touchCount => held && !mouse ? 1 : 0;
		public static Touch GetTouch (int index) => index < touchCount ? new Touch { deltaPosition = delta } : throw new ArgumentException ("Index out of bounds.");
		public static float GetAxis (string axisName) => axisName == "Mouse X" ? delta.x : axisName == "Mouse Y" ? delta.y : 0;

		internal static void NextFrame () {
			down = touching && !held;
			delta = touching && held ? mousePosition - last : Vector3.zero;
			held = touching;
			last = mousePosition;
		}
	}

	public static class Random {
		static System.Random random = new System.Random ();

		public static int seed {
			set { random = new System.Random (value); }
		}

		// max is never given.
		public static int Range (int min, int max) => random.Next (min, max);
	}

	public static class Debug {
		public static void Log (object message) {
			Console.Error.WriteLine (message);
		}
	}

	public static class Application {
		// Every object goes; the host builds the scene again. Statics keep their values.
		public static void LoadLevel (int index) {
			Engine.scene.Clear ();
			Engine.loadScene (index);
		}
	}

	// Orthographic, one pixel one unit, the screen's centre on the camera's axis.
	public class Camera : Behaviour {
		public float pixelWidth = 1080, pixelHeight = 1920;

		public static Camera main => Engine.scene.Where (g => g.tag == "MainCamera" && g.activeInHierarchy).Select (g => g.GetComponent<Camera> ()).FirstOrDefault ();

		public Ray ScreenPointToRay (Vector3 p) {
			return new Ray (transform.position + transform.rotation * new Vector3 (p.x - pixelWidth / 2, p.y - pixelHeight / 2), transform.rotation * Vector3.forward);
		}

		public Vector3 WorldToScreenPoint (Vector3 p) {
			var v = Quaternion.Inverse (transform.rotation) * (p - transform.position);
			return new Vector3 (v.x + pixelWidth / 2, v.y + pixelHeight / 2, v.z);
		}
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Transform transform;
		public float distance;
	}

	public class SphereCollider : Component {
		public float radius = 0.5f;
	}

	public static class Physics {
		// The nearest collider in front of the ray among active objects.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo) {
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (var g in Engine.scene.Where (g => g.activeInHierarchy)) {
				var c = g.GetComponent<SphereCollider> ();
				if (c == null) {
					continue;
				}
				var o = g.transform.position - ray.origin;
				float t = Vector3.Dot (o, ray.direction), d2 = c.radius * c.radius - Vector3.Dot (o, o) + t * t;
				if (d2 < 0) {
					continue;
				}
				float distance = t - (float)Math.Sqrt (d2);
				if (distance >= 0 && distance < hitInfo.distance) {
					hitInfo = new RaycastHit { transform = g.transform, distance = distance };
				}
			}
			return hitInfo.transform != null;
		}
	}

	public class Material : Object {
		public Vector2 mainTextureOffset;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material ();
	}

	public class MeshRenderer : Renderer {
	}

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
	}

	public class Animator : Behaviour {
		public Dictionary<string, object> parameters = new Dictionary<string, object> ();

		public void SetInteger (string name, int value) {
			parameters [name] = value;
		}

		public void SetFloat (string name, float value) {
			parameters [name] = value;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool isPlaying;

		public void Play () {
			isPlaying = true;
		}
	}

	public class Canvas : Behaviour {
	}

	// The host's side: the scene's objects, the frame loop, and the builder LoadLevel calls.
	public static class Engine {
		public static List<GameObject> scene = new List<GameObject> ();
		public static Action<int> loadScene;

		// Each enabled behaviour on an active object gets Start once before its first Update, also
		// when a Start of this frame activates it.
		public static void Frame (float deltaTime) {
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			Input.NextFrame ();
			var all = scene.SelectMany (g => g.components.OfType<MonoBehaviour> ()).ToList ();
			while (all.FirstOrDefault (b => !b.started && b.isActiveAndEnabled) is MonoBehaviour starting) {
				starting.started = true;
				starting.Send ("Start");
			}
			foreach (var b in all.Where (b => b.started && b.isActiveAndEnabled)) {
				b.Send ("Update");
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : Graphic {
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Scrollbar : Behaviour {
		public float value;
	}

	// onClick is what the scene binds to the button; the host calls it on a click.
	public class Button : Behaviour {
		public Action onClick;
	}
}

namespace UnityEngine.EventSystems {
	public interface IPointerDownHandler {
		void OnPointerDown (PointerEventData eventData);
	}

	public class PointerEventData {
	}
}
