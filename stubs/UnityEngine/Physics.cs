// Stand-in for the game engine's UnityEngine API (physics): colliders, Rigidbody and Physics.Raycast as a real
// geometric ray test against box (oriented, scaled) and sphere colliders. Rigidbody moves by its velocity each
// fixed step (gravity only when useGravity and not kinematic; useGravity defaults to false here since nothing
// collides). Contacts are NOT simulated: OnCollisionEnter / OnTriggerEnter never fire.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Collider : Component
	{
		internal bool mEnabled = true;
		public bool isTrigger;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }

		public Bounds bounds
		{
			get
			{
				Vector3 c = LocalCenter, e = LocalSize * 0.5f;
				var b = new Bounds(transform.TransformPoint(c), Vector3.zero);
				for (int i = 0; i < 8; i++)
					b.Encapsulate(transform.TransformPoint(c + new Vector3((i & 1) == 0 ? -e.x : e.x, (i & 2) == 0 ? -e.y : e.y, (i & 4) == 0 ? -e.z : e.z)));
				return b;
			}
		}

		// Distance along the ray to the entry point, with the surface normal; false when missed or starting inside.
		internal virtual bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 o = transform.InverseTransformPoint(ray.origin), d = transform.InverseTransformVector(ray.direction);
			Vector3 min = LocalCenter - LocalSize * 0.5f, max = LocalCenter + LocalSize * 0.5f;
			float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
			int axis = -1;
			distance = 0f; normal = Vector3.zero;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2) { float s = t1; t1 = t2; t2 = s; }
				if (t1 > tmin) { tmin = t1; axis = i; }
				tmax = Math.Min(tmax, t2);
			}
			if (tmin > tmax || tmin < 0f || axis < 0) return false;
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1f : 1f;
			distance = tmin;
			normal = transform.TransformDirection(n).normalized;
			return true;
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * radius * 2f; } }

		internal override bool Intersect(Ray ray, out float distance, out Vector3 normal)
		{
			Vector3 s = transform.lossyScale, c = transform.TransformPoint(center);
			float r = radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - r * r, disc = b * b - q;
			distance = 0f; normal = Vector3.zero;
			if (q <= 0f || disc < 0f) return false;
			distance = -b - (float)Math.Sqrt(disc);
			if (distance < 0f) return false;
			normal = (ray.GetPoint(distance) - c).normalized;
			return true;
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f;
		public int direction = 1;
		internal override Vector3 LocalCenter { get { return center; } }
		/// <summary>
		/// Raycasts use the base box test, so this is hit as a box of this size, not as the capsule
		/// shape that Unity tests.
		/// </summary>
		internal override Vector3 LocalSize { get { Vector3 v = Vector3.one * radius * 2f; v[direction] = Math.Max(height, radius * 2f); return v; } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center = Vector3.zero;
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
		/// <summary>
		/// Always true in this stub; Unity reports whether the last Move touched the ground.
		/// </summary>
		public bool isGrounded { get { return true; } }
		public Vector3 velocity { get; private set; }
		internal override Vector3 LocalCenter { get { return center; } }
		/// <summary>
		/// Raycasts also treat this controller as a box of this size rather than as a capsule.
		/// </summary>
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2f, Math.Max(height, radius * 2f), radius * 2f); } }
		/// <summary>
		/// Moves by the full motion with no collision, slope or step handling, unlike Unity's Move,
		/// which stops at colliders.
		/// </summary>
		public void Move(Vector3 motion) { transform.position += motion; velocity = Time.deltaTime > 0f ? motion / Time.deltaTime : Vector3.zero; }
	}

	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity, freezeRotation;

		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic) return;
			switch (mode)
			{
				case ForceMode.Force: velocity += force * Time.fixedDeltaTime / mass; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				default: velocity += force; break;
			}
		}

		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			// The added angular velocity is divided by mass here; Unity applies the torque through
			// the body's inertia tensor.
			if (!isKinematic && !freezeRotation) angularVelocity += Vector3.Cross(position - transform.position, force) * Time.fixedDeltaTime / mass;
		}

		/// <summary>
		/// The torque is also divided by mass here rather than applied through an inertia tensor as
		/// in Unity.
		/// </summary>
		public void AddTorque(Vector3 torque) { if (!isKinematic && !freezeRotation) angularVelocity += torque * Time.fixedDeltaTime / mass; }
		/// <summary>
		/// Sets the pose at once; Unity applies MovePosition and MoveRotation during the next
		/// physics step.
		/// </summary>
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		/// <summary>
		/// Does nothing in this stub, because bodies never sleep here.
		/// </summary>
		public void WakeUp() { }

		internal void Step(float dt)
		{
			if (isKinematic) return;
			if (useGravity) velocity += Physics.gravity * dt;
			velocity *= Math.Max(0f, 1f - drag * dt);
			transform.position += velocity * dt;
			if (angularVelocity != Vector3.zero && !freezeRotation)
			{
				angularVelocity *= Math.Max(0f, 1f - angularDrag * dt);
				transform.rotation = Quaternion.AngleAxis(angularVelocity.magnitude * dt * Mathf.Rad2Deg, angularVelocity) * transform.rotation;
			}
		}
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public class Collision
	{
		public Collider collider;
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
		public Vector3 relativeVelocity;
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = ~IgnoreRaycastLayer;
		public const int AllLayers = -1;
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			RaycastHit[] hits = RaycastAll(ray, maxDistance, layerMask);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return RaycastAll(ray, maxDistance, layerMask).Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			return Raycast(new Ray(origin, direction), maxDistance, layerMask);
		}

		// Every hit, nearest first.
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
		{
			var hits = new List<RaycastHit>();
			foreach (GameObject go in Engine.Objects)
			{
				if (!go.mLive || (layerMask & (1 << go.layer)) == 0) continue;
				foreach (Component c in go.components.ToArray())
				{
					var col = c as Collider;
					float d;
					Vector3 n;
					if (col != null && col.mEnabled && col.Intersect(ray, out d, out n) && d <= maxDistance)
						hits.Add(new RaycastHit { point = ray.GetPoint(d), normal = n, distance = d, collider = col });
				}
			}
			return hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public static class GeometryUtility
	{
		// Left, right, bottom, top, near, far; normals point into the view volume.
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			Vector3 p = t.position, f = t.forward, r = t.right, u = t.up;
			var planes = new Plane[6];
			if (camera.orthographic)
			{
				float h = camera.orthographicSize, w = h * camera.aspect;
				planes[0] = new Plane(r, p - r * w);
				planes[1] = new Plane(-r, p + r * w);
				planes[2] = new Plane(u, p - u * h);
				planes[3] = new Plane(-u, p + u * h);
			}
			else
			{
				float th = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad), tw = th * camera.aspect;
				planes[0] = Side(p, f, Vector3.Cross(f - r * tw, u));
				planes[1] = Side(p, f, Vector3.Cross(f + r * tw, u));
				planes[2] = Side(p, f, Vector3.Cross(f - u * th, r));
				planes[3] = Side(p, f, Vector3.Cross(f + u * th, r));
			}
			planes[4] = new Plane(f, p + f * camera.nearClipPlane);
			planes[5] = new Plane(-f, p + f * camera.farClipPlane);
			return planes;
		}

		static Plane Side(Vector3 p, Vector3 f, Vector3 n)
		{
			return new Plane(Vector3.Dot(n, f) < 0f ? -n : n, p);
		}

		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane pl in planes)
			{
				Vector3 n = pl.normal, c = bounds.center, e = bounds.extents;
				float r = e.x * Math.Abs(n.x) + e.y * Math.Abs(n.y) + e.z * Math.Abs(n.z);
				if (pl.GetDistanceToPoint(c) + r < 0f) return false;
			}
			return true;
		}
	}
}
