/*
 * Builds a horizontal stacked bar with one nine-slice rect for each colour item, where each rect's
 * width is proportional to its item's value. Every setup destroys the previous rects and rebuilds
 * them. Each rect's uncropped slice is kept in a parallel list, so ApplyCrop can clip the slices
 * later without losing their original extents.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using System.Linq;

public class PlaneBarControlScript : ControlElementView<PlaneBarControl>
{
    #region private methods

    private List<NineRect> mNineRects;
    /// <summary>
    /// Kept index-aligned with mNineRects. Entry i holds the full slice of rect i.
    /// </summary>
    private List<IntRect> mOriginCropRects;

    #endregion

    protected override void OnSetupView(PlaneBarControl element)
    {
        // Works in integer units of 100 per world unit. Each created rect is later scaled by 0.01
        // to match.
        var size = new IntSize(
            Mathf.RoundToInt(ActualSize.x * 100),
            Mathf.RoundToInt(ActualSize.y * 100));

        var sum = element.ColorBarItems.Select(arg => arg.Value).Sum();
        var currentWidth = 0;

        mNineRects = mNineRects ?? new List<NineRect>();
        mOriginCropRects = mOriginCropRects ?? new List<IntRect>();
        
        #region deleting rect

        // Clears the old rects first so that repeated setup does not stack extra bars.
        while (mNineRects.Count > 0)
        {
            Destroy(mNineRects[0].gameObject);
            mNineRects.RemoveAt(0);
        }
        mOriginCropRects.Clear();
        #endregion

        foreach (var arg in element.ColorBarItems)
        {
            var rect = NineUI.CreateRect(size, element.Skin, gameObject);
            rect.IsNeedMouse = false;
            rect.Colour = arg.UseColorARGB ? arg.ColorARGB.ToColor() : arg.Color.GetColorFromEnum();

            var go = rect.gameObject;
            go.transform.localScale *= 0.01f;
            go.transform.localPosition = Vector3.up*ActualSize.y;

            // Each part is the rounded share of the total width. Values 1 and 3 on a width of 200
            // give 50 and 150. Because of rounding, the parts can sum to slightly more or less
            // than the width.
            var partWidth = Mathf.RoundToInt(arg.Value/sum*size.Width);

            var rectValue = new IntRect(currentWidth, 0, partWidth, size.Height);

            rect.CropRect = rectValue;

            currentWidth += partWidth;

            mNineRects.Add(rect);
            mOriginCropRects.Add(rectValue);
        }
    }

    protected override void ApplyCrop(Bounds? bounds)
    {
        for (var i = 0; i < mNineRects.Count; i++)
        {
            var rect = mNineRects[i];
            var originRect = mOriginCropRects[i];

            var crop = rect.gameObject.BoundsToRect(bounds);

            if (crop.HasValue)
            {
                // Clipping against the original slice keeps a rect inside its own segment. If no
                // crop rect is found, the previous crop is left as it is.
                rect.CropRect = originRect.Intersect(crop.Value);
            }
        }
    }
}
