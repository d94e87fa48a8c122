/*
 * Identifies a map tile by X, Y and zoom level; ToString puts the zoom first, so (3, 5, 10) prints
 * as "10: 3 5".
 */
using System;
using UnityEngine;

namespace DaMap
{
    [Serializable]
    public struct TileCoord
    {
        public int X;
        public int Y;
        public int Zoom;

        public TileCoord(int x, int y, int zoom)
        {
            X = x;
            Y = y;
            Zoom = zoom;
        }

        public override string ToString()
        {
            return string.Format("{0}: {1} {2}", Zoom, X, Y);
        }

        /// <summary>
        /// Falls back to the default value-type comparison over the three fields, which agrees with
        /// ==.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public static bool operator ==(TileCoord l, TileCoord r)
        {
            return l.X == r.X && l.Y == r.Y && l.Zoom == r.Zoom;
        }

        public static bool operator !=(TileCoord l, TileCoord r)
        {
            return !(l == r);
        }
    }
}
