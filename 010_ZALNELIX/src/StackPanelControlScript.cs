using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;

/// <summary>
/// Lays children out one after another along the panel's orientation, with each child getting the
/// space the earlier ones left free.
/// </summary>
public class StackPanelControlScript : ControlElementView<StackPanelControl>
{
    /// <summary>
    /// Shared fallback for children without their own transform, so alignment checks never see
    /// null.
    /// </summary>
    private static evvoLin.Platform.Entity.Transform DefaultTransform = new evvoLin.Platform.Entity.Transform();

    protected override void ArrangeOverride(Vector3 size)
    {
        // Space along the stacking axis that remains for the current and later children.
        var freeStackSpace = SelectVar(size.x, size.y);
        var sizeAfterElement = 0f;

        foreach (ElementView element in Children)
        {
            var childTransform = element.ControlTransform ?? DefaultTransform;

            // Only the stacking-axis coordinate advances; the cross axis always starts at zero.
            var startPosition = new Vector3(SelectVar(sizeAfterElement, 0f), SelectVar(0f, sizeAfterElement), 0);

			// The cross axis always gets the full panel size, while the stacking axis gets only
			// what is left.
			var freeSpace = new Vector3(SelectVar(freeStackSpace, size.x), SelectVar(size.y, freeStackSpace), size.z);

            element.Arrange(startPosition, freeSpace);

            // Free space shrinks for every child whatever its alignment, but the offset below
            // grows only for Left or Bottom children (Y points up, so Top children stack down from
            // the top through the shrinking free space).
            freeStackSpace -= SelectVar(element.FullSize.x, element.FullSize.y);

            // Note: This is a bit tricky, the horizontal alignment works a bit different inside a horizontal stackpanel
            //       and works like the vertival alignment works inside a vertical stackpanel
            //       So we have to test, to orientation of the stackpanel to know, if the additional sizeAfterElement
            //       has to be calculated.
            if (Element.Orientation == StackPanelOrientation.Horizontal)
            {
                if (childTransform.HorizontalAlignment == HorizontalAlign.Left)
                {
                    sizeAfterElement += element.FullSize.x;
                }
            }
            else
            {
                if (childTransform.VerticalAlignment == VerticalAlign.Bottom)
                {
                    sizeAfterElement += element.FullSize.y;
                }
            }
        }
    }

    /// <summary>
    /// Returns h for a horizontal panel and v for a vertical one, so one layout routine serves both
    /// orientations.
    /// </summary>
    T SelectVar<T>(T h, T v)
    {
        return Element.Orientation == StackPanelOrientation.Horizontal ? h : v;
    }
}
