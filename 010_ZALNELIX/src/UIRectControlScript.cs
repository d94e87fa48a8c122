/*
 * Copies the bound rect element's settings onto Unity UI components during view setup. Each
 * enabled feature (layout orientation, content size fitting, masking, scrolling) fetches its
 * component through GetOrSetComponent and copies values onto it. A disabled feature leaves any
 * existing component as it is. Scrolling is set on the parent object, with this rect as its
 * content.
 */
using UnityEngine;
using UnityEngine.UI;

using Entity = evvoLin.Platform.Entity;

public class UIRectControlScript : UIElementControlScript<Entity.UIRectControl>
{
    protected override void BaseOnSetupView()
    {
        if (Element.Orientation != Entity.UILayoutOrientation.NONE)
        {
            // Any orientation other than HORIZONTAL gets a vertical group, and an existing group
            // of that kind is reused each time this runs.
            var layout = Element.Orientation == Entity.UILayoutOrientation.HORIZONTAL
                ? (HorizontalOrVerticalLayoutGroup)gameObject.GetOrSetComponent<HorizontalLayoutGroup>()
                : (HorizontalOrVerticalLayoutGroup)gameObject.GetOrSetComponent<VerticalLayoutGroup>();

            // The cast keeps the numeric value, so the element's alignment values must follow
            // TextAnchor's order.
            layout.childAlignment = (TextAnchor)Element.ChildAlignment;
            // The element stores opt-out flags, so a false flag means the child is force-expanded.
            layout.childForceExpandHeight = !Element.ChildDoNotExpandHeight;
            layout.childForceExpandWidth = !Element.ChildDoNotExpandWidth;
        }

        if (Element.ContentSizeFilter.Enabled)
        {
            ContentSizeFitter sizeFitter = gameObject.GetOrSetComponent<ContentSizeFitter>();
            sizeFitter.horizontalFit = (ContentSizeFitter.FitMode)Element.ContentSizeFilter.HorizontalFit;
            sizeFitter.verticalFit = (ContentSizeFitter.FitMode)Element.ContentSizeFilter.VerticalFit;
        }

        if (Element.Mask.Enabled)
        {
            Mask mask = gameObject.GetOrSetComponent<Mask>();
            mask.showMaskGraphic = Element.Mask.ShowMaskGraphic;
        }



        if (Element.Scrollable.Enabled)
        {
            // The ScrollRect goes on the parent, so a rect with no parent throws here.
            ScrollRect scrollRect = transform.parent.gameObject.GetOrSetComponent<ScrollRect>();
            scrollRect.movementType = (ScrollRect.MovementType)Element.Scrollable.ScrollType;
            scrollRect.horizontal = Element.Scrollable.Horizontal;
            scrollRect.vertical = Element.Scrollable.Vertical;
            
            // Existing content is kept, so the first rect assigned as content stays content.
            if (!scrollRect.content)
            {
                scrollRect.content = rectTransform;
            }
        }
    }
}
