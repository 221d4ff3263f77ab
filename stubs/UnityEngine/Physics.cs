// Stand-in for Unity's physics and navigation: sphere colliders, velocity moves, straight-line agents.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool isTrigger;

		// The object that owns this collider in a contact: its Rigidbody's, else its own.
		internal Transform Body
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null)
						return t;
				return transform;
			}
		}
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Collision
	{
		public Transform transform;
	}

	public struct RaycastHit
	{
		public Transform transform;
		public float distance;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public static class Physics
	{
		private static HashSet<(SphereCollider, SphereCollider)> s_Touching = new HashSet<(SphereCollider, SphereCollider)>();

		private static List<SphereCollider> Colliders() { return World.Active().SelectMany(g => g.m_Components.OfType<SphereCollider>()).ToList(); }

		// The nearest collider on the ray, leaving out any that holds the origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			foreach (SphereCollider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Vector3 toCentre = c.transform.position - origin;
				float along = Vector3.Dot(toCentre, dir);
				float across = toCentre.sqrMagnitude - along * along;
				float depth = c.radius * c.radius - across;
				float distance = along - (float)System.Math.Sqrt(System.Math.Max(depth, 0));
				if (toCentre.magnitude > c.radius && depth >= 0 && distance >= 0 && distance <= maxDistance && (hitInfo.transform == null || distance < hitInfo.distance))
					hitInfo = new RaycastHit { transform = c.Body, distance = distance };
			}
			return hitInfo.transform != null;
		}

		// One physics step: bodies and agents move, then contacts begin, stay and end.
		internal static void Step()
		{
			foreach (GameObject g in World.Active())
			{
				Rigidbody body = g.GetComponent<Rigidbody>();
				if (body != null)
					g.transform.position += body.velocity * Time.deltaTime;
				NavMeshAgent agent = g.GetComponent<NavMeshAgent>();
				if (agent != null && agent.enabled)
					agent.Move();
			}
			List<SphereCollider> colliders = Colliders();
			HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					SphereCollider a = colliders[i], b = colliders[j];
					// Contacts here need no Rigidbody on either side, unlike Unity, which sends
					// trigger and collision messages only when at least one has one; only
					// SphereColliders are tested.
					if (a.Body != b.Body && Vector3.Distance(a.transform.position, b.transform.position) < a.radius + b.radius)
						touching.Add((a, b));
				}
			foreach ((SphereCollider a, SphereCollider b) in touching)
			{
				bool trigger = a.isTrigger || b.isTrigger;
				if (!s_Touching.Contains((a, b)))
				{
					if (trigger)
						Tell(a, b, "OnTriggerEnter");
					else
					{
						// Only OnCollisionEnter is sent for solid contacts; Unity also sends
						// OnCollisionStay and OnCollisionExit.
						World.SendAll(a.gameObject, "OnCollisionEnter", new Collision { transform = b.Body });
						World.SendAll(b.gameObject, "OnCollisionEnter", new Collision { transform = a.Body });
					}
				}
				else if (trigger)
					Tell(a, b, "OnTriggerStay");
			}
			foreach ((SphereCollider a, SphereCollider b) in s_Touching.Where(p => !touching.Contains(p) && p.Item1 && p.Item2 && (p.Item1.isTrigger || p.Item2.isTrigger)))
				Tell(a, b, "OnTriggerExit");
			s_Touching = touching;
		}

		private static void Tell(Collider a, Collider b, string message)
		{
			World.SendAll(a.gameObject, message, b);
			World.SendAll(b.gameObject, message, a);
		}

		internal static void Reset() { s_Touching.Clear(); }
	}

	// Moves its object straight toward destination, speed units a second.
	public class NavMeshAgent : Behaviour
	{
		private Vector3 m_Destination;
		private bool m_Stopped;

		public float speed = 3.5f;
		public float stoppingDistance;
		public bool updateRotation = true;
		/// <summary>
		/// Always false here, as setting destination makes a path at once; Unity's agent may spend
		/// frames computing one.
		/// </summary>
		public bool pathPending { get { return false; } }
		public bool hasPath { get; private set; }
		public Vector3 velocity { get; private set; }
		public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, m_Destination) : 0f; } }

		public Vector3 destination
		{
			get { return m_Destination; }
			set { m_Destination = value; hasPath = true; }
		}

		public void Stop() { m_Stopped = true; }
		public void Resume() { m_Stopped = false; }

		internal void Move()
		{
			velocity = Vector3.zero;
			if (!hasPath || m_Stopped)
				return;
			// The agent walks in a straight line with no NavMesh, obstacle avoidance or
			// acceleration, unlike Unity's, which follows a computed path.
			Vector3 gap = m_Destination - transform.position;
			float step = speed * Time.deltaTime;
			if (gap.magnitude <= stoppingDistance + step)
			{
				transform.position += gap.normalized * System.Math.Max(gap.magnitude - stoppingDistance, 0);
				hasPath = false;
				return;
			}
			velocity = gap.normalized * speed;
			transform.position += gap.normalized * step;
			Vector3 flat = new Vector3(gap.x, 0, gap.z);
			if (updateRotation && flat != Vector3.zero)
				transform.rotation = Quaternion.LookRotation(flat);
		}
	}
}
