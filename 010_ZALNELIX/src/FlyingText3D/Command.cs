/*
 * Command kinds that name size, color, font, Z position, depth, space and justify.
 */
namespace FlyingText3D
{
    public enum Command
    {
        None,
        Size,
        Color,
        Font,
        Zpos,
        Depth,
        Space,
        Justify
    }
}
