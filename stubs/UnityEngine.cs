// Stand-in for the Unity engine: objects, components, frames, input, a sphere-only physics and a
// silent audio, as far as the game's scripts, the example and the tests use them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		/// True while the object exists and isn't destroyed.
		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		/// Marks the object; it is removed at the end of the frame.
		public static void Destroy (Object obj) => Engine.doomed.Add (obj);

		public static void DontDestroyOnLoad (Object target) => ((target as Component)?.gameObject ?? (GameObject)target).kept = true;
	}

	public class GameObject : Object {
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public GameObject (string name, params Type[] components) {
			this.name = name;
			all.Add (this);
			transform = AddComponent<Transform> ();
			foreach (Type type in components)
				AddComponent (type);
		}

		/// Adds the component, then calls its Awake, and its OnEnable while the object is active.
		public Component AddComponent (Type componentType) {
			Component component = (Component)Activator.CreateInstance (componentType);
			component.gameObject = this;
			components.Add (component);
			(component as MonoBehaviour)?.Send ("Awake");
			if (activeSelf)
				(component as MonoBehaviour)?.Send ("OnEnable");
			return component;
		}

		public T AddComponent<T> () where T : Component => (T)AddComponent (typeof(T));

		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public void SetActive (bool value) {
			bool enabling = value && !activeSelf;
			activeSelf = value;
			if (enabling)
				foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour> ().ToArray ())
					behaviour.Send ("OnEnable");
		}

		public static GameObject Find (string name) => all.FirstOrDefault (g => g.activeSelf && g.name == name);
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class MonoBehaviour : Component {
		internal bool started;

		/// Calls the method of that name, as Unity does, private ones too.
		internal void Send (string message) => GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, null);

		/// Runs the routine to its first yield, then on in each frame.
		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				Engine.routines.Add ((this, routine));
		}
	}

	/// The host's part of the engine: the example or a test presses input and runs frames.
	public static class Engine {
		internal static List<(MonoBehaviour owner, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)> ();
		internal static List<Object> doomed = new List<Object> ();

		/// Presses a button at a screen point; Input reports it in the next frame.
		public static void Press (string button, Vector3 position) {
			Input.pressed = button;
			Input.mousePosition = position;
		}

		/// Runs one frame: Start and Update, then each coroutine to its next yield, then removes what Destroy marked.
		public static void Frame () {
			foreach (GameObject go in GameObject.all.ToArray ())
				foreach (MonoBehaviour behaviour in go.components.OfType<MonoBehaviour> ().ToArray ())
					if (go.activeSelf) {
						if (!behaviour.started) {
							behaviour.started = true;
							behaviour.Send ("Start");
						}
						behaviour.Send ("Update");
					}
			foreach (var running in routines.ToArray ())
				if (!running.owner || !running.routine.MoveNext ())
					routines.Remove (running);
			foreach (Object obj in doomed) {
				obj.destroyed = true;
				if (obj is GameObject go) {
					GameObject.all.Remove (go);
					go.components.ForEach (c => c.destroyed = true);
				}
				(obj as Component)?.gameObject.components.Remove ((Component)obj);
			}
			doomed.Clear ();
			Input.pressed = null;
		}
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z);
		public static float Dot (Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	}

	public struct Ray {
		public Vector3 origin, direction;

		public Ray (Vector3 origin, Vector3 direction) {
			this.origin = origin;
			this.direction = direction;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Rigidbody rigidbody;
		public float distance;
	}

	/// A sphere of a radius about its object.
	public class Collider : Component {
		public float radius = 0.5f;
	}

	public class Rigidbody : Component {
		public Vector3 position { get => transform.position; set => transform.position = value; }
	}

	/// A plain orthographic camera of size 5 looking along +z.
	public class Camera : Component {
		public Ray ScreenPointToRay (Vector3 position) {
			float unit = 10f / Screen.height;
			Vector3 offset = new Vector3 ((position.x - Screen.width / 2f) * unit, (position.y - Screen.height / 2f) * unit, 0);
			return new Ray (transform.position + offset, new Vector3 (0, 0, 1));
		}
	}

	public static class Physics {
		/// The nearest active collider that the ray meets within maxDistance; one the ray starts in is not met.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit { distance = maxDistance };
			foreach (GameObject go in GameObject.all.Where (g => g.activeSelf)) {
				Collider collider = go.GetComponent<Collider> ();
				if (collider == null)
					continue;
				Vector3 toCentre = go.transform.position - ray.origin;
				float along = Vector3.Dot (toCentre, ray.direction);
				float across = Vector3.Dot (toCentre, toCentre) - along * along;
				float distance = along - (float)Math.Sqrt (collider.radius * collider.radius - across);
				if (distance >= 0 && distance <= hitInfo.distance)
					hitInfo = new RaycastHit { collider = collider, rigidbody = go.GetComponent<Rigidbody> (), distance = distance };
			}
			return hitInfo.collider != null;
		}
	}

	public static class Input {
		internal static string pressed;
		public static Vector3 mousePosition;

		public static bool GetButtonDown (string buttonName) => buttonName == pressed;
	}

	public static class Screen {
		public static int width = 1080, height = 1920, sleepTimeout = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout {
		public const int NeverSleep = -1, SystemSetting = -2;
	}

	public static class Resources {
		/// Every object of the type, inactive ones too.
		public static Object[] FindObjectsOfTypeAll (Type type) => GameObject.all.Where (type.IsInstanceOfType).ToArray<Object> ();
	}

	public static class Time {
		static readonly Stopwatch clock = Stopwatch.StartNew ();
		public static float realtimeSinceStartup => (float)clock.Elapsed.TotalSeconds;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public class AudioClip : Object {
	}

	/// No sound device here: logs each clip and keeps the clips it played.
	public class AudioSource : Component {
		public List<AudioClip> played = new List<AudioClip> ();

		public void PlayOneShot (AudioClip clip) {
			Debug.Log (name + " plays " + clip?.name);
			played.Add (clip);
		}
	}

	public class Animator : Component {
		readonly HashSet<string> triggers = new HashSet<string> ();

		public void SetTrigger (string name) => triggers.Add (name);
		public bool GetBool (string name) => triggers.Contains (name);
	}

	/// Holds the image's encoded bytes; nothing is drawn here.
	public class Texture2D : Object {
		public byte[] data;
	}

	public class WaitForEndOfFrame {
	}

	public class SpaceAttribute : Attribute {
		public SpaceAttribute (float height) {
		}
	}

	public class MultilineAttribute : Attribute {
	}
}

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		/// Scene files are not written here, so loading removes every object that DontDestroyOnLoad didn't keep.
		public static void LoadScene (string sceneName) {
			foreach (GameObject go in GameObject.all.Where (g => !g.kept))
				Object.Destroy (go);
		}
	}
}
