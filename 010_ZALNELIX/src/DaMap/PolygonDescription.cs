/*
 * Extends BorderDescription with a name-like Ref and per-hole interior points, starting empty.
 */
using System.Collections.Generic;
using DaMap;

namespace DaMap
{
    public class PolygonDescription : BorderDescription
    {
        public PolygonDescription() : base()
        {
            Holes = new List<GeoCoord>();
        }

        public List<GeoCoord> Holes {get;set;}
        public string Ref { get; set; }
    }
}
