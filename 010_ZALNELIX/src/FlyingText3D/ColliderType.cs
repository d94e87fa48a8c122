/*
 * Collider choices run from None through Box and convex mesh to a full Mesh.
 */
namespace FlyingText3D
{
    public enum ColliderType
    {
        None,
        Box,
        ConvexMesh,
        Mesh
    }   
}
