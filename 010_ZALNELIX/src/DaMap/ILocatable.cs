namespace DaMap
{
    /// <summary>
    /// Something placed on the map that the map can fit the view to (markers, polygons, borders).
    /// </summary>
    public interface ILocatable
    {
    }
}
