// ContourData of Flying Text 3D (the plug-in whose FlyingText3D namespace ships with 010; its class is not in 010):
// one contour of a glyph outline, written from its one caller, Triangulate.Compute, which reads only its side
// (Out: an outer contour, In: a hole after it).
namespace FlyingText3D
{
    public class ContourData
    {
        public Side side;
    }
}
