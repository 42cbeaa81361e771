// Stand-in for Unity's physics: colliders with world-space bounds, raycasts and sphere overlaps against those bounds,
// rigidbodies that keep their values (no simulation), and the collision data the host delivers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Queries check every enabled collider on active objects against its world-space axis-aligned
	/// box, and rays keep the nearest entry; nothing moves, falls or collides unless the host does
	/// it.
	/// </summary>
	public enum ForceMode { Force = 0, Impulse = 1, VelocityChange = 2, Acceleration = 5 }

	public static class Physics
	{
		static readonly HashSet<(int, int)> ms_ignored = new HashSet<(int, int)>();

		public static Vector3 gravity { get; set; } = new Vector3(0f, -9.81f, 0f);

		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true)
		{
			var key = layer1 < layer2 ? (layer1, layer2) : (layer2, layer1);
			if (ignore) ms_ignored.Add(key); else ms_ignored.Remove(key);
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2)
		{
			return ms_ignored.Contains(layer1 < layer2 ? (layer1, layer2) : (layer2, layer1));
		}

		// Enabled colliders of active objects, except those on layer 2 ("Ignore Raycast").
		static IEnumerable<Collider> Live()
		{
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider)))
			{
				Collider c = o as Collider;
				if (c != null && c.enabled && c.gameObject.activeInHierarchy)
					yield return c;
			}
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance = float.PositiveInfinity)
		{
			return Raycast(new Ray(origin, direction), out hit, distance);
		}

		// The nearest collider whose bounds the ray enters; one that holds the origin is not hit, as in Unity.
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance = float.PositiveInfinity)
		{
			hit = new RaycastHit();
			bool found = false;
			foreach (Collider c in Live())
			{
				if (c.gameObject.layer == 2) continue;
				Bounds b = c.bounds;
				float d;
				if (b.Contains(ray.origin) || !b.IntersectRay(ray, out d) || d > distance) continue;
				if (!found || d < hit.distance)
				{
					found = true;
					// The hit normal stays zero, where Unity gives the surface normal, and the
					// distance is where the ray enters the bounds box, not the collider's real
					// shape.
					hit = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return found;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			// Each collider's axis-aligned bounds are tested rather than its shape, so a rotated
			// box or a sphere can be counted near its box corners where Unity's shape test would
			// miss it.
			var list = new List<Collider>();
			foreach (Collider c in Live())
				if (c.bounds.SqrDistance(position) <= radius * radius)
					list.Add(c);
			return list.ToArray();
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		public bool isTrigger { get; set; }

		// World-space axis-aligned box.
		public virtual Bounds bounds { get { return WorldBox(transform, Vector3.zero, Vector3.zero); } }

		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		// The world box around a local box (centre, size) under the transform's position, rotation and lossy scale.
		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 s = t.lossyScale;
			Quaternion r = t.rotation;
			Vector3 h = Vector3.Scale(size, s) * 0.5f;
			Vector3 ax = r * new Vector3(h.x, 0f, 0f), ay = r * new Vector3(0f, h.y, 0f), az = r * new Vector3(0f, 0f, h.z);
			Vector3 e = new Vector3(Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
				Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y), Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
			return new Bounds(t.position + r * Vector3.Scale(center, s), e * 2f);
		}

		internal static float MaxAbs(Vector3 v) { return Math.Max(Math.Abs(v.x), Math.Max(Math.Abs(v.y), Math.Abs(v.z))); }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;
		public override Bounds bounds { get { return WorldBox(transform, center, size); } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public override Bounds bounds
		{
			get
			{
				Bounds b = WorldBox(transform, center, Vector3.zero);
				float r = radius * MaxAbs(transform.lossyScale);
				return new Bounds(b.center, new Vector3(r, r, r) * 2f);
			}
		}
	}

	// direction: 0 = x, 1 = y, 2 = z.
	public class CapsuleCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;
		public float height { get; set; } = 2f;
		public int direction { get; set; } = 1;
		public override Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(radius * 2f, radius * 2f, radius * 2f);
				size[direction] = Math.Max(height, radius * 2f);
				return WorldBox(transform, center, size);
			}
		}
	}

	// Keeps its values; forces change the velocity at once as their mode implies (Force and Acceleration over one fixed step).
	public class Rigidbody : Component
	{
		public Vector3 velocity { get; set; }
		public Vector3 angularVelocity { get; set; }
		public float mass { get; set; } = 1f;
		public float drag { get; set; }
		public float angularDrag { get; set; } = 0.05f;
		public bool useGravity { get; set; } = true;
		public bool isKinematic { get; set; }
		public bool detectCollisions { get; set; } = true;

		Vector3 Change(Vector3 f, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Impulse: return f / mass;
				case ForceMode.VelocityChange: return f;
				case ForceMode.Acceleration: return f * Time.fixedDeltaTime;
				default: return f * Time.fixedDeltaTime / mass;
			}
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) { velocity += Change(force, mode); }
		public void AddForce(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddForce(new Vector3(x, y, z), mode); }
		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.rotation * force, mode); }
		/// <summary>
		/// Torque is divided by mass just as a force is, where Unity scales it by the inverse
		/// inertia tensor.
		/// </summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { angularVelocity += Change(torque, mode); }
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - transform.position, force), mode);
		}
	}

	/// <summary>
	/// Holds its values only; unlike Unity, nothing here pushes the rigidbody each fixed step.
	/// </summary>
	public class ConstantForce : Behaviour
	{
		public Vector3 force { get; set; }
		public Vector3 relativeForce { get; set; }
		public Vector3 torque { get; set; }
	}

	public class FixedJoint : Component
	{
		public Vector3 anchor { get; set; }
		public Vector3 axis { get; set; } = Vector3.right;
		public Rigidbody connectedBody { get; set; }
	}

	public struct ContactPoint
	{
		public ContactPoint(Vector3 point, Vector3 normal = default(Vector3), Collider thisCollider = null)
		{
			this.point = point;
			this.normal = normal;
			this.thisCollider = thisCollider;
		}

		public Vector3 point { get; }
		public Vector3 normal { get; }
		public Collider thisCollider { get; }
	}

	// What OnCollisionEnter/Exit receive: the other collider, with the relative velocity and contact points the host gives.
	public class Collision
	{
		public Collision(Collider collider, Vector3 relativeVelocity = default(Vector3), ContactPoint[] contacts = null)
		{
			this.collider = collider;
			this.relativeVelocity = relativeVelocity;
			this.contacts = contacts ?? new ContactPoint[0];
		}

		public Collider collider { get; }
		public Vector3 relativeVelocity { get; }
		public ContactPoint[] contacts { get; }
		public GameObject gameObject { get { return collider != null ? collider.gameObject : null; } }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
		public Rigidbody rigidbody { get { return collider != null ? collider.attachedRigidbody : null; } }
	}
}
