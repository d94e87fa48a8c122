/*
 * Static helpers that fill a caller-supplied Unity Mesh with geometry built in code: a ring
 * segment swept around the Y axis (two Tor overloads), a box, a block with cut edges that fits
 * inside an angular sector, and a sector shell made by revolving and then extruding a vertical
 * profile. Tor, Box and BoxWithChamfer clear the mesh and then assign vertices and triangles, so
 * whatever it held is replaced. CutSector instead writes into it through
 * MeshExtrusion.ExtrudeMesh. Angles are in degrees. Tor sweeps from angle 0 toward negative angles
 * in the X-Z plane, and BoxWithChamfer turns its block by half the angle so it sits in the middle
 * of that same sweep.
 */
using UnityEngine;
using System.Linq;

public static class MeshTools
{

    /// <summary>
    /// Builds a ring segment with inner radius R, radial width W and height H over Angle degrees,
    /// cut into N slices. Each slice holds six vertices: inner bottom, inner top twice, outer top
    /// twice, outer bottom. The repeated top corners let the inner wall, top and outer wall keep
    /// separate normals after RecalculateNormals. Eight more vertices form the two flat end caps.
    /// For Angle 90 and N 3 the slices sit at 0, -30, -60 and -90 degrees, giving 32 vertices and
    /// 66 indices.
    /// </summary>
    public static void Tor(float Angle, float R, float W, float H, int N, ref Mesh mesh)
    {
        // Two triangles per face between slice i-1 (offsets 0-5) and slice i (offsets 6-11): the
        // inner wall uses 0 and 1, the top uses 2 and 3, the outer wall uses 4 and 5.
        int[] index = new int[] { 
            0, 1, 6, 
            6, 1, 7, 
            2, 3, 8, 
            8, 3, 9, 
            4, 5, 10,
            10, 5, 11
        };
        // One quad over four cap vertices, split along its 1-3 diagonal; it is reused for both
        // caps with a different base offset.
        int[] indDown = new int[] { 
            0, 3, 1,
            1, 3, 2
        };
        int vertInSide = 6;
        mesh.Clear();
        mesh.name = "SegmMesh";
        // A negative N is raised to zero so the array sizes below stay non-negative.
        N = Mathf.Max(0, N);
        // (N + 1) slices of six vertices, plus eight cap vertices that always take the last eight
        // slots.
        Vector3[] verts = new Vector3[(N + 1) * vertInSide + 8];
        Vector2[] uv = new Vector2[verts.Length];
        // 18 indices for each gap between slices, and 12 for the two caps, which are stored at the
        // end.
        int[] ind = new int[index.Length * N + 12];
        // Angle is in degrees; this turns the angle per slice into radians.
        float step = Angle / N / 180 * Mathf.PI;
        for (int i = 0; i <= N; i++)
        {
            step = Angle / N / 180 * Mathf.PI;
            // Angles are negated, so slices move from the +X axis toward -Z as i grows.
            verts[i * vertInSide + 0] = new Vector3(R * Mathf.Cos(-i * step), 0, R * Mathf.Sin(-i * step));
            verts[i * vertInSide + 1] = new Vector3(R * Mathf.Cos(-i * step), H, R * Mathf.Sin(-i * step));
            verts[i * vertInSide + 2] = new Vector3(R * Mathf.Cos(-i * step), H, R * Mathf.Sin(-i * step));
            verts[i * vertInSide + 3] = new Vector3((R + W) * Mathf.Cos(-i * step), H, (R + W) * Mathf.Sin(-i * step));
            verts[i * vertInSide + 4] = new Vector3((R + W) * Mathf.Cos(-i * step), H, (R + W) * Mathf.Sin(-i * step));
            verts[i * vertInSide + 5] = new Vector3((R + W) * Mathf.Cos(-i * step), 0, (R + W) * Mathf.Sin(-i * step));
            // Only V varies: 0 on the ground edge and 1 on the top edge, while U is always 0.
            uv[i * vertInSide + 0] = new Vector2(0f, 0);
            uv[i * vertInSide + 1] = new Vector2(0f, 1);
            uv[i * vertInSide + 2] = new Vector2(0f, 1);
            uv[i * vertInSide + 3] = new Vector2(0f, 1);
            uv[i * vertInSide + 4] = new Vector2(0f, 1);
            uv[i * vertInSide + 5] = new Vector2(0f, 0);
            if (i >= 1)
            {
                for (int n = 0; n < index.Length; n++)
                {
                    // The offsets in index are relative to slice i-1, and + vertInSide reaches the
                    // same position in slice i. index is written for 6 vertices a slice.
                    ind[(i - 1) * index.Length + n] = (i - 1) * vertInSide + index[n];
                }
            }
        }
        int bCSt = verts.Length - 8;
        // The start cap at angle 0 is ordered inner bottom, inner top, outer top, outer bottom.
        verts[bCSt + 0] = new Vector3(R * Mathf.Cos(0 * step), 0, R * Mathf.Sin(0 * step));
        verts[bCSt + 1] = new Vector3(R * Mathf.Cos(0 * step), H, R * Mathf.Sin(0 * step));
        verts[bCSt + 2] = new Vector3((R + W) * Mathf.Cos(0 * step), H, (R + W) * Mathf.Sin(0 * step));
        verts[bCSt + 3] = new Vector3((R + W) * Mathf.Cos(0 * step), 0, (R + W) * Mathf.Sin(0 * step));
        // The end cap is filled in reverse (slot 7 down to 4), so the same indDown pattern winds
        // the other way and this cap faces out of the other end.
        verts[bCSt + 7] = new Vector3(R * Mathf.Cos(-N * step), 0, R * Mathf.Sin(-N * step));
        verts[bCSt + 6] = new Vector3(R * Mathf.Cos(-N * step), H, R * Mathf.Sin(-N * step));
        verts[bCSt + 5] = new Vector3((R + W) * Mathf.Cos(-N * step), H, (R + W) * Mathf.Sin(-N * step));
        verts[bCSt + 4] = new Vector3((R + W) * Mathf.Cos(-N * step), 0, (R + W) * Mathf.Sin(-N * step));
        uv[bCSt + 0] = new Vector2(0f, 0);
        uv[bCSt + 1] = new Vector2(0f, 1);
        uv[bCSt + 2] = new Vector2(0f, 1);
        uv[bCSt + 3] = new Vector2(0f, 0);
        uv[bCSt + 4] = new Vector2(0f, 0);
        uv[bCSt + 5] = new Vector2(0f, 1);
        uv[bCSt + 6] = new Vector2(0f, 1);
        uv[bCSt + 7] = new Vector2(0f, 0);
        for (int n = 0; n < indDown.Length; n++)
        {
            // The first cap takes the first six of the last twelve index slots, and the cap at
            // bCSt + 4 takes the final six.
            ind[ind.Length - 12 + n] = (indDown[n] + bCSt);
            ind[ind.Length - 6 + n] = (indDown[n] + bCSt + 4);
        }
        // Vertices are assigned before triangles so every index written above refers to an
        // existing vertex.
        mesh.vertices = verts;
        mesh.uv = uv;
        mesh.triangles = ind;
        mesh.RecalculateNormals();
    }

    /// <summary>
    /// Same layout as the first Tor, with extra controls. The inner edge (radius R) and the outer
    /// edge (radius R + W) are each inset from both ends of the arc by their own padding in
    /// degrees, and everything is raised by ground. The top outer corners are pulled inward by
    /// bevelWidth as a fraction of W, so the outer wall slopes. For R 10, W 2 and bevelWidth 0.25
    /// the outer top edge sits at radius 11.5 while the outer bottom stays at 12; a bevelWidth of 0
    /// gives a vertical outer wall.
    /// </summary>
    public static void Tor(float Angle, float R, float W, float H, int N, ref Mesh mesh, float paddingInner, float paddingOuter, float ground, float bevelWidth = 0f)
    {
        int[] index = new int[] { 
            0, 1, 6, 
            6, 1, 7, 
            2, 3, 8, 
            8, 3, 9, 
            4, 5, 10,
            10, 5, 11
        };
        int[] indDown = new int[] { 
            0, 3, 1,
            1, 3, 2
        };
        int vertInSide = 6;
        mesh.Clear();
        mesh.name = "SegmMesh";
        N = Mathf.Max(0, N);
        Vector3[] verts = new Vector3[(N + 1) * vertInSide + 8];
        Vector2[] uv = new Vector2[verts.Length];
        int[] ind = new int[index.Length * N + 12];
        // Padding moves the first slice paddingInner degrees into the negative sweep and removes
        // the same amount from the far end, so the inner edge spans Angle - 2 * paddingInner. For
        // Angle 90, paddingInner 5 and N 4 the inner slices sit at -5, -25, -45, -65 and -85
        // degrees.
        float ipad = -Mathf.Deg2Rad * paddingInner;
        float ia = Angle - 2 * paddingInner;
        float opad = -Mathf.Deg2Rad * paddingOuter;
        float oa = Angle - 2 * paddingOuter;
        // Inner and outer edges get separate steps, so with unequal paddings the vertices of one
        // slice do not lie on one radial line.
        float istep = ia / N / 180 * Mathf.PI;
        float ostep = oa / N / 180 * Mathf.PI;
        for (int i = 0; i <= N; i++)
        {
            verts[i * vertInSide + 0] = new Vector3(R * Mathf.Cos(-i * istep + ipad), ground, R * Mathf.Sin(-i * istep + ipad));
            verts[i * vertInSide + 1] = new Vector3(R * Mathf.Cos(-i * istep + ipad), H + ground, R * Mathf.Sin(-i * istep + ipad));
            verts[i * vertInSide + 2] = new Vector3(R * Mathf.Cos(-i * istep + ipad), H + ground, R * Mathf.Sin(-i * istep + ipad));
            // The top outer vertices use the bevelled radius, while vertex 5 stays at the full R +
            // W.
            verts[i * vertInSide + 3] = new Vector3((R + W * (1 - bevelWidth)) * Mathf.Cos(-i * ostep + opad), H + ground, (R + W * (1 - bevelWidth)) * Mathf.Sin(-i * ostep + opad)); //bevel
            verts[i * vertInSide + 4] = new Vector3((R + W * (1 - bevelWidth)) * Mathf.Cos(-i * ostep + opad), H + ground, (R + W * (1 - bevelWidth)) * Mathf.Sin(-i * ostep + opad)); //bevel
            verts[i * vertInSide + 5] = new Vector3((R + W) * Mathf.Cos(-i * ostep + opad), ground, (R + W) * Mathf.Sin(-i * ostep + opad));
            uv[i * vertInSide + 0] = new Vector2(0f, 0);
            uv[i * vertInSide + 1] = new Vector2(0f, 1);
            uv[i * vertInSide + 2] = new Vector2(0f, 1);
            uv[i * vertInSide + 3] = new Vector2(0f, 1);
            uv[i * vertInSide + 4] = new Vector2(0f, 1);
            uv[i * vertInSide + 5] = new Vector2(0f, 0);
            if (i >= 1)
            {
                for (int n = 0; n < index.Length; n++)
                {
                    // Same indexing between slices as in the first overload.
                    ind[(i - 1) * index.Length + n] = (i - 1) * vertInSide + index[n];
                }
            }
        }
        int bCSt = verts.Length - 8;
        // The caps repeat the corner positions of the first and last slices with the same
        // paddings, ground and bevel, so they close the ends exactly.
        verts[bCSt + 0] = new Vector3(R * Mathf.Cos(0 * istep + ipad), ground, R * Mathf.Sin(0 * istep + ipad));
        verts[bCSt + 1] = new Vector3(R * Mathf.Cos(0 * istep + ipad), H + ground, R * Mathf.Sin(0 * istep + ipad));
        verts[bCSt + 2] = new Vector3((R + W * (1 - bevelWidth)) * Mathf.Cos(0 * ostep + opad), H + ground, (R + W * (1 - bevelWidth)) * Mathf.Sin(0 * ostep + opad));
        verts[bCSt + 3] = new Vector3((R + W) * Mathf.Cos(0 * ostep + opad), ground, (R + W) * Mathf.Sin(0 * ostep + opad));
        verts[bCSt + 7] = new Vector3(R * Mathf.Cos(-N * istep + ipad), ground, R * Mathf.Sin(-N * istep + ipad));
        verts[bCSt + 6] = new Vector3(R * Mathf.Cos(-N * istep + ipad), H + ground, R * Mathf.Sin(-N * istep + ipad));
        verts[bCSt + 5] = new Vector3((R + W * (1 - bevelWidth)) * Mathf.Cos(-N * ostep + opad), H + ground, (R + W * (1 - bevelWidth)) * Mathf.Sin(-N * ostep + opad));
        verts[bCSt + 4] = new Vector3((R + W) * Mathf.Cos(-N * ostep + opad), ground, (R + W) * Mathf.Sin(-N * ostep + opad));
        uv[bCSt + 0] = new Vector2(0f, 0);
        uv[bCSt + 1] = new Vector2(0f, 1);
        uv[bCSt + 2] = new Vector2(0f, 1);
        uv[bCSt + 3] = new Vector2(0f, 0);
        uv[bCSt + 4] = new Vector2(0f, 0);
        uv[bCSt + 5] = new Vector2(0f, 1);
        uv[bCSt + 6] = new Vector2(0f, 1);
        uv[bCSt + 7] = new Vector2(0f, 0);
        for (int n = 0; n < indDown.Length; n++)
        {
            ind[ind.Length - 12 + n] = (indDown[n] + bCSt);
            ind[ind.Length - 6 + n] = (indDown[n] + bCSt + 4);
        }
        mesh.vertices = verts;
        mesh.uv = uv;
        mesh.triangles = ind;
        mesh.RecalculateNormals();
    }

    /// <summary>
    /// Builds a box with length along X, height along Y and width along Z. Each face has its own
    /// four vertices, so RecalculateNormals gives flat normals per face. pivot picks which point of
    /// the box lies at the origin. After scaling by -0.5, a component of 0 centres that axis. A
    /// component of 1 puts the box on the negative side (for length 2, X runs from -2 to 0), and -1
    /// puts it on the positive side.
    /// </summary>
    public static void Box(float width,
        float length,
        float height,
        Vector3 pivot,
        ref Mesh mesh)
    {
        pivot *= -0.5f;
        // p0-p3 are the bottom corners, and p4-p7 are the top corners above them with the same X
        // and Z.
        Vector3 p0 = new Vector3(length * (-0.5f + pivot.x), height * (-0.5f + pivot.y), width * (0.5f + pivot.z));
        Vector3 p1 = new Vector3(length * (0.5f + pivot.x), height * (-0.5f + pivot.y), width * (0.5f + pivot.z));
        Vector3 p2 = new Vector3(length * (0.5f + pivot.x), height * (-0.5f + pivot.y), width * (-0.5f + pivot.z));
        Vector3 p3 = new Vector3(length * (-0.5f + pivot.x), height * (-0.5f + pivot.y), width * (-0.5f + pivot.z));
        Vector3 p4 = new Vector3(length * (-0.5f + pivot.x), height * (0.5f + pivot.y), width * (0.5f + pivot.z));
        Vector3 p5 = new Vector3(length * (0.5f + pivot.x), height * (0.5f + pivot.y), width * (0.5f + pivot.z));
        Vector3 p6 = new Vector3(length * (0.5f + pivot.x), height * (0.5f + pivot.y), width * (-0.5f + pivot.z));
        Vector3 p7 = new Vector3(length * (-0.5f + pivot.x), height * (0.5f + pivot.y), width * (-0.5f + pivot.z));

        Vector3[] vertices = new Vector3[]
         {
            p0, p1, p2, p3, // Bottom
	        p7, p4, p0, p3, // Left
	        p4, p5, p1, p0, // Front
	        p6, p7, p3, p2, // Back
	        p5, p6, p2, p1, // Right
	        p7, p6, p5, p4  // Top
         };

        Vector2 _00 = new Vector2(0f, 0f);
        Vector2 _10 = new Vector2(1f, 0f);
        Vector2 _01 = new Vector2(0f, 1f);
        Vector2 _11 = new Vector2(1f, 1f);

        // All bottom corners map to (0,0) and all top corners to (1,1), so those two faces sample
        // one point of the texture, while each side face spans the full 0-1 square.
        Vector2[] uv = new Vector2[]
         {
             _00, _00, _00, _00,
             _11, _01, _00, _10,
             _11, _01, _00, _10,
             _11, _01, _00, _10,
             _11, _01, _00, _10,
             _11, _11, _11, _11
         };

        // Each face uses offsets 3,1,0 and 3,2,1 from its first vertex, splitting the quad along
        // its 1-3 diagonal.
        int[] triangles = new int[]
         {
             3, 1, 0,
	         3, 2, 1,    // Bottom	
	         7, 5, 4,
	         7, 6, 5,    // Left
	         11, 9, 8,
	         11, 10, 9,    // Front
	         15, 13, 12,
	         15, 14, 13,    // Back
	         19, 17, 16,
	         19, 18, 17,    // Right
	         23, 21, 20,
	         23, 22, 21,    // Top
         };

        mesh.Clear();
        mesh.vertices = vertices;
        mesh.uv = uv;
        mesh.triangles = triangles;
        mesh.RecalculateNormals();
    }

    /// <summary>
    /// Builds a block between radius and radius + depth, from ground to ground + height, over angle
    /// minus two paddings, with all its edges cut by chamfer. It is laid out around the +X axis as
    /// four cross-sections along X: the inner face (0-3), two octagonal rings at radius + chamfer
    /// (4-11) and at radius + depth - chamfer (12-19), and the outer face (20-23). The mesh gets no
    /// UVs.
    /// </summary>
    public static void BoxWithChamfer(float angle, float radius, float depth, float height, float chamfer, ref Mesh mesh, float padding, float ground)
    {
        // Half of the padded angle, in radians; for angle 40 and padding 5 it is 15 degrees. The Z
        // extent of each cross-section is its radius times sin(angleHalf), so the side faces
        // follow the sector's bounding radial lines.
        var angleHalf = (angle - 2 * padding) * Mathf.Deg2Rad / 2;
        var minX = radius * Mathf.Cos(angleHalf);
        var minXIn = (radius + chamfer) * Mathf.Cos(angleHalf);
        var minXOut = (radius + depth - chamfer) * Mathf.Cos(angleHalf);
        var maxX = (radius + depth) * Mathf.Cos(angleHalf);
        var minZ = radius * Mathf.Sin(angleHalf);
        var minZIn = (radius + chamfer) * Mathf.Sin(angleHalf);
        var minZOut = (radius + depth - chamfer) * Mathf.Sin(angleHalf);
        var maxZ = (radius + depth) * Mathf.Sin(angleHalf);
        // The end faces are inset by chamfer in Y and Z, and the rings cut the corners into
        // octagons. Turning every vertex by angle / 2 about Y moves the +X centre line to the
        // middle of the sweep Tor builds for the same angle.
        var vertices = new[]
        {
            new Vector3( minX   ,ground+height-chamfer  ,minZ - chamfer     ),
            new Vector3( minX   ,ground+height-chamfer  ,-minZ + chamfer    ),
            new Vector3( minX   ,ground+chamfer         ,-minZ + chamfer    ),
            new Vector3( minX   ,ground+chamfer         ,minZ - chamfer     ),

            new Vector3( minXIn         ,ground+height-chamfer  ,minZIn     ),
            new Vector3( minXIn         ,ground+height          ,minZIn - chamfer     ),
            new Vector3( minXIn         ,ground+height          ,-minZIn + chamfer     ),
            new Vector3( minXIn         ,ground+height-chamfer  ,-minZIn     ),
            new Vector3( minXIn         ,ground+chamfer         ,-minZIn     ),
            new Vector3( minXIn         ,ground                 ,-minZIn + chamfer  ),
            new Vector3( minXIn         ,ground                 ,minZIn - chamfer   ),
            new Vector3( minXIn         ,ground+chamfer         ,minZIn     ),

            new Vector3( minXOut         ,ground+height-chamfer  ,minZOut     ),
            new Vector3( minXOut         ,ground+height          ,minZOut - chamfer     ),
            new Vector3( minXOut         ,ground+height          ,-minZOut + chamfer     ),
            new Vector3( minXOut         ,ground+height-chamfer  ,-minZOut     ),
            new Vector3( minXOut         ,ground+chamfer         ,-minZOut     ),
            new Vector3( minXOut         ,ground                 ,-minZOut + chamfer  ),
            new Vector3( minXOut         ,ground                 ,minZOut - chamfer   ),
            new Vector3( minXOut         ,ground+chamfer         ,minZOut     ),

            new Vector3( maxX         ,ground+height-chamfer  ,maxZ - chamfer     ),
            new Vector3( maxX         ,ground+height-chamfer  ,-maxZ + chamfer    ),
            new Vector3( maxX         ,ground+chamfer         ,-maxZ + chamfer    ),
            new Vector3( maxX         ,ground+chamfer         ,maxZ - chamfer     )
        }.Select(v => Quaternion.Euler(0, angle / 2, 0) * v).ToArray();
        // 44 triangles in this order: the inner face, its four corner triangles and eight strips
        // to the first ring; sixteen along the sides between the rings; then eight strips, four
        // corners and two for the outer face.
        var triangles = new[]
        {
            0,1,2,
            0,2,3,
            0,4,5,
            1,6,7,
            2,8,9,
            3,10,11,
            0,3,11,
            0,11,4,
            1,0,5,
            1,5,6,
            2,1,7,
            2,7,8,
            3,2,9,
            3,9,10,

            4,19,12,
            4,12,5,
            5,12,13,
            5,13,6,
            6,13,14,
            6,14,7,
            7,14,15,
            7,15,8,
            8,15,16,
            8,16,9,
            9,16,17,
            9,17,10,
            10,17,18,
            10,18,11,
            11,18,19,
            11,19,4,

            12,19,23,
            12,23,20,
            14,13,20,
            14,20,21,
            16,15,21,
            16,21,22,
            18,17,22,
            18,22,23,

            12,20,13,
            14,21,15,
            16,22,17,
            18,23,19,
            20,22,21,
            20,23,22
        };
        mesh.Clear();
        mesh.vertices = vertices;
        mesh.triangles = triangles;
        // Splitting gives every triangle its own three vertices, so the normals computed next stay
        // flat on each face and chamfer instead of being averaged across edges.
        SplitVertices(mesh);
        mesh.RecalculateNormals();
    }

    /// <summary>
    /// Builds a sector shell in two passes through MeshExtrusion.ExtrudeMesh. First, a vertical
    /// two-vertex profile at radius, height tall, is swept around Y from padding to angle - padding
    /// degrees in segmentCount steps. The resulting surface is then passed through five scaled
    /// copies that step out to radius + depth and down in height. Finally, vertices tagged by UV
    /// (0,1) and (1,1) are turned by plus and minus a third of a segment angle.
    /// </summary>
    public static void CutSector(float angle, float radius, float depth, float height, int segmentCount, ref Mesh mesh, float padding, float ground)
    {
        var alfa = angle - 2 * padding;
        var filterSectorOriginalData = new Mesh();

        filterSectorOriginalData.vertices = new Vector3[]
        {
            new Vector3(radius,0,0),
            new Vector3(radius,height,0)
        };

        filterSectorOriginalData.uv = new Vector2[]
        {
            new Vector2(0,0),
            new Vector2(0,0)
        };

        filterSectorOriginalData.colors32 = new Color32[]
        {
            new Color32(255,255,255,255),
            new Color32(255,255,255,255)
        };


        // For angle 60, padding 5 and segmentCount 5: alfa is 50, segmentAngle is 10, the
        // rotations fall at 5, 15, … 55 degrees, and the final turn is 10/3 degrees.
        var segmentAngle = alfa / segmentCount;

        // segmentCount + 1 rotations, so both ends of the sweep get a copy of the profile.
        var transformArray = Enumerable.Range(0, segmentCount + 1).Select(i => Matrix4x4.TRS(new Vector3(0, 0, 0),
                                                                            Quaternion.Euler(0, padding + segmentAngle * i, 0),
                                                                            Vector3.one)).ToArray();

        var edge = new[]
        {
            new MeshExtrusion.Edge()
            {
                VertexIndex0 = 0,
                VertexIndex1 = 1
            }
        };

        var revolveMesh = new Mesh();
        MeshExtrusion.ExtrudeMesh(filterSectorOriginalData, revolveMesh, transformArray, edge, false);

        // Swaps the U and V components of every UV the first pass produced.
        revolveMesh.uv = revolveMesh.uv.Select(v => new Vector2(v.y, v.x)).ToArray();

        // The X and Z scale maps radius r to r + k * depth. For radius 10 and depth 5 the five
        // copies lie at radii 10, 13, 13, 14 and 15, with height scaled by 1, 1, 1, 0.7 and 0.4,
        // and all are lifted by ground. The second and third matrices are identical.
        var extrudeTransformsArray = new[]
        {
            Matrix4x4.TRS(new Vector3(0,ground,0),Quaternion.identity,new Vector3(1,1,1)),
            Matrix4x4.TRS(new Vector3(0,ground,0),Quaternion.identity,new Vector3((radius + depth*0.6f)/radius,1,(radius + depth*0.6f)/radius)),
            Matrix4x4.TRS(new Vector3(0,ground,0),Quaternion.identity,new Vector3((radius + depth*0.6f)/radius,1,(radius + depth*0.6f)/radius)),
            Matrix4x4.TRS(new Vector3(0,ground,0),Quaternion.identity,new Vector3((radius + depth*0.8f)/radius,0.7f,(radius + depth*0.8f)/radius)),
            Matrix4x4.TRS(new Vector3(0,ground,0),Quaternion.identity,new Vector3((radius + depth)/radius,0.4f,(radius + depth)/radius))
        };

        MeshExtrusion.ExtrudeMesh(revolveMesh, mesh, extrudeTransformsArray,true, false);

        // These indices are chosen by exact float comparison on UV, so only vertices whose UV
        // components are exactly 0 and 1 are caught.
        var indicesLeft = mesh.uv.FindIndicesList(v => v.x == 0 && v.y == 1);
        var indicesRight = mesh.uv.FindIndicesList(v => v.x == 1 && v.y == 1);

        // The edited positions take effect only once this array is assigned back to the mesh
        // below.
        var vertices = mesh.vertices;
        indicesLeft.ForEach(i => vertices[i] = Quaternion.Euler(0, segmentAngle / 3, 0) * vertices[i]);
        indicesRight.ForEach(i => vertices[i] = Quaternion.Euler(0, -segmentAngle / 3, 0) * vertices[i]);

        mesh.vertices = vertices;
        mesh.RecalculateNormals();

    }

    ///<summary>
    ///Разбивает вершины на отдельные
    ///</summary>
    ///<param name="mesh">Меш-объект</param>
    private static void SplitVertices(Mesh mesh)
    {
        //original
        Vector2[] orguv = mesh.uv;
        Vector3[] orgvert = mesh.vertices;
        int[] orgtris = mesh.triangles;

        //make the changes
        // Each triangle corner becomes its own vertex, so the vertex count becomes
        // triangles.Length. For example, 44 triangles give 132 vertices.
        int max = orgtris.Length;

        // UVs are expanded only when there is one per vertex; a mesh without UVs, such as the one
        // BoxWithChamfer builds, skips this step.
        if (mesh.uv != null && orguv.Length == mesh.vertexCount)
        {
            Vector2[] newuv = new Vector2[orgtris.Length];
            for (int i = 0; i < max; i++)
            {
                newuv[i] = orguv[orgtris[i]];
            }

            mesh.uv = newuv;
        }

        // Corner i of the triangle list becomes vertex i; shared positions are copied, not merged.
        Vector3[] newverts = new Vector3[orgtris.Length];
        for (int i = 0; i < max; i++)
        {
            newverts[i] = orgvert[orgtris[i]];
        }

        mesh.vertices = newverts;
        // Triangles become 0, 1, 2, … because vertex i is now corner i. Vertices are assigned
        // first so these indices are in range.
        mesh.triangles = Enumerable.Range(0, mesh.vertexCount).ToArray();
    }
}
