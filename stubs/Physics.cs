// Stand-in for the Unity engine's physics, plainly: colliders are world axis-aligned boxes or
// spheres, raycasts and overlaps test them, rigidbodies move by their velocity (and gravity) in the
// fixed step, OnTriggerEnter / OnCollisionEnter go out when two colliders start to overlap, a click
// on a collider sends OnMouseDown, and the Terrain is flat. No solver: nothing stops or bounces.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public class Collider : Component
	{
		[field: SerializeField] public bool enabled { get; set; } = true;
		[field: SerializeField] public bool isTrigger { get; set; }

		// The rigidbody on this object or the nearest parent, as Unity attaches it.
		internal Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.gameObject.GetComponent<Rigidbody>() is Rigidbody r) return r;
				return null;
			}
		}

		internal bool Live { get { return enabled && !destroyed && gameObject.InScene && gameObject.activeInHierarchy; } }

		// The world box: its centre and half size along the world axes (unit box by default).
		internal virtual void GetBox(out Vector3 centre, out Vector3 half)
		{
			centre = transform.position;
			half = Abs(transform.lossyScale) * 0.5f;
		}

		// The world radius of a sphere; negative for a box.
		internal virtual float WorldRadius { get { return -1; } }

		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		static float[] Axes(Vector3 v) { return new[] { v.x, v.y, v.z }; }

		static Vector3 Axis(int i, float value) { return new Vector3(i == 0 ? value : 0, i == 1 ? value : 0, i == 2 ? value : 0); }

		// The world shape: a box, or a sphere when radius isn't negative.
		internal struct Shape
		{
			public Vector3 centre, half;
			public float radius;

			// Distance from a point to the shape; 0 inside.
			public float DistanceTo(Vector3 p)
			{
				if (radius >= 0) return Math.Max(0, (p - centre).magnitude - radius);
				Vector3 d = Abs(p - centre) - half;
				return new Vector3(Math.Max(0, d.x), Math.Max(0, d.y), Math.Max(0, d.z)).magnitude;
			}

			public bool Overlaps(Shape other)
			{
				if (radius >= 0) return other.DistanceTo(centre) <= radius;
				if (other.radius >= 0) return DistanceTo(other.centre) <= other.radius;
				Vector3 gap = Abs(centre - other.centre) - half - other.half;
				return gap.x <= 0 && gap.y <= 0 && gap.z <= 0;
			}
		}

		internal Shape World()
		{
			GetBox(out Vector3 c, out Vector3 half);
			return new Shape { centre = c, half = half, radius = WorldRadius };
		}

		// Where this collider and another touch (the middle of their boxes' common part), and the
		// normal along the axis of least overlap, pointing from the other towards this one.
		internal ContactPoint Contact(Collider other)
		{
			Shape a = World(), b = other.World();
			float[] ac = Axes(a.centre), ah = Axes(a.half), bc = Axes(b.centre), bh = Axes(b.half), mid = new float[3];
			int axis = 0;
			float least = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				float lo = Math.Max(ac[i] - ah[i], bc[i] - bh[i]), hi = Math.Min(ac[i] + ah[i], bc[i] + bh[i]);
				mid[i] = (lo + hi) / 2;
				if (hi - lo < least) { least = hi - lo; axis = i; }
			}
			return new ContactPoint { point = new Vector3(mid[0], mid[1], mid[2]), normal = Axis(axis, ac[axis] >= bc[axis] ? 1 : -1) };
		}

		// A ray (d normalized) that starts outside the shape and enters it within maxDistance.
		internal bool Cast(Vector3 origin, Vector3 d, float maxDistance, out RaycastHit hit)
		{
			hit = default(RaycastHit);
			Shape s = World();
			float enter;
			Vector3 normal;
			if (s.radius >= 0)
			{
				Vector3 o = origin - s.centre;
				float b = Vector3.Dot(o, d), q = o.sqrMagnitude - s.radius * s.radius, disc = b * b - q;
				if (q <= 0 || disc < 0) return false;
				enter = -b - (float)Math.Sqrt(disc);
				normal = (origin + d * enter - s.centre).normalized;
			}
			else
			{
				float[] o = Axes(origin - s.centre), dir = Axes(d), h = Axes(s.half);
				float exit = float.PositiveInfinity;
				enter = float.NegativeInfinity;
				normal = Vector3.zero;
				for (int i = 0; i < 3; i++)
				{
					if (Math.Abs(dir[i]) < 1e-9f)
					{
						if (Math.Abs(o[i]) > h[i]) return false;
						continue;
					}
					float t1 = (-h[i] - o[i]) / dir[i], t2 = (h[i] - o[i]) / dir[i];
					if (Math.Min(t1, t2) > enter) { enter = Math.Min(t1, t2); normal = Axis(i, dir[i] > 0 ? -1 : 1); }
					exit = Math.Min(exit, Math.Max(t1, t2));
				}
				if (enter > exit) return false;
			}
			if (enter < 0 || enter > maxDistance) return false;
			hit = new RaycastHit { collider = this, point = origin + d * enter, normal = normal, distance = enter };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		[field: SerializeField] public Vector3 center { get; set; }
		[field: SerializeField] public Vector3 size { get; set; } = Vector3.one;

		internal override void GetBox(out Vector3 centre, out Vector3 half)
		{
			centre = transform.TransformPoint(center);
			half = Abs(Vector3.Scale(size, transform.lossyScale)) * 0.5f;
		}
	}

	public class SphereCollider : Collider
	{
		[field: SerializeField] public Vector3 center { get; set; }
		[field: SerializeField] public float radius { get; set; } = 0.5f;

		internal override float WorldRadius
		{
			get { Vector3 s = Abs(transform.lossyScale); return radius * Math.Max(s.x, Math.Max(s.y, s.z)); }
		}

		internal override void GetBox(out Vector3 centre, out Vector3 half)
		{
			centre = transform.TransformPoint(center);
			half = Vector3.one * WorldRadius;
		}
	}

	// Taken as their unit box, scaled by the transform.
	public class CapsuleCollider : Collider { }

	public class CharacterController : Collider { }

	// The terrain's area, flat at its height, when a Terrain is on the same object.
	public class TerrainCollider : Collider
	{
		internal override void GetBox(out Vector3 centre, out Vector3 half)
		{
			Terrain terrain = GetComponent<Terrain>();
			if (terrain == null || terrain.terrainData == null) { base.GetBox(out centre, out half); return; }
			Vector3 size = terrain.terrainData.size;
			half = new Vector3(size.x / 2, 0, size.z / 2);
			centre = transform.position + new Vector3(half.x, 0, half.z);
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
	}

	public struct ContactPoint
	{
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
	}

	// What OnCollisionEnter receives: the other collider, and one contact point.
	public class Collision
	{
		internal Collision(Collider self, Collider other)
		{
			collider = other;
			contacts = new[] { self.Contact(other) };
			Rigidbody a = self.attachedRigidbody, b = other.attachedRigidbody;
			relativeVelocity = (a != null ? a.velocity : Vector3.zero) - (b != null ? b.velocity : Vector3.zero);
		}

		public Collider collider { get; }
		public GameObject gameObject { get { return collider.gameObject; } }
		public ContactPoint[] contacts { get; }
		public Vector3 relativeVelocity { get; }
	}

	public class Rigidbody : Component
	{
		[field: SerializeField] public Vector3 velocity { get; set; }
		[field: SerializeField] public bool isKinematic { get; set; }
		[field: SerializeField] public bool useGravity { get; set; } = true;
		[field: SerializeField] public float mass { get; set; } = 1;

		// Applied to the velocity at once; a kinematic body takes no force.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			velocity += mode == ForceMode.Force ? force * (dt / mass) : mode == ForceMode.Acceleration ? force * dt
				: mode == ForceMode.Impulse ? force / mass : force;
		}

		// Away from the explosion (moved down by upwardsModifier), falling off to nothing at radius.
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 away = transform.position - explosionPosition;
			float distance = away.magnitude;
			if (explosionRadius > 0 && distance > explosionRadius) return;
			Vector3 direction = (away + Vector3.up * upwardsModifier).normalized;
			if (direction == Vector3.zero) direction = Vector3.up;
			float falloff = explosionRadius > 0 ? 1 - distance / explosionRadius : 1;
			AddForce(direction * (explosionForce * falloff), mode);
		}
	}

	public static class Physics
	{
		// Every layer but "Ignore Raycast" (2), the mask of the overloads that take none.
		const int DefaultRaycastLayers = ~(1 << 2);

		public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			return Raycast(origin, direction, out hitInfo, maxDistance, DefaultRaycastLayers);
		}

		// The nearest hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			RaycastHit[] hits = RaycastAll(origin, direction, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : default(RaycastHit);
			return hits.Length > 0;
		}

		// Nearest first.
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance, int layerMask)
		{
			Vector3 d = direction.normalized;
			var hits = new List<RaycastHit>();
			if (d == Vector3.zero) return hits.ToArray();
			foreach (Collider c in Colliders(layerMask))
				if (c.Cast(origin, d, maxDistance, out RaycastHit hit)) hits.Add(hit);
			return hits.OrderBy(h => h.distance).ToArray();
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			return Colliders(layerMask).Where(c => c.World().DistanceTo(position) <= radius).ToArray();
		}

		// The enabled colliders of active scene objects on the mask's layers.
		internal static List<Collider> Colliders(int layerMask)
		{
			return Engine.SceneObjects().Where(go => go.activeInHierarchy && (layerMask & 1 << go.layer) != 0)
				.SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled).ToList();
		}
	}

	// Flat, at its transform's height.
	public class Terrain : Behaviour
	{
		[field: SerializeField] public TerrainData terrainData { get; set; } = new TerrainData();

		// The first active, enabled Terrain of the scene.
		public static Terrain activeTerrain { get { return Object.FindObjectsOfType<Terrain>().FirstOrDefault(t => t.enabled); } }

		// Height above the terrain's position: none, it is flat.
		public float SampleHeight(Vector3 worldPosition) { return 0; }
	}

	public class TerrainData : Object
	{
		public Vector3 size { get; set; } = new Vector3(1000, 600, 1000);

		public Vector3 GetInterpolatedNormal(float x, float y) { return Vector3.up; }
	}

	public static partial class Engine
	{
		// Collider pairs that overlapped at the last physics step, and the object under the mouse.
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static GameObject hovered;

		// After each FixedUpdate round: moves the bodies, then sends the messages of new overlaps.
		static partial void PhysicsStep()
		{
			float dt = Time.fixedDeltaTime;
			List<GameObject> scene = SceneObjects().Where(go => go.activeInHierarchy).ToList();
			foreach (Rigidbody r in scene.SelectMany(go => go.GetComponents<Rigidbody>()).ToList())
			{
				if (r.isKinematic) continue;
				if (r.useGravity) r.velocity += Physics.gravity * dt;
				r.transform.position += r.velocity * dt;
			}
			List<Collider> colliders = scene.SelectMany(go => go.GetComponents<Collider>()).Where(c => c.enabled).ToList();
			Rigidbody[] bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
			Collider.Shape[] shapes = colliders.Select(c => c.World()).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			var entered = new List<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					Rigidbody ra = bodies[i], rb = bodies[j];
					// As Unity: a rigidbody on one side at least (and not the same body); a collision
					// (neither is a trigger) needs a body that isn't kinematic.
					if (ra == rb) continue;
					if (!a.isTrigger && !b.isTrigger && (ra == null || ra.isKinematic) && (rb == null || rb.isKinematic)) continue;
					if (!shapes[i].Overlaps(shapes[j])) continue;
					var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
					now.Add(pair);
					if (!touching.Contains(pair)) entered.Add(pair);
				}
			touching = now;
			foreach (var (a, b) in entered)
			{
				if (!a.Live || !b.Live) continue;
				if (a.isTrigger || b.isTrigger)
				{
					SendPhysics(a, "OnTriggerEnter", b);
					SendPhysics(b, "OnTriggerEnter", a);
				}
				else
				{
					SendPhysics(a, "OnCollisionEnter", new Collision(a, b));
					SendPhysics(b, "OnCollisionEnter", new Collision(b, a));
				}
			}
		}

		// To the collider's object, and to its rigidbody's object when that is a parent.
		static void SendPhysics(Collider self, string message, object value)
		{
			if (self.destroyed) return;
			GameObject go = self.gameObject;
			Rigidbody body = self.attachedRigidbody;
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
			if (body != null && body.gameObject != go) body.gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>A mouse click on the target's collider, the pointer at its centre on the main camera's
		/// screen: OnMouseExit to the object the pointer leaves and OnMouseEnter to the target when the pointer
		/// moves onto it, then OnMouseDown, with the left button down for this frame (the host releases it,
		/// Input.ReleaseMouse, on a later one). Nothing happens when the target is inactive, on the "Ignore
		/// Raycast" layer or has no enabled collider.</summary>
		public static void Click(GameObject target)
		{
			if (target == null || !target.InScene || !target.activeInHierarchy || target.layer == 2) return;
			Collider collider = target.GetComponents<Collider>().FirstOrDefault(c => c.enabled);
			if (collider == null) return;
			Camera cam = Camera.main;
			if (cam != null) Input.mousePosition = cam.ScreenPoint(collider.World().centre);
			if (hovered != target)
			{
				GameObject left = hovered;
				hovered = target;
				if (left != null) left.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				target.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
			}
			target.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			Input.PressMouse(0);
		}
	}
}
