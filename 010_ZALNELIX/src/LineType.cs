/// <summary>
///   Тип линии. Определяет размер штриха на линии
/// </summary>
public enum LineType
{
    /// <summary>
    /// Small is the default value.
    /// </summary>
    Small,
    Big
}
