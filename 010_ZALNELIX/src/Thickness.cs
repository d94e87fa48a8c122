/*
 * Holds four edge offsets and parses them from a space-separated, percent-style string, dividing
 * each value by 100; Scale turns those fractions into absolute sizes.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class Thickness
{
    /// <summary>
    /// Arguments run top, right, bottom, left; the properties can only be set here.
    /// </summary>
    public Thickness(float top = 0, float right = 0, float bottom = 0, float left = 0)
    {
        Left = left;
        Top = top;
        Right = right;
        Bottom = bottom;
    }

    public float Left { get; private set; }

    public float Top { get; private set; }

    public float Right { get; private set; }

    public float Bottom { get; private set; }

    public static Thickness Scale(Thickness t, Vector3 size)
    {
        // Top and bottom scale with size.y, left and right with size.x.
        return new Thickness(t.Top * size.y, t.Right * size.x, t.Bottom * size.y, t.Left * size.x);
    }

    public static Thickness Parse(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            return new Thickness(0, 0, 0, 0);
        }
        // "10% 20" gives 0.1 and 0.2, so top and bottom become 0.1 and right and left 0.2; three
        // values, or five or more, throw.
        float[] values = value.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries).Select(i => GetVal(i)).ToArray();
        switch (values.Length)
        {
            case 1:
                return new Thickness(values[0], values[0], values[0], values[0]);
            case 2:
                return new Thickness(values[0], values[1], values[0], values[1]);
            case 4:
                return new Thickness(values[0], values[1], values[2], values[3]);
            default:
                throw new ArgumentException("Invalid string format", "value");
        }
    }

    public static float GetVal(string val)
    {
        float result;
        if (!float.TryParse((val ?? string.Empty).TrimEnd('%'), NumberStyles.Float, CultureInfo.InvariantCulture, out result))
        {
            // An unparsable entry counts as 100 percent, 1f; the percent sign itself is optional.
            return 1f;
        }
        return result * 0.01f;
    }
}
