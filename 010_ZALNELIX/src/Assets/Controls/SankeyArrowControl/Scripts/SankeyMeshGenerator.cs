using UnityEngine;

namespace Assets.Controls.SankeyArrowControl.Scripts
{
    /// <summary>
    /// Flat cross-sections that MeshExtrusion sweeps along a path (legend boxes, spline tubes).
    /// </summary>
    public static class SankeyMeshGenerator
    {
        /// <summary>
        /// Makes mesh a rectangle of the given size in the XY plane, centred on the origin and facing -Z,
        /// with u running 0..1 across its width and v 0..1 up its height.
        /// </summary>
        public static void GenerateMesh(Mesh mesh, Vector2 size)
        {
            float x = size.x / 2, y = size.y / 2;
            mesh.Clear();
            mesh.vertices = new[] { new Vector3(-x, -y, 0), new Vector3(-x, y, 0), new Vector3(x, y, 0), new Vector3(x, -y, 0) };
            mesh.uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 1), new Vector2(1, 0) };
            mesh.triangles = new[] { 0, 1, 2, 0, 2, 3 };
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }

        /// <summary>
        /// Makes mesh a right isosceles triangle with legs size.x (across) and size.y (up), centred on offset in
        /// the XY plane and facing -Z: the right angle at the lower left, the hypotenuse facing +X+Y.
        /// </summary>
        public static void GenerateTriangleMesh(Mesh mesh, Vector2 size, Vector3 offset)
        {
            float x = size.x / 2, y = size.y / 2;
            mesh.Clear();
            mesh.vertices = new[] { offset + new Vector3(-x, -y, 0), offset + new Vector3(-x, y, 0), offset + new Vector3(x, -y, 0) };
            mesh.uv = new[] { new Vector2(0, 0), new Vector2(0, 1), new Vector2(1, 0) };
            mesh.triangles = new[] { 0, 1, 2 };
            mesh.RecalculateNormals();
            mesh.RecalculateBounds();
        }
    }
}
