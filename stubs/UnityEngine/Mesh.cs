// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// Mesh keeps its vertex data and computes bounds, normals and combined meshes as Unity does.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] mVertices = new Vector3[0];
		Vector3[] mNormals = new Vector3[0];
		Vector4[] mTangents = new Vector4[0];
		Vector2[] mUv = new Vector2[0];
		Vector2[] mUv2 = new Vector2[0];
		Color[] mColors = new Color[0];
		List<int[]> mSubMeshes = new List<int[]> { new int[0] };
		Bounds mBounds;

		// The MeshFilter (or SkinnedMeshRenderer) that made this mesh as its own instance
		// through .mesh; any other owner copies the mesh on its first .mesh access.
		internal object instanceOwner;

		public Mesh() { }

		public Vector3[] vertices
		{
			get { return (Vector3[])mVertices.Clone(); }
			set { mVertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector3[] normals
		{
			get { return (Vector3[])mNormals.Clone(); }
			set { mNormals = value == null ? new Vector3[0] : (Vector3[])value.Clone(); }
		}

		public Vector4[] tangents
		{
			get { return (Vector4[])mTangents.Clone(); }
			set { mTangents = value == null ? new Vector4[0] : (Vector4[])value.Clone(); }
		}

		public Vector2[] uv
		{
			get { return (Vector2[])mUv.Clone(); }
			set { mUv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public Vector2[] uv2
		{
			get { return (Vector2[])mUv2.Clone(); }
			set { mUv2 = value == null ? new Vector2[0] : (Vector2[])value.Clone(); }
		}

		public Color[] colors
		{
			get { return (Color[])mColors.Clone(); }
			set { mColors = value == null ? new Color[0] : (Color[])value.Clone(); }
		}

		public Color32[] colors32
		{
			get
			{
				var result = new Color32[mColors.Length];
				for (int i = 0; i < result.Length; i++)
					result[i] = mColors[i];
				return result;
			}
			set
			{
				var result = new Color[value == null ? 0 : value.Length];
				for (int i = 0; i < result.Length; i++)
					result[i] = value[i];
				mColors = result;
			}
		}

		public int vertexCount { get { return mVertices.Length; } }

		public int subMeshCount
		{
			get { return mSubMeshes.Count; }
			set
			{
				while (mSubMeshes.Count < value) mSubMeshes.Add(new int[0]);
				if (value >= 0 && mSubMeshes.Count > value) mSubMeshes.RemoveRange(value, mSubMeshes.Count - value);
			}
		}

		// All sub-meshes' triangles one after another; setting makes a single sub-mesh and
		// recalculates the bounds, as Unity does.
		public int[] triangles
		{
			get
			{
				var all = new List<int>();
				foreach (var sub in mSubMeshes) all.AddRange(sub);
				return all.ToArray();
			}
			set
			{
				mSubMeshes = new List<int[]> { value == null ? new int[0] : (int[])value.Clone() };
				RecalculateBounds();
			}
		}

		public int[] GetTriangles(int submesh) { return (int[])mSubMeshes[submesh].Clone(); }
		public int[] GetIndices(int submesh) { return GetTriangles(submesh); }

		public void SetTriangles(int[] triangles, int submesh)
		{
			if (submesh >= mSubMeshes.Count) subMeshCount = submesh + 1;
			mSubMeshes[submesh] = triangles == null ? new int[0] : (int[])triangles.Clone();
			RecalculateBounds();
		}

		public Bounds bounds
		{
			get { return mBounds; }
			set { mBounds = value; }
		}

		public void Clear() { Clear(true); }

		public void Clear(bool keepVertexLayout)
		{
			mVertices = new Vector3[0];
			mNormals = new Vector3[0];
			mTangents = new Vector4[0];
			mUv = new Vector2[0];
			mUv2 = new Vector2[0];
			mColors = new Color[0];
			mSubMeshes = new List<int[]> { new int[0] };
			mBounds = new Bounds(Vector3.zero, Vector3.zero);
		}

		// Axis-aligned box of all vertices in the mesh's own space.
		public void RecalculateBounds()
		{
			if (mVertices.Length == 0)
			{
				mBounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Vector3 min = mVertices[0], max = mVertices[0];
			foreach (var v in mVertices)
			{
				min = Vector3.Min(min, v);
				max = Vector3.Max(max, v);
			}
			mBounds = new Bounds((min + max) * 0.5f, max - min);
		}

		// Each vertex gets the normalised sum of the (area-weighted) normals of the triangles
		// that use it; clockwise triangles face the viewer, as in Unity.
		public void RecalculateNormals()
		{
			var result = new Vector3[mVertices.Length];
			foreach (var sub in mSubMeshes)
			{
				for (int i = 0; i + 2 < sub.Length; i += 3)
				{
					int a = sub[i], b = sub[i + 1], c = sub[i + 2];
					if (a >= result.Length || b >= result.Length || c >= result.Length) continue;
					Vector3 n = Vector3.Cross(mVertices[b] - mVertices[a], mVertices[c] - mVertices[a]);
					result[a] += n;
					result[b] += n;
					result[c] += n;
				}
			}
			for (int i = 0; i < result.Length; i++)
				result[i] = result[i].normalized;
			mNormals = result;
		}

		public void RecalculateTangents() { }
		public void MarkDynamic() { }
		public void Optimize() { }
		public void UploadMeshData(bool markNoLogerReadable) { }

		public void CombineMeshes(CombineInstance[] combine) { CombineMeshes(combine, true, true); }
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { CombineMeshes(combine, mergeSubMeshes, true); }

		// Appends every instance's mesh (one sub-mesh each), its points and normals moved by the
		// instance's matrix; channels some meshes lack are filled with defaults.
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			var parts = new List<CombineInstance>();
			foreach (var ci in combine)
				if (ci.mesh != null) parts.Add(ci);
			bool hasNormals = false, hasUv = false, hasUv2 = false, hasColors = false;
			foreach (var ci in parts)
			{
				hasNormals |= ci.mesh.mNormals.Length > 0;
				hasUv |= ci.mesh.mUv.Length > 0;
				hasUv2 |= ci.mesh.mUv2.Length > 0;
				hasColors |= ci.mesh.mColors.Length > 0;
			}
			var verts = new List<Vector3>();
			var norms = new List<Vector3>();
			var uvs = new List<Vector2>();
			var uvs2 = new List<Vector2>();
			var cols = new List<Color>();
			var subs = new List<int[]>();
			var merged = new List<int>();
			foreach (var ci in parts)
			{
				Mesh m = ci.mesh;
				int offset = verts.Count;
				int n = m.mVertices.Length;
				for (int i = 0; i < n; i++)
				{
					verts.Add(useMatrices ? ci.transform.MultiplyPoint3x4(m.mVertices[i]) : m.mVertices[i]);
					if (hasNormals)
					{
						Vector3 nv = i < m.mNormals.Length ? m.mNormals[i] : Vector3.zero;
						norms.Add(useMatrices ? ci.transform.MultiplyVector(nv).normalized : nv);
					}
					if (hasUv) uvs.Add(i < m.mUv.Length ? m.mUv[i] : Vector2.zero);
					if (hasUv2) uvs2.Add(i < m.mUv2.Length ? m.mUv2[i] : Vector2.zero);
					if (hasColors) cols.Add(i < m.mColors.Length ? m.mColors[i] : Color.white);
				}
				int[] src = ci.subMeshIndex >= 0 && ci.subMeshIndex < m.mSubMeshes.Count ? m.mSubMeshes[ci.subMeshIndex] : new int[0];
				var tris = new int[src.Length];
				for (int i = 0; i < src.Length; i++) tris[i] = src[i] + offset;
				if (mergeSubMeshes) merged.AddRange(tris);
				else subs.Add(tris);
			}
			mVertices = verts.ToArray();
			mNormals = norms.ToArray();
			mUv = uvs.ToArray();
			mUv2 = uvs2.ToArray();
			mColors = cols.ToArray();
			mTangents = new Vector4[0];
			if (mergeSubMeshes) subs.Add(merged.ToArray());
			if (subs.Count == 0) subs.Add(new int[0]);
			mSubMeshes = subs;
			RecalculateBounds();
		}

		// Instantiate(mesh): the arrays are never changed in place, only the sub-mesh list is.
		internal override void OnCloned(Object original)
		{
			mSubMeshes = new List<int[]>(mSubMeshes);
			instanceOwner = null;
		}

		// A copy with its own arrays (what MeshFilter.mesh hands out in place of a shared mesh).
		internal Mesh Copy()
		{
			var copy = new Mesh();
			copy.name = name + " Instance";
			copy.mVertices = mVertices;
			copy.mNormals = mNormals;
			copy.mTangents = mTangents;
			copy.mUv = mUv;
			copy.mUv2 = mUv2;
			copy.mColors = mColors;
			copy.mSubMeshes = new List<int[]>(mSubMeshes);
			copy.mBounds = mBounds;
			return copy;
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
		public Matrix4x4 transform;
	}
}
