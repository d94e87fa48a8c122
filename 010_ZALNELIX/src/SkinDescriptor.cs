using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One nine-slice skin: its size in the atlas, the border widths that keep their size when a
/// NineRect stretches, the region text is placed and clipped in, the atlas rectangle of each
/// state and the atlas material.
/// </summary>
public class SkinDescriptor
{
    private readonly Dictionary<SkinState, IntRect> mStates;

    /// <summary>
    /// The borders are symmetrical: symmetricalHorizontaly is the width of both the left and the
    /// right border, symmetricalVertically the height of both the top and the bottom one.
    /// cropRect is the text region inside the skin (null: the skin shows no text). The name (the
    /// key Skinner keeps it under), shading margin and sorting order are not used by NineRect.
    /// </summary>
    public SkinDescriptor(string name, IntSize size, int shadingMargin, int sortingOrder,
                          int symmetricalHorizontaly, int symmetricalVertically,
                          Dictionary<SkinState, IntRect> states, Material material, IntRect? cropRect = null)
    {
        Size = size;
        Left = Right = symmetricalHorizontaly;
        Top = Bottom = symmetricalVertically;
        mStates = states ?? new Dictionary<SkinState, IntRect>();
        Material = material;
        TextRegion = cropRect;
    }

    public IntSize Size { get; private set; }

    public int Left { get; private set; }

    public int Right { get; private set; }

    public int Top { get; private set; }

    public int Bottom { get; private set; }

    public IntRect? TextRegion { get; private set; }

    public Material Material { get; private set; }

    public bool HasState(SkinState state)
    {
        return mStates.ContainsKey(state);
    }

    /// <summary>
    /// Throws KeyNotFoundException for a state the skin does not define; NineRect checks
    /// HasState and falls back first.
    /// </summary>
    public IntRect GetStateRect(SkinState state)
    {
        return mStates[state];
    }
}
