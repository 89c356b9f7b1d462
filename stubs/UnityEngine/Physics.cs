// Stand-in for Unity's physics and navigation (not Unity's code): every collider is an axis-aligned
// box, bodies fall and move with their velocity, overlapping boxes get trigger and collision
// messages, and a NavMeshAgent walks straight to its destination.
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal virtual void LocalBox(out Vector3 center, out Vector3 size) {
			center = Vector3.zero;
			size = Vector3.one;
		}

		// World bounds: the box of the local box's corners.
		internal void Bounds(out Vector3 min, out Vector3 max) {
			Vector3 center, size;
			LocalBox(out center, out size);
			min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue);
			max = -min;
			for (int i = 0; i < 8; i++) {
				var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
				Vector3 p = transform.TransformPoint(center + Vector3.Scale(corner, size));
				for (int k = 0; k < 3; k++) {
					min[k] = Mathf.Min(min[k], p[k]);
					max[k] = Mathf.Max(max[k], p[k]);
				}
			}
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isAsset; } }
	}

	public class BoxCollider : Collider {
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		internal override void LocalBox(out Vector3 c, out Vector3 s) {
			c = center;
			s = size;
		}
	}

	/// <summary>
	/// The base unit box centred on the transform is used, not the mesh Unity would collide
	/// against.
	/// </summary>
	public class MeshCollider : Collider { }

	public class CharacterController : Collider {
		public Vector3 center = Vector3.zero;
		public float height = 2f;
		public float radius = 0.5f;

		internal override void LocalBox(out Vector3 c, out Vector3 s) {
			c = center;
			s = new Vector3(radius * 2f, height, radius * 2f);
		}

		/// <summary>Moves in steps of at most its radius, stepping out of each solid collider outside its own tree.</summary>
		public void Move(Vector3 motion) {
			Vector3 min, max, a, b, push;
			Bounds(out min, out max);
			var solids = new List<Vector3[]>();
			foreach (Collider other in Physics.Live())
				if (!other.isTrigger && other.GetComponentInParent<CharacterController>() != this) {
					other.Bounds(out a, out b);
					solids.Add(new[] { a, b });
				}
			int steps = 1 + (int)(motion.magnitude / radius);
			Vector3 moved = Vector3.zero;
			for (int i = 0; i < steps; i++) {
				moved += motion / steps;
				foreach (Vector3[] solid in solids)
					if (Physics.Penetration(min + moved, max + moved, solid[0], solid[1], out push))
						moved += push;
			}
			transform.position += moved;
		}
	}

	public class Rigidbody : Component {
		public Vector3 velocity;
		public bool isKinematic;
		public bool useGravity = true;

		/// <summary>
		/// Mass and force mode are ignored, so this acts like Unity's default Force mode on a body
		/// of mass 1.
		/// </summary>
		public void AddForce(Vector3 force) {
			velocity += force * Physics.fixedStep;
		}
	}

	public struct RaycastHit {
		public Collider collider;
		public Vector3 point;
		public Vector3 normal;
		public float distance;

		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public struct ContactPoint {
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision {
		public Collider collider;
		public ContactPoint[] contacts;

		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
	}

	public static class LayerMask {
		static readonly Dictionary<string, int> layers = new Dictionary<string, int>();

		public static int NameToLayer(string layerName) {
			if (layerName == "Default")
				return 0;
			// An unknown name gets a new number from 8 upward, and any built-in name other than
			// Default is numbered the same way here. Unity returns -1 for a layer that is not
			// defined.
			if (!layers.ContainsKey(layerName))
				layers[layerName] = 8 + layers.Count;
			return layers[layerName];
		}

		internal static void Reset() { layers.Clear(); }
	}

	public class NavMeshAgent : Behaviour {
		public float speed = 3.5f;
		Vector3 destination;
		bool moving;

		public bool SetDestination(Vector3 target) {
			destination = target;
			moving = true;
			// Always reports success here. In Unity the request can fail and return false.
			return true;
		}

		public float remainingDistance { get { return moving ? Vector3.Distance(transform.position, destination) : 0f; } }

		public void Stop() { moving = false; }

		internal void Step(float dt) {
			if (moving && enabled && gameObject.activeInHierarchy)
				transform.position = Vector3.MoveTowards(transform.position, destination, speed * dt);
		}
	}

	public static class Physics {
		internal const float fixedStep = 0.02f;
		static readonly Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static Dictionary<long, bool> touching = new Dictionary<long, bool>();
		static readonly Dictionary<long, Collider[]> pairs = new Dictionary<long, Collider[]>();
		static readonly Dictionary<Collider, long> ids = new Dictionary<Collider, long>();

		internal static void Reset() {
			touching.Clear();
			pairs.Clear();
			ids.Clear();
		}

		internal static List<Collider> Live() {
			var list = new List<Collider>();
			foreach (GameObject go in Engine.objects)
				foreach (Component c in go.components)
					if (c is Collider && ((Collider)c).Live)
						list.Add((Collider)c);
			return list;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, float.PositiveInfinity); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, float.PositiveInfinity); }

		/// <summary>The nearest box the ray enters within maxDistance; a box holding the origin is not hit.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) {
			hitInfo = new RaycastHit();
			direction = direction.normalized;
			bool found = false;
			foreach (Collider c in Live()) {
				Vector3 min, max;
				c.Bounds(out min, out max);
				float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
				int axis = 0;
				bool miss = false;
				for (int k = 0; k < 3 && !miss; k++) {
					if (Mathf.Abs(direction[k]) < 1e-8f) {
						miss = origin[k] < min[k] || origin[k] > max[k];
						continue;
					}
					float t1 = (min[k] - origin[k]) / direction[k], t2 = (max[k] - origin[k]) / direction[k];
					if (t1 > t2) {
						float s = t1;
						t1 = t2;
						t2 = s;
					}
					if (t1 > enter) {
						enter = t1;
						axis = k;
					}
					exit = Mathf.Min(exit, t2);
					miss = enter > exit;
				}
				if (miss || enter < 0f || enter > maxDistance || (found && enter >= hitInfo.distance))
					continue;
				found = true;
				var normal = Vector3.zero;
				normal[axis] = direction[axis] > 0 ? -1f : 1f;
				hitInfo = new RaycastHit { collider = c, distance = enter, point = origin + direction * enter, normal = normal };
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask) {
			var list = new List<Collider>();
			foreach (Collider c in Live()) {
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Vector3 min, max;
				c.Bounds(out min, out max);
				var closest = new Vector3(Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
				if (Vector3.Distance(closest, position) <= radius)
					list.Add(c);
			}
			return list.ToArray();
		}

		internal static bool Penetration(Collider a, Collider b, out Vector3 push) {
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			return Penetration(amin, amax, bmin, bmax, out push);
		}

		// The smallest push that takes box a out of box b, along one axis.
		internal static bool Penetration(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, out Vector3 push) {
			push = Vector3.zero;
			float best = float.MaxValue;
			for (int k = 0; k < 3; k++) {
				float up = bmax[k] - amin[k], down = amax[k] - bmin[k];
				if (up <= 0f || down <= 0f)
					return false;
				if (up < best) {
					best = up;
					push = Vector3.zero;
					push[k] = up;
				}
				if (down < best) {
					best = down;
					push = Vector3.zero;
					push[k] = -down;
				}
			}
			return true;
		}

		static long Id(Collider c) {
			long id;
			if (!ids.TryGetValue(c, out id))
				ids[c] = id = ids.Count + 1;
			return id;
		}

		internal static void Step(float dt) {
			foreach (GameObject go in Engine.objects.ToArray()) {
				if (!go.activeInHierarchy)
					continue;
				Rigidbody body = go.GetComponent<Rigidbody>();
				if (body != null && !body.isKinematic) {
					if (body.useGravity)
						body.velocity += gravity * dt;
					go.transform.position += body.velocity * dt;
				}
				NavMeshAgent agent = go.GetComponent<NavMeshAgent>();
				if (agent != null)
					agent.Step(dt);
				Animation animation = go.GetComponent<Animation>();
				if (animation != null && animation.enabled)
					animation.Step(dt);
			}
			List<Collider> live = Live().FindAll(c => !(c is CharacterController));
			var now = new Dictionary<long, bool>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					if (a.attachedRigidbody == null && b.attachedRigidbody == null)
						continue;
					Vector3 push;
					// Overlapping solid boxes only get messages; nothing here pushes them apart or
					// changes their velocity. Unity's solver separates them.
					if (!Penetration(a, b, out push))
						continue;
					long key = Id(a) * 1000003 + Id(b);
					bool trigger = a.isTrigger || b.isTrigger;
					now[key] = trigger;
					pairs[key] = new[] { a, b };
					string phase = touching.ContainsKey(key) ? "Stay" : "Enter";
					Contact(a, b, push, trigger, phase);
				}
			foreach (var old in touching)
				if (!now.ContainsKey(old.Key)) {
					Collider[] pair = pairs[old.Key];
					if (!pair[0].destroyed && !pair[1].destroyed)
						Contact(pair[0], pair[1], Vector3.zero, old.Value, "Exit");
					pairs.Remove(old.Key);
				}
			touching = now;
		}

		static void Contact(Collider a, Collider b, Vector3 push, bool trigger, string phase) {
			if (trigger) {
				Engine.SendToAll(a.gameObject, "OnTrigger" + phase, b);
				Engine.SendToAll(b.gameObject, "OnTrigger" + phase, a);
				return;
			}
			Vector3 amin, amax, bmin, bmax;
			a.Bounds(out amin, out amax);
			b.Bounds(out bmin, out bmax);
			Vector3 point = (Vector3.Max(amin, bmin) + Vector3.Min(amax, bmax)) * 0.5f;
			Vector3 normal = push.normalized;
			Engine.SendToAll(a.gameObject, "OnCollision" + phase, new Collision { collider = b, contacts = new[] { new ContactPoint { point = point, normal = normal } } });
			Engine.SendToAll(b.gameObject, "OnCollision" + phase, new Collision { collider = a, contacts = new[] { new ContactPoint { point = point, normal = -normal } } });
		}
	}
}
