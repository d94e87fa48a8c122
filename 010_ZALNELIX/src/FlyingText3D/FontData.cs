/*
 * Serializable pair of a TextAsset font file and a name, empty when constructed.
 */
using UnityEngine;

namespace FlyingText3D
{
    [System.Serializable]
    public class FontData
    {
        public TextAsset    ttfFile;
        public string       fontName;

        public FontData() { ttfFile = null; fontName = string.Empty; }
    }
}
