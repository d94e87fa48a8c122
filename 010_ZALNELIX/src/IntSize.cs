using UnityEngine;

/// <summary>
/// Whole-pixel width and height of a NineUI rectangle or skin.
/// </summary>
public struct IntSize
{
    public int Width;

    public int Height;

    public IntSize(int width, int height)
    {
        Width = width;
        Height = height;
    }

    /// <summary>
    /// Takes x and y of a size vector (a Vector3 converts implicitly), rounded to whole pixels.
    /// </summary>
    public IntSize(Vector2 size)
        : this(Mathf.RoundToInt(size.x), Mathf.RoundToInt(size.y))
    {
    }
}
