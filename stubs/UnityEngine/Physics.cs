// Stand-in for the Unity engine: colliders, rigid bodies, ray casts and a plain physics step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Impulse }

	public class Collider : Component
	{
		public bool enabled = true;
		internal virtual bool Raycast(Ray ray, float max, out RaycastHit hit) { hit = default; return false; }
	}

	/// <summary>An oriented box: center and size in the object's own space.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override bool Raycast(Ray ray, float max, out RaycastHit hit)
		{
			hit = default;
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center, d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			// Because near starts at 0, a ray whose origin lies inside the box hits at distance 0,
			// while Unity does not report a collider that the ray starts inside.
			float near = 0, far = max;
			for (int a = 0; a < 3; a++)
			{
				float oa = a == 0 ? o.x : a == 1 ? o.y : o.z, da = a == 0 ? d.x : a == 1 ? d.y : d.z, h = (a == 0 ? size.x : a == 1 ? size.y : size.z) / 2;
				if (Math.Abs(da) < 1e-9f) { if (Math.Abs(oa) > h) return false; continue; }
				float t1 = (-h - oa) / da, t2 = (h - oa) / da;
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far) return false;
			}
			hit = new RaycastHit { collider = this, distance = near, point = ray.GetPoint(near) };
			return true;
		}

		/// <summary>The point of the box nearest to p, in world space.</summary>
		internal Vector3 Closest(Vector3 p, out bool inside)
		{
			Vector3 l = transform.InverseTransformPoint(p) - center, h = size / 2;
			Vector3 c = new Vector3(Mathf.Clamp(l.x, -h.x, h.x), Mathf.Clamp(l.y, -h.y, h.y), Mathf.Clamp(l.z, -h.z, h.z));
			inside = c == l;
			if (inside)
			{
				Vector3 s = Vector3.Scale(transform.lossyScale, h - new Vector3(Math.Abs(l.x), Math.Abs(l.y), Math.Abs(l.z)));
				if (s.x <= s.y && s.x <= s.z) c.x = Math.Sign(l.x + 1e-9f) * h.x;
				else if (s.y <= s.z) c.y = Math.Sign(l.y + 1e-9f) * h.y;
				else c.z = Math.Sign(l.z + 1e-9f) * h.z;
			}
			return transform.TransformPoint(c + center);
		}
	}

	/// <summary>Hit by the triangles of its mesh; the hit gives the triangle's texture coordinate.</summary>
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		internal override bool Raycast(Ray ray, float max, out RaycastHit hit)
		{
			hit = default;
			if (sharedMesh == null) return false;
			Vector3[] v = sharedMesh.vertices.Select(transform.TransformPoint).ToArray();
			int[] tri = sharedMesh.triangles;
			bool found = false;
			for (int i = 0; i + 2 < tri.Length; i += 3)
			{
				Vector3 a = v[tri[i]], e1 = v[tri[i + 1]] - a, e2 = v[tri[i + 2]] - a, p = Vector3.Cross(ray.direction, e2);
				float det = Vector3.Dot(e1, p);
				// Triangles are hit from either side, since only a near-zero determinant is
				// skipped; Unity's mesh ray casts skip back faces by default.
				if (Math.Abs(det) < 1e-9f) continue;
				Vector3 s = ray.origin - a, q = Vector3.Cross(s, e1);
				float u = Vector3.Dot(s, p) / det, w = Vector3.Dot(ray.direction, q) / det, t = Vector3.Dot(e2, q) / det;
				if (u < 0 || w < 0 || u + w > 1 || t < 0 || t > max || (found && t >= hit.distance)) continue;
				Vector2[] uv = sharedMesh.uv;
				Vector2 coord = uv.Length > 0 ? uv[tri[i]] * (1 - u - w) + uv[tri[i + 1]] * u + uv[tri[i + 2]] * w : Vector2.zero;
				hit = new RaycastHit { collider = this, distance = t, point = ray.GetPoint(t), textureCoord = coord };
				found = true;
			}
			return found;
		}
	}

	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, freezeRotation;
		[NonSerialized] internal bool sleeping;
		[NonSerialized] internal HashSet<Collider> contacts = new HashSet<Collider>();

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			// Mass is taken as 1: Force adds force times deltaTime to velocity and Impulse adds
			// the force itself, where Unity divides both by the body's mass.
			velocity += force * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
			sleeping = false;
		}

		/// <summary>Spin is capped at 7 radians a second.</summary>
		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			angularVelocity += torque * (mode == ForceMode.Impulse ? 1 : Time.deltaTime);
			if (angularVelocity.magnitude > 7) angularVelocity = angularVelocity.normalized * 7;
			sleeping = false;
		}
		public void AddTorque(float x, float y, float z, ForceMode mode = ForceMode.Force) => AddTorque(new Vector3(x, y, z), mode);
		public bool IsSleeping() => sleeping;
		public void WakeUp() { sleeping = false; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		const int DefaultLayers = ~(1 << 2);

		static IEnumerable<Collider> Colliders() => Host.Live().SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled);

		public static bool Raycast(Ray ray, out RaycastHit hit) => Raycast(ray, out hit, float.PositiveInfinity, DefaultLayers);
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = default;
			bool found = false;
			foreach (Collider c in Colliders())
				if ((layerMask & (1 << c.gameObject.layer)) != 0 && c.Raycast(ray, maxDistance, out RaycastHit h) && (!found || h.distance < hit.distance))
				{
					hit = h;
					found = true;
				}
			return found;
		}
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask) =>
			Raycast(new Ray(origin, direction), out hit, maxDistance, layerMask);

		/// <summary>
		/// Moves each body under gravity as a sphere and pushes it out of the static boxes, with
		/// bounce and friction; a contact that begins calls OnCollisionEnter.
		/// </summary>
		internal static void Step()
		{
			float dt = Time.deltaTime;
			List<BoxCollider> statics = Colliders().OfType<BoxCollider>().Where(c => c.GetComponent<Rigidbody>() == null).ToList();
			foreach (Rigidbody body in Host.Live().SelectMany(g => g.components.OfType<Rigidbody>()).ToList())
			{
				if (body.sleeping) continue;
				Transform t = body.transform;
				BoxCollider own = body.GetComponent<BoxCollider>();
				Vector3 s = own == null ? t.lossyScale : Vector3.Scale(own.size, t.lossyScale);
				// Each body collides as a sphere whose radius is its mean half size, so a unit box
				// scaled (2,1,1) gives 4/6. Bodies meet only boxes without a Rigidbody and never
				// each other, unlike Unity, which uses the real collider shapes.
				float radius = (Math.Abs(s.x) + Math.Abs(s.y) + Math.Abs(s.z)) / 6;
				if (body.useGravity) body.velocity += gravity * dt;
				t.position += body.velocity * dt;
				if (!body.freezeRotation && body.angularVelocity.magnitude > 1e-4f)
					t.rotation = Quaternion.AngleAxis(body.angularVelocity.magnitude * dt * Mathf.Rad2Deg, body.angularVelocity) * t.rotation;
				HashSet<Collider> touching = new HashSet<Collider>();
				foreach (BoxCollider box in statics)
				{
					Vector3 p = t.position, c = box.Closest(p, out bool inside), n = inside ? c - p : p - c;
					float dist = n.magnitude;
					if (!inside && dist > radius + 0.01f) continue;
					touching.Add(box);
					n = dist > 1e-6f ? n / dist : Vector3.up;
					Vector3 before = body.velocity;
					t.position = c + n * radius;
					float vn = Vector3.Dot(body.velocity, n);
					if (vn < 0)
					{
						Vector3 tangent = body.velocity - n * vn;
						body.velocity = tangent * 0.9f - n * (vn < -0.5f ? vn * 0.3f : 0);
						body.angularVelocity *= 0.9f;
					}
					if (!body.contacts.Contains(box))
						body.gameObject.SendMessage("OnCollisionEnter", new Collision { relativeVelocity = before, collider = box }, SendMessageOptions.DontRequireReceiver);
				}
				body.contacts = touching;
				if (touching.Count > 0 && body.velocity.magnitude < 0.01f && body.angularVelocity.magnitude < 0.01f) body.sleeping = true;
			}
		}
	}
}
