/// <summary>
/// Closed is the zero default, and the other three values name opened graph views.
/// </summary>
public enum ColumnsState
{
    Closed,
    GraphOpened,
    GraphCollectionOpened,
    DocGraphOpened
}
