/*
 * Keeps one flat mesh object per region polygon, built once in Add and repositioned on every
 * Update. Add turns the contours into Mercator meters and ear-clips the outer ones. It lays the
 * mesh out relative to the first point, divided by the polygon's largest dimension, and gives it a
 * material of its own. Update scales the mesh back by the map's meters-to-units factor and places
 * it by its origin's offset from the map centre. ProcessClick reverses that mapping for a ground
 * hit and tests the polygons in mPolygons.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DaMap
{
    /// <summary>
    /// Owns the filled region polygons drawn on the map (on the map's secondary layer, which renders into the tint
    /// texture) and finds the polygon under a click on the empty map.
    /// </summary>
    public class PolygonManager
    {
        private class Polygon : IMapPolygon, ILocatable
        {
            internal GameObject GameObject { get; set; }
            /// <summary>
            /// Origin is the first point of the first contour, in Mercator meters, and mesh
            /// vertices are stored relative to it.
            /// </summary>
            internal MercatorCoord Origin { get; set; }
            internal double MaxDimension { get; set; }
            internal MercatorMinMax Bounds { get; set; }
            internal List<List<MercatorCoord>> Contours { get; set; }

            public Color Colour
            {
                get
                {
                    return GameObject.GetComponent<Renderer>().sharedMaterial.color;
                }
                set
                {
                    GameObject.GetComponent<Renderer>().sharedMaterial.color = value;
                }
            }

            public Action<IMapPolygon> Clicked { get; set; }

            /// <summary>
            /// Even-odd rule over all contours, so a point in a hole (an inner contour) is outside.
            /// </summary>
            internal bool Contains(MercatorCoord coord)
            {
                // The bounds test rejects most points cheaply before any contour is walked.
                // Even-odd rule: a point inside the outer ring and one hole lies inside two
                // contours, 2 % 2 is 0, so it counts as outside.
                return Bounds.IsInside(coord) && Contours.Count(c => GeometryHelper.IsInside(c, coord)) % 2 == 1;
            }
        }

        private MapMaster mMap;
        private List<Polygon> mPolygons;
        private static Shader mShader;

        public PolygonManager(MapMaster map)
        {
            mMap = map;
            mPolygons = new List<Polygon>();
        }

        static PolygonManager()
        {
            // The shader is loaded once for all instances; each polygon's material is a new
            // Material built on it.
            mShader = Resources.Load<Shader>("DaMap.Polygon");
        }

        public IMapPolygon Add(PolygonDescription desc)
        {
            // Contours[0] supplies the origin below, so an empty list is refused with an
            // ArgumentException.
            if (desc.Contours.Count == 0)
            {
                throw new ArgumentException("At least 1 contour must be supplied", "desc");
            }

            var bounds = desc.ComputeBounds();
            var polygon = new Polygon
            {
                Origin = GeoHelper.ToMercator(desc.Contours[0][0]),
                Bounds = bounds,
                MaxDimension = bounds.MaxDimension,
                Contours = desc.Contours.Select(c => GeometryHelper.FilterByDistance(c, 5).ToList()).ToList(),
                GameObject = new GameObject("p: " + desc.Name, typeof(MeshFilter), typeof(MeshRenderer))
            };

            var renderer = polygon.GameObject.GetComponent<MeshRenderer>();
            // Each polygon gets a fresh material, so Colour can change sharedMaterial without
            // touching other polygons, and Remove has to destroy it.
            renderer.sharedMaterial = new Material(mShader);
            renderer.sharedMaterial.color = Color.white;
            polygon.GameObject.GetComponent<MeshFilter>().sharedMesh = CreateMesh(polygon, desc.Holes).ToMesh();
            polygon.GameObject.SetParent(mMap.PolygonsRoot, true);

            mPolygons.Add(polygon);
            return polygon;
        }

        public void Remove(IMapPolygon ipolygon)
        {
            var polygon = (Polygon)ipolygon;

            // The material and mesh were created in Add, and Unity does not destroy such assets
            // along with their GameObject, so they are destroyed first. A polygon not made by this
            // manager fails the cast above.
            GameObject.Destroy(polygon.GameObject.GetComponent<Renderer>().sharedMaterial);
            GameObject.Destroy(polygon.GameObject.GetComponent<MeshFilter>().sharedMesh);
            GameObject.Destroy(polygon.GameObject);

            // Once removed, the polygon drops out of click tests and Update.
            mPolygons.Remove(polygon);
        }

        public MercatorMinMax GetBounds(IMapPolygon ipolygon)
        {
            return ((Polygon)ipolygon).Bounds;
        }

        /// <summary>
        /// A click on the map's back collider (a world point on the ground) goes to the polygon under it, if any.
        /// </summary>
        public void ProcessClick(Vector3 hitPoint)
        {
            Vector3 local = mMap.transform.InverseTransformPoint(hitPoint);
            // Map-local x runs east and z north, matching Update, so local units are turned back
            // into meters and added to the centre.
            var coord = new MercatorCoord(mMap.CenterMercator.X + mMap.UnitsToMeters(local.x), mMap.CenterMercator.Y + mMap.UnitsToMeters(local.z));

            // The last added polygon wins where polygons overlap. A click with no hit, or with no
            // handler, does nothing.
            Polygon hit = mPolygons.LastOrDefault(p => p.Contains(coord));
            if (hit != null && hit.Clicked != null)
            {
                hit.Clicked(hit);
            }
        }

        public void Update()
        {
            foreach (var polygon in mPolygons)
            {
                // Meshes are built in units of MaxDimension, as the borders are.
                var scale = mMap.MetersToUnits(polygon.MaxDimension);
                // The Y scale stays 1 because the mesh is flat. Multiplying by
                // MetersToUnits(MaxDimension) undoes CreateMesh's division, so a vertex 0.5 from
                // the origin lands half of MaxDimension meters away, in map units.
                polygon.GameObject.transform.localScale = new Vector3(scale, 1, scale);
                // The object is placed at its origin's offset from the map centre, so panning only
                // moves it and the mesh is never rebuilt.
                polygon.GameObject.transform.localPosition = new Vector3(
                    mMap.MetersToUnits(polygon.Origin.X - mMap.CenterMercator.X), 0,
                    mMap.MetersToUnits(polygon.Origin.Y - mMap.CenterMercator.Y));
            }
        }

        /// <summary>
        /// Ear-clips every outer contour. The smallest contour around a hole point is an inner ring and is not filled.
        /// </summary>
        private static MeshData CreateMesh(Polygon polygon, List<GeoCoord> holes)
        {
            // For each hole point this picks the contour of smallest absolute area that contains
            // it. With an outer ring of area 100 and a hole ring of area 10 both around the point,
            // the hole ring is picked. A point inside no contour yields null, which matches no
            // contour below.
            var innerRings = holes.Select(h => polygon.Contours.Where(c => GeometryHelper.IsInside(c, GeoHelper.ToMercator(h)))
                .OrderBy(c => Math.Abs(SignedArea(c))).FirstOrDefault()).ToList();
            var vertices = new List<Vector3>();
            var indices = new List<int>();

            foreach (var contour in polygon.Contours)
            {
                // Fewer than three points make no triangle.
                if (contour.Count < 3 || innerRings.Contains(contour))
                {
                    continue;
                }

                // EarClip returns indices into this contour alone, and offset shifts them past the
                // vertices of the contours already added.
                int offset = vertices.Count;
                // Subtracting the origin in double before the float cast keeps precision that
                // absolute Mercator meters, up to about 20 million, would lose as floats. Dividing
                // by MaxDimension gives the unit mesh that Update scales.
                vertices.AddRange(contour.Select(mc => new Vector3(
                    (float)((mc.X - polygon.Origin.X) / polygon.MaxDimension), 0,
                    (float)((mc.Y - polygon.Origin.Y) / polygon.MaxDimension))));
                foreach (int index in EarClip(contour))
                {
                    indices.Add(offset + index);
                }
            }

            // UVs are the normalized x and z, so a texture follows position within the polygon
            // rather than restarting per contour.
            return new MeshData
            {
                Vertices = vertices.ToArray(),
                TexCoords = vertices.Select(v => new Vector2(v.x, v.z)).ToArray(),
                Indices = indices.ToArray()
            };
        }

        /// <summary>
        /// Triangles of a simple polygon as indices into it, wound clockwise seen from above (facing up in Unity).
        /// </summary>
        private static List<int> EarClip(List<MercatorCoord> points)
        {
            var result = new List<int>();
            // ring holds the indices still to be cut. points itself is never changed, so the
            // returned indices refer to the caller's contour.
            var ring = Enumerable.Range(0, points.Count).ToList();

            // Work on a counter-clockwise ring (positive area in X/Y).
            if (SignedArea(points) < 0)
            {
                ring.Reverse();
            }

            // Caps the work at n² steps, for example 100 for 10 points, so a ring where no ear is
            // ever found stops instead of looping. Whatever remains beyond three points is then
            // left untriangulated.
            int guard = ring.Count * ring.Count;
            for (int i = 0; ring.Count > 3 && guard-- > 0; i = (i + 1) % ring.Count)
            {
                int prev = ring[(i + ring.Count - 1) % ring.Count];
                int cur = ring[i];
                int next = ring[(i + 1) % ring.Count];

                // On the counter-clockwise ring, only a corner with a positive IsLeft is cut. Zero
                // (collinear) and negative corners are skipped on this pass.
                if (GeometryHelper.IsLeft(points[prev], points[cur], points[next]) <= 0)
                {
                    continue;
                }
                bool ear = true;
                foreach (int other in ring)
                {
                    // InTriangle counts points on an edge as inside, so a vertex touching the
                    // candidate triangle also blocks the ear.
                    if (other != prev && other != cur && other != next && InTriangle(points[other], points[prev], points[cur], points[next]))
                    {
                        ear = false;
                        break;
                    }
                }
                if (!ear)
                {
                    continue;
                }

                // The order prev, next, cur reverses the ring's counter-clockwise turn into the
                // clockwise winding the summary names.
                result.Add(prev);
                result.Add(next);
                result.Add(cur);
                ring.RemoveAt(i);
                // The loop then adds one, so the next test falls on the old prev, whose neighbour
                // just changed. From i = 3 it resumes at 2; from i = 0 or 1 it resumes at 0.
                i = Math.Max(i - 2, -1);
            }

            if (ring.Count == 3)
            {
                // The last triangle uses the same reversed order.
                result.Add(ring[0]);
                result.Add(ring[2]);
                result.Add(ring[1]);
            }
            return result;
        }

        /// <summary>Twice the area of the ring, positive when it runs counter-clockwise (X east, Y north).</summary>
        private static double SignedArea(List<MercatorCoord> points)
        {
            double area = 0;
            for (int i = 0; i < points.Count; i++)
            {
                var a = points[i];
                var b = points[(i + 1) % points.Count];
                // Shoelace sum: for (0,0), (1,0), (1,1), (0,1) the terms are 0, 1, 1 and 0, giving
                // 2. That is twice the unit square's area, positive because the ring runs
                // counter-clockwise.
                area += a.X * b.Y - b.X * a.Y;
            }
            return area;
        }

        private static bool InTriangle(MercatorCoord p, MercatorCoord a, MercatorCoord b, MercatorCoord c)
        {
            // A point with all three results at least zero lies inside or on the boundary of a
            // counter-clockwise triangle.
            return GeometryHelper.IsLeft(a, b, p) >= 0 && GeometryHelper.IsLeft(b, c, p) >= 0 && GeometryHelper.IsLeft(c, a, p) >= 0;
        }
    }
}
