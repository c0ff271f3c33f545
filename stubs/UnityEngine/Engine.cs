// Stand-in for the Unity engine: objects, components, coroutines and the frame loop, as far as the game's
// scripts use them. There is no renderer, physics or sound output.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// False once destroyed, as in Unity
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Unlike Unity, the copy always starts active, even from an inactive prefab. Only
		/// components are copied, each field by field, with no children, and the original must be a
		/// GameObject or the cast throws. The copy's sound source gets an empty play record.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject source = (GameObject) original;
			GameObject clone = new GameObject (source.name + "(Clone)");
			clone.tag = source.tag;
			clone.components.Clear ();
			foreach (Component c in source.components) {
				Component copy = (Component) c.MemberwiseClone ();
				copy.gameObject = clone;
				if (copy is AudioSource) ((AudioSource) copy).played = new List<KeyValuePair<AudioClip, float>> ();
				clone.components.Add (copy);
			}
			clone.transform = clone.GetComponent<Transform> ();
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			return clone;
		}

		// Deferred to the end of the frame for game objects
		public static void Destroy (Object obj) { if (obj is GameObject) Engine.doomed.Add ((GameObject) obj); else obj.destroyed = true; }
		public static void DestroyObject (Object obj) { Destroy (obj); }
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform> ();
			Engine.objects.Add (this);
		}

		public bool activeSelf { get { return active; } }
		public void SetActive (bool value) { active = value; }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		// Calls the method on each component that has it; the start and tests deliver contacts this way
		public void SendMessage (string methodName, object value) {
			foreach (Component c in components.ToList ()) Engine.Call (c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public AudioSource audio { get { return GetComponent<AudioSource> (); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D> (); } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		public void StartCoroutine (IEnumerator routine) {
			Engine.Routine r = new Engine.Routine { owner = this, body = routine };
			Engine.routines.Add (r);
			Engine.Step (r);
		}

		public void StopCoroutine (IEnumerator routine) {
			Engine.routines.RemoveAll (r => r.body == routine);
		}
	}

	public enum Space { World, Self }

	public class Transform : Component {
		public Transform parent;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Quaternion rotation = Quaternion.identity;
		Vector3 local;

		// A child follows its parent's position
		public Vector3 position {
			// Only the parent's position is added; unlike Unity, the parent's rotation and scale
			// do not move the child.
			get { return parent != null ? parent.position + local : local; }
			set { local = parent != null ? value + -parent.position : value; }
		}

		public void Translate (Vector3 translation) { position = position + translation; }
		/// <summary>
		/// The space is ignored and the move is always along world axes, whereas Unity with
		/// Space.Self turns the move by the object's rotation.
		/// </summary>
		public void Translate (Vector3 translation, Space relativeTo) { Translate (translation); }
		public void Rotate (float xAngle, float yAngle, float zAngle, Space relativeTo) {
			rotation = Quaternion.Euler (rotation.eulerAngles.x + xAngle, rotation.eulerAngles.y + yAngle, rotation.eulerAngles.z + zAngle);
		}
	}

	public static class Time {
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class WaitForEndOfFrame {
	}

	// Not in Unity: what the engine does each frame, called by the start and the tests
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<Routine> routines = new List<Routine> ();
		internal static List<GameObject> doomed = new List<GameObject> ();
		static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour> ();
		static int frame;

		internal class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public int frame;
			public float until;
			public bool endOfFrame;
		}

		// Empties the scene and restarts the clock
		public static void Clear () {
			objects.Clear ();
			routines.Clear ();
			doomed.Clear ();
			started.Clear ();
			Time.time = 0f;
			Time.timeScale = 1f;
		}

		public static void Frame (float delta) {
			frame++;
			Time.deltaTime = delta * Time.timeScale;
			Time.time += Time.deltaTime;
			List<MonoBehaviour> live = objects.Where (o => o.activeSelf).SelectMany (o => o.components.OfType<MonoBehaviour> ()).Where (b => b.enabled).ToList ();
			foreach (MonoBehaviour b in live) {
				if (started.Add (b)) Call (b, "Start");
			}
			foreach (MonoBehaviour b in live) {
				if (b.gameObject.activeSelf) Call (b, "Update");
			}
			Resume (false);
			Resume (true);
			foreach (GameObject o in doomed) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
				objects.Remove (o);
			}
			doomed.Clear ();
		}

		static void Resume (bool endOfFrame) {
			foreach (Routine r in routines.ToList ()) {
				if (!r.owner) routines.Remove (r);
				else if (routines.Contains (r) && r.endOfFrame == endOfFrame && (endOfFrame || r.frame < frame) && Time.time >= r.until) Step (r);
			}
		}

		// Runs a coroutine up to its next yield
		internal static void Step (Routine r) {
			if (!r.body.MoveNext ()) {
				routines.Remove (r);
				return;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.frame = frame;
			r.until = wait != null ? Time.time + wait.seconds : 0f;
			r.endOfFrame = r.body.Current is WaitForEndOfFrame;
		}

		internal static void Call (object target, string method, params object[] args) {
			MethodInfo m = target.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (target, args);
		}
	}
}
