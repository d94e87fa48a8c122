/*
 * Draws a nine-slice skinned rectangle for a NineRectControl and stacks its children in depth in
 * front of it. OnSetupView creates the NineRect once, scales it to the control and centres it.
 * Later calls only resize it. MeasureOverride splits the available depth into equal slices stored
 * in mChildrenOffset, which ArrangeOverride uses, so measuring must come before arranging.
 */
using UnityEngine;
using System.Linq;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;

public class NineRectControlScript : ControlElementView<NineRectControl>
{
    private NineRect mNineRect;
    private float mChildrenOffset;

    protected override void OnSetupView(NineRectControl model)
    {        
        // Model width and height are truncated to whole pixels.
        var size = new IntSize((int)model.Width, (int)model.Height);

        if (mNineRect == null)
        {
            mNineRect = NineUI.CreateRect(size, model.Skin, gameObject);
            // With Stretch on, ActualSize 300x100 and size 150x50 give a scale of (2, 2, 1).
            mNineRect.transform.localScale = model.Stretch
                                                    ? new Vector3(ActualSize.x / size.Width, ActualSize.y / size.Height, 1)
                                                    : ElementView.GetXYScaleRatio(new Vector3(size.Width, size.Height, 0), ActualSize);
        }
        else
        {
            mNineRect.Size = size;
        }

        if (mNineRect != null)
        {
            // Centres horizontally: (300 - 2 * 150) / 2 = 0 for the example above. It is placed at
            // -ActualSize.y and at the control's depth.
            mNineRect.Position = new Vector3((ActualSize.x - mNineRect.transform.localScale.x * mNineRect.Size.Width) / 2,
                -ActualSize.y, ActualSize.z);

            if (model.UseColorARGB)
            {
                // Colour bytes 0 to 255 become 0 to 1 floats.
                mNineRect.Colour = new Color(model.ColorARGB.R / 255f, model.ColorARGB.G / 255f, model.ColorARGB.B / 255f, model.ColorARGB.A / 255f);
            }
        }
        else
        {
            Debug.LogError(string.Format("NineRect Skin `{0}` not found", model.Skin));
        }
        mNineRect.IsNeedMouse = !Element.Untouchable;
    }

    protected override void MeasureOverride(Vector3 availableSize)
    {
        // One slice more than there are children: depth 30 with 2 children gives slices of 10.
        mChildrenOffset = availableSize.z / (Element.Children.Count() + 1);

        var childSize = new Vector3(availableSize.x, availableSize.y, mChildrenOffset);

        foreach (ElementView child in Children)
        {
            child.Measure(childSize);
        }
    }

    protected override void ArrangeOverride(Vector3 size)
    {
        var offset = 2;

        var childSize = new Vector3(size.x, size.y, mChildrenOffset);

        foreach (ElementView child in Children)
        {
            // Starting at offset 2, with size.z 30 and slices of 10, the first child sits at z 10
            // and the second at z 0.
            child.Arrange( new Vector3( 0, 0, size.z-offset*mChildrenOffset ), childSize );
            offset++;
        }
    }

    protected override void ApplyCrop(Bounds? bounds)
    {
        // Crops the drawn rect to the given bounds, converted into the NineRect's own rect space.
        mNineRect.CropRect = mNineRect.gameObject.BoundsToRect(bounds);
    }
}
