namespace DaMap
{
    /// <summary>
    /// A latitude/longitude box in degrees (the area the map may show).
    /// </summary>
    public class GeoRegion
    {
        public double MinimumLatitude { get; set; }
        public double MaximumLatitude { get; set; }
        public double MinimumLongitude { get; set; }
        public double MaximumLongitude { get; set; }
    }
}
