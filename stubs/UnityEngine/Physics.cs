// Stand-in for the Unity engine: colliders, rigidbodies, trigger enter and raycasts, done for real on
// spheres, boxes and the triangles of mesh colliders.
using System.Collections.Generic;

namespace UnityEngine {
	public class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;

		internal Rigidbody attachedRigidbody {
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody body = t.gameObject.GetComponent<Rigidbody>();
					if (body) return body;
				}
				return null;
			}
		}

		internal virtual bool Raycast(Ray ray, out float distance) {
			distance = 0f;
			return false;
		}

		internal virtual bool Overlaps(Vector3 center, float radius) {
			return false;
		}

		/// <summary>The collider as a sphere in world space (its centre and radius).</summary>
		internal virtual void Sphere(out Vector3 center, out float radius) {
			center = transform.position;
			radius = 0f;
		}
	}

	public class SphereCollider : Collider {
		public Vector3 center;
		public float radius = 0.5f;

		internal override void Sphere(out Vector3 worldCenter, out float worldRadius) {
			Vector3 s = transform.lossyScale;
			worldCenter = transform.TransformPoint(center);
			worldRadius = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
		}

		internal override bool Overlaps(Vector3 point, float r) {
			Sphere(out Vector3 c, out float own);
			return (point - c).magnitude <= own + r;
		}

		internal override bool Raycast(Ray ray, out float distance) {
			Sphere(out Vector3 c, out float r);
			Vector3 m = ray.origin - c;
			float b = Vector3.Dot(m, ray.direction), q = Vector3.Dot(m, m) - r * r;
			distance = 0f;
			if (q > 0f && b > 0f) return false;
			float disc = b * b - q;
			if (disc < 0f) return false;
			// An origin inside the sphere counts as a hit at distance 0 in this stub, while
			// Unity's raycasts do not detect a collider that contains their origin.
			distance = Mathf.Max(0f, -b - Mathf.Sqrt(disc));
			return true;
		}
	}

	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal override void Sphere(out Vector3 worldCenter, out float worldRadius) {
			worldCenter = transform.TransformPoint(center);
			worldRadius = Vector3.Scale(size * 0.5f, transform.lossyScale).magnitude;
		}

		internal override bool Overlaps(Vector3 point, float r) {
			Vector3 local = transform.InverseTransformPoint(point) - center;
			Vector3 h = size * 0.5f;
			Vector3 closest = new Vector3(Mathf.Clamp(local.x, -h.x, h.x), Mathf.Clamp(local.y, -h.y, h.y), Mathf.Clamp(local.z, -h.z, h.z));
			return (transform.TransformPoint(closest + center) - point).magnitude <= r;
		}

		internal override bool Raycast(Ray ray, out float distance) {
			Vector3 o = transform.InverseTransformPoint(ray.origin) - center;
			Vector3 d = transform.InverseTransformPoint(ray.origin + ray.direction) - center - o;
			Vector3 h = size * 0.5f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0f;
			for (int axis = 0; axis < 3; axis++) {
				float oa = o[axis], da = d[axis];
				if (Mathf.Abs(da) < 1e-8f) {
					if (oa < -h[axis] || oa > h[axis]) return false;
					continue;
				}
				float t1 = (-h[axis] - oa) / da, t2 = (h[axis] - oa) / da;
				near = Mathf.Max(near, Mathf.Min(t1, t2));
				far = Mathf.Min(far, Mathf.Max(t1, t2));
			}
			if (near > far || far < 0f) return false;
			// An origin inside the box likewise hits at distance 0, where Unity would skip this
			// collider.
			distance = Mathf.Max(near, 0f);
			return true;
		}
	}

	public class MeshCollider : Collider {
		public Mesh sharedMesh;

		IEnumerable<Vector3[]> Triangles() {
			if (sharedMesh == null) yield break;
			Vector3[] v = sharedMesh.vertices;
			int[] t = sharedMesh.triangles;
			for (int i = 0; i + 2 < t.Length; i += 3) {
				yield return new Vector3[] { transform.TransformPoint(v[t[i]]), transform.TransformPoint(v[t[i + 1]]), transform.TransformPoint(v[t[i + 2]]) };
			}
		}

		internal override void Sphere(out Vector3 worldCenter, out float worldRadius) {
			worldCenter = transform.position;
			worldRadius = 0f;
			if (sharedMesh == null) return;
			foreach (Vector3 v in sharedMesh.vertices) worldRadius = Mathf.Max(worldRadius, (transform.TransformPoint(v) - worldCenter).magnitude);
		}

		internal override bool Overlaps(Vector3 point, float r) {
			Sphere(out Vector3 c, out float bound);
			if ((point - c).magnitude > bound + r) return false;
			foreach (Vector3[] tri in Triangles()) if ((ClosestOnTriangle(point, tri[0], tri[1], tri[2]) - point).magnitude <= r) return true;
			return false;
		}

		internal override bool Raycast(Ray ray, out float distance) {
			distance = float.PositiveInfinity;
			foreach (Vector3[] tri in Triangles()) {
				Vector3 e1 = tri[1] - tri[0], e2 = tri[2] - tri[0];
				Vector3 p = Vector3.Cross(ray.direction, e2);
				float det = Vector3.Dot(e1, p);
				// Both faces of a triangle are hit in this stub, while Unity's queries skip mesh
				// back faces unless Physics.queriesHitBackfaces is set.
				if (Mathf.Abs(det) < 1e-8f) continue;
				Vector3 s = ray.origin - tri[0];
				float u = Vector3.Dot(s, p) / det;
				if (u < 0f || u > 1f) continue;
				Vector3 q = Vector3.Cross(s, e1);
				float v = Vector3.Dot(ray.direction, q) / det;
				if (v < 0f || u + v > 1f) continue;
				float t = Vector3.Dot(e2, q) / det;
				if (t >= 0f && t < distance) distance = t;
			}
			return !float.IsPositiveInfinity(distance);
		}

		static Vector3 ClosestOnTriangle(Vector3 p, Vector3 a, Vector3 b, Vector3 c) {
			Vector3 ab = b - a, ac = c - a, ap = p - a;
			float d1 = Vector3.Dot(ab, ap), d2 = Vector3.Dot(ac, ap);
			if (d1 <= 0f && d2 <= 0f) return a;
			Vector3 bp = p - b;
			float d3 = Vector3.Dot(ab, bp), d4 = Vector3.Dot(ac, bp);
			if (d3 >= 0f && d4 <= d3) return b;
			float vc = d1 * d4 - d3 * d2;
			if (vc <= 0f && d1 >= 0f && d3 <= 0f) return a + ab * (d1 / (d1 - d3));
			Vector3 cp = p - c;
			float d5 = Vector3.Dot(ab, cp), d6 = Vector3.Dot(ac, cp);
			if (d6 >= 0f && d5 <= d6) return c;
			float vb = d5 * d2 - d1 * d6;
			if (vb <= 0f && d2 >= 0f && d6 <= 0f) return a + ac * (d2 / (d2 - d6));
			float va = d3 * d6 - d5 * d4;
			if (va <= 0f && (d4 - d3) >= 0f && (d5 - d6) >= 0f) return b + (c - b) * ((d4 - d3) / ((d4 - d3) + (d5 - d6)));
			float denom = 1f / (va + vb + vc);
			return a + ab * (vb * denom) + ac * (vc * denom);
		}
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public struct RaycastHit {
		public Collider collider;
		public float distance;
		public Vector3 point;
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Live() {
			List<Collider> live = new List<Collider>();
			foreach (Component c in EngineLoop.components) {
				if (c is Collider col && col && col.enabled && col.gameObject.activeInHierarchy) live.Add(col);
			}
			return live;
		}

		internal static void Clear() {
			touching.Clear();
		}

		/// <summary>A collider with a rigidbody entering a trigger sends OnTriggerEnter to both objects.</summary>
		internal static void CheckTriggers() {
			List<Collider> live = Live();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			foreach (Collider moving in live) {
				// Only a non-trigger collider with a rigidbody is taken as the mover, and it is
				// tested as its bounding sphere; Unity also raises the event when the rigidbody is
				// on the trigger's side, and it tests the real shapes.
				if (moving.isTrigger || moving.attachedRigidbody == null) continue;
				moving.Sphere(out Vector3 center, out float radius);
				foreach (Collider trigger in live) {
					if (!trigger.isTrigger || trigger == moving || trigger.attachedRigidbody == moving.attachedRigidbody) continue;
					if (!trigger.Overlaps(center, radius)) continue;
					now.Add((moving, trigger));
					if (touching.Contains((moving, trigger))) continue;
					// Only the first overlapping step sends a message in this stub, while Unity
					// also sends OnTriggerStay during the overlap and OnTriggerExit when the
					// colliders part.
					moving.gameObject.SendMessage("OnTriggerEnter", trigger);
					if (trigger) trigger.gameObject.SendMessage("OnTriggerEnter", moving);
				}
			}
			touching = now;
		}

		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity) {
			hitInfo = new RaycastHit { distance = float.PositiveInfinity };
			foreach (Collider c in Live()) {
				if (c.Raycast(ray, out float d) && d <= maxDistance && d < hitInfo.distance) {
					hitInfo = new RaycastHit { collider = c, distance = d, point = ray.GetPoint(d) };
				}
			}
			return hitInfo.collider != null;
		}

		public static bool Raycast(Ray ray, float maxDistance = float.PositiveInfinity) {
			return Raycast(ray, out RaycastHit hit, maxDistance);
		}
	}
}
