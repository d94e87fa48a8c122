/*
 * Two sides, In and Out, with In as the zero default.
 */
namespace FlyingText3D
{
    public enum Side
    {
        In, 
        Out
    }
}
