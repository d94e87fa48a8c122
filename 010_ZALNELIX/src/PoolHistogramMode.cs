/// <summary>
///   Режим отображения гистрограмм
/// </summary>
public enum PoolHistogramMode
{
    /// <summary>
    /// Normal is the default value.
    /// </summary>
    Normal,
    Extended,
    // the pool's button and floor name the two modes so
    Regular = Normal,
    LastWeek = Extended
}
