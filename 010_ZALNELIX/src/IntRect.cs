using UnityEngine;

/// <summary>
/// Whole-pixel rectangle in NineUI space: X grows to the right and Y grows downward from the
/// top-left corner, as skin atlas regions and crop rectangles are given.
/// </summary>
public struct IntRect
{
    public int X;

    public int Y;

    public int Width;

    public int Height;

    public IntRect(int x, int y, int width, int height)
    {
        X = x;
        Y = y;
        Width = width;
        Height = height;
    }

    /// <summary>
    /// The common part of both rectangles; rectangles that do not overlap give a zero width or
    /// height at the nearest edge.
    /// </summary>
    public IntRect Intersect(IntRect other)
    {
        int left = Mathf.Max(X, other.X);
        int top = Mathf.Max(Y, other.Y);
        int right = Mathf.Min(X + Width, other.X + other.Width);
        int bottom = Mathf.Min(Y + Height, other.Y + other.Height);
        return new IntRect(left, top, Mathf.Max(right - left, 0), Mathf.Max(bottom - top, 0));
    }
}
