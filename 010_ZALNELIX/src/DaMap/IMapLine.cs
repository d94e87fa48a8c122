/*
 * Map line with colour and width, whose two endpoints are replaced together through SetNewPoints.
 */
using UnityEngine;

namespace DaMap
{
    public interface IMapLine
    {
        Color Colour { get; set; }
        float Width { get; set; }
        void SetNewPoints(MercatorCoord from, MercatorCoord to);
    }
}
