// Stand-in of the Unity engine API (members called by the front end only; no renderer).
// The meshes and colliders of GameObject.CreatePrimitive, with Unity's sizes: cube 1x1x1, quad 1x1
// facing -Z, plane 10x10 facing +Y, sphere diameter 1, cylinder and capsule 1 wide and 2 high.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PrimitiveType
	{
		Sphere = 0,
		Capsule = 1,
		Cylinder = 2,
		Cube = 3,
		Plane = 4,
		Quad = 5
	}

	internal static class PrimitiveMeshes
	{
		static readonly Dictionary<PrimitiveType, Mesh> sShared = new Dictionary<PrimitiveType, Mesh>();

		// Adds what Unity's CreatePrimitive adds to a new GameObject: MeshFilter (shared primitive
		// mesh), MeshRenderer (default material) and a collider. GameObject.CreatePrimitive calls it.
		internal static void AddTo(GameObject go, PrimitiveType type)
		{
			Mesh mesh = Create(type);
			go.AddComponent<MeshFilter>().sharedMesh = mesh;
			go.AddComponent<MeshRenderer>().sharedMaterial = Material.Default;
			switch (type)
			{
				case PrimitiveType.Cube:
					go.AddComponent<BoxCollider>();
					break;
				case PrimitiveType.Sphere:
					go.AddComponent<SphereCollider>();
					break;
				default:
					go.AddComponent<MeshCollider>().sharedMesh = mesh;
					break;
			}
		}

		// The shared mesh of a primitive (one per type, as Unity's built-in meshes).
		internal static Mesh Create(PrimitiveType type)
		{
			Mesh mesh;
			if (sShared.TryGetValue(type, out mesh) && mesh != null) return mesh;
			switch (type)
			{
				case PrimitiveType.Cube: mesh = Cube(); break;
				case PrimitiveType.Quad: mesh = Grid(1, 1f, false); break;
				case PrimitiveType.Plane: mesh = Grid(10, 10f, true); break;
				case PrimitiveType.Sphere: mesh = Sphere(24, 16); break;
				default: mesh = Cylinder(24); break;
			}
			mesh.name = type.ToString();
			mesh.instanceOwner = sShared;
			mesh.RecalculateBounds();
			sShared[type] = mesh;
			return mesh;
		}

		static Mesh Cube()
		{
			var verts = new List<Vector3>();
			var norms = new List<Vector3>();
			var uvs = new List<Vector2>();
			var tris = new List<int>();
			Vector3[] dirs = { Vector3.forward, Vector3.back, Vector3.up, Vector3.down, Vector3.right, Vector3.left };
			foreach (var n in dirs)
			{
				// Two axes in the face, chosen so that the triangles are clockwise seen from outside.
				Vector3 up = Mathf.Abs(n.y) > 0.5f ? Vector3.forward : Vector3.up;
				Vector3 right = Vector3.Cross(n, up);
				int b = verts.Count;
				for (int j = 0; j < 4; j++)
				{
					float sx = (j & 1) == 0 ? -0.5f : 0.5f;
					float sy = (j & 2) == 0 ? -0.5f : 0.5f;
					verts.Add(n * 0.5f + right * sx + up * sy);
					norms.Add(n);
					uvs.Add(new Vector2(sx + 0.5f, sy + 0.5f));
				}
				tris.AddRange(new[] { b, b + 3, b + 1, b + 3, b, b + 2 });
			}
			var mesh = new Mesh();
			mesh.vertices = verts.ToArray();
			mesh.normals = norms.ToArray();
			mesh.uv = uvs.ToArray();
			mesh.triangles = tris.ToArray();
			return mesh;
		}

		// A square grid of cells x cells quads, size wide: in the XY plane facing -Z (quad), or in
		// the XZ plane facing +Y (plane).
		static Mesh Grid(int cells, float size, bool horizontal)
		{
			int n = cells + 1;
			var verts = new Vector3[n * n];
			var norms = new Vector3[n * n];
			var uvs = new Vector2[n * n];
			for (int j = 0; j < n; j++)
				for (int i = 0; i < n; i++)
				{
					float u = (float)i / cells, v = (float)j / cells;
					float x = (u - 0.5f) * size, y = (v - 0.5f) * size;
					verts[j * n + i] = horizontal ? new Vector3(-x, 0, -y) : new Vector3(x, y, 0);
					norms[j * n + i] = horizontal ? Vector3.up : Vector3.back;
					uvs[j * n + i] = new Vector2(u, v);
				}
			var tris = new List<int>();
			for (int j = 0; j < cells; j++)
				for (int i = 0; i < cells; i++)
				{
					int a = j * n + i, b = a + 1, c = a + n, d = c + 1;
					tris.AddRange(new[] { a, d, b, d, a, c });
				}
			var mesh = new Mesh();
			mesh.vertices = verts;
			mesh.normals = norms;
			mesh.uv = uvs;
			mesh.triangles = tris.ToArray();
			return mesh;
		}

		static Mesh Sphere(int segments, int rings)
		{
			var verts = new List<Vector3>();
			var uvs = new List<Vector2>();
			for (int r = 0; r <= rings; r++)
			{
				float phi = Mathf.PI * r / rings;
				for (int s = 0; s <= segments; s++)
				{
					float theta = 2f * Mathf.PI * s / segments;
					verts.Add(new Vector3(Mathf.Sin(phi) * Mathf.Cos(theta), -Mathf.Cos(phi), Mathf.Sin(phi) * Mathf.Sin(theta)) * 0.5f);
					uvs.Add(new Vector2((float)s / segments, (float)r / rings));
				}
			}
			var tris = new List<int>();
			int w = segments + 1;
			for (int r = 0; r < rings; r++)
				for (int s = 0; s < segments; s++)
				{
					int a = r * w + s, b = a + 1, c = a + w, d = c + 1;
					tris.AddRange(new[] { a, d, b, a, c, d });
				}
			var mesh = new Mesh();
			mesh.vertices = verts.ToArray();
			mesh.uv = uvs.ToArray();
			mesh.triangles = tris.ToArray();
			var norms = new Vector3[verts.Count];
			for (int i = 0; i < norms.Length; i++) norms[i] = verts[i].normalized;
			mesh.normals = norms;
			return mesh;
		}

		// Side and two caps; radius 0.5, y from -1 to 1.
		static Mesh Cylinder(int segments)
		{
			var verts = new List<Vector3>();
			var norms = new List<Vector3>();
			var uvs = new List<Vector2>();
			var tris = new List<int>();
			for (int s = 0; s <= segments; s++)
			{
				float theta = 2f * Mathf.PI * s / segments;
				var dir = new Vector3(Mathf.Cos(theta), 0, Mathf.Sin(theta));
				verts.Add(dir * 0.5f + Vector3.down);
				verts.Add(dir * 0.5f + Vector3.up);
				norms.Add(dir);
				norms.Add(dir);
				uvs.Add(new Vector2((float)s / segments, 0));
				uvs.Add(new Vector2((float)s / segments, 1));
			}
			for (int s = 0; s < segments; s++)
			{
				int a = 2 * s, b = a + 1, c = a + 2, d = a + 3;
				tris.AddRange(new[] { a, b, d, a, d, c });
			}
			foreach (float y in new[] { 1f, -1f })
			{
				int centre = verts.Count;
				verts.Add(new Vector3(0, y, 0));
				norms.Add(new Vector3(0, y, 0));
				uvs.Add(new Vector2(0.5f, 0.5f));
				for (int s = 0; s <= segments; s++)
				{
					float theta = 2f * Mathf.PI * s / segments;
					verts.Add(new Vector3(Mathf.Cos(theta) * 0.5f, y, Mathf.Sin(theta) * 0.5f));
					norms.Add(new Vector3(0, y, 0));
					uvs.Add(new Vector2(Mathf.Cos(theta) * 0.5f + 0.5f, Mathf.Sin(theta) * 0.5f + 0.5f));
				}
				for (int s = 0; s < segments; s++)
				{
					int a = centre + 1 + s, b = a + 1;
					if (y > 0) tris.AddRange(new[] { centre, b, a });
					else tris.AddRange(new[] { centre, a, b });
				}
			}
			var mesh = new Mesh();
			mesh.vertices = verts.ToArray();
			mesh.normals = norms.ToArray();
			mesh.uv = uvs.ToArray();
			mesh.triangles = tris.ToArray();
			return mesh;
		}
	}
}
