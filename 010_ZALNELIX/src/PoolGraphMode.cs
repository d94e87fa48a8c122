/// <summary>
///   Режим отображения графика
/// </summary>
public enum PoolGraphMode
{
    /// <summary>
    /// Grouped is the default value.
    /// </summary>
    Grouped,
    Histogram
}
