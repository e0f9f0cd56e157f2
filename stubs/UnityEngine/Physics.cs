// Stand-in for the Unity engine's physics, plain: colliders with world bounds, rigidbodies moved by their velocity,
// raycasts against collider bounds, trigger and collision messages for overlapping colliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }
	public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
	public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126
	}

	public class PhysicMaterial : Object { public float bounciness, dynamicFriction, staticFriction; }

	public class Collider : Component
	{
		internal bool m_Enabled = true;
		public bool enabled { get => m_Enabled; set => m_Enabled = value; }
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public float contactOffset;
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
		public Vector3 ClosestPointOnBounds(Vector3 position) => bounds.ClosestPoint(position);
		public bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			if (!bounds.IntersectRay(ray, out float d) || d > maxDistance) return false;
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

	public class MeshCollider : Collider
	{
		public bool convex;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1, drag, angularDrag = 0.05f, maxAngularVelocity = 7;
		public bool isKinematic, useGravity = true, freezeRotation, detectCollisions = true;
		public RigidbodyConstraints constraints;
		public RigidbodyInterpolation interpolation;
		public CollisionDetectionMode collisionDetectionMode;
		public Vector3 centerOfMass;
		bool sleeping;
		public Vector3 position { get => transform.position; set => transform.position = value; }
		public Quaternion rotation { get => transform.rotation; set => transform.rotation = value; }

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
			sleeping = false;
		}
		public void AddForce(float x, float y, float z) => AddForce(new Vector3(x, y, z));
		public void AddForce(float x, float y, float z, ForceMode mode) => AddForce(new Vector3(x, y, z), mode);
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) => AddForce(transform.TransformDirection(force), mode);
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { if (!isKinematic) angularVelocity += mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? torque / (mode == ForceMode.Impulse ? mass : 1) : torque * Time.fixedDeltaTime; }
		public void AddExplosionForce(float force, Vector3 position, float radius, float upwards = 0, ForceMode mode = ForceMode.Force)
		{
			Vector3 d = transform.position - position;
			if (d.magnitude > radius) return;
			AddForce((d.normalized + Vector3.up * upwards).normalized * force * (1 - d.magnitude / Math.Max(radius, 1e-3f)), mode);
		}
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion r) { transform.rotation = r; }
		public void Sleep() { sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() => sleeping;
		public void ResetCenterOfMass() { centerOfMass = Vector3.zero; }

		internal void Integrate(float dt)
		{
			if (isKinematic || sleeping || !gameObject.activeInHierarchy) return;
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
		public Transform transform => collider?.transform;
		public Rigidbody rigidbody => collider?.attachedRigidbody;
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
		public Transform transform => collider.transform;
		public Rigidbody rigidbody => collider.attachedRigidbody;
		public Vector3 relativeVelocity { get; internal set; }
		public ContactPoint[] contacts { get; internal set; }
		public ContactPoint GetContact(int i) => contacts[i];
		public int contactCount => contacts.Length;
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public const int AllLayers = ~0;
		public const int IgnoreRaycastLayer = 4;
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		public static bool queriesHitTriggers = true;
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		internal static void Reset() { colliders.Clear(); bodies.Clear(); touching.Clear(); }
		internal static void Removed(Collider c) { colliders.Remove(c); touching.RemoveWhere(p => p.Item1 == (object)c || p.Item2 == (object)c); }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore = true) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { }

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
					if (!a.c.isTrigger && !b.c.isTrigger && a.rb == null && b.rb == null) continue;
					if (!a.b.Intersects(b.b)) continue;
					var key = a.c.GetInstanceID() < b.c.GetInstanceID() ? (a.c, b.c) : (b.c, a.c);
					now.Add(key);
				}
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
		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(new Ray(origin, direction), out _, maxDistance, layerMask);
		public static bool Raycast(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(ray, out _, maxDistance, layerMask);
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => Hits(ray, maxDistance, layerMask).ToArray();
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) => RaycastAll(new Ray(origin, direction), maxDistance, layerMask);
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask = DefaultRaycastLayers) => Raycast(start, end - start, (end - start).magnitude, layerMask);
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask = DefaultRaycastLayers) => Raycast(start, end - start, out hit, (end - start).magnitude, layerMask);
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
			=> colliders.Where(c => c.Live && (layerMask & (1 << c.gameObject.layer)) != 0 && (c.ClosestPoint(position) - position).sqrMagnitude <= radius * radius).ToArray();
		public static bool CheckSphere(Vector3 position, float radius, int layerMask = DefaultRaycastLayers) => OverlapSphere(position, radius, layerMask).Length > 0;
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
			=> Raycast(origin, direction, out hit, maxDistance, layerMask);
	}
}
