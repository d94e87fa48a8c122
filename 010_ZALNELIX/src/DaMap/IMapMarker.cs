/*
 * Locatable marker with a geographic position, a read-only Unity position, a scale mode and a
 * reference zoom.
 */
using UnityEngine;

namespace DaMap
{
    public interface IMapMarker: ILocatable
    {
        GeoCoord Position { get; set; }
        Vector3 UnityPosition { get; }
        MarkerScaleMode ScaleMode { get; set; }
        float ReferenceZoom { get; set; }
    }
}
