// Stand-in for the Unity engine's physics, plain: colliders with world bounds, rigidbodies moved by their velocity,
// raycasts against collider bounds, trigger and collision messages for overlapping colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Every shape is tested as an axis-aligned world box, so spheres and capsules act as boxes;
	/// bodies move by their velocity alone, with no gravity and no push-back on contact, unlike the
	/// engine, so colliders pass into each other and get only enter and exit messages.
	/// </summary>
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger;
		public Rigidbody attachedRigidbody
		{
			get { for (Transform t = transform; t != null; t = t.m_Parent) { Rigidbody rb = t.gameObject.GetComponent<Rigidbody>(); if (rb != null) return rb; } return null; }
		}
		internal bool Live => m_Enabled && !m_Destroyed && gameObject.activeInHierarchy;
		protected virtual Bounds Local => new Bounds(Vector3.zero, Vector3.one);
		// World bounds: the box of the collider's local shape carried through its transform.
		public Bounds bounds
		{
			get
			{
				Bounds l = Local;
				Transform t = transform;
				Vector3 c = t.TransformPoint(l.center);
				Vector3 e = Vector3.Scale(l.extents, Abs(t.lossyScale));
				Quaternion r = t.rotation;
				Vector3 ax = r * new Vector3(e.x, 0, 0), ay = r * new Vector3(0, e.y, 0), az = r * new Vector3(0, 0, e.z);
				return new Bounds(c, 2 * new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x), Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z)));
			}
		}
		internal static Vector3 Abs(Vector3 v) => new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z));
		public Vector3 ClosestPoint(Vector3 position) => bounds.ClosestPoint(position);
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			if (!bounds.IntersectRay(ray, out float d) || d > maxDistance) return false;
			// The normal is the reverse of the ray's direction, not the surface normal the engine
			// reports.
			hit = new RaycastHit { point = ray.GetPoint(d), distance = d, collider = this, normal = -ray.direction };
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		protected override Bounds Local => new Bounds(center, size);
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		protected override Bounds Local => new Bounds(center, Vector3.one * radius * 2);
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2;
		public int direction = 1;
		protected override Bounds Local
		{
			get
			{
				Vector3 s = Vector3.one * radius * 2;
				s[direction] = Math.Max(height, radius * 2);
				return new Bounds(center, s);
			}
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, freezeRotation;
		public RigidbodyConstraints constraints;

		public void AddForce(Vector3 force) => AddForce(force, ForceMode.Force);
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
				case ForceMode.Force: velocity += force / mass * dt; break;
				case ForceMode.Acceleration: velocity += force * dt; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }

		internal void Integrate(float dt)
		{
			if (isKinematic || !gameObject.activeInHierarchy) return;
			velocity *= Math.Max(0f, 1f - drag * dt);  // drag takes away that share of the speed each second; at 1 / dt or more it stops the body
			angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
			Vector3 v = velocity;
			if ((constraints & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0;
			if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0;
			if (v.sqrMagnitude > 0) transform.position += v * dt;
			Vector3 w = angularVelocity;
			if (freezeRotation || (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation) w = Vector3.zero;
			if (w.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.AngleAxis(w.magnitude * dt * Mathf.Rad2Deg, w) * transform.rotation;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider { get; internal set; }
	}

	public struct ContactPoint
	{
		public Vector3 point, normal;
		public Collider thisCollider, otherCollider;
	}

	public class Collision
	{
		public Collider collider { get; internal set; }
		public GameObject gameObject => collider.gameObject;
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static bool queriesHitTriggers = true;
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { colliders.Clear(); bodies.Clear(); touching.Clear(); }
		internal static void Removed(Collider c) { colliders.Remove(c); touching.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c); }

		// One fixed step: bodies move, then pairs that begin or stop overlapping get their messages.
		internal static void Simulate(float dt)
		{
			foreach (Rigidbody rb in bodies.ToArray()) rb.Integrate(dt);
			var live = colliders.Where(c => c.Live).Select(c => (c, b: c.bounds, rb: c.attachedRigidbody)).OrderBy(x => x.b.min.x).ToArray();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length && live[j].b.min.x <= live[i].b.max.x; j++)
				{
					var a = live[i]; var b = live[j];
					if (a.c.gameObject == b.c.gameObject || (a.rb != null && a.rb == b.rb)) continue;
					// A trigger pair with no rigidbody on either side still gets trigger messages
					// here; the engine needs a rigidbody on at least one of the two.
					if (!a.c.isTrigger && !b.c.isTrigger && a.rb == null && b.rb == null) continue;
					if (!a.b.Intersects(b.b)) continue;
					var key = a.c.GetInstanceID() < b.c.GetInstanceID() ? (a.c, b.c) : (b.c, a.c);
					now.Add(key);
				}
			// Only enter and exit messages are sent; the engine's OnTriggerStay and
			// OnCollisionStay for pairs that keep touching never come.
			var was = touching;
			touching = now;
			foreach (var (a, b) in now)
			{
				if (was.Contains((a, b)) || !a.Live || !b.Live) continue;  // switched off by an earlier message of this step
				if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerEnter", b); Send(b, "OnTriggerEnter", a); }
				else
				{
					Vector3 rv = (a.attachedRigidbody?.velocity ?? Vector3.zero) - (b.attachedRigidbody?.velocity ?? Vector3.zero);
					Send(a, "OnCollisionEnter", MakeCollision(b, a, -rv));
					Send(b, "OnCollisionEnter", MakeCollision(a, b, rv));
				}
			}
			foreach (var (a, b) in was)
			{
				if (now.Contains((a, b)) || !a.Live || !b.Live) continue;
				if (a.isTrigger || b.isTrigger) { Send(a, "OnTriggerExit", b); Send(b, "OnTriggerExit", a); }
				else { Send(a, "OnCollisionExit", MakeCollision(b, a, Vector3.zero)); Send(b, "OnCollisionExit", MakeCollision(a, b, Vector3.zero)); }
			}
		}

		static Collision MakeCollision(Collider other, Collider self, Vector3 rv)
		{
			Vector3 p = other.ClosestPoint(self.bounds.center);
			return new Collision { collider = other, relativeVelocity = rv, contacts = new[] { new ContactPoint { point = p, normal = (self.bounds.center - p).normalized, thisCollider = self, otherCollider = other } } };
		}

		// The message goes to the collider's object and, when it differs, to its rigidbody's object.
		static void Send(Collider to, string message, object arg)
		{
			if (!to.Live) return;
			to.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			Rigidbody rb = to.attachedRigidbody;
			if (rb != null && rb.gameObject != to.gameObject) rb.gameObject.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
		}

		static IEnumerable<RaycastHit> Hits(Ray ray, float maxDistance, int layerMask, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			bool triggers = q == QueryTriggerInteraction.Collide || (q == QueryTriggerInteraction.UseGlobal && queriesHitTriggers);
			foreach (Collider c in colliders.ToArray())
			{
				// As in the engine, a ray does not hit a collider it starts inside.
				if (!c.Live || (c.isTrigger && !triggers) || (layerMask & (1 << c.gameObject.layer)) == 0 || c.bounds.Contains(ray.origin)) continue;
				if (c.Raycast(ray, out RaycastHit hit, maxDistance)) yield return hit;
			}
		}
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
		{
			hit = Hits(ray, maxDistance, layerMask, q).OrderBy(h => h.distance).FirstOrDefault();
			return hit.collider != null;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers, QueryTriggerInteraction q = QueryTriggerInteraction.UseGlobal)
			=> Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask, q);
	}
}
