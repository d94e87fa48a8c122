/*
 * Draws map overlays as flat ribbon meshes: borders made of one or more closed contours, and
 * straight two-point lines. A border's GameObject is created at once, but its mesh is computed on
 * a background TaskItem; ProcessPendingBorders attaches the finished mesh later, on the thread
 * that calls Update. A line builds its mesh synchronously. Each mesh is built around an origin
 * point and divided by a max dimension. Update scales it back with MetersToUnits and places it
 * relative to the map centre, so Update must run regularly for borders to appear and for objects
 * to follow the map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DaMap
{
    public class BorderManager
    {
        /// <summary>
        /// InitBorderAsync fills Bounds and MaxDimension on a worker thread, so until that task
        /// runs they hold their default values.
        /// </summary>
        private class Border : IMapBorder, ILocatable
        {
            internal GameObject GameObject { get; set; }
            internal double MaxDimension { get; set; }
            internal MercatorCoord Origin { get; set; }
            internal MercatorMinMax Bounds { get; set; }
            internal BorderDescription Desc { get; set; }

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

            public float Width
            {
                get
                {
                    return GameObject.GetComponent<Renderer>().sharedMaterial.GetFloat("_Width");
                }
                set
                {
                    GameObject.GetComponent<Renderer>().sharedMaterial.SetFloat("_Width", value);
                }
            }

            public int ZIndex
            {
                get
                {
                    // ZIndex is stored as an offset from render queue 2001. Setting 5 gives queue
                    // 2006 and reads back as 5, and values are clamped to 0..100.
                    return GameObject.GetComponent<Renderer>().sharedMaterial.renderQueue - 2001;
                }
                set
                {
                    GameObject.GetComponent<Renderer>().sharedMaterial.renderQueue = Mathf.Clamp(value, 0, 100) + 2001;
                }
            }
        }

        private class Line : IMapLine
        {
            internal MercatorCoord Origin { get; set; }                
            internal GameObject GameObject { get; set; }
            internal double MaxDimension { get; set; }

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

            public float Width
            {
                get
                {
                    return GameObject.GetComponent<Renderer>().sharedMaterial.GetFloat("_Width");
                }
                set
                {
                    GameObject.GetComponent<Renderer>().sharedMaterial.SetFloat("_Width", value);
                }
            }

            /// <summary>
            /// Origin becomes the start point, so the mesh is expressed relative to from and
            /// divided by the bounds' MaxDimension. PlaceObject later reverses that division.
            /// </summary>
            public void SetNewPoints(MercatorCoord from, MercatorCoord to)
            {
                var bounds = new MercatorMinMax
                {
                    Min = from,
                    Max = from
                };
                bounds.Encapsulate(to);
                Origin = from;
                MaxDimension = bounds.MaxDimension;

                var mesh = GameObject.GetComponent<MeshFilter>().sharedMesh;

                // The mesh is reused across calls and only created the first time, so moving a
                // line does not allocate a new Mesh.
                if (mesh == null)
                {
                    GameObject.GetComponent<MeshFilter>().sharedMesh = mesh = new Mesh();
                }

                mesh.Clear();
                var meshData = CreateLineMesh(from, to, MaxDimension);
                mesh.vertices = meshData.Vertices;
                mesh.uv = meshData.TexCoords;
                // Four normals, one for each of the four vertices CreateLineMesh returns.
                mesh.normals = new Vector3[] { Vector3.up, Vector3.up, Vector3.up, Vector3.up };
                mesh.triangles = meshData.Indices;
                mesh.RecalculateBounds();
            }
        }

        private MapMaster mMap;
        private List<Border> mBorders;
        private List<Line> mLines;

        /// <summary>
        /// Border tasks whose results have not yet been attached. A linked list lets nodes be
        /// removed while the list is being walked.
        /// </summary>
        private LinkedList<TaskItem<Border, MeshData>> mPendingBorders;
        /// <summary>
        /// Loaded once in the static constructor; every material CreateObject makes is a new
        /// instance of this shader.
        /// </summary>
        private static Shader mShader;

        public BorderManager(MapMaster map)
        {
            mMap = map;
            mBorders = new List<Border>();            
            mLines = new List<Line>();
            mPendingBorders = new LinkedList<TaskItem<Border, MeshData>>();
        }

        static BorderManager()
        {
            mShader = Resources.Load<Shader>("DaMap.Border");
        }

        public IMapBorder Add(BorderDescription desc)
        {
            // The first point of the first contour becomes the border's origin, so an empty
            // contour list cannot be accepted.
            if (desc.Contours.Count == 0)
            {
                throw new ArgumentException("At least 1 contour must be supplied", "desc");
            }

            var border = new Border
            {
                Desc = desc,
                Origin =  GeoHelper.ToMercator(desc.Contours[0][0]),
                GameObject = CreateObject(desc.Name)
            };
            mBorders.Add(border);

            // The border is returned before its mesh exists; the mesh appears on a later Update
            // once the task completes.
            var task = new TaskItem<Border, MeshData>(border, InitBorderAsync);
            mPendingBorders.AddLast(task);
            task.Start();

            return border;
        }

        public IMapLine Add(MercatorCoord from, MercatorCoord to)
        {
            var line = new Line
            {
                GameObject = CreateObject("line", 2002)
            };
            mLines.Add(line);
            line.SetNewPoints(from, to);
            return line;
        }

        public void Remove(IMapBorder iborder)
        {
            var border = (Border)iborder;

            // The material and mesh were created in code for this object alone, so they are
            // destroyed explicitly rather than left behind with the GameObject.
            GameObject.Destroy(border.GameObject.GetComponent<Renderer>().sharedMaterial);
            GameObject.Destroy(border.GameObject.GetComponent<MeshFilter>().sharedMesh);
            GameObject.Destroy(border.GameObject);

            mBorders.Remove(border);

            // Dropping the pending task means its result is never attached to the destroyed
            // object.
            for (var node = mPendingBorders.First; node != null; node = node.Next)
            {
                if (node.Value.Data == border)
                {
                    mPendingBorders.Remove(node);
                    break;
                }
            }
        }

        public void Remove(IMapLine iline)
        {
            var line = (Line)iline;

            // Lines have no pending task, so only their own material, mesh and GameObject are
            // released.
            GameObject.Destroy(line.GameObject.GetComponent<Renderer>().sharedMaterial);
            GameObject.Destroy(line.GameObject.GetComponent<MeshFilter>().sharedMesh);
            GameObject.Destroy(line.GameObject);

            mLines.Remove(line);
        }

        public void Update()
        {
            // Be sure to process all asynchronous actions here, since we should not touch Unity API in another thread
            ProcessPendingBorders();

            // Every object is placed again each frame, because placement depends on the map's
            // current centre and MetersToUnits.
            foreach (var border in mBorders)
            {
                PlaceObject(border.GameObject, border.Origin, border.MaxDimension);
            }

            foreach (var line in mLines)
            {
                PlaceObject(line.GameObject, line.Origin, line.MaxDimension);
            }            
        }

        public MercatorMinMax GetBounds(IMapBorder iborder)
        {
            return ((Border)iborder).Bounds;
        }

        private void ProcessPendingBorders()
        {
            // The next node is taken before the current one is removed, so the walk continues past
            // removed entries. Unfinished tasks are left for a later Update.
            for (var node = mPendingBorders.First; node != null;)
            {
                var task = node.Value;
                if (task.IsCompleted)
                {
                    if (task.Exception == null)
                    {
                        // ToMesh runs here rather than in the task, so that Unity mesh objects are
                        // only created on the Update thread.
                        task.Data.GameObject.GetComponent<MeshFilter>().sharedMesh = task.Result.ToMesh();
                    }
                    else
                    {
                        Debug.LogException(task.Exception);
                    }

                    // Desc is cleared whether the task succeeded or failed. After a failure the
                    // border has no mesh.
                    task.Data.Desc = null;

                    var remove = node;
                    node = node.Next;
                    mPendingBorders.Remove(remove);
                }
                else
                {
                    node = node.Next;
                }
            }
        }

        private GameObject CreateObject(string name, int queue = 2001)
        {
            // The two Type entries attach a MeshFilter and a MeshRenderer when the object is
            // created. The default queue of 2001 corresponds to ZIndex 0.
            var result = new GameObject("b: " + name, new Type[] { typeof(MeshFilter), typeof(MeshRenderer) });
            var mrend = result.GetComponent<MeshRenderer>();
            mrend.sharedMaterial = new Material(mShader);
            mrend.sharedMaterial.renderQueue = queue;
            mrend.sharedMaterial.color = Color.white;
            result.SetParent(mMap.BordersRoot, true);

            return result;
        }

        /// <summary>
        /// Computes mesh data. Thread-safe
        /// </summary>        
        private static MeshData InitBorderAsync(Border border)
        {
            var desc = border.Desc;
            // Bounds and MaxDimension are written here, on the worker thread, before any vertices
            // are built, because ToVector needs MaxDimension.
            var bounds = desc.ComputeBounds();
            border.Bounds = bounds;
            border.MaxDimension = bounds.MaxDimension;

            var polys = new List<List<Vector3>>(desc.Contours.Count);

            foreach (var p in desc.Contours)
            {
                var poly = new List<Vector3>(p.Count);
                // Each contour is thinned with FilterByDistance and converted into the
                // origin-relative, normalised space.
                poly.AddRange(GeometryHelper.FilterByDistance(p, 5).Select(mc => ToVector(mc, border.Origin, border.MaxDimension)));
                polys.Add(poly);
            }

            var vertices = new List<Vector3>();
            var uv = new List<Vector2>();
            var indices = new List<int>();

            // Index of the first vertex belonging to the polygon being built, so that triangles
            // never join two different contours.
            int indexOffset = 0;     

            // For each polygon
            foreach (var p in polys)
            {                
                // Each step emits a vertex pair at p[i+1], the corner between a→b and b→c. The
                // modulo wrap makes the last two steps use the first points, so the final pair
                // sits at p[0].
                for (int i = 0; i < p.Count; i++)
                {
                    var a = p[i];
                    var b = p[(i + 1) % p.Count];
                    var c = p[(i + 2) % p.Count];
                    PlaceSegment(a, b, c, vertices, uv, indices, indexOffset);
                }

                // Close contours
                var j = vertices.Count - 1;
                // The last pair (j-1, j) is joined back to the polygon's first pair (indexOffset,
                // indexOffset+1) with two triangles, closing the ring.
                indices.Add(j);
                indices.Add(j - 1);
                indices.Add(indexOffset);

                indices.Add(j);
                indices.Add(indexOffset);
                indices.Add(indexOffset + 1);

                indexOffset = vertices.Count;
            }            

            return new MeshData
            {
                Vertices = vertices.ToArray(),
                TexCoords = uv.ToArray(),
                Indices = indices.ToArray()
            };
        }

        /// <summary>
        /// Manhattan distance test: (0,0) and (3,3) give 6, which is more than 5, so the result is
        /// true.
        /// </summary>
        private static bool IsFarEnough(MercatorCoord left, MercatorCoord right)
        {
            return Math.Abs(left.X - right.X) + Math.Abs(left.Y - right.Y) > 5;
        }

        /// <summary>
        /// Mercator X maps to x and Y maps to z, with y fixed at 0. For example, mc (150,50),
        /// origin (100,0) and divider 100 give (0.5, 0, 0.5).
        /// </summary>
        private static Vector3 ToVector(MercatorCoord mc, MercatorCoord origin, double divider)
        {
            return new Vector3((float)((mc.X - origin.X) / divider), 0, (float)((mc.Y - origin.Y) / divider));
        }

        private static void PlaceSegment(Vector3 a, Vector3 b, Vector3 c, List<Vector3> vertices, List<Vector2> uv, List<int> indices, int indexOffset)
        {
            // Segment is the part of border containing 3 consecutive points
            var j = vertices.Count - 1;

            // The miter at corner b is computed from unit directions. For prev (1,0,0) and cur
            // (0,0,1), next normalises to (-0.707,0,0.707), cosp is -0.707 and sinp is 0.707.
            // After dividing by sinp, next is (-1,0,1), whose length of √2 keeps the ribbon's
            // width constant across a 90° turn.
            var prev = (b - a).normalized;
            var cur = (c - b).normalized;
            var next = cur - prev;
            // Collinear points give next ≈ 0 and add no vertices.
            if (next.sqrMagnitude < 0.0000001)
            {
                return;
            }
            next.Normalize();
            float cosp = Vector3.Dot(next, prev);
            float sinp = Mathf.Sqrt(1 - cosp * cosp);
            // A full reversal gives next = -2·prev, so sinp = 0; such corners are skipped too.
            if (sinp < 0.0001)
            {
                return;
            }
            next /= sinp;
            // d is the sign of the turn's cross product. Multiplying by it puts the first vertex
            // of each pair on the same side of the path whether the path turns left or right.
            float d = Mathf.Sign(prev.x * cur.z - prev.z * cur.x);

            // Both vertices of the pair sit at b; only their uv offsets differ, and those offsets
            // point in opposite directions.
            vertices.Add(b);
            vertices.Add(b);
            uv.Add(new Vector2(next.x, next.z) * d);
            uv.Add(new Vector2(-next.x, -next.z) * d);

            // j > indexOffset holds only once this polygon already has a pair. For its first pair,
            // j equals indexOffset-1, so no triangles join it to the previous polygon.
            if (j > indexOffset)
            {
                indices.Add(j);
                indices.Add(j - 1);
                indices.Add(j + 1);

                indices.Add(j);
                indices.Add(j + 1);
                indices.Add(j + 2);
            }
        }

        private static MeshData CreateLineMesh(MercatorCoord from, MercatorCoord to, double maxDimension)
        {
            // Example: from (0,0), to (30,40) and maxDimension 40 give end (0.75, 0, 1). The
            // perpendicular is (1, -0.75) normalised, which is (0.8, -0.6).
            var end = new Vector3((float)((to.X - from.X) / maxDimension), 0, (float)((to.Y - from.Y) / maxDimension));
            var perpendicular = new Vector2(end.z, -end.x).normalized;
            return new MeshData
            {
                Vertices = new Vector3[] { Vector3.zero, Vector3.zero, end, end },
                TexCoords = new Vector2[] { perpendicular, -perpendicular, perpendicular, -perpendicular },
                Indices = new int[] { 0, 1, 3, 0, 3, 2 }
            };
        }

        private void PlaceObject(GameObject obj, MercatorCoord origin, double maxDimension)
        {
            // The mesh was divided by maxDimension, so scaling x and z by
            // MetersToUnits(maxDimension) turns a local 1 back into that many meters. The y scale
            // stays 1.
            var scale = mMap.MetersToUnits(maxDimension);
            obj.transform.localScale = new Vector3(scale, 1, scale);
            var dx = origin.X - mMap.CenterMercator.X;
            var dy = origin.Y - mMap.CenterMercator.Y;
            obj.transform.localPosition = new Vector3(mMap.MetersToUnits(dx), 0, mMap.MetersToUnits(dy));
        }
    }
}
