/*
 * Holds Mercator bounding boxes, geographic border contours and raw mesh buffers that become a
 * Unity Mesh. BorderDescription.ComputeBounds projects every contour point with
 * GeoHelper.ToMercator and folds the results into a MercatorMinMax. That box can then be grown
 * with Encapsulate or tested with IsInside.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaMap
{
	public struct MercatorMinMax 
	{
		public MercatorCoord Min;
		public MercatorCoord Max;

		public double dX { get {return Max.X - Min.X; } }
		public double dY { get {return Max.Y - Min.Y; } }

		public double MaxDimension { get { return Math.Max(dX, dY); } }

		public bool IsInside(MercatorCoord coord)
		{
			// Edges are inclusive, so a point lying exactly on Min or Max counts as inside.
			return Min.X <= coord.X && Max.X >= coord.X && Min.Y <= coord.Y && Max.Y >= coord.Y;
		}

		/// <summary>
		/// Grows this box in place to the union of both boxes, one axis at a time.
		/// </summary>
		public void Encapsulate(MercatorMinMax other)
		{
			Min = new MercatorCoord (Math.Min (Min.X, other.Min.X), Math.Min (Min.Y, other.Min.Y));
			Max = new MercatorCoord (Math.Max (Max.X, other.Max.X), Math.Max (Max.Y, other.Max.Y));
		}

		public void Encapsulate(MercatorCoord coord)
		{
			Min = new MercatorCoord (Math.Min (Min.X, coord.X), Math.Min (Min.Y, coord.Y));
			Max = new MercatorCoord (Math.Max (Max.X, coord.X), Math.Max (Max.Y, coord.Y));
		}
	}

	public class BorderDescription
	{
		public string Name{ get; set; }
		public List<List<GeoCoord>> Contours{ get; set; }
	
		public MercatorMinMax ComputeBounds ()
		{
			// Start from opposite extremes so the first point sets all four values; with no
			// contour points the box stays inverted (Min at Double.MaxValue, Max at
			// Double.MinValue), which gives negative dX and dY.
			var minX = Double.MaxValue;
			var minY = Double.MaxValue;
			var maxX = Double.MinValue;
			var maxY = Double.MinValue;
			
			var coords = Contours.SelectMany (c => c);
			
			foreach (var coord in coords)
			{
				MercatorCoord mercator = GeoHelper.ToMercator(coord);
				minX = Math.Min(minX, mercator.X);
				minY = Math.Min(minY, mercator.Y);
				maxX = Math.Max(maxX, mercator.X);
				maxY = Math.Max(maxY, mercator.Y);
			}

			return new MercatorMinMax 
				{
					Min = new MercatorCoord(minX, minY),
					Max = new MercatorCoord(maxX, maxY),
				};
					
		}
	}

	public struct MeshData
	{
		public Vector3[] Vertices;
		public Vector2[] TexCoords;
		public Vector2[] TexCoords2;
		public Int32[] Indices;

		public Mesh ToMesh()
		{
			var mesh = new Mesh();
			mesh.name = "MeshData Generated";
			
			//Vertices
			mesh.vertices = Vertices;
					
			//TextCords
			mesh.uv = TexCoords;
			mesh.uv2 = TexCoords2;
			
			//Mapping
			mesh.triangles = Indices;
			// Normals are recalculated only after the triangles are assigned, because they are
			// derived from them.
			mesh.RecalculateNormals();
			return mesh;
		}
	}
}
