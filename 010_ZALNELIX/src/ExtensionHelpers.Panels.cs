using System.Collections.Generic;
using UnityEngine;
using TextAnchor = evvoLin.Platform.Entity.TextAnchor;

/// <summary>
/// Helpers the panel and uGUI views call: layout boxes of a view and of its child views in the
/// view's parent space (scroll clamping and cropping), and the relative point of an anchor.
/// </summary>
public static partial class ExtensionHelpers
{
    /// <summary>
    /// Each child view's layout box (from its origin to its ActualSize) in the parent space of
    /// view, wherever the children hang (e.g. under a scroll panel's moving Root).
    /// </summary>
    public static List<Bounds> GetChildBounds(this ElementView view)
    {
        var result = new List<Bounds>();
        foreach (ElementView child in view.Children)
        {
            result.Add(LayoutBoxInParentOf(child, view));
        }
        return result;
    }

    /// <summary>
    /// The view's own layout box (from its origin to its ActualSize) in its parent's space.
    /// </summary>
    public static Bounds GetSelfBounds(this ElementView view)
    {
        return LayoutBoxInParentOf(view, view);
    }

    private static Bounds LayoutBoxInParentOf(ElementView box, ElementView view)
    {
        var toSpace = view.transform.parent != null ? view.transform.parent.worldToLocalMatrix : Matrix4x4.identity;
        return TransformCorners(new Bounds(box.ActualSize * 0.5f, box.ActualSize), toSpace * box.transform.localToWorldMatrix);
    }

    /// <summary>
    /// The anchor as a point of the unit rect, Y up: UpperLeft is (0, 1), MiddleCenter (0.5, 0.5),
    /// LowerRight (1, 0).
    /// </summary>
    public static Vector2 AnchorToRelativeVector2(this TextAnchor anchor)
    {
        var name = anchor.ToString();
        return new Vector2(name.EndsWith("Left") ? 0f : name.EndsWith("Right") ? 1f : 0.5f,
                           name.Contains("Upper") ? 1f : name.Contains("Lower") ? 0f : 0.5f);
    }
}
