/// <summary>
/// The explicit values 1 and 2 mean a default zero matches neither mode.
/// </summary>
public enum PoolClockMode
{
    Opened = 1,
    Closed = 2
}
