// Stand-in for the Unity engine (UnityEngine): plain rigid body motion, box colliders, ray and
// sphere queries, and a navigation agent that walks straight. There is no contact detection: the
// host sends OnCollisionEnter and the trigger messages, with a Collision that it builds.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse }

	/// <summary>An axis-aligned box around the transform's position.</summary>
	public class Collider : Component
	{
		public bool enabled = true, isTrigger;
		public Vector3 center, size = new Vector3(1, 1, 1);

		internal Vector3 min => transform.position + center - size / 2;
		internal Vector3 max => transform.position + center + size / 2;

		/// <summary>The body that moves this collider: on its object or a parent's.</summary>
		public new Rigidbody rigidbody
		{
			get
			{
				for (Transform t = transform; t; t = t.parent)
					if (t.rigidbody) return t.rigidbody;
				return null;
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position) => new Vector3(
			Mathf.Clamp(position.x, min.x, max.x), Mathf.Clamp(position.y, min.y, max.y), Mathf.Clamp(position.z, min.z, max.z));
	}

	public class BoxCollider : Collider
	{
	}

	/// <summary>
	/// Forces, gravity and drag turn into velocity and position at each physics step; torques
	/// into angular velocity and rotation.
	/// </summary>
	public class Rigidbody : Component
	{
		public float mass = 1, drag, angularDrag = 0.05f;
		public bool useGravity = true;
		public Vector3 velocity, angularVelocity;
		private Vector3 pAcceleration, pAngularAcceleration;

		public Vector3 position { get => transform.position; set => transform.position = value; }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (mode == ForceMode.Force) pAcceleration += force / mass;
			else if (mode == ForceMode.Acceleration) pAcceleration += force;
			else velocity += force / mass;
		}

		/// <summary>Turns the body about its own axes, each against the inertia of its box.</summary>
		public void AddRelativeTorque(Vector3 torque)
		{
			Collider box = GetComponent<Collider>();
			Vector3 s = box ? box.size : new Vector3(1, 1, 1);
			Vector3 inertia = new Vector3(s.y * s.y + s.z * s.z, s.x * s.x + s.z * s.z, s.x * s.x + s.y * s.y) * (mass / 12);
			pAngularAcceleration += transform.rotation * new Vector3(torque.x / inertia.x, torque.y / inertia.y, torque.z / inertia.z);
		}

		public void MoveRotation(Quaternion rot) => transform.rotation = rot;

		/// <summary>Stops the body: its motion and the forces not yet applied are dropped.</summary>
		public void Sleep() => velocity = angularVelocity = pAcceleration = pAngularAcceleration = Vector3.zero;

		/// <summary>
		/// Pushes away from the explosion, raised by moving its centre down by upwardsModifier, with
		/// a force that falls linearly to nothing at the radius.
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode = ForceMode.Force)
		{
			float distance = Vector3.Distance(position, explosionPosition);
			if (distance >= explosionRadius) return;
			Vector3 away = (position - explosionPosition + Vector3.up * upwardsModifier).normalized;
			AddForce(away * (explosionForce * (1 - distance / explosionRadius)), mode);
		}

		/// <summary>The nearest point on the bounds of the colliders on this body's object and below.</summary>
		public Vector3 ClosestPointOnBounds(Vector3 position) => gameObject.Tree().SelectMany(o => o.components.OfType<Collider>())
			.Select(c => c.ClosestPointOnBounds(position)).OrderBy(p => Vector3.Distance(p, position)).FirstOrDefault();

		internal void Step(float dt)
		{
			velocity += (pAcceleration + (useGravity ? Physics.gravity : Vector3.zero)) * dt;
			velocity = velocity * Math.Max(0, 1 - drag * dt);
			transform.position += velocity * dt;
			angularVelocity += pAngularAcceleration * dt;
			angularVelocity = angularVelocity * Math.Max(0, 1 - angularDrag * dt);
			float speed = angularVelocity.magnitude;
			if (speed > 0) transform.rotation = Quaternion.AngleAxis(speed * dt / Mathf.Deg2Rad, angularVelocity) * transform.rotation;
			pAcceleration = pAngularAcceleration = Vector3.zero;
		}
	}

	public struct RaycastHit
	{
		public float distance;
		public Vector3 point;
		public Collider collider;
	}

	public struct ContactPoint
	{
		public Vector3 point;
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

		private static Collider[] Boxes() => Engine.Live<Collider>().Where(c => c.enabled).ToArray();

		/// <summary>The nearest box that the ray enters; a box around its origin is not entered.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			foreach (Collider box in Boxes())
			{
				float enter = float.MinValue, exit = float.MaxValue;
				for (int i = 0; i < 3; i++)
				{
					float from = ray.origin[i], along = ray.direction[i];
					if (along == 0)
					{
						if (from < box.min[i] || from > box.max[i]) exit = -1;
						continue;
					}
					float a = (box.min[i] - from) / along, b = (box.max[i] - from) / along;
					enter = Math.Max(enter, Math.Min(a, b));
					exit = Math.Min(exit, Math.Max(a, b));
				}
				if (enter > 0 && enter <= exit && enter < hitInfo.distance)
					hitInfo = new RaycastHit { distance = enter, point = ray.origin + ray.direction * enter, collider = box };
			}
			return hitInfo.collider;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
			=> Boxes().Where(c => Vector3.Distance(c.ClosestPointOnBounds(position), position) <= radius).ToArray();
	}

	/// <summary>Walks straight to its destination at its speed while enabled.</summary>
	public class NavMeshAgent : Behaviour
	{
		public float speed = 3.5f;
		private Vector3? pDestination;

		public bool SetDestination(Vector3 target)
		{
			pDestination = target;
			return true;
		}

		internal void Step(float dt)
		{
			if (!enabled || pDestination == null) return;
			Vector3 gap = pDestination.Value - transform.position;
			transform.position += gap.magnitude <= speed * dt ? gap : gap.normalized * (speed * dt);
		}
	}
}
