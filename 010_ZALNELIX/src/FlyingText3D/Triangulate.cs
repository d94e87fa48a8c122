/*
 * Triangulates filled contours into mesh triangle indices by ear clipping. Compute walks the
 * contour list in order and treats each outer contour, together with the hole contours directly
 * after it, as one group. The holes' points are appended after the outer points, and each hole is
 * spliced into the outer vertex ring through a bridge from its ray-origin point to a visible outer
 * vertex. The resulting single ring is clipped one ear at a time: IsReflex classifies corners, and
 * PointInsideTriangle rejects ears that enclose reflex vertices. Indices go into meshTriangles at
 * triIdx, each offset by triAdd, which advances by the group's point count.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FlyingText3D
{
    /// <summary>
    /// Holds no state; the constructor does nothing and all work happens in the static Compute.
    /// </summary>
    public class Triangulate
    {
        //compute triangles using ear-clipping method applied to all polygons in the pointsList
        public Triangulate()
        {
        }

        /// <summary>
        /// The contour arrays are parallel by contour index. vertexList[i] holds point indices, and
        /// xMaxVertices[i] is a position inside vertexList[i] whose point xMaxPoints[i] must be the
        /// hole's largest-x point for the bridge search to hold. triIdx and triAdd carry over
        /// between groups and calls. The method returns false when a ring can't be finished, and
        /// triangles written before that stay in meshTriangles.
        /// </summary>
        public static bool Compute(List<ContourData> contourList, List<int[]> vertexList, int[] vertexCounts, int[] xMaxVertices,
            Vector2[] xMaxPoints, List<Vector2[]> pointsList,
            int[] meshTriangles, ref int triIdx, ref int triAdd)
        {
            // idx is also advanced inside the hole loop, so one pass of this loop consumes an
            // outer contour plus all of its holes.
            for (int idx = 0; idx < pointsList.Count; idx++)
            {
                Vector2[] points;
                int[] vertices;
                int vertexCount;
                int vertexCountLast;
                bool useIndividualPoints;

                //skip polygons with with less than 3 vertices, and don't triangulate holes
                if (contourList[idx].side != Side.Out || vertexCounts[idx] < 3)
                    continue;
                // vertices starts as the array stored in vertexList, so the ear-clipping shifts
                // below write into it in place unless Array.Resize has already replaced it with a
                // new array during a hole splice.
                vertices = vertexList[idx];
                vertexCount = vertexCounts[idx];
                // vertexCountLast becomes the group's total point count, covering the outer
                // contour and every following hole, including holes under 3 vertices; triAdd
                // advances by this amount.
                vertexCountLast = vertexCounts[idx];
                useIndividualPoints = false;
                //check if this polygon has any holes
                if (idx + 1 < pointsList.Count && contourList[idx + 1].side != Side.Out)
                {
                    useIndividualPoints = true;
                    //combine individual point lists into one array
                    for (int pidx = idx + 1; pidx < pointsList.Count; pidx++)
                    {
                        if (contourList[pidx].side == Side.Out)
                            break;
                        vertexCountLast += vertexCounts[pidx];
                    }
                    // The combined layout is outer points first, then each hole's points in
                    // contour order. Hole index arrays are used unchanged as indices into it, so
                    // they must already be offset; for example, with a 4-point outer contour, a
                    // 3-point hole must use indices 4..6.
                    points = new Vector2[vertexCountLast];
                    //copy polygon index point, then any additional holes
                    int inc = vertexCounts[idx];
                    System.Array.Copy(pointsList[idx], points, inc);
                    for (int pidx = idx + 1; pidx < pointsList.Count; pidx++)
                    {
                        if (contourList[pidx].side == Side.Out)
                            break;
                        System.Array.Copy(pointsList[pidx], 0, points, inc, vertexCounts[pidx]);
                        inc += vertexCounts[pidx];
                    }
                }
                else
                    points = pointsList[idx];
                if (useIndividualPoints)
                {
                    //start at first contour hole if using individual points
                    idx++;
                    // Holes are merged one after another, and vertexCount grows after each splice,
                    // so a later hole can bridge to vertices of a hole merged earlier.
                    for (; idx < pointsList.Count; idx++)
                    {
                        Vector2 rightMostPoint;
                        int xVertexIndex;
                        int[] xvertices;
                        int xvertexCount;
                        int mergeVertex;
                        Vector2 mergePoint;
                        Vector2 cross = Vector2.zero;

                        if (contourList[idx].side == Side.Out)
                        {
                            // Stepping back lets the outer loop's increment land on this next
                            // outer contour instead of skipping it.
                            idx--;
                            break;
                        }
                        // Degenerate holes are not spliced, but their points stay in the combined
                        // array and in vertexCountLast.
                        if (vertexCounts[idx] < 3)
                            continue;
                        xVertexIndex = xMaxVertices[idx];
                        xvertices = vertexList[idx];
                        xvertexCount = vertexCounts[idx];
                        rightMostPoint = xMaxPoints[idx];
                        // A horizontal ray is cast toward +x from the hole point. mergePoint holds
                        // a far-away end for the segment test and stays fixed until it is
                        // reassigned after the edge loop.
                        mergePoint = new Vector2(999999f, rightMostPoint.y);
                        mergeVertex = 0;
                        // Only edges with an endpoint at or to the right of the hole point can be
                        // hit by the ray.
                        float minX = rightMostPoint.x;
                        float minLen = float.MaxValue;
                        // prev trails i, so each step examines the edge
                        // vertices[prev]→vertices[i], starting with the closing edge last→first.
                        int prev = vertexCount - 1;
                        for (int i = 0; i < vertexCount; i++)
                        {
                            Vector2 P;
                            Vector2 A;

                            P = points[vertices[i]];
                            A = points[vertices[prev]];
                            if (P.x >= minX || A.x >= minX)
                            {
                                //Touch horizontal edges
                                if (P.y == rightMostPoint.y)
                                {
                                    // A vertex lying on the ray's line is a direct candidate; its
                                    // distance is squared so it compares with the squared length
                                    // used for crossings.
                                    float dist = (rightMostPoint.x - P.x) * (rightMostPoint.x - P.x);
                                    if (dist <= minLen)
                                    {
                                        Vector3 res;
                                        Vector3 dir = rightMostPoint - P;

                                        // The Vector2 operands convert to Vector3 with z = 0, so
                                        // res.z is the 2D cross product; only edges with negative
                                        // z are accepted, which ignores edges crossing the ray in
                                        // the other direction.
                                        res = Vector3.Cross(P - A, dir);
                                        if (res.z < 0)
                                        {
                                            cross = P;
                                            minLen = dist;
                                            mergeVertex = i;
                                        }
                                    }
                                }
                                else if (((A.y - rightMostPoint.y) * (P.x - rightMostPoint.x) > (P.y - rightMostPoint.y) * (A.x - rightMostPoint.x)) !=
                                    ((A.y - mergePoint.y) * (P.x - mergePoint.x) > (P.y - mergePoint.y) * (A.x - mergePoint.x)) &&
                                    ((P.y - rightMostPoint.y) * (mergePoint.x - rightMostPoint.x) > (mergePoint.y - rightMostPoint.y) * (P.x - rightMostPoint.x)) !=
                                    ((A.y - rightMostPoint.y) * (mergePoint.x - rightMostPoint.x) > (mergePoint.y - rightMostPoint.y) * (A.x - rightMostPoint.x)))
                                {
                                    // The test above holds when A and P lie on opposite sides of
                                    // the ray segment and both ray ends lie on opposite sides of
                                    // the edge's line.
                                    Vector3 res;
                                    Vector2 dir = rightMostPoint - P;

                                    res = Vector3.Cross(P - A, dir);
                                    if (res.z < 0)
                                    {
                                        Vector2 dir2;

                                        //get normal of edge
                                        dir2.x = -(mergePoint.y - rightMostPoint.y);
                                        // dir2 is perpendicular to the ray; for this horizontal
                                        // ray it equals (0, far x − hole x).
                                        dir2.y = mergePoint.x - rightMostPoint.x;
                                        float dot1 = Vector2.Dot(rightMostPoint - P, dir2);
                                        float dot2 = Vector2.Dot(A - P, dir2);
                                        //ray INTERSECTS plane
                                        //find intersection by checking ratio on normal 
                                        float dt = dot1 / dot2;
                                        // Example: hole point (0,0), P=(2,−1), A=(2,1):
                                        // dot1=999999, dot2=1999998, dt=0.5, giving d=(2,0), the
                                        // ray hit.
                                        Vector2 d = P + (A - P) * dt;
                                        float len = (rightMostPoint - d).sqrMagnitude;
                                        if (len <= minLen)
                                        {
                                            cross = d;
                                            minLen = len;
                                            // The bridge candidate is P when P.x ≥ minX, otherwise
                                            // A; ties on length go to the later edge.
                                            mergeVertex = P.x >= minX ? i : prev;
                                        }
                                    }
                                }
                            }
                            prev = i;
                        }
                        // The triangle (hole point, ray hit, candidate vertex) is where a reflex
                        // vertex could block the direct bridge.
                        mergePoint = points[vertices[mergeVertex]];
                        float intermin, intermax;
                        if (cross.y < mergePoint.y)
                        {
                            intermin = cross.y;
                            intermax = mergePoint.y;
                        }
                        else
                        {
                            intermin = mergePoint.y;
                            intermax = cross.y;
                        }
                        minLen = float.MaxValue;
                        // Any reflex ring vertex inside that triangle replaces the candidate,
                        // taking the one closest to the hole point; if there is none, the
                        // candidate stays.
                        for (int i = 0; i < vertexCount; i++)
                        {
                            Vector2 P;
                            Vector2 A;
                            Vector2 B;

                            P = points[vertices[i]];
                            // A cheap x and y band check runs before the exact triangle test.
                            if (i == mergeVertex || P.x < minX || P.y > intermax || P.y < intermin)
                                continue;
                            prev = i - 1;
                            if (prev < 0)
                                prev = vertexCount - 1;
                            int next = i + 1;
                            if (next == vertexCount)
                                next = 0;
                            A = points[vertices[prev]];
                            B = points[vertices[next]];
                            if (IsReflex(ref A, ref P, ref B))
                            {
                                if (PointInsideTriangle(ref P, ref rightMostPoint, ref cross, ref mergePoint))
                                {
                                    float len = (rightMostPoint - P).sqrMagnitude;
                                    if (len <= minLen)
                                    {
                                        minLen = len;
                                        mergeVertex = i;
                                    }
                                }
                            }
                        }
                        {
                            //grow the array to hold the hole vertices and the two bridge duplicates
                            System.Array.Resize<int>(ref vertices, vertexCount + xvertexCount + 2);
                            //copy the second half over of the first array
                            System.Array.Copy(vertices, mergeVertex + 1, vertices, mergeVertex + xvertexCount + 3, vertexCount - mergeVertex - 1);
                            //copy starting from right most vertex till the end
                            if (xVertexIndex == 0)
                            {
                                System.Array.Copy(xvertices, 0, vertices, mergeVertex + 1, xvertexCount);
                            }
                            else
                            {
                                // The hole is copied rotated so that it starts at its bridge
                                // vertex.
                                System.Array.Copy(xvertices, xVertexIndex, vertices, mergeVertex + 1, xvertexCount - xVertexIndex);
                                //copy all the vertices from 0 till xvertex
                                System.Array.Copy(xvertices, 0, vertices, mergeVertex + (xvertexCount - xVertexIndex) + 1, xVertexIndex);
                            }
                            //set the new last vertex (duplicate) and the new merge vertex of first polygon
                            vertices[mergeVertex + xvertexCount + 1] = xvertices[xVertexIndex];
                            vertices[mergeVertex + xvertexCount + 2] = vertices[mergeVertex];
                            // Example: outer [o0,o1,o2,o3], mergeVertex 1, hole [h0,h1,h2] with
                            // xVertexIndex 2 gives [o0,o1,h2,h0,h1,h2,o1,o2,o3], count 4+3+2=9.
                            // The two duplicates close the bridge as a zero-width slit.
                            vertexCount += xvertexCount + 2;
                        }
                    }
                }
                // The else branch handles exactly three vertices, which is a 3-point outer contour
                // with nothing spliced in.
                if (vertexCount > 3)
                {
                    int[] reflex;
                    int reflexCount, clipCount;
                    int p;

                    // reflex stores point indices, not ring positions, and is sized to the largest
                    // possible count.
                    reflex = new int[vertexCount];
                    reflexCount = clipCount = 0;
                    p = vertexCount - 1;
                    for (int idx2 = 0; idx2 < vertexCount; idx2++)
                    {
                        int n;

                        n = idx2 + 1;
                        if (n > vertexCount - 1)
                            n = 0;
                        //find all reflex vertices
                        if (IsReflex(ref points[vertices[p]], ref points[vertices[idx2]], ref points[vertices[n]]))
                        {
                            reflex[reflexCount++] = vertices[idx2];
                            clipCount++;
                        }
                        p = idx2;
                    }
                    int earIndex = 0;//index of the vertex tested as an ear
                    int earTries = -1;//number of tries at finding an ear
                    while (true)
                    {
                        Vector2 curPoint, prevPoint, nextPoint;
                        int p2, n;
                        int prevPointIndex, curPointIndex, nextPointIndex;
                        int p2Loc, nLoc;

                        // earTries counts failed candidates since the last clip; a full lap
                        // without an ear ends the group with a warning and false.
                        if ((++earTries) == vertexCount)
                        {
                            Debug.LogWarning("Couldn't complete triangulation");
                            return false;
                        }
                        if (earIndex == vertexCount)
                            earIndex = 0;
                        curPointIndex = vertices[earIndex];
                        curPoint = points[curPointIndex];
                        p2 = earIndex - 1;
                        if (p2 < 0)
                            p2 = vertexCount - 1;
                        prevPointIndex = vertices[p2];
                        prevPoint = points[prevPointIndex];
                        n = earIndex + 1;
                        if (n > vertexCount - 1)
                            n = 0;
                        nextPointIndex = vertices[n];
                        nextPoint = points[nextPointIndex];
                        // Reflex corners can never be ears.
                        if (IsReflex(ref prevPoint, ref curPoint, ref nextPoint))
                        {
                            earIndex++;
                            continue;
                        }
                        //test for ears - this is a triangle that contains no other points from the polygon, use it to make a mesh triangle, remove corner from the stack, and advance
                        //check to see if any reflex vertices are inside the triangle
                        p2Loc = -1;
                        // p2Loc and nLoc record where the two neighbours sit in reflex so their
                        // status can be updated after the clip.
                        nLoc = -1;
                        bool reflexInside = false;
                        for (int idx2 = 0; idx2 < reflexCount; idx2++)
                        {
                            int reflexPoint;

                            reflexPoint = reflex[idx2];
                            // Matching is by point index, so a bridge duplicate sharing an index
                            // with a corner counts as that corner and is not tested.
                            if (reflexPoint == prevPointIndex)
                            {
                                p2Loc = idx2;
                            }
                            else if (reflexPoint == nextPointIndex)
                            {
                                nLoc = idx2;
                            }
                            else if (reflexPoint != curPointIndex)
                            {
                                //test if reflex point is INSIDE triangle
                                if (PointInsideTriangle(ref points[reflexPoint], ref prevPoint, ref curPoint, ref nextPoint))
                                {
                                    reflexInside = true;
                                    break;
                                }
                            }
                        }
                        if (reflexInside)
                        {
                            earIndex++;
                            continue;
                        }
                        //earClip point
                        earTries = -1;
                        // prevPrev and nextNext are read before removal because they become the
                        // neighbours' new outer neighbours.
                        p2 = p2 - 1;
                        if (p2 < 0)
                            p2 = vertexCount - 1;
                        Vector2 prevPrevPoint;
                        if ((n = n + 1) > vertexCount - 1)
                            n = 0;
                        Vector2 nextNextPoint;
                        prevPrevPoint = points[vertices[p2]];
                        nextNextPoint = points[vertices[n]];
                        //add 3 indices
                        meshTriangles[triIdx] = prevPointIndex + triAdd;
                        meshTriangles[triIdx + 1] = curPointIndex + triAdd;
                        meshTriangles[triIdx + 2] = nextPointIndex + triAdd;
                        triIdx += 3;
                        //remove ear vertex from array
                        if (earIndex < vertexCount - 1)
                            System.Array.Copy(vertices, earIndex + 1, vertices, earIndex, (--vertexCount) - earIndex);
                        else
                            vertexCount--;
                        if (vertexCount == 3)//if only one triangle left, we're finished
                        {
                            meshTriangles[triIdx] = vertices[0] + triAdd;
                            meshTriangles[triIdx + 1] = vertices[1] + triAdd;
                            meshTriangles[triIdx + 2] = vertices[2] + triAdd;
                            triIdx += 3;
                            break;
                        }
                        //remove reflex status from neigboring points, and remove reflex vertex from array
                        if (p2Loc != -1 && !IsReflex(ref prevPrevPoint, ref prevPoint, ref nextPoint))
                        {
                            // Entries are only ever removed from reflex, never added back.
                            if (p2Loc < (reflexCount - 1))
                                System.Array.Copy(reflex, p2Loc + 1, reflex, p2Loc, reflexCount - p2Loc - 1);
                            reflexCount--;
                            // If the next neighbour's entry sat after the removed one, it has
                            // shifted down by one.
                            if (nLoc > p2Loc)
                                nLoc--;
                        }
                        if (nLoc != -1 && !IsReflex(ref prevPoint, ref nextPoint, ref nextNextPoint))
                        {
                            if (nLoc < (reflexCount - 1))
                                System.Array.Copy(reflex, nLoc + 1, reflex, nLoc, reflexCount - nLoc - 1);
                            reflexCount--;
                        }
                    }
                }else
                {
                    // This writes triAdd..triAdd+2 directly without reading vertices, and the
                    // advance is set to 3.
                    meshTriangles[triIdx] = triAdd;
                    meshTriangles[triIdx + 1] = triAdd + 1;
                    meshTriangles[triIdx + 2] = triAdd + 2;
                    triIdx += 3;
                    vertexCountLast = 3;
                }
                // The next group's indices start after this group's points.
                triAdd += vertexCountLast;
            }
            return true;
        }

        /// <summary>
        /// Returns true when the turn a→b→c goes left: a=(0,0), b=(1,0), c=(1,1) gives normal (0,1)
        /// and direction (0,1), so the dot product is 1 and the result is true. Collinear points
        /// give 0 and count as convex.
        /// </summary>
        static bool IsReflex(ref Vector2 a, ref Vector2 b, ref Vector2 c)
        {
            Vector2 normalPoint;
            Vector2 direction;

            //get normal of edge
            normalPoint.x = -(b.y - a.y);
            normalPoint.y = b.x - a.x;
            //subtract prev and next point
            direction.x = c.x - b.x;
            direction.y = c.y - b.y;
            return Vector2.Dot(normalPoint, direction) > 0;
        }

        /// <summary>
        /// The point is inside when it falls on the same side of all three edges, for either
        /// winding. Example: a=(0,0), b=(2,0), c=(0,2), p=(0.5,0.5) gives sign1 true, the ac test
        /// false, and the bc test true, so the result is true.
        /// </summary>
        static bool PointInsideTriangle(ref Vector2 p, ref Vector2 a, ref Vector2 b, ref Vector2 c)
        {
            float dx = p.x - a.x;
            float dy = p.y - a.y;
            bool sign1 = (b.x - a.x) * dy - (b.y - a.y) * dx > 0;
            if (((c.x - a.x) * dy - (c.y - a.y) * dx > 0) == sign1)
                return false;
            if ((((c.x - b.x) * (p.y - b.y) - (c.y - b.y) * (p.x - b.x))  > 0) != sign1)
                return false;
            return true;
        }
    }
}
