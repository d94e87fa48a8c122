/*
 * Holds the appearance settings for text. The abstract base carries font, color, size, line
 * spacing, anchor and alignment; the 2D subtype adds a pixel size, and the 3D subtype adds an
 * extrude depth and a material name. Clone gives an independent copy of the same subtype, and
 * Equals compares by value.
 */
using System;
using UnityEngine;

public abstract class TextOptions : ICloneable
{
    public string Font { get; set; }

    public Color Color { get; set; }

    public float Size { get; set; }

    public float LineSpacing { get; set; }

    public TextAnchor Anchor { get; set; }

    public TextAlignment Alignment { get; set; }

    public abstract object Clone();

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public override bool Equals(object obj)
    {
        // Options of different subtypes are never equal; within one subtype the shared fields plus
        // FontPixelSize for 2D or ExtrudeDepth for 3D are compared, with Font compared as string
        // values.
        if (!(obj is TextOptions))
        {
            return false;
        }
        if (this is TextOptions2D && obj is TextOptions2D)
        {
            var self = (TextOptions2D)this;
            var other = (TextOptions2D)obj;
            return self.Font == other.Font && self.Color == other.Color && self.Size == other.Size && self.LineSpacing == other.LineSpacing
                   && self.Anchor == other.Anchor && self.Alignment == other.Alignment && self.FontPixelSize == other.FontPixelSize;
        }
        else if (this is TextOptions3D && obj is TextOptions3D)
        {
            var self = (TextOptions3D)this;
            var other = (TextOptions3D)obj;
            return self.Font == other.Font && self.Color == other.Color && self.Size == other.Size && self.LineSpacing == other.LineSpacing
                   && self.Anchor == other.Anchor && self.Alignment == other.Alignment && self.ExtrudeDepth == other.ExtrudeDepth;
        }
        return false;
    }
}

public class TextOptions2D : TextOptions
{
    public TextOptions2D()
    {
        // Default pixel size for 2D text.
        FontPixelSize = 36;
    }

    public int FontPixelSize { get; set; }

    /// <summary>
    /// Every property is a value type, an enum or an immutable string, so the copy shares no
    /// mutable state with the source.
    /// </summary>
    public override object Clone()
    {
        return new TextOptions2D { Alignment = Alignment, Anchor = Anchor, Color = Color, Font = Font,
            FontPixelSize = FontPixelSize, LineSpacing = LineSpacing, Size = Size };
    }
}

public class TextOptions3D : TextOptions
{
    public TextOptions3D()
    {
    }

    public float ExtrudeDepth { get; set; }

    public string Material { get; set; }

    public override object Clone()
    {
        return new TextOptions3D { Alignment = Alignment, Anchor = Anchor, Color = Color, ExtrudeDepth = ExtrudeDepth,
            Font = Font, LineSpacing = LineSpacing, Material = Material, Size = Size };
    }
}
