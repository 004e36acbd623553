// Stand-in for UnityEngine's physics, plain: a non-kinematic Rigidbody falls under Physics.gravity and moves by
// its velocity; its SphereCollider meeting a Box/SphereCollider bounces off and sends OnCollisionEnter to both
// objects' scripts, or OnTriggerEnter to both when one of them is a trigger.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;
		public bool useGravity = true;
		public float drag;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
	}

	public class PhysicMaterial : Object
	{
		public float bounciness = 0.6f;
	}

	public class Collider : Component
	{
		bool isEnabled = true;
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
		public bool isTrigger;
		public PhysicMaterial material;
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		// Closest point of this collider's surface to p (p itself when inside) and whether p is inside.
		internal virtual Vector3 ClosestPoint(Vector3 p, out bool inside) { inside = false; return transform.position; }
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
		public Vector3 center;
		internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
		internal float WorldRadius { get { Vector3 s = transform.lossyScale; return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z))); } }

		internal override Vector3 ClosestPoint(Vector3 p, out bool inside)
		{
			Vector3 d = p - WorldCenter;
			inside = d.magnitude <= WorldRadius;
			return inside ? p : WorldCenter + d.normalized * WorldRadius;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
		public Vector3 center;

		internal override Vector3 ClosestPoint(Vector3 p, out bool inside)
		{
			Vector3 local = transform.InverseTransformPoint(p) - center;
			Vector3 half = size * 0.5f;
			Vector3 c = new Vector3(Mathf.Clamp(local.x, -half.x, half.x), Mathf.Clamp(local.y, -half.y, half.y), Mathf.Clamp(local.z, -half.z, half.z));
			inside = c == local;
			if (inside)
			{
				// push out through the nearest face
				float dx = half.x - Mathf.Abs(local.x), dy = half.y - Mathf.Abs(local.y), dz = half.z - Mathf.Abs(local.z);
				if (dx <= dy && dx <= dz) c.x = Mathf.Sign(local.x) * half.x;
				else if (dy <= dz) c.y = Mathf.Sign(local.y) * half.y;
				else c.z = Mathf.Sign(local.z) * half.z;
			}
			return transform.TransformPoint(c + center);
		}
	}

	public class ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}

	public class Collision
	{
		public Collider collider;
		public Vector3 relativeVelocity;
		public ContactPoint[] contacts;
		public GameObject gameObject { get { return collider.gameObject; } }
		public Transform transform { get { return collider.transform; } }
		public Rigidbody rigidbody { get { return collider.attachedRigidbody; } }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		static readonly HashSet<long> touching = new HashSet<long>();

		static long Key(Collider a, Collider b) { return ((long)a.GetHashCode() << 32) ^ (uint)b.GetHashCode(); }

		internal static void Simulate(float dt)
		{
			if (dt <= 0f) return;
			List<Collider> colliders = new List<Collider>();
			List<Rigidbody> bodies = new List<Rigidbody>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
					{
						if (c is Collider col && col.enabled) colliders.Add(col);
						else if (c is Rigidbody rb) bodies.Add(rb);
					}
			foreach (Rigidbody rb in bodies)
				if (!rb.isKinematic)
				{
					if (rb.useGravity) rb.velocity += gravity * dt;
					if (rb.drag > 0f) rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
					rb.transform.position += rb.velocity * dt;
				}
			HashSet<long> now = new HashSet<long>();
			foreach (Rigidbody rb in bodies)
			{
				// Only a body's own SphereCollider is tested, against every other enabled
				// collider, so other collider pairs never meet here, unlike in Unity.
				SphereCollider sphere = rb.GetComponent<SphereCollider>();
				if (sphere == null || !sphere.enabled || !rb.gameObject.activeInHierarchy) continue;
				foreach (Collider other in colliders)
				{
					if (other == sphere || other.attachedRigidbody == rb) continue;
					Vector3 centre = sphere.WorldCenter;
					bool inside;
					Vector3 closest = other.ClosestPoint(centre, out inside);
					Vector3 offset = centre - closest;
					float r = sphere.WorldRadius;
					if (!inside && offset.sqrMagnitude > r * r) continue;
					bool trigger = sphere.isTrigger || other.isTrigger;
					long key = Key(sphere, other);
					now.Add(key);
					bool entered = !touching.Contains(key);
					// Only entering is reported; the Stay and Exit messages that Unity also sends
					// for collisions and triggers never come.
					if (trigger)
					{
						if (entered)
						{
							other.gameObject.SendMessage("OnTriggerEnter", sphere, SendMessageOptions.DontRequireReceiver);
							sphere.gameObject.SendMessage("OnTriggerEnter", other, SendMessageOptions.DontRequireReceiver);
						}
						continue;
					}
					Vector3 normal = inside ? (closest - centre).normalized : offset.normalized;
					if (normal == Vector3.zero) normal = Vector3.up;
					if (!rb.isKinematic)
					{
						float depth = inside ? r + offset.magnitude : r - offset.magnitude;
						rb.transform.position += normal * depth;
						Rigidbody otherBody = other.attachedRigidbody;
						Vector3 relative = rb.velocity - (otherBody != null ? otherBody.velocity : Vector3.zero);
						float along = Vector3.Dot(relative, normal);
						if (along < 0f)
						{
							// An unset material counts as 0.6 bounciness and the larger of the two
							// values wins, while in Unity a collider without a material bounces
							// with 0 and the default combine takes the average.
							float bounce = Mathf.Max(sphere.material != null ? sphere.material.bounciness : 0.6f, other.material != null ? other.material.bounciness : 0.6f);
							rb.velocity -= (1f + bounce) * along * normal;
						}
					}
					if (entered)
					{
						ContactPoint[] contact = { new ContactPoint { point = closest, normal = normal } };
						// Both sides get the body's velocity after the bounce, not the relative
						// velocity of the two bodies that Unity gives.
						sphere.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = other, relativeVelocity = rb.velocity, contacts = contact }, SendMessageOptions.DontRequireReceiver);
						other.gameObject.SendMessage("OnCollisionEnter", new Collision { collider = sphere, relativeVelocity = rb.velocity, contacts = contact }, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}
	}
}
