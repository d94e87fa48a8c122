/*
 * Canvas form of the UI element base. On first setup it adds a Canvas and a GraphicRaycaster that
 * is blocked by both 2D and 3D objects. It sizes its RectTransform directly to ActualSize with a
 * bottom-left pivot instead of using anchors.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using UnityEngine.UI;

public class UICanvasControlScript : UIElementControlScript<UICanvasControl>
{
    protected override void ApplyTransformation()
    {
        rectTransform.sizeDelta = new Vector2(ActualSize.x, ActualSize.y);
        rectTransform.pivot = Vector2.zero;
    }

    protected override void BaseOnSetupView()
    {
        // Later setups call BaseOnSetupView again, and this guard keeps the components from being
        // added a second time.
        if (!Initialized)
        {
            gameObject.AddComponent<Canvas>();
            var raycaster = gameObject.AddComponent<GraphicRaycaster>();
            raycaster.blockingObjects = GraphicRaycaster.BlockingObjects.TwoD | GraphicRaycaster.BlockingObjects.ThreeD;
        }
    }
}
