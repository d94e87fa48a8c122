/*
 * Depth anchor at the front, middle or back, with Front as the zero default.
 */
namespace FlyingText3D
{
    public enum ZAnchor
    {
        Front,
        Middle,
        Back
    }
}
