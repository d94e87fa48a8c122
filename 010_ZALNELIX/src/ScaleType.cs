/// <summary>
/// Four sides, Left, Right, Top and Bottom, with Left as the zero default.
/// </summary>
public enum ScaleType
{
    Left,
    Right,
    Top,
    Bottom
}
