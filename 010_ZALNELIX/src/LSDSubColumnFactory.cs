/*
 * Builds Unity objects that each hold a prism mesh: a closed 2D outline is extruded between two
 * heights and given one vertex color. The outline's x maps to world x and its y to world z, with
 * an offset added. GetVertical first clips the outline to an x-range with CutShape and then
 * extrudes it. GetHorizontal extrudes the whole outline. Both wrap the mesh from
 * CreateMeshFromShape in a new GameObject with a filter and a renderer, and the class keeps no
 * state between calls.
 */
using System.Collections.Generic;
using UnityEngine;
using DaMap;

public static class LSDSubColumnFactory
{

	/// <summary>
	/// The x-range is applied to the raw outline, before the offset is added. So fromX and toX are
	/// in the shape's own coordinates, not in world coordinates. Each call builds a new Mesh, while
	/// the material is assigned as shared.
	/// </summary>
	public static GameObject GetVertical (List<Vector2> shape, Vector2 offset, float fromY, float toY, float fromX, float toX, Color color, Material material)
	{
		var cutShape = CutShape (shape, fromX, toX);
		var mesh = CreateMeshFromShape (cutShape, offset, fromY, toY, color);

		var g = new GameObject ("Vertical_Column_" + fromY + "_" + toY);
		g.AddComponent<MeshFilter> ().sharedMesh = mesh;
		var r = g.AddComponent<MeshRenderer> ();
		r.sharedMaterial = material;

		return g;
	}

	public static GameObject GetHorizontal (List<Vector2> shape, Vector2 offset, float fromY, float toY, Color color, Material material, bool isGlass)
	{
		// For glass the top is raised by 0.0025 units, and the object name shows this raised
		// value.
		if (isGlass) {
			toY += 0.0025f;
		}
		var mesh = CreateMeshFromShape (shape, offset, fromY, toY, color);

		var g = new GameObject ("Horizontal_Column_" + fromY + "_" + toY);
		g.AddComponent<MeshFilter> ().sharedMesh = mesh;
		var r = g.AddComponent<MeshRenderer> ();
		r.sharedMaterial = material;
	
		return g;
	}

	/// <summary>
	/// Vertices are laid out in three blocks, 6n in all for n outline points: 4 per edge for the
	/// side quads, then n bottom-cap vertices, then n top-cap vertices. Sides and caps do not share
	/// vertices, so RecalculateNormals keeps each side face flat and does not blend it into the
	/// caps. An empty outline gives an empty mesh.
	/// </summary>
	static Mesh CreateMeshFromShape (List<Vector2> shape, Vector2 offset, float downY, float topY, Color color)
	{
		var vertices = new Vector3[shape.Count * 6];
		var tris = new int[shape.Count * 12];
		var vcolors = new Color[shape.Count * 6];
		var uvs = new Vector2[shape.Count * 6];

		// The index wraps from the last point back to point 0, so the outline is always treated as
		// closed.
		for (var i = 0; i < shape.Count; i++) {
			var current = shape [i];
			var next = shape [(i == shape.Count - 1) ? 0 : i + 1];

			var currentDown = new Vector3 (current.x + offset.x, downY, current.y + offset.y);
			var nextDown = new Vector3 (next.x + offset.x, downY, next.y + offset.y);

			var nextTop = new Vector3 (next.x + offset.x, topY, next.y + offset.y);
			var currentTop = new Vector3 (current.x + offset.x, topY, current.y + offset.y);

			vertices [i * 4] = currentDown;
			vertices [i * 4 + 1] = nextDown;
			vertices [i * 4 + 2] = nextTop;
			vertices [i * 4 + 3] = currentTop;
			// U runs from 0 to 1 across each edge, and V is the world height. A texture therefore
			// repeats once per unit of height, not once per quad.
			uvs [i * 4] = new Vector2 (0, downY);
			uvs [i * 4 + 1] = new Vector2 (1, downY);
			uvs [i * 4 + 2] = new Vector2 (1, topY);
			uvs [i * 4 + 3] = new Vector2 (0, topY);

			// Each side quad becomes two triangles, (0,1,2) and (2,3,0) of its four vertices, both
			// with the same winding.
			tris [i * 6] = i * 4;
			tris [i * 6 + 1] = i * 4 + 1;
			tris [i * 6 + 2] = i * 4 + 2;

			tris [i * 6 + 3] = i * 4 + 2;
			tris [i * 6 + 4] = i * 4 + 3;
			tris [i * 6 + 5] = i * 4;

			vcolors [i * 4] = color;
			vcolors [i * 4 + 1] = color;
			vcolors [i * 4 + 2] = color;
			vcolors [i * 4 + 3] = color;
			 
			// Bottom slot i holds outline point i, but top slot i holds point i+1. So the top
			// cap's first slot is outline point 1.
			vertices [shape.Count * 4 + i] = currentDown;
			vertices [shape.Count * 5 + i] = nextTop;
			uvs [shape.Count * 4 + i] = new Vector2 (0, 0);
			uvs [shape.Count * 5 + i] = new Vector2 (0, 1);

			// Each cap is a fan from its first slot, which covers the cap correctly only when the
			// outline is convex. The last edge writes no cap triangle, so each cap block keeps one
			// all-zero triangle with no area.
			if (i != shape.Count - 1) {
				tris [shape.Count * 6 + i * 3] = shape.Count * 4 + i + 1;
				tris [shape.Count * 6 + i * 3 + 1] = shape.Count * 4 + i;
				tris [shape.Count * 6 + i * 3 + 2] = shape.Count * 4;

				// The top fan is wound opposite to the bottom fan (0,i,i+1 against i+1,i,0), so
				// the two caps face opposite ways.
				tris [shape.Count * 9 + i * 3] = shape.Count * 5;
				tris [shape.Count * 9 + i * 3 + 1] = shape.Count * 5 + i;
				tris [shape.Count * 9 + i * 3 + 2] = shape.Count * 5 + i + 1;
			}

			vcolors [shape.Count * 4 + i] = color;
			vcolors [shape.Count * 5 + i] = color;
		}

		var res = new Mesh ();
		res.vertices = vertices;
		res.colors = vcolors;
		res.uv = uvs;
		res.triangles = tris;
		// Normals are computed after the triangles are set, since they are derived from them.
		res.RecalculateNormals ();

		return res;
	}

	/// <summary>
	/// Clips the closed outline in two passes: first against the line x = leftX, keeping the part
	/// on its right, then against x = rightX, keeping the part on its left. A point exactly on a
	/// line is kept, and no crossing is added for it. Crossings need strictly different x values at
	/// both ends of an edge, so the division never has a zero denominator. An outline lying wholly
	/// outside the range returns an empty list.
	/// </summary>
	private static List<Vector2> CutShape (List<Vector2> shape, float leftX, float rightX)
	{
		var left = new Vector2 (leftX, -100);
		var right = new Vector2 (rightX, -100);
		
		var first = new List<Vector2> ();
		
		for (var i = 0; i < shape.Count; i++) {
			var current = shape [i];
			var next = shape [(i == shape.Count - 1) ? 0 : i + 1];
			
			var vec = next - current;
			
			if (current.x >= left.x) {
				first.Add (current);
			}
			
			if (current.x < left.x && next.x > left.x) {
				
				// The lerp fraction is an x-distance divided by the edge's x-extent, so the
				// crossing lands exactly on the line.
				var value = (next.x - left.x) / Mathf.Abs (vec.x);
				// Example: current (0,0), next (4,8), leftX 1. Then value = (4-1)/4 = 0.75, and
				// the lerp from (4,8) toward (0,0) by 0.75 gives (1,2).
				var crossing = Vector2.Lerp (next, current, value);
				
				first.Add (crossing);			
			}
			else if (current.x > left.x && next.x < left.x) {
				
				// An edge leaving the kept side is interpolated from current toward next, so the
				// fraction is measured from current.
				var value = (current.x - left.x) / Mathf.Abs (vec.x);
				var crossing = Vector2.Lerp (current, next, value);
				
				first.Add (crossing);			
			}
		}
		
		var second = new List<Vector2> ();
		
		// The second pass walks the output of the first pass, so both cuts apply, and it wraps
		// around in the same way.
		for (var i = 0; i < first.Count; i++) {
			var current = first [i];
			var next = first [(i == first.Count - 1) ? 0 : i + 1];
			
			var vec = next - current;
			
			if (current.x <= right.x) {
				second.Add (current);
			}
			
			if (current.x < right.x && next.x > right.x) {
				
				var value = (next.x - right.x) / Mathf.Abs (vec.x);
				var crossing = Vector2.Lerp (next, current, value);
				
				second.Add (crossing);			
			}
			else if (current.x > right.x && next.x < right.x) {
				
				var value = (current.x - right.x) / Mathf.Abs (vec.x);
				var crossing = Vector2.Lerp (current, next, value);
				
				second.Add (crossing);			
			}
		}
		
		return second;
	}
}
