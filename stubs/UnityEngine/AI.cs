// Stand-in for the Unity engine's navigation (UnityEngine.AI): an agent moves its transform straight toward its destination.
using System.Collections.Generic;

namespace UnityEngine.AI
{
	public struct NavMeshHit
	{
		public Vector3 position;
		public bool hit;
	}

	public static class NavMesh
	{
		public const int AllAreas = -1;
		// Gives the point itself: the whole world is walkable here.
		public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
		{
			hit = new NavMeshHit { position = sourcePosition, hit = true };
			return true;
		}
		// Finds no edge between the two points.
		public static bool Raycast(Vector3 source, Vector3 target, out NavMeshHit hit, int areaMask)
		{
			hit = new NavMeshHit { position = target };
			return false;
		}
	}

	public class NavMeshAgent : Behaviour
	{
		internal static readonly List<NavMeshAgent> all = new List<NavMeshAgent>();
		Vector3 m_Destination;
		bool m_HasPath;
		public float speed = 3.5f, acceleration = 8, stoppingDistance, baseOffset;
		public bool isStopped, updateRotation = true, updatePosition = true;
		public int areaMask = -1;
		// Disabled, the agent leaves the navigation mesh with its path and its stop: enabled again, it starts without them.
		public new bool enabled { get => base.enabled; set { if (!value) { m_HasPath = false; isStopped = false; } base.enabled = value; } }
		public Vector3 velocity { get; set; }
		public Vector3 destination { get => m_Destination; set { m_Destination = value; m_HasPath = true; } }
		public bool SetDestination(Vector3 target) { destination = target; return true; }
		public bool pathPending => false;
		public bool isOnNavMesh => isActiveAndEnabled;
		public float remainingDistance => m_HasPath ? Vector3.Distance(Flat(transform.position), Flat(m_Destination)) : 0;
		public Vector3 desiredVelocity => m_HasPath && !isStopped && remainingDistance > stoppingDistance ? (Flat(m_Destination) - Flat(transform.position)).normalized * speed : Vector3.zero;
		public void Stop() => isStopped = true;
		public void Resume() => isStopped = false;
		public bool Raycast(Vector3 target, out NavMeshHit hit) => NavMesh.Raycast(transform.position, target, out hit, areaMask);
		static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

		// Straight toward the destination at speed, while enabled and not stopped.
		internal void Step(float dt)
		{
			if (!isActiveAndEnabled || isStopped || !m_HasPath || !updatePosition) { velocity = Vector3.zero; return; }
			Vector3 to = Flat(m_Destination) - Flat(transform.position);
			float d = to.magnitude;
			if (d <= Mathf.Max(stoppingDistance, 0.01f)) { velocity = Vector3.zero; return; }
			float step = Mathf.Min(speed * dt, d - stoppingDistance > 0 ? d - stoppingDistance : d);
			velocity = to / d * speed;
			transform.position += to / d * step;
			if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
		}
		internal static void StepAll(float dt) { foreach (NavMeshAgent a in all.ToArray()) a.Step(dt); }
	}
}
