// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Colliders answer ray queries with real geometry in world space (box, sphere, mesh triangles);
// Physics.Raycast tests the enabled colliders of active objects on the mask's layers. No dynamics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Ray
	{
		Vector3 mOrigin;
		Vector3 mDirection;

		public Ray(Vector3 origin, Vector3 direction)
		{
			mOrigin = origin;
			mDirection = direction.normalized;
		}

		public Vector3 origin { get { return mOrigin; } set { mOrigin = value; } }
		public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }
		public Vector3 GetPoint(float distance) { return mOrigin + mDirection * distance; }
		public override string ToString() { return string.Format("Origin: {0}, Dir: {1}", mOrigin, mDirection); }
	}

	public struct RaycastHit
	{
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }
		/// <summary>
		/// Box and sphere hits leave this at 0 in this stub, while Unity reports -1 for any hit on
		/// a collider that is not a mesh collider.
		/// </summary>
		public int triangleIndex { get; internal set; }
		public Collider collider { get; internal set; }
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	// The plane Dot(normal, p) + distance = 0.
	public struct Plane
	{
		Vector3 mNormal;
		float mDistance;

		public Plane(Vector3 inNormal, Vector3 inPoint)
		{
			mNormal = inNormal.normalized;
			mDistance = -Vector3.Dot(mNormal, inPoint);
		}

		public Plane(Vector3 inNormal, float d)
		{
			mNormal = inNormal.normalized;
			mDistance = d;
		}

		public Plane(Vector3 a, Vector3 b, Vector3 c)
		{
			mNormal = Vector3.Normalize(Vector3.Cross(b - a, c - a));
			mDistance = -Vector3.Dot(mNormal, a);
		}

		public Vector3 normal { get { return mNormal; } set { mNormal = value; } }
		public float distance { get { return mDistance; } set { mDistance = value; } }

		public void SetNormalAndPosition(Vector3 inNormal, Vector3 inPoint) { this = new Plane(inNormal, inPoint); }
		public void Set3Points(Vector3 a, Vector3 b, Vector3 c) { this = new Plane(a, b, c); }
		public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(mNormal, point) + mDistance; }
		public bool GetSide(Vector3 point) { return GetDistanceToPoint(point) > 0f; }
		public bool SameSide(Vector3 a, Vector3 b) { return GetSide(a) == GetSide(b); }

		// As Unity: enter is the distance along the ray; false when the ray is parallel or the
		// plane lies behind the origin (enter is then negative or zero).
		public bool Raycast(Ray ray, out float enter)
		{
			float along = Vector3.Dot(ray.direction, mNormal);
			float toPlane = -Vector3.Dot(ray.origin, mNormal) - mDistance;
			if (Mathf.Approximately(along, 0f))
			{
				enter = 0f;
				return false;
			}
			enter = toPlane / along;
			return enter > 0f;
		}
	}

	public class Collider : Component
	{
		bool mEnabled = true;

		public bool enabled
		{
			get { return mEnabled; }
			set { mEnabled = value; }
		}

		public bool isTrigger { get; set; }

		// World-space axis-aligned box around the collider.
		public Bounds bounds
		{
			// This stub computes the box even when the collider is disabled or its object is
			// inactive, whereas Unity returns an empty box in those cases.
			get
			{
				Bounds local;
				if (!LocalBounds(out local)) return new Bounds(transform.position, Vector3.zero);
				return Renderer.WorldBounds(transform.localToWorldMatrix, local);
			}
		}

		internal virtual bool LocalBounds(out Bounds local)
		{
			local = default(Bounds);
			return false;
		}

		// A ray that starts inside the collider does not hit it, as in Unity.
		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			if (!mEnabled || !gameObject.activeInHierarchy) return false;
			if (!Intersect(ray, maxDistance, ref hitInfo)) return false;
			hitInfo.collider = this;
			return true;
		}

		internal virtual bool Intersect(Ray ray, float maxDistance, ref RaycastHit hit) { return false; }
	}

	// As in Unity, a box added to an object with a mesh or text fits that shape; here the fit is
	// made when the box is first used, unless center or size were set before.
	public class BoxCollider : Collider
	{
		Vector3 mCenter;
		Vector3 mSize = Vector3.one;
		bool mFitted;

		public Vector3 center
		{
			get { Fit(); return mCenter; }
			set { Fit(); mCenter = value; }
		}

		public Vector3 size
		{
			get { Fit(); return mSize; }
			set { Fit(); mSize = value; }
		}

		void Fit()
		{
			if (mFitted) return;
			mFitted = true;
			var renderer = GetComponent<Renderer>();
			Bounds shape;
			if (renderer != null && renderer.LocalBounds(out shape))
			{
				mCenter = shape.center;
				mSize = shape.size;
			}
		}

		internal override bool LocalBounds(out Bounds local)
		{
			local = new Bounds(center, size);
			return true;
		}

		// Slab test in the box's own space; the ray parameter is the same in both spaces because
		// the direction is carried over unnormalised.
		internal override bool Intersect(Ray ray, float maxDistance, ref RaycastHit hit)
		{
			Matrix4x4 toLocal = transform.worldToLocalMatrix;
			Vector3 o = toLocal.MultiplyPoint3x4(ray.origin);
			Vector3 d = toLocal.MultiplyVector(ray.direction);
			Vector3 min = center - Abs(size) * 0.5f, max = center + Abs(size) * 0.5f;
			float tNear = float.NegativeInfinity, tFar = float.PositiveInfinity;
			int axis = -1;
			float sign = 0;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < min[i] || o[i] > max[i]) return false;
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				float s = -1f;
				if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; s = 1f; }
				if (t1 > tNear) { tNear = t1; axis = i; sign = s; }
				if (t2 < tFar) tFar = t2;
				if (tNear > tFar) return false;
			}
			if (axis < 0 || tNear < 0 || tNear > maxDistance) return false;
			var n = Vector3.zero;
			n[axis] = sign;
			hit.distance = tNear;
			hit.point = ray.GetPoint(tNear);
			hit.normal = transform.localToWorldMatrix.MultiplyVector(n).normalized;
			return true;
		}

		static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; } = 0.5f;

		float WorldRadius
		{
			get
			{
				Vector3 s = transform.lossyScale;
				return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Max(Mathf.Abs(s.y), Mathf.Abs(s.z)));
			}
		}

		internal override bool LocalBounds(out Bounds local)
		{
			local = new Bounds(center, Vector3.one * radius * 2f);
			return true;
		}

		internal override bool Intersect(Ray ray, float maxDistance, ref RaycastHit hit)
		{
			Vector3 c = transform.localToWorldMatrix.MultiplyPoint3x4(center);
			float r = WorldRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction);
			float q = oc.sqrMagnitude - r * r;
			if (q < 0) return false;
			float disc = b * b - q;
			if (disc < 0) return false;
			float t = -b - (float)Math.Sqrt(disc);
			if (t < 0 || t > maxDistance) return false;
			hit.distance = t;
			hit.point = ray.GetPoint(t);
			hit.normal = (hit.point - c).normalized;
			return true;
		}
	}

	// As in Unity, the mesh is the MeshFilter's unless one is set (taken when first used here).
	public class MeshCollider : Collider
	{
		Mesh mMesh;
		bool mMeshSet;

		public Mesh sharedMesh
		{
			get
			{
				if (!mMeshSet)
				{
					mMeshSet = true;
					var filter = GetComponent<MeshFilter>();
					if (filter != null) mMesh = filter.sharedMesh;
				}
				return mMesh;
			}
			set
			{
				mMeshSet = true;
				mMesh = value;
			}
		}
		public bool convex { get; set; }

		internal override bool LocalBounds(out Bounds local)
		{
			local = sharedMesh != null ? sharedMesh.bounds : default(Bounds);
			return sharedMesh != null;
		}

		// Nearest triangle in world space; only front faces (clockwise seen from the ray) count,
		// unless the collider is convex.
		internal override bool Intersect(Ray ray, float maxDistance, ref RaycastHit hit)
		{
			if (sharedMesh == null) return false;
			Matrix4x4 toWorld = transform.localToWorldMatrix;
			Vector3[] local = sharedMesh.vertices;
			var v = new Vector3[local.Length];
			for (int i = 0; i < v.Length; i++) v[i] = toWorld.MultiplyPoint3x4(local[i]);
			int[] tris = sharedMesh.triangles;
			float best = float.PositiveInfinity;
			int bestIndex = -1;
			Vector3 bestNormal = Vector3.zero;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				if (tris[i] >= v.Length || tris[i + 1] >= v.Length || tris[i + 2] >= v.Length) continue;
				Vector3 a = v[tris[i]], e1 = v[tris[i + 1]] - a, e2 = v[tris[i + 2]] - a;
				Vector3 normal = Vector3.Cross(e1, e2);
				// With convex set, this stub still tests the mesh's own triangles from both sides,
				// whereas Unity raycasts a convex mesh collider against the convex hull built from
				// the mesh.
				if (!convex && Vector3.Dot(normal, ray.direction) >= 0) continue;
				float t;
				if (!RayTriangle(ray, a, e1, e2, out t) || t >= best || t > maxDistance) continue;
				best = t;
				bestIndex = i / 3;
				bestNormal = normal.normalized;
			}
			if (bestIndex < 0) return false;
			hit.distance = best;
			hit.point = ray.GetPoint(best);
			hit.normal = bestNormal;
			hit.triangleIndex = bestIndex;
			return true;
		}

		// Möller-Trumbore.
		static bool RayTriangle(Ray ray, Vector3 a, Vector3 e1, Vector3 e2, out float t)
		{
			t = 0;
			Vector3 p = Vector3.Cross(ray.direction, e2);
			float det = Vector3.Dot(e1, p);
			if (Math.Abs(det) < 1e-12f) return false;
			float inv = 1f / det;
			Vector3 s = ray.origin - a;
			float u = Vector3.Dot(s, p) * inv;
			if (u < 0 || u > 1) return false;
			Vector3 q = Vector3.Cross(s, e1);
			float w = Vector3.Dot(ray.direction, q) * inv;
			if (w < 0 || u + w > 1) return false;
			t = Vector3.Dot(e2, q) * inv;
			return t >= 0;
		}
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public const int AllLayers = ~0;
		public const int IgnoreRaycastLayer = 1 << 2;

		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }

		// The nearest hit.
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			bool found = false;
			foreach (var hit in Cast(ray, maxDistance, layerMask))
			{
				if (!found || hit.distance < hitInfo.distance) hitInfo = hit;
				found = true;
			}
			return found;
		}

		public static bool Raycast(Ray ray, float maxDistance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(ray, out hit, maxDistance, layerMask);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			return Raycast(new Ray(origin, direction), out hitInfo, maxDistance, layerMask);
		}

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray, float.PositiveInfinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance) { return RaycastAll(ray, maxDistance, DefaultRaycastLayers); }

		// Every hit, in no particular order (as in Unity).
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance, int layerMask)
		{
			return Cast(ray, maxDistance, layerMask).ToArray();
		}

		static List<RaycastHit> Cast(Ray ray, float maxDistance, int layerMask)
		{
			var hits = new List<RaycastHit>();
			foreach (Collider c in Object.FindObjectsOfType(typeof(Collider)))
			{
				if (c == null || ((1 << c.gameObject.layer) & layerMask) == 0) continue;
				RaycastHit hit;
				if (c.Raycast(ray, out hit, maxDistance)) hits.Add(hit);
			}
			return hits;
		}
	}
}
