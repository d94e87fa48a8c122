/// <summary>
///   Vertical alignment
/// </summary>
public enum VerticalAlignment
{
    /// <summary>
    /// Top is the default value.
    /// </summary>
    Top,
    Center,
    Bottom
}
