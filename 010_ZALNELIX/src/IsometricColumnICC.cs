using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

// The isometric column chart's parts besides the columns and the legend (IsoColumn.cs, LegendICC.cs),
// written from IsometricColumnControlScript's calls.

/// <summary>
/// Legend colours of the chart: a legend's own ARGB colour where it has one, else its entity colour.
/// </summary>
public static class IsoColors
{
    public static List<Color> LegendColorsToIsometricApproved(List<Legend> legends)
    {
        var colors = new List<Color>();
        foreach (var legend in legends)
            colors.Add(legend.UseColorARGB ? legend.ColorARGB.ToColor() : StaticHelpers.GetColorFromEnum(legend.Color));
        return colors;
    }
}

/// <summary>
/// The background grid (the iccGrid prefab: a unit quad with a collider and a tiled cell texture),
/// placed over the plot in graph-root units with one texture tile per visible column and per y value.
/// </summary>
public class GridICC
{
    private readonly GameObject mGrid;
    private readonly float mVisibleCount;

    public GridICC(GameObject grid, Transform graphRoot, Vector2 graphSize, float visibleCount, int yCount)
    {
        mGrid = grid;
        mVisibleCount = visibleCount;
        Transform t = grid.transform;
        t.parent = graphRoot;
        t.MoveToLayer(graphRoot);
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
        var renderer = grid.GetComponent<Renderer>();
        if (renderer != null)
            renderer.material.mainTextureScale = new Vector2(visibleCount, Mathf.Max(yCount, 1));
    }

    public Transform gridTransform { get { return mGrid.transform; } }

    /// <summary>
    /// Scrolls the grid's lines by offset (graph-root units) while the grid itself stays in place.
    /// </summary>
    public void Moving(float offset)
    {
        var renderer = mGrid.GetComponent<Renderer>();
        if (renderer != null)
            renderer.material.mainTextureOffset = new Vector2(offset * mVisibleCount, 0);
    }
}

/// <summary>
/// Template of an x-axis label, cloned for each label the chart shows.
/// </summary>
public class AxisXICC
{
    private readonly GameObject mAxis;

    public AxisXICC()
    {
        mAxis = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, new TextOptions2D
        {
            Alignment = TextAlignment.Center,
            Anchor = TextAnchor.UpperCenter,
            Color = Color.white,
            Size = 15.0f,
            Font = "PFDinDisplayPro-Regular",
            LineSpacing = 0.75f
        });
    }

    public Transform axisTransform { get { return mAxis.transform; } }
}

/// <summary>
/// The y axis's title, right-aligned left of the plot; the chart clones it for each y value label.
/// </summary>
public class AxisYICC
{
    private readonly GameObject mAxis;

    public AxisYICC(string title)
    {
        mAxis = TextFactory.GetText(title, Vector3.zero, Quaternion.identity, new TextOptions2D
        {
            Alignment = TextAlignment.Right,
            Anchor = TextAnchor.MiddleRight,
            Color = Color.white,
            Size = 15.0f,
            Font = "PFDinDisplayPro-Regular",
            LineSpacing = 0.75f
        });
    }

    public Transform axisTransform { get { return mAxis.transform; } }
}
