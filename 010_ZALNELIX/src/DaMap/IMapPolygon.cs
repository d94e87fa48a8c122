/*
 * Locatable polygon with a colour and a settable Clicked callback that takes the polygon.
 */
using System;
using UnityEngine;

namespace DaMap
{
    public interface IMapPolygon: ILocatable
    {
        Color Colour { get; set; }
        Action<IMapPolygon> Clicked { get; set; }
    }
}
