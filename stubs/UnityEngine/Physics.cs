// Stand-in for the Unity engine: 2D bodies that take gravity and forces, and colliders whose
// overlaps send the collision and trigger messages. Bodies do not push each other apart.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		internal static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

		static bool IsLive(Collider2D c) { return c.enabled && Engine.Runs(c.gameObject); }
		static bool IsDynamic(Collider2D c) { Rigidbody2D body = c.rigidbody2D; return body != null && !body.isKinematic; }

		/// <summary>Awake dynamic bodies take gravity and their forces into velocity, and velocity into
		/// position; then overlapping pairs get their messages.</summary>
		internal static void Step(float dt)
		{
			foreach (Rigidbody2D body in Engine.Running<Rigidbody2D>())
			{
				if (!body.isKinematic && !body.bSleeping)
				{
					body.velocity += (gravity + body.force / body.mass) * dt;
					body.velocity *= 1 / (1 + dt * body.drag);
					Vector3 p = body.transform.position;
					p.x += body.velocity.x * dt;
					p.y += body.velocity.y * dt;
					body.transform.position = p;
					if (!body.fixedAngle)
						body.transform.rotation = Quaternion.Euler(0, 0, body.angularVelocity * dt) * body.transform.rotation;
				}
				body.force = Vector2.zero;
			}
			SendContacts();
		}

		static void SendContacts()
		{
			List<Collider2D> colliders = Engine.Running<Collider2D>().Where(c => c.enabled).ToList();
			List<(Collider2D a, Collider2D b, Vector2 p)> pairs = new List<(Collider2D, Collider2D, Vector2)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
					if ((IsDynamic(colliders[i]) || IsDynamic(colliders[j])) && Touch(colliders[i], colliders[j], out Vector2 p))
						pairs.Add((colliders[i], colliders[j], p));
			HashSet<(Collider2D, Collider2D)> before = touching;
			touching = new HashSet<(Collider2D, Collider2D)>(pairs.Select(x => (x.a, x.b)));
			foreach ((Collider2D a, Collider2D b, Vector2 p) in pairs)
			{
				// Trigger pairs get only OnTriggerExit2D below, and no pair gets
				// OnCollisionExit2D. Unity also sends OnTriggerEnter2D, OnTriggerStay2D and
				// OnCollisionExit2D.
				if (a.isTrigger || b.isTrigger || !IsLive(a) || !IsLive(b)) continue;
				string message = before.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
				Engine.SendToObject(a.gameObject, message, new Collision2D(b, p));
				Engine.SendToObject(b.gameObject, message, new Collision2D(a, p));
			}
			foreach ((Collider2D a, Collider2D b) in before)
			{
				if (touching.Contains((a, b)) || !(a.isTrigger || b.isTrigger) || !IsLive(a) || !IsLive(b)) continue;
				Engine.SendToObject(a.gameObject, "OnTriggerExit2D", b);
				Engine.SendToObject(b.gameObject, "OnTriggerExit2D", a);
			}
		}

		static Vector2 ClosestPoint(Collider2D c, Vector2 p)
		{
			Vector2 o = c.transform.position;
			// Boxes stay axis-aligned and their size is not scaled, and circles keep their radius
			// unscaled. Unity turns and scales colliders with their transform.
			if (c is BoxCollider2D box)
				return new Vector2(Mathf.Clamp(p.x, o.x - box.size.x / 2, o.x + box.size.x / 2), Mathf.Clamp(p.y, o.y - box.size.y / 2, o.y + box.size.y / 2));
			float r = ((CircleCollider2D)c).radius;
			return (p - o).magnitude <= r ? p : o + (p - o).normalized * r;
		}
		static bool Touch(Collider2D a, Collider2D b, out Vector2 point)
		{
			if (a is BoxCollider2D) (a, b) = (b, a);
			if (a is CircleCollider2D circle)
			{
				point = ClosestPoint(b, a.transform.position);
				return Vector2.Distance(point, a.transform.position) < circle.radius;
			}
			BoxCollider2D x = (BoxCollider2D)a, y = (BoxCollider2D)b;
			Vector2 d = y.transform.position - x.transform.position;
			point = (Vector2)x.transform.position + d / 2;
			return Mathf.Abs(d.x) < (x.size.x + y.size.x) / 2 && Mathf.Abs(d.y) < (x.size.y + y.size.y) / 2;
		}
	}

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity;
		public float mass = 1;
		public float drag;
		public bool isKinematic;
		public bool fixedAngle;
		internal Vector2 force;
		internal bool bSleeping;
		public void AddForce(Vector2 f) { force += f; }
		public void Sleep() { bSleeping = true; }
		public void WakeUp() { bSleeping = false; }
	}

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public struct ContactPoint2D
	{
		public Vector2 point;
	}

	/// <summary>What a collision message tells of the other side.</summary>
	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
		public Collision2D(Collider2D other, Vector2 point) { collider = other; contacts = new[] { new ContactPoint2D { point = point } }; }
		public GameObject gameObject { get { return collider.gameObject; } }
	}
}
