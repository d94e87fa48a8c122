/*
 * Builds and rebuilds the text object of a bound text control. OnSetupView destroys any earlier
 * text object and derives 2D or 3D options from the element. It creates the text through the
 * overridable GetText and places it by the element's anchor within ActualSize. It then parents the
 * text to this view and clips it. A "changetext" command updates the existing object in place with
 * freshly derived options. ApplyCrop writes a clip rectangle into the text material for 2D text
 * only. ChangeText and ApplyCrop both use mText, so they rely on OnSetupView having created it.
 */
using System.Linq;
using Assets.Controls.TextControl.Scripts;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;

public class BaseTextControlScript<T> : ControlElementView<T> where T : TextControl
{
    /// <summary>
    /// The text object currently owned by this view, replaced on every setup.
    /// </summary>
    protected GameObject mText;

    protected override void OnSetupView(T bindingElement)
    {
        // Destroy previous text object.
        if (mText != null)
        {
            // Without this, every repeated setup would leave an orphaned text object behind.
            Destroy(mText);
        }

        // Create text object and setup it to self view.
        var textOptions = GetTextOptions(bindingElement);
        mText = GetText(bindingElement, textOptions);

        // Setup wrapping if it is need.
        if (Element.WrapBounds)
        {
			// No implementation
        }

        // Setup align text to bounds if it is need.
        if (Element.AlignToBounds)
        {
            // These bounds are centered at half the control size with the full size, so they span
            // from the local origin to ActualSize.
            mText.AlignToBounds(new Bounds(ActualSize / 2, ActualSize),
                             true,
                             AlignType.Center,
                             AlignType.Bottom,
                             AlignType.Center);
        }

        Vector3 anchorPositionDelta = Vector3.zero;

        // The delta moves from the control's center to the anchored corner or edge. For ActualSize
        // (4,2,0), LowerLeft gives (-2,-1,0), which plus the center (2,1,0) places the text at
        // (0,0,0). UpperRight gives (4,2,0). An anchor with no case keeps a zero delta, so the
        // text sits at the center.
        switch (bindingElement.Anchor)
        {
            case evvoLin.Platform.Entity.TextAnchor.LowerLeft:
                anchorPositionDelta = new Vector3(-ActualSize.x / 2, -ActualSize.y / 2, 0);
                break;

            case evvoLin.Platform.Entity.TextAnchor.LowerCenter:
                anchorPositionDelta = new Vector3(0, -ActualSize.y / 2, 0);
                break;

            case evvoLin.Platform.Entity.TextAnchor.LowerRight:
                anchorPositionDelta = new Vector3(ActualSize.x / 2, -ActualSize.y / 2, 0);
                break;

            case evvoLin.Platform.Entity.TextAnchor.MiddleLeft:
                anchorPositionDelta = new Vector3(-ActualSize.x / 2, 0, 0);
                break;

            case evvoLin.Platform.Entity.TextAnchor.MiddleCenter:
                anchorPositionDelta = new Vector3(0, 0, 0);
                break;

            case evvoLin.Platform.Entity.TextAnchor.MiddleRight:
                anchorPositionDelta = new Vector3(ActualSize.x / 2, 0, 0);
                break;

            case evvoLin.Platform.Entity.TextAnchor.UpperLeft:
                anchorPositionDelta = new Vector3(-ActualSize.x / 2, ActualSize.y / 2, 0);
                break;

            case evvoLin.Platform.Entity.TextAnchor.UpperCenter:
                anchorPositionDelta = new Vector3(0, ActualSize.y / 2, 0);
                break;

            case evvoLin.Platform.Entity.TextAnchor.UpperRight:
                anchorPositionDelta = new Vector3(ActualSize.x / 2, ActualSize.y / 2, 0);
                break;
        }

        mText.transform.localPosition = anchorPositionDelta + ActualSize / 2;

        // Set text to parent.
        mText.SetParent(gameObject, true);
        // Cropping reads the text's final local position, so it runs last.
        ApplyCrop(CropBounds);
    }

    /// <summary>
    /// Subclasses can override this to create the text differently. The default puts it at the
    /// origin with no rotation and leaves placement to OnSetupView.
    /// </summary>
    protected virtual GameObject GetText(T bindingElement, TextOptions textOptions)
    {
        return TextFactory.GetText(bindingElement.Text,
                                         Vector3.zero,
                                         Quaternion.identity,
                                         textOptions,
                                         true);
    }

    public override void Command(Command command)
    {
        switch (command.Name)
        {

            case "changetext":

                // The new text is read from the command parameter named by the element's TextKey,
                // with null when the parameter is absent. The base handler still runs for every
                // command, including this one.
                var newText = command.GetParamValue(Element.TextKey, null);
                ChangeText(newText);
                break;
        }

        base.Command(command);
    }

    /// <summary>
    /// 3D text gets a fixed line spacing and extrude depth of 1, plus the element's material. 2D
    /// text gets the pixel size, and its line spacing is forced to 1 when it is zero or negative: 0
    /// becomes 1, while 1.5 stays 1.5.
    /// </summary>
    private static TextOptions GetTextOptions(T bindingElement)
    {
        var color = bindingElement.ColorARGB.ToColor();

        if (bindingElement.Is3D)
        {
            return new TextOptions3D()
            {
                Font = bindingElement.Font,
                Color = color,
                Size = bindingElement.Size,
                LineSpacing = 1,
                Material = bindingElement.Material,
                Anchor = TextOptionsUtilities.GetTextAnchor(bindingElement.Anchor),
                Alignment = TextOptionsUtilities.GetTextAlignment(bindingElement.Alignment),
                ExtrudeDepth = 1,
            };
        }

        return new TextOptions2D()
        {
            Font = bindingElement.Font,
            Color = color,
            Size = bindingElement.Size,
            FontPixelSize = bindingElement.PixelSize,
            LineSpacing = bindingElement.LineSpacing <= 0 ? 1 : bindingElement.LineSpacing,
            Anchor = TextOptionsUtilities.GetTextAnchor(bindingElement.Anchor),
            Alignment = TextOptionsUtilities.GetTextAlignment(bindingElement.Alignment)
        };
    }

    private void ChangeText(string newText)
    {
        // Options are rebuilt from the current Element, so any changed color, font or size is
        // applied along with the new text.
        TextFactory.UpdateText(mText, newText, GetTextOptions(Element));
    }

    protected override void ApplyCrop(Bounds? bounds)
    {
        // 3D text is never clipped.
        if (Element.Is3D)
        {
            return;
        }

        // These are the left, top, right and bottom edges of the control in the text's local
        // space. With localPosition (1,0.5) and ActualSize (4,2), they are (-1,1.5,3,-0.5). The
        // division by localScale below, with a scale of 2, turns this into (-0.5,0.75,1.5,-0.25).
        var clipArgs = new Vector4(-mText.transform.localPosition.x,
                                          -mText.transform.localPosition.y + ActualSize.y,
                                          -mText.transform.localPosition.x + ActualSize.x,
                                          -mText.transform.localPosition.y);


        var scale = new Vector4(1 / mText.transform.localScale.x,
                              1 / mText.transform.localScale.y,
                              1 / mText.transform.localScale.x,
                              1 / mText.transform.localScale.y);

        clipArgs = Vector4.Scale(clipArgs, scale);


        var rectByBound = mText.BoundsToRect(bounds);

        // When the crop bounds yield a rectangle, the clip is intersected with it by keeping the
        // larger left, the smaller top, the smaller right and the larger bottom. The rectangle's Y
        // is negated, so -Y is its top edge and -Y-Height its bottom. Without a rectangle, only
        // the control-size clip applies.
        if (rectByBound.HasValue)
        {
            clipArgs = new Vector4(
                Mathf.Max(clipArgs.x, rectByBound.Value.X),
                 Mathf.Min(clipArgs.y, -rectByBound.Value.Y),
                Mathf.Min(clipArgs.z, rectByBound.Value.X + rectByBound.Value.Width),
                 Mathf.Max(clipArgs.w, -rectByBound.Value.Y - rectByBound.Value.Height));
        }

        // Renderer.material returns this renderer's own material instance, so the clip affects
        // only this text.
        mText.GetComponent<Renderer>().material.SetVector("_Rect", clipArgs);
    }
}
