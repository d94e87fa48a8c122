/// <summary>
///   Режим отображения графика
/// </summary>
public enum PoolGraphMode
{
    /// <summary>
    /// Grouped is the default value.
    /// </summary>
    Grouped,
    Histogram,
    // the pool's toggle names the histogram mode so
    Regular = Histogram
}
