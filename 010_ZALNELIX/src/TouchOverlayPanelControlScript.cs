/*
 * Sizes a box collider to cover the control. The collider is centred at half of ActualSize, so the
 * box spans from the local origin to ActualSize.
 */
using UnityEngine;
using evvoLin.Platform.Entity;

public class TouchOverlayPanelControlScript : ControlElementView<TouchOverlayPanelControl>
{
    public TouchOverlayPanelControlScript()
		:base()
	{
	}

    protected override void OnSetupView(TouchOverlayPanelControl model)
    {
        var collider = gameObject.GetOrSetComponent<BoxCollider>();

        collider.size = this.ActualSize;
        collider.center = this.ActualSize * 0.5f;
    }
}
