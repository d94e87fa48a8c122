/*
 * ButtonWithMessage passes a mouse press to the "CubePanel" object as a SendMessage call carrying
 * its integer. CubeControlScript sizes the viewport of each child camera to the control's share of
 * the canvas, then hands setup to its style. It raises the element's event when the panel is
 * clicked.
 */
using Assets.Platform.Scripts.Animation;
using evvoLin.Platform.Entity;
using UnityEngine;


public class ButtonWithMessage : MonoBehaviour
{
	public GameObject target;
	public string MethodName;
	public int message;

	// messages go to CubePanel
	void Start()
	{
		// This lookup replaces any target set in the inspector; if no "CubePanel" exists, presses
		// do nothing.
		target = GameObject.Find("CubePanel");
	}

	void OnMouseDown()
	{
		if (target != null)
		{
			target.SendMessage(MethodName, message);
		}
	}
}

public class CubeControlScript : ControlElementView<CubeControl>, IControlScriptStyle
{
	private CubeControlStyleBase mStyle;

	/// <summary>
	/// Target camera for CubeControl.
	/// </summary>
	public Camera Camera;

  private static bool isVisible = true;

	public CubeControlStyleBase Style
	{
		get
		{
			if (mStyle == null)
			{
				// The first CubeControlStyleBase found in the children is cached after the first
				// lookup.
				mStyle = GetComponentInChildren<CubeControlStyleBase>();
			}
			return mStyle;
		}
		set
		{
			mStyle = value;
		}
	}

	public void OnCubePanelClicked()
	{
		Raise(Element.Event);
	}

	public override void Animate(evvoLin.Platform.Entity.Animate animate)
	{
		// Looks up the style in the children on each call instead of using the cached Style.
		GetComponentInChildren<CubeControlStyleBase>().Animate(animate);
	}

	protected override void OnStyleChanged()
	{
		base.OnStyleChanged();
		if (Style != null)
		{
			Style.Cube.SetTarget(gameObject);
		}
	}

	protected override void OnSetupView(CubeControl element)
	{
		var cameras = transform.GetComponentsInChildren<Camera>();
		var canvasSize = ((ElementView)SceneScript.Instance.PlaceHolder).ActualSize;
		foreach (var c in cameras)
		{
			// The viewport size is the control size divided by the canvas size; for example,
			// 960x540 on a 1920x1080 canvas gives 0.5 by 0.51. A wide screen fixes y at 0.2.
			float y = element.IsWideScreen ? 0.2f : c.rect.y;
			c.rect = new Rect(c.rect.x, y, 
				ActualSize.x/canvasSize.x, ActualSize.y/canvasSize.y + 0.01f);
		}
        Style.OnSetupView(element);
	}
}
