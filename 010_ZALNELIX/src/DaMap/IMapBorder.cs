/*
 * Locatable map border with settable colour, width and Z index.
 */
using UnityEngine;

namespace DaMap
{
    public interface IMapBorder: ILocatable
    {
        Color Colour { get; set; }
        float Width { get; set; }
        int ZIndex { get; set; }
    }
}
