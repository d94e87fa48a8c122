/// <summary>
///   Режим отображения гистрограмм
/// </summary>
public enum PoolHistogramMode
{
    /// <summary>
    /// Normal is the default value.
    /// </summary>
    Normal,
    Extended
}
