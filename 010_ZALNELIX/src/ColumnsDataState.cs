/// <summary>
/// Selects morning or evening data, with MorningData as the zero default.
/// </summary>
public enum ColumnsDataState
{
    MorningData,
    EveningData
}
