// Stand-in for Triangle.NET (the 2-D triangulation library; its old API with InputGeometry and TriangleNet.Data):
// only the members that 010 calls (TappedRingCenterWithStroke), written from its caller. Triangulate fills the
// closed outlines that the segments form, by ear clipping: an outline lying inside another is a constraint
// (both the ring between them and its own inside are filled, as no holes are given). The result keeps the input
// points as its vertices, in input order, and adds none; triangles run counter-clockwise.
using System;
using System.Collections.Generic;
using TriangleNet.Data;
using TriangleNet.Geometry;

namespace TriangleNet.Geometry
{
	public class InputGeometry
	{
		internal readonly List<Vertex> Points = new List<Vertex>();
		internal readonly List<int[]> Segments = new List<int[]>();

		public void AddPoint(double x, double y)
		{
			Points.Add(new Vertex(x, y));
		}

		public void AddSegment(int p0, int p1, int boundary)
		{
			Segments.Add(new[] { p0, p1 });
		}
	}
}

namespace TriangleNet.Data
{
	public class Vertex
	{
		internal Vertex(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; private set; }

		public double Y { get; private set; }
	}

	public class Triangle
	{
		internal Triangle(int p0, int p1, int p2)
		{
			P0 = p0;
			P1 = p1;
			P2 = p2;
		}

		public int P0 { get; private set; }

		public int P1 { get; private set; }

		public int P2 { get; private set; }
	}
}

namespace TriangleNet
{
	public class Mesh
	{
		private readonly List<Vertex> mVertices = new List<Vertex>();
		private readonly List<Triangle> mTriangles = new List<Triangle>();

		public ICollection<Vertex> Vertices { get { return mVertices; } }

		public ICollection<Triangle> Triangles { get { return mTriangles; } }

		public void Triangulate(InputGeometry input)
		{
			mVertices.Clear();
			mTriangles.Clear();
			mVertices.AddRange(input.Points);

			var loops = Loops(input.Segments);
			for (int i = 0; i < loops.Count; i++)
			{
				// Each outline is filled less the outlines lying directly inside it; those are filled on their own.
				var holes = new List<List<int>>();
				for (int j = 0; j < loops.Count; j++)
					if (j != i && Inside(loops[j], loops[i]) && Depth(loops, j) == Depth(loops, i) + 1)
						holes.Add(loops[j]);
				ClipEars(Bridge(Oriented(loops[i], true), holes));
			}
		}

		/// <summary>The closed outlines the segments form, each as a list of point indices.</summary>
		private List<List<int>> Loops(List<int[]> segments)
		{
			var next = new Dictionary<int, List<int>>();
			foreach (var s in segments)
			{
				Link(next, s[0], s[1]);
				Link(next, s[1], s[0]);
			}
			var used = new HashSet<long>();
			var loops = new List<List<int>>();
			foreach (var s in segments)
			{
				if (used.Contains(Key(s[0], s[1])))
					continue;
				var loop = new List<int> { s[0] };
				int previous = s[0], current = s[1];
				used.Add(Key(previous, current));
				while (current != s[0])
				{
					loop.Add(current);
					int following = -1;
					foreach (var candidate in next[current])
						if (!used.Contains(Key(current, candidate)))
						{
							following = candidate;
							break;
						}
					if (following < 0)
						break;
					used.Add(Key(current, following));
					previous = current;
					current = following;
				}
				if (current == s[0] && loop.Count >= 3)
					loops.Add(loop);
			}
			return loops;
		}

		private static void Link(Dictionary<int, List<int>> next, int a, int b)
		{
			List<int> list;
			if (!next.TryGetValue(a, out list))
				next[a] = list = new List<int>();
			list.Add(b);
		}

		private static long Key(int a, int b)
		{
			return ((long)Math.Min(a, b) << 32) | (uint)Math.Max(a, b);
		}

		private int Depth(List<List<int>> loops, int index)
		{
			int depth = 0;
			for (int j = 0; j < loops.Count; j++)
				if (j != index && Inside(loops[index], loops[j]))
					depth++;
			return depth;
		}

		/// <summary>Whether the inner outline lies inside the outer one (tested with its first point).</summary>
		private bool Inside(List<int> inner, List<int> outer)
		{
			var p = mVertices[inner[0]];
			bool inside = false;
			for (int i = 0, j = outer.Count - 1; i < outer.Count; j = i++)
			{
				var a = mVertices[outer[i]];
				var b = mVertices[outer[j]];
				if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)
					inside = !inside;
			}
			return inside;
		}

		private double Area(List<int> loop)
		{
			double area = 0;
			for (int i = 0, j = loop.Count - 1; i < loop.Count; j = i++)
				area += mVertices[loop[j]].X * mVertices[loop[i]].Y - mVertices[loop[i]].X * mVertices[loop[j]].Y;
			return area / 2;
		}

		private List<int> Oriented(List<int> loop, bool counterClockwise)
		{
			var copy = new List<int>(loop);
			if ((Area(copy) > 0) != counterClockwise)
				copy.Reverse();
			return copy;
		}

		/// <summary>
		/// Joins each hole to the outline by a cut from the hole's rightmost point to an outline point it can see,
		/// so that outline and holes become one polygon.
		/// </summary>
		private List<int> Bridge(List<int> polygon, List<List<int>> holes)
		{
			var ordered = new List<List<int>>();
			foreach (var hole in holes)
				ordered.Add(Oriented(hole, false));
			ordered.Sort((a, b) => MaxX(b).CompareTo(MaxX(a)));
			foreach (var hole in ordered)
			{
				int m = 0;
				for (int i = 1; i < hole.Count; i++)
					if (mVertices[hole[i]].X > mVertices[hole[m]].X)
						m = i;
				int at = Visible(polygon, mVertices[hole[m]]);
				var joined = new List<int>(polygon.GetRange(0, at + 1));
				for (int i = 0; i <= hole.Count; i++)
					joined.Add(hole[(m + i) % hole.Count]);
				joined.AddRange(polygon.GetRange(at, polygon.Count - at));
				polygon = joined;
			}
			return polygon;
		}

		private double MaxX(List<int> loop)
		{
			double max = double.MinValue;
			foreach (var i in loop)
				max = Math.Max(max, mVertices[i].X);
			return max;
		}

		/// <summary>The position in the polygon of a point that the given point sees along a cut to the right.</summary>
		private int Visible(List<int> polygon, Vertex m)
		{
			// The nearest edge that a ray from m to the right crosses; its end point furthest right is a candidate.
			double nearest = double.MaxValue;
			int candidate = -1;
			Vertex hit = null;
			for (int i = 0; i < polygon.Count; i++)
			{
				var a = mVertices[polygon[i]];
				var b = mVertices[polygon[(i + 1) % polygon.Count]];
				if ((a.Y - m.Y) * (b.Y - m.Y) > 0 || a.Y == b.Y)
					continue;
				double x = a.Y == m.Y ? a.X : b.Y == m.Y ? b.X : a.X + (m.Y - a.Y) * (b.X - a.X) / (b.Y - a.Y);
				if (x < m.X || x >= nearest)
					continue;
				nearest = x;
				// A ray through an outline point sees that point; otherwise the crossed edge's right end.
				candidate = a.Y == m.Y ? i : b.Y == m.Y ? (i + 1) % polygon.Count : a.X > b.X ? i : (i + 1) % polygon.Count;
				hit = new Vertex(x, m.Y);
			}
			if (candidate < 0)
				return 0;

			// A reflex outline point inside the triangle m, hit, candidate would block the cut; take the one
			// closest in angle to the ray instead.
			var p = mVertices[polygon[candidate]];
			int best = candidate;
			double bestAngle = double.MaxValue, bestDistance = double.MaxValue;
			for (int i = 0; i < polygon.Count; i++)
			{
				var v = mVertices[polygon[i]];
				if (i == candidate || v == p)
					continue;
				var previous = mVertices[polygon[(i + polygon.Count - 1) % polygon.Count]];
				var following = mVertices[polygon[(i + 1) % polygon.Count]];
				if (Cross(previous, v, following) >= 0 || !InTriangle(v, m, hit, p))
					continue;
				double angle = Math.Abs(Math.Atan2(v.Y - m.Y, v.X - m.X));
				double distance = (v.X - m.X) * (v.X - m.X) + (v.Y - m.Y) * (v.Y - m.Y);
				if (angle < bestAngle || (angle == bestAngle && distance < bestDistance))
				{
					best = i;
					bestAngle = angle;
					bestDistance = distance;
				}
			}
			return best;
		}

		private static double Cross(Vertex a, Vertex b, Vertex c)
		{
			return (b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X);
		}

		private static bool InTriangle(Vertex p, Vertex a, Vertex b, Vertex c)
		{
			double d1 = Cross(a, b, p), d2 = Cross(b, c, p), d3 = Cross(c, a, p);
			bool negative = d1 < 0 || d2 < 0 || d3 < 0, positive = d1 > 0 || d2 > 0 || d3 > 0;
			return !(negative && positive);
		}

		/// <summary>Cuts off convex corners that hold no other point until the counter-clockwise polygon is used up.</summary>
		private void ClipEars(List<int> polygon)
		{
			var remaining = new List<int>(polygon);
			while (remaining.Count > 3)
			{
				int ear = -1;
				for (int i = 0; i < remaining.Count && ear < 0; i++)
				{
					var a = mVertices[remaining[(i + remaining.Count - 1) % remaining.Count]];
					var b = mVertices[remaining[i]];
					var c = mVertices[remaining[(i + 1) % remaining.Count]];
					if (Cross(a, b, c) <= 0)
						continue;
					bool empty = true;
					foreach (var index in remaining)
					{
						var v = mVertices[index];
						if (v == a || v == b || v == c || SamePlace(v, a) || SamePlace(v, b) || SamePlace(v, c))
							continue;
						if (InTriangle(v, a, b, c))
						{
							empty = false;
							break;
						}
					}
					if (empty)
						ear = i;
				}
				if (ear < 0)
				{
					// Only flat or tangled corners are left: drop a corner without a triangle so the loop ends.
					remaining.RemoveAt(0);
					continue;
				}
				int count = remaining.Count;
				Add(remaining[(ear + count - 1) % count], remaining[ear], remaining[(ear + 1) % count]);
				remaining.RemoveAt(ear);
			}
			if (remaining.Count == 3 && Cross(mVertices[remaining[0]], mVertices[remaining[1]], mVertices[remaining[2]]) > 0)
				Add(remaining[0], remaining[1], remaining[2]);
		}

		private static bool SamePlace(Vertex a, Vertex b)
		{
			return a.X == b.X && a.Y == b.Y;
		}

		private void Add(int p0, int p1, int p2)
		{
			mTriangles.Add(new Triangle(p0, p1, p2));
		}
	}
}
