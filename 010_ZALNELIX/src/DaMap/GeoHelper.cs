using System;

namespace DaMap
{
    /// <summary>
    /// Spherical Web-Mercator (EPSG:3857) maths, as the OSM/Google tile scheme uses it: tiles of 256 pixels, one tile
    /// for the whole world at zoom 0, four at zoom 1, and so on.
    /// </summary>
    public static class GeoHelper
    {
        /// <summary>The sphere's radius: the WGS84 equatorial radius in meters.</summary>
        public const double EarthRadius = 6378137.0;

        /// <summary>Half the world's width in Mercator meters (about 20037508.34): X runs from -HalfWorld to HalfWorld.</summary>
        public const double HalfWorld = Math.PI * EarthRadius;

        public const int TileSize = 256;

        public static MercatorCoord ToMercator(GeoCoord coord)
        {
            double lat = coord.Latitude * Math.PI / 180.0;
            double lon = coord.Longitude * Math.PI / 180.0;
            return new MercatorCoord(EarthRadius * lon, EarthRadius * Math.Log(Math.Tan(Math.PI / 4.0 + lat / 2.0)));
        }

        public static GeoCoord ToWGS84(MercatorCoord coord)
        {
            double lon = coord.X / EarthRadius;
            double lat = 2.0 * Math.Atan(Math.Exp(coord.Y / EarthRadius)) - Math.PI / 2.0;
            return new GeoCoord(lat * 180.0 / Math.PI, lon * 180.0 / Math.PI);
        }

        /// <summary>
        /// Mercator meters per tile pixel at this (possibly fractional) zoom: 2πR / (256 · 2^zoom), about 156543 at
        /// zoom 0 and halving with each level.
        /// </summary>
        public static double MetersPerPixel(double zoom)
        {
            return 2.0 * HalfWorld / (TileSize * Math.Pow(2.0, zoom));
        }

        /// <summary>The zoom at which one tile pixel covers this many Mercator meters (the inverse of MetersPerPixel).</summary>
        public static double ZoomForMeterPerPixel(double metersPerPixel)
        {
            return Math.Log(2.0 * HalfWorld / (TileSize * metersPerPixel), 2.0);
        }
    }
}
