/*
 * Sizes and places a SceneNodeControl from its string Width, Height, Depth and X, Y, Z fields.
 * They are parsed with the invariant culture, so "1.5" reads the same on every locale. The parent
 * size is ignored, and the position is set before the base arrangement runs.
 */
using UnityEngine;
using evvoLin.Platform.Entity;

public class SceneNodeControlScript : ControlElementView<SceneNodeControl>
{
    protected override Vector3 ResolveSize(Vector3 parentSize)
    {
        return new Vector3(float.Parse(Element.Width, System.Globalization.CultureInfo.InvariantCulture), float.Parse(Element.Height, System.Globalization.CultureInfo.InvariantCulture), float.Parse(Element.Depth, System.Globalization.CultureInfo.InvariantCulture));
    }

    protected override void ArrangeOverride(Vector3 size)
    {
        transform.localPosition = new Vector3(float.Parse(Element.X, System.Globalization.CultureInfo.InvariantCulture), float.Parse(Element.Y, System.Globalization.CultureInfo.InvariantCulture), float.Parse(Element.Z, System.Globalization.CultureInfo.InvariantCulture));

        base.ArrangeOverride(size);
    }
}
