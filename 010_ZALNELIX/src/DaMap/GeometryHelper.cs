using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DaMap
{
    public static class GeometryHelper
    {
        #region Geometry functions
        
        private static Vector3[] ViewportVectors = new Vector3[]
        {
            new Vector3(0,0,0),
            new Vector3(0,1,0),
            new Vector3(1,1,0),
            new Vector3(1,0,0)
        };

        /// <summary>
        /// Keeps the first point and drops points closer than minDistance to the last kept one; an
        /// empty list throws.
        /// </summary>
        public static IEnumerable<MercatorCoord> FilterByDistance(IList<MercatorCoord> input, double minDistance)
        {
            MercatorCoord prev = input[0];
            var first = prev;
            yield return first; // Always emit 1st pixel
            for (int i = 1; i < input.Count; i++)
            {
                var mc = input[i];
                bool good = ManhattanDistance(prev, mc) > minDistance;
                // Ensure that we still can close polygon
                if (i == input.Count - 1)
                {
                    // The last point is also dropped if it is too close to the first, so closing
                    // the polygon adds no tiny edge.
                    good = good && ManhattanDistance(first, mc) > minDistance;
                }
                if (good)
                {
                    yield return mc;
                    prev = mc;
                }
            }
        }

        public static IEnumerable<MercatorCoord> FilterByDistance(IList<GeoCoord> input, double minDistance)
        {
            MercatorCoord prev = GeoHelper.ToMercator(input[0]);
            var first = prev;
            yield return first; // Always emit 1st pixel
            for (int i = 1; i < input.Count; i++)
            {
                var mc = GeoHelper.ToMercator(input[i]);
                bool good = ManhattanDistance(prev, mc) > minDistance;
                // Ensure that we still can close polygon
                if (i == input.Count - 1)
                {
                    good = good && ManhattanDistance(first, mc) > minDistance;
                }
                if (good)
                {
                    yield return mc;
                    prev = mc;
                }
            }
        }

        public static double ManhattanDistance(MercatorCoord left, MercatorCoord right)
        {
            return Math.Abs(left.X - right.X) + Math.Abs(left.Y - right.Y);
        }

        /// <summary>
        /// http://geomalgorithms.com/a03-_inclusion.html
        /// </summary>
        public static double IsLeft(GeoCoord P0, GeoCoord P1, GeoCoord P2)
        {
            return (P1.Longitude - P0.Longitude) * (P2.Latitude - P0.Latitude)
                - (P2.Longitude - P0.Longitude) * (P1.Latitude - P0.Latitude);
        }

        public static double IsLeft(MercatorCoord P0, MercatorCoord P1, MercatorCoord P2)
        {
            return (P1.X - P0.X) * (P2.Y - P0.Y)
                - (P2.X - P0.X) * (P1.Y - P0.Y);
        }

        /// <summary>
        /// Checks whether point is inside polygon given by point list (not by coordinates). 
        /// </summary>
        public static bool IsInside(IEnumerable<GeoCoord> poly, GeoCoord coord)
        {
            int wn = 0;

            var first = poly.First();
            var cur = first;

            foreach (var next in poly.Skip(1).Concat(Enumerable.Repeat(first, 1)))
            {
                if (cur.Latitude <= coord.Latitude) // Start Y <= P.y
                {
                    if (next.Latitude > coord.Latitude) // An upward crossing
                    {
                        if (IsLeft(cur, next, coord) > 0) // P left of end edge
                            ++wn; // have a valid up intersect
                    }
                }
                else // Start Y > P.y
                {
                    if (next.Latitude <= coord.Latitude) // A downward crossing
                    {
                        if (IsLeft(cur, next, coord) < 0) // P right of end edge
                            --wn; // have a valid down intersect
                    }
                }
                cur = next;
            }

            return wn != 0;
        }

        public static bool IsInside(List<MercatorCoord> poly, MercatorCoord coord)
        {
            int wn = 0;

            // Starting from the last point makes the first edge run back into poly[0], so the
            // polygon closes without a repeated point.
            var first = poly[poly.Count - 1];
            var cur = first;

            for (int i = 0, count = poly.Count; i < count; i++)
            {
                var next = poly[i];
                if (cur.Y <= coord.Y) // Start Y <= P.y
                {
                    if (next.Y > coord.Y) // An upward crossing
                    {
                        if (IsLeft(cur, next, coord) > 0) // P left of end edge
                            ++wn; // have a valid up intersect
                    }
                }
                else // Start Y > P.y
                {
                    if (next.Y <= coord.Y) // A downward crossing
                    {
                        if (IsLeft(cur, next, coord) < 0) // P right of end edge
                            --wn; // have a valid down intersect
                    }
                }
                cur = next;
            }

            return wn != 0;
        }

        /// <summary>
        /// Finds the intersections of camera's view with the ground (plane Y = 0)
        /// </summary>
        public static Vector3[] FindIntersections(this Camera cam)
        {
            var result = new Vector3[ViewportVectors.Length];

            for (int i = 0; i < ViewportVectors.Length; i++)
            {
                result[i] = PlaneIntersect(cam, cam.ViewportPointToRay(ViewportVectors[i]));
            }

            return result;
        }

        /// <summary>
        /// Returns the point where the ray meets y = 0 in the camera parent's space; the parent
        /// must not be null. Using Abs means a ray pointing away from the plane still returns a
        /// point, mirrored through the ray origin.
        /// </summary>
        public static Vector3 PlaneIntersect(this Camera cam, Ray r)
        {
            var parent = cam.transform.parent;
            var origin = parent.InverseTransformPoint(r.origin);
            var direction = parent.InverseTransformDirection(r.direction);
            // A ray parallel to the ground gives direction.y of 0 and an infinite or NaN result.
            return origin + direction * Mathf.Abs(origin.y / direction.y);
        }

        #endregion
    }
}
