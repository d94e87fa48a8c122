// Stand-in for MeshExtrusion (the mesh extrusion script from Unity's procedural examples): only the members
// that 010 calls, written from its callers. The source mesh is placed at every matrix in turn; its outline edges
// (edges of exactly one triangle, or the edges given) are joined ring to ring into side walls, and its triangles
// cap the first and the last matrix. Side UVs are (source u, position along the matrices 0..1); caps keep the
// source UVs. Unflipped, the walls and caps face outwards when the extrusion runs against the source faces'
// normal; invertFaces flips every face (for extrusions that run along the normal).
using System.Collections.Generic;
using UnityEngine;

public static class MeshExtrusion
{
	public class Edge
	{
		public int VertexIndex0;
		public int VertexIndex1;
	}

	public static void ExtrudeMesh(Mesh srcMesh, Mesh extrudedMesh, Matrix4x4[] extrusion, bool invertFaces)
	{
		ExtrudeMesh(srcMesh, extrudedMesh, extrusion, BuildManifoldEdges(srcMesh), invertFaces);
	}

	/// <summary>
	/// The second flag comes from the product's own copy of this script and its meaning is not recoverable from
	/// the callers (only TextBrickControlScript passes true, and it recalculates bounds and normals itself); the
	/// stand-in builds the same mesh either way.
	/// </summary>
	public static void ExtrudeMesh(Mesh srcMesh, Mesh extrudedMesh, Matrix4x4[] extrusion, bool invertFaces, bool flag)
	{
		ExtrudeMesh(srcMesh, extrudedMesh, extrusion, invertFaces);
	}

	public static void ExtrudeMesh(Mesh srcMesh, Mesh extrudedMesh, Matrix4x4[] extrusion, Edge[] edges, bool invertFaces)
	{
		// Read everything first: the source and the result may be the same mesh.
		Vector3[] srcVertices = srcMesh.vertices;
		Vector2[] srcUV = srcMesh.uv;
		Color32[] srcColors = srcMesh.colors32;
		int[] srcTriangles = srcMesh.triangles;
		int count = srcVertices.Length;
		int rings = extrusion.Length;
		bool hasUV = srcUV != null && srcUV.Length == count;
		bool hasColors = srcColors != null && srcColors.Length == count;
		bool hasCaps = srcTriangles.Length > 0 && rings > 0;

		int total = count * rings + (hasCaps ? 2 * count : 0);
		var vertices = new Vector3[total];
		var uv = new Vector2[total];
		var colors = new Color32[total];

		for (int r = 0; r < rings; r++)
		{
			float along = rings > 1 ? r / (float)(rings - 1) : 0f;
			for (int i = 0; i < count; i++)
			{
				int k = r * count + i;
				vertices[k] = extrusion[r].MultiplyPoint(srcVertices[i]);
				uv[k] = new Vector2(hasUV ? srcUV[i].x : 0f, along);
				if (hasColors) colors[k] = srcColors[i];
			}
		}

		var triangles = new List<int>();
		for (int r = 0; r + 1 < rings; r++)
		{
			int ring = r * count, next = ring + count;
			foreach (var edge in edges)
			{
				int a = edge.VertexIndex0, b = edge.VertexIndex1;
				AddTriangle(triangles, ring + a, next + b, ring + b, invertFaces);
				AddTriangle(triangles, ring + a, next + a, next + b, invertFaces);
			}
		}

		if (hasCaps)
		{
			int first = count * rings, last = first + count;
			for (int i = 0; i < count; i++)
			{
				vertices[first + i] = extrusion[0].MultiplyPoint(srcVertices[i]);
				vertices[last + i] = extrusion[rings - 1].MultiplyPoint(srcVertices[i]);
				uv[first + i] = uv[last + i] = hasUV ? srcUV[i] : Vector2.zero;
				if (hasColors) colors[first + i] = colors[last + i] = srcColors[i];
			}
			for (int t = 0; t + 2 < srcTriangles.Length; t += 3)
			{
				// The first cap keeps the source winding, the last one faces the other way.
				AddTriangle(triangles, first + srcTriangles[t], first + srcTriangles[t + 1], first + srcTriangles[t + 2], invertFaces);
				AddTriangle(triangles, last + srcTriangles[t], last + srcTriangles[t + 2], last + srcTriangles[t + 1], invertFaces);
			}
		}

		extrudedMesh.Clear();
		extrudedMesh.vertices = vertices;
		extrudedMesh.uv = uv;
		if (hasColors)
			extrudedMesh.colors32 = colors;
		extrudedMesh.triangles = triangles.ToArray();
		extrudedMesh.RecalculateBounds();
		extrudedMesh.RecalculateNormals();
	}

	private static void AddTriangle(List<int> triangles, int a, int b, int c, bool invert)
	{
		triangles.Add(a);
		triangles.Add(invert ? c : b);
		triangles.Add(invert ? b : c);
	}

	/// <summary>
	/// The outline of a mesh: every edge that belongs to exactly one triangle, in the direction that triangle
	/// runs along it.
	/// </summary>
	private static Edge[] BuildManifoldEdges(Mesh mesh)
	{
		var uses = new Dictionary<long, int>();
		var directed = new List<Edge>();
		int[] triangles = mesh.triangles;
		int count = mesh.vertices.Length;
		for (int t = 0; t + 2 < triangles.Length; t += 3)
		{
			for (int j = 0; j < 3; j++)
			{
				int a = triangles[t + j], b = triangles[t + (j + 1) % 3];
				long key = (long)System.Math.Min(a, b) * count + System.Math.Max(a, b);
				int n;
				uses.TryGetValue(key, out n);
				uses[key] = n + 1;
				directed.Add(new Edge { VertexIndex0 = a, VertexIndex1 = b });
			}
		}
		return directed.FindAll(e => uses[(long)System.Math.Min(e.VertexIndex0, e.VertexIndex1) * count
			+ System.Math.Max(e.VertexIndex0, e.VertexIndex1)] == 1).ToArray();
	}
}
