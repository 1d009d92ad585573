// Stand-in for the Unity engine (its 4.x scripting API): objects, components, the frame loop,
// scenes, sphere physics, cameras, input and saved settings, as far as the game's scripts call
// them. Nothing is drawn or heard. The host builds scenes into Application.scenes and runs frames
// with Player.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		// The copy is active and placed at the pose given, even when the original is kept inactive.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Unity can also copy a component along with its object, and it keeps the copy of an
			// inactive original inactive. Here the cast throws for a component, and every copy is
			// switched on.
			GameObject copy = Player.Clone((GameObject)original, null);
			copy.name = original.name + "(Clone)";
			copy.SetActive(true);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>
		/// Unity can also destroy a single component; here the cast throws for anything but a
		/// GameObject.
		/// </summary>
		public static void Destroy(Object obj) { Player.doomed.Add((GameObject)obj); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		bool active = true;

		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			Player.objects.Add(this);
		}

		public void SetActive(bool value) { active = value; }

		/// <summary>
		/// Unity runs Awake and OnEnable of a new script at once. This stub calls neither, so a
		/// script's first call is Start in the next Player.Frame.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component c in components) {
				if (c is T) return (T)c;
			}
			return null;
		}

		// Calls the method of that name, whatever its access, on each script of this object.
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored, so a message that nothing handles passes silently,
			// where Unity logs an error under RequireReceiver. Unity also sends only to
			// MonoBehaviours, while this loop tries every component.
			foreach (Component c in components.ToArray()) {
				MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null) m.Invoke(c, m.GetParameters().Length == 0 ? null : new object[] { value });
			}
		}

		public static GameObject Find(string name) { return Player.objects.Find(o => o.name == name && o.activeInHierarchy); }
		public static GameObject FindGameObjectWithTag(string tag) { return Player.objects.Find(o => o.tag == tag && o.activeInHierarchy); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Camera camera { get { return GetComponent<Camera>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }

		internal Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: switching it runs no OnEnable or OnDisable, unlike Unity's property.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public static void print(object message) { Console.WriteLine(message); }

		public void StartCoroutine(IEnumerator routine) { Player.StartRoutine(this, routine); }

		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, null));
		}

		public void Invoke(string methodName, float time) { Player.timers.Add(new Player.Timer { owner = this, method = methodName, left = time }); }
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		// Setting the parent keeps the world pose.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation, Space relativeTo = Space.Self) { position += relativeTo == Space.Self ? rotation * translation : translation; }
		public void Rotate(float xAngle, float yAngle, float zAngle) { localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 1;
		public Rect rect = new Rect(0, 0, 1, 1);

		public static Camera main {
			get {
				GameObject o = Player.objects.Find(g => g.tag == "MainCamera" && g.activeInHierarchy);
				return o == null ? null : o.GetComponent<Camera>();
			}
		}

		// Perspective over this camera's rect of the screen: half the rect's height spans half the field of view.
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 l = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float w = rect.width * Screen.width, h = rect.height * Screen.height, tan = Tan();
			return new Vector3(rect.x * Screen.width + (l.x / (l.z * tan * w / h) + 1) * w / 2, rect.y * Screen.height + (l.y / (l.z * tan) + 1) * h / 2, l.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			float w = rect.width * Screen.width, h = rect.height * Screen.height, tan = Tan();
			Vector3 d = new Vector3(((position.x - rect.x * Screen.width) * 2 / w - 1) * tan * w / h, ((position.y - rect.y * Screen.height) * 2 / h - 1) * tan, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		float Tan() { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); }
	}

	// A sphere.
	public class Collider : Component
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		// The nearest collider along the ray; one that holds the ray's origin is skipped.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			foreach (Collider c in Player.Colliders()) {
				Vector3 toCentre = c.transform.position - ray.origin;
				float along = Vector3.Dot(toCentre, ray.direction);
				float aside = Vector3.Dot(toCentre, toCentre) - along * along;
				if (toCentre.magnitude <= c.radius || along < 0 || aside > c.radius * c.radius) continue;
				float t = along - (float)Math.Sqrt(c.radius * c.radius - aside);
				if (t <= maxDistance && (hitInfo.collider == null || t < hitInfo.distance)) {
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * t, distance = t };
				}
			}
			return hitInfo.collider != null;
		}
	}

	public enum Space { World, Self }
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum ScreenOrientation { Unknown, AutoRotation }

	public static class Screen
	{
		/// <summary>
		/// Fixed sizes; Unity reports the real screen or window.
		/// </summary>
		public static int width = 800;
		public static int height = 480;
		public static ScreenOrientation orientation;
	}

	// The host sets what the player's finger and keys do.
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static string keyDown;

		public static bool GetKeyDown(string name) { return keyDown == name; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
	}

	// Kept in memory for the run.
	public static class PlayerPrefs
	{
		/// <summary>
		/// Unity writes these values to disk so they outlast the run; here they live only in this
		/// dictionary.
		/// </summary>
		static Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key) { int v; return values.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class AudioSource : Behaviour
	{
	}

	public static class Application
	{
		// The host's scene builders, by scene name.
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static string loadedLevelName;

		public static void LoadLevel(string name) { Player.pendingLoad = name; }

		public static void Quit()
		{
			Console.WriteLine("Application.Quit");
			Player.ended = true;
		}

		/// <summary>
		/// Only prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
	}

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class RequireComponent : Attribute
	{
		/// <summary>
		/// The required type is ignored; in Unity, AddComponent of a script with this attribute
		/// also adds that component.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	// Runs the scene: one call of Frame is one frame of the game.
	public static class Player
	{
		internal class Routine { public MonoBehaviour owner; public IEnumerator body; public float wait; }
		internal class Timer { public MonoBehaviour owner; public string method; public float left; }

		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Routine> routines = new List<Routine>();
		internal static List<Timer> timers = new List<Timer>();
		internal static HashSet<GameObject> doomed = new HashSet<GameObject>();
		internal static string pendingLoad;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Set once Application.Quit is called.
		public static bool ended;

		public static void Load(string scene)
		{
			foreach (GameObject o in objects.ToArray()) {
				if (o.transform.parent == null) Kill(o);
			}
			objects.Clear();
			routines.Clear();
			timers.Clear();
			doomed.Clear();
			touching.Clear();
			Application.loadedLevelName = scene;
			Application.scenes[scene]();
		}

		// The player's input, if any, comes after Start and before Update, once the frame's time is set.
		public static void Frame(float seconds, Action input = null)
		{
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour b in Scripts()) {
				if (!b.started && Live(b)) {
					b.started = true;
					Call(b, "Start");
				}
			}
			if (input != null) input();
			foreach (MonoBehaviour b in Scripts()) {
				if (b.started && Live(b)) Call(b, "Update");
			}
			foreach (Routine r in routines.ToArray()) {
				if (!r.owner.gameObject.activeInHierarchy) routines.Remove(r);
				else if ((r.wait -= Time.deltaTime) <= 0 && !Step(r)) routines.Remove(r);
			}
			foreach (Timer t in timers.ToArray()) {
				if ((t.left -= Time.deltaTime) <= 0) {
					timers.Remove(t);
					if (t.owner) Call(t.owner, t.method);
				}
			}
			foreach (MonoBehaviour b in Scripts()) {
				if (b.started && Live(b)) Call(b, "LateUpdate");
			}
			Contacts();
			foreach (GameObject o in new List<GameObject>(doomed)) Kill(o);
			doomed.Clear();
			Input.keyDown = null;
			while (pendingLoad != null) {
				string scene = pendingLoad;
				pendingLoad = null;
				Load(scene);
			}
		}

		internal static GameObject Clone(GameObject original, Transform parent)
		{
			GameObject copy = new GameObject(original.name) { tag = original.tag };
			copy.SetActive(original.activeSelf);
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (Component c in original.components) {
				if (c is Transform) continue;
				// MemberwiseClone keeps each field pointing where the original's did, so a
				// reference to the prefab's own child still points there. Unity's Instantiate
				// repoints such references to the matching objects in the copy.
				Component n = c.Copy();
				n.gameObject = copy;
				if (n is MonoBehaviour) ((MonoBehaviour)n).started = false;
				copy.components.Add(n);
			}
			foreach (Transform child in original.transform.children) Clone(child.gameObject, copy.transform);
			return copy;
		}

		internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r)) routines.Add(r);
		}

		// Runs the routine to its next yield: null waits a frame, WaitForSeconds scaled time.
		static bool Step(Routine r)
		{
			if (!r.body.MoveNext()) return false;
			WaitForSeconds w = r.body.Current as WaitForSeconds;
			r.wait = w == null ? 0 : w.seconds;
			return true;
		}

		internal static List<Collider> Colliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (GameObject o in objects) {
				Collider c = o.GetComponent<Collider>();
				if (c != null && o.activeInHierarchy) list.Add(c);
			}
			return list;
		}

		// Each pair of colliders that starts to overlap gets OnCollisionEnter on both sides.
		static void Contacts()
		{
			List<Collider> list = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < list.Count; i++) {
				for (int j = i + 1; j < list.Count; j++) {
					Collider a = list[i], b = list[j];
					Vector3 pa = a.transform.position, pb = b.transform.position;
					if (Vector3.Distance(pa, pb) >= a.radius + b.radius) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					Vector3 point = pa + (pb - pa) * (a.radius / (a.radius + b.radius));
					// Only the start of contact is reported. Unity also sends OnCollisionStay and
					// OnCollisionExit, and it needs a Rigidbody on one side, which this sphere
					// test does not check.
					a.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = b.gameObject, contacts = new[] { new ContactPoint { point = point } } });
					b.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = a.gameObject, contacts = new[] { new ContactPoint { point = point } } });
				}
			}
			touching = now;
		}

		static List<MonoBehaviour> Scripts()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject o in objects.ToArray()) {
				foreach (Component c in o.components) {
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
				}
			}
			return list;
		}

		static bool Live(MonoBehaviour b) { return b.enabled && b.gameObject.activeInHierarchy; }

		static void Call(Component c, string method)
		{
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke(c, null);
		}

		static void Kill(GameObject o)
		{
			foreach (Transform child in o.transform.children.ToArray()) Kill(child.gameObject);
			foreach (Component c in o.components) {
				if (c is MonoBehaviour && ((MonoBehaviour)c).started) Call(c, "OnDestroy");
				c.destroyed = true;
			}
			o.destroyed = true;
			objects.Remove(o);
		}
	}
}
