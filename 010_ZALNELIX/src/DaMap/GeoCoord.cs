using System;

namespace DaMap
{
    /// <summary>
    /// A WGS84 point in degrees: latitude north positive, longitude east positive.
    /// </summary>
    [Serializable]
    public struct GeoCoord
    {
        public double Latitude;
        public double Longitude;

        public GeoCoord(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public MercatorCoord ToMercator()
        {
            return GeoHelper.ToMercator(this);
        }
    }
}
