using System;

namespace DaMap
{
    /// <summary>
    /// A point in Web-Mercator (EPSG:3857) meters: X grows to the east, Y to the north; (0, 0) is where the equator
    /// meets the Greenwich meridian.
    /// </summary>
    [Serializable]
    public struct MercatorCoord
    {
        public double X;
        public double Y;

        public MercatorCoord(double x, double y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Straight-line interpolation in meters; t is not clamped.
        /// </summary>
        public static MercatorCoord Lerp(MercatorCoord from, MercatorCoord to, float t)
        {
            return new MercatorCoord(from.X + (to.X - from.X) * t, from.Y + (to.Y - from.Y) * t);
        }

        public override bool Equals(object obj)
        {
            return obj is MercatorCoord && this == (MercatorCoord)obj;
        }

        public override int GetHashCode()
        {
            return X.GetHashCode() ^ (Y.GetHashCode() * 397);
        }

        public static bool operator ==(MercatorCoord l, MercatorCoord r)
        {
            return l.X == r.X && l.Y == r.Y;
        }

        public static bool operator !=(MercatorCoord l, MercatorCoord r)
        {
            return !(l == r);
        }
    }
}
