/// <summary>
/// Arrangement choices Normal, Bottom and Top, with Normal as the zero default.
/// </summary>
public enum MapArrangeMethod
{
    Normal,
    Bottom,
    Top
}
