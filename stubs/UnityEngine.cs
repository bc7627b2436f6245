// Plain stand-in for the Unity engine: only what the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 down => new Vector3 (0, -1, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator * (Vector3 a, float d) => new Vector3 (a.x * d, a.y * d, a.z * d);
		public float magnitude => MathF.Sqrt (x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
		public static float Distance (Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 MoveTowards (Vector3 current, Vector3 target, float maxDistanceDelta) => Distance (current, target) <= maxDistanceDelta ? target : current + (target - current).normalized * maxDistanceDelta;
		public override string ToString () => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public struct Quaternion { public Vector3 eulerAngles; }

	public struct Color { public static Color black; }

	public struct Ray {
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit { public Collider collider; public Vector3 point, normal; }

	public enum Space { World }

	public enum ForceMode { Force, Impulse }

	public class Collision {
		public Collider collider;
		public GameObject gameObject => collider.gameObject;
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Object {
		/// <summary>
		/// Unity copies the original, but this calls its asset delegate to build a new object, so
		/// the original's own state is not carried over.
		/// </summary>
		public static GameObject Instantiate (GameObject original, Vector3 position, Quaternion rotation) {
			var copy = original.asset ();
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new ();
		List<Component> components = new ();
		public string tag;
		public int layer;
		public bool activeSelf = true;
		public Func<GameObject> asset;

		public GameObject (string name, params Type[] components) {
			scene.Add (this);
			foreach (var type in components.Prepend (typeof (Transform))) {
				var component = (Component) Activator.CreateInstance (type);
				component.gameObject = this;
				this.components.Add (component);
			}
		}

		public Transform transform => GetComponent<Transform> ();
		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public void SendMessage (string methodName, object value) { foreach (var script in components.OfType<MonoBehaviour> ()) script.Call (methodName, value); }
		/// <summary>
		/// An undefined tag gives null here, where Unity throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) => scene.FirstOrDefault (g => g.activeInHierarchy && g.tag == tag);
		public static T[] FindObjectsOfType<T> () => scene.Where (g => g.activeInHierarchy).SelectMany (g => g.components.OfType<T> ()).ToArray ();
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component { public bool enabled = true; }

	public class Transform : Component {
		public Transform parent;
		public Quaternion rotation;
		Vector3 local;

		/// <summary>
		/// World position is the parent's position plus the offset; unlike Unity, the parent's
		/// rotation and scale are ignored.
		/// </summary>
		public Vector3 position {
			get => parent == null ? local : parent.position + local;
			set => local = parent == null ? value : value - parent.position;
		}

		public Vector3 forward {
			get {
				var angles = rotation.eulerAngles * (MathF.PI / 180);
				return new Vector3 (MathF.Sin (angles.y) * MathF.Cos (angles.x), -MathF.Sin (angles.x), MathF.Cos (angles.y) * MathF.Cos (angles.x));
			}
		}

		public void Rotate (float xAngle, float yAngle, float zAngle) => Rotate (new Vector3 (xAngle, yAngle, zAngle));
		public void Rotate (Vector3 eulers) => rotation.eulerAngles += eulers;

		public void LookAt (Transform target) {
			var direction = (target.position - position).normalized;
			rotation.eulerAngles = new Vector3 (-MathF.Asin (direction.y), MathF.Atan2 (direction.x, direction.z), 0) * (180 / MathF.PI);
		}

		public void Translate (Vector3 translation, Space relativeTo) => position += translation;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal void Call (string methodName, params object[] arguments) => GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, arguments);

		public void Invoke (string methodName, float time) => Engine.At (time, () => Call (methodName));

		public void InvokeRepeating (string methodName, float time, float repeatRate) => Engine.At (time, () => {
			Call (methodName);
			InvokeRepeating (methodName, repeatRate, repeatRate);
		});

		public void StartCoroutine (IEnumerator routine) {
			if (routine.MoveNext ())
				Engine.At ((routine.Current as WaitForSeconds)?.seconds ?? 0, () => StartCoroutine (routine));
		}
	}

	// The stand-in's player loop: Unity has no such class.
	public static class Engine {
		static List<(float time, Action action)> due = new ();

		public static void Load (Action build) {
			GameObject.scene.Clear ();
			due.Clear ();
			Time.time = 0;
			Time.timeScale = 1;
			build ();
		}

		internal static void At (float delay, Action action) => due.Add ((Time.time + delay, action));

		/// <summary>
		/// Awake runs together with Start on the first frame a script is seen, where Unity calls
		/// Awake at creation. Each frame is 1/60 of a second scaled by timeScale, so Run(0.3) at
		/// timeScale 2 moves the clock 0.6.
		/// </summary>
		public static void Run (float seconds) {
			for (int frame = (int) MathF.Round (seconds * 60); frame > 0; frame--) {
				Time.deltaTime = Time.timeScale / 60;
				Time.time += Time.deltaTime;
				foreach (var script in GameObject.FindObjectsOfType<MonoBehaviour> ())
					if (!script.started) {
						script.started = true;
						script.Call ("Awake");
						script.Call ("Start");
					}
				Physics.Step ();
				foreach (var script in GameObject.FindObjectsOfType<MonoBehaviour> ())
					if (script.enabled)
						script.Call ("Update");
				// Slack, so that float rounding of the clock holds no call back a frame.
				Predicate<(float time, Action action)> ready = d => d.time <= Time.time + 5e-4f;
				var now = due.FindAll (ready);
				due.RemoveAll (ready);
				now.ForEach (d => d.action ());
			}
		}
	}

	public static class Time { public static float deltaTime, time, timeScale = 1, fixedDeltaTime = 1 / 60f; }

	public static class Random {
		static System.Random generator = new ();
		public static int Range (int min, int max) => generator.Next (min, max);
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
		public static void DrawRay (Vector3 start, Vector3 dir) { }
	}

	public static class LayerMask {
		static List<string> names = new ();

		public static int NameToLayer (string layerName) {
			if (!names.Contains (layerName))
				names.Add (layerName);
			// Each new name takes the next layer from 8, where Unity returns -1 for a name it does
			// not define.
			return 8 + names.IndexOf (layerName);
		}

		public static int GetMask (string layerName) => 1 << NameToLayer (layerName);
	}

	/// <summary>
	/// Boxes are axis aligned about the object's position, with no centre offset or rotation,
	/// unlike Unity's BoxCollider.
	/// </summary>
	public class Collider : Behaviour {
		public Vector3 size = new Vector3 (1, 1, 1);
		Vector3 min => transform.position - size * 0.5f;
		Vector3 max => transform.position + size * 0.5f;

		public Rigidbody attachedRigidbody {
			get {
				for (var t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody> () is Rigidbody body)
						return body;
				return null;
			}
		}

		static bool Below (Vector3 a, Vector3 b) => a.x < b.x && a.y < b.y && a.z < b.z;
		internal bool Overlaps (Collider other) => Below (min, other.max) && Below (other.min, max);
		internal float Distance (Vector3 p) => Vector3.Distance (p, new Vector3 (Math.Clamp (p.x, min.x, max.x), Math.Clamp (p.y, min.y, max.y), Math.Clamp (p.z, min.z, max.z)));

		// Where the ray enters the box, or -1: a box holding the origin is entered behind it.
		internal float Entry (Ray ray) {
			Vector3 d = ray.direction, a = min - ray.origin, b = max - ray.origin;
			float near = MathF.Max (MathF.Max (MathF.Min (a.x / d.x, b.x / d.x), MathF.Min (a.y / d.y, b.y / d.y)), MathF.Min (a.z / d.z, b.z / d.z));
			float far = MathF.Min (MathF.Min (MathF.Max (a.x / d.x, b.x / d.x), MathF.Max (a.y / d.y, b.y / d.y)), MathF.Max (a.z / d.z, b.z / d.z));
			return near >= 0 && near <= far ? near : -1;
		}
	}

	public class BoxCollider : Collider { }

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool useGravity = true;
		internal List<Collider> contacts = new ();

		/// <summary>
		/// With no mass, this acts as Unity does at the default mass of 1.
		/// </summary>
		public void AddForce (Vector3 force, ForceMode mode = ForceMode.Force) => velocity += force * (mode == ForceMode.Force ? Time.deltaTime : 1);

		public void AddExplosionForce (float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) {
			float distance = Vector3.Distance (explosionPosition, transform.position);
			if (distance <= explosionRadius)
				AddForce ((transform.position - (explosionPosition - Vector3.up * upwardsModifier)).normalized * explosionForce * (1 - distance / explosionRadius), mode);
		}
	}

	public static class Physics {
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);

		static IEnumerable<Collider> Colliders () => GameObject.FindObjectsOfType<Collider> ().Where (c => c.enabled);

		/// <summary>
		/// The hit normal is the reversed ray direction, not the surface normal Unity reports.
		/// </summary>
		public static bool Raycast (Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask = -1) {
			hitInfo = default;
			foreach (var c in Colliders ()) {
				float distance = c.Entry (ray);
				if ((layerMask >> c.gameObject.layer & 1) == 1 && distance >= 0 && distance <= maxDistance) {
					maxDistance = distance;
					hitInfo = new RaycastHit { collider = c, point = ray.origin + ray.direction * distance, normal = ray.direction * -1 };
				}
			}
			return hitInfo.collider != null;
		}

		public static Collider[] OverlapSphere (Vector3 position, float radius) => Colliders ().Where (c => c.Distance (position) <= radius).ToArray ();

		internal static void Step () {
			foreach (var body in GameObject.FindObjectsOfType<Rigidbody> ()) {
				if (body.useGravity)
					body.velocity += gravity * Time.deltaTime;
				var from = body.transform.position;
				body.transform.position += body.velocity * Time.deltaTime;
				var own = body.GetComponent<Collider> ();
				var touching = Colliders ().Where (c => own.enabled && c.attachedRigidbody != body && own.Overlaps (c)).ToList ();
				if (touching.Count > 0) {
					// On any overlap the frame's move is undone and all velocity is zeroed, rather
					// than using Unity's contact resolution.
					body.transform.position = from;
					body.velocity = Vector3.zero;
				}
				foreach (var c in touching)
					body.gameObject.SendMessage (body.contacts.Contains (c) ? "OnCollisionStay" : "OnCollisionEnter", new Collision { collider = c });
				foreach (var c in body.contacts.Except (touching))
					body.gameObject.SendMessage ("OnCollisionExit", new Collision { collider = c });
				body.contacts = touching;
			}
		}
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> parameters = new ();
		public string state;
		public void SetBool (string name, bool value) => parameters [name] = value;
		public bool GetBool (string name) => parameters.GetValueOrDefault (name);
		/// <summary>
		/// A trigger stays set here, where Unity clears it once a transition uses it.
		/// </summary>
		public void SetTrigger (string name) => parameters [name] = true;
		public void Play (string stateName) => state = stateName;
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play () => isPlaying = true;
		public void Stop () => isPlaying = false;
	}

	public class AudioSource : Behaviour { public void Play () { } }

	public class Light : Behaviour { }

	public class NavMeshAgent : Behaviour { }

	public class Material { public Color color; }

	public class Renderer : Behaviour { public Material material = new (); }

	public class LineRenderer : Renderer { public void SetPosition (int index, Vector3 position) { } }
}
