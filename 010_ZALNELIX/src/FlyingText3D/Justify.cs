/*
 * Left, center or right justification, with Left as the zero default.
 */
namespace FlyingText3D
{
    public enum Justify
    {
        Left,
        Center,
        Right
    }
}
