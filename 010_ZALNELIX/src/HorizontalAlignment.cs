/// <summary>
///   Horizontal alignment
/// </summary>
public enum HorizontalAlignment
{
    /// <summary>
    /// Left is the default value.
    /// </summary>
    Left,
    Center,
    Right
}
