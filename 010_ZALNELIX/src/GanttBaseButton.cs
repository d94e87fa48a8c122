/*
 * Clickable labelled button for one GantItem. SetData builds 3D title text, colours the button and
 * hooks clicks on ClickCollider to raise the item's event; ArrangeOverride only scales and places
 * that text. Pressing adds SelectionMaterial as a second material, and crop bounds go to the
 * panel, the text and every button material. SetData must run before CropBounds or arranging,
 * since both use Text.
 */
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

public class GanttBaseButton : GanttElement
{
	#region Members

	public GameObject Panel;
	public GameObject Button;
	public GameObject Text;

	public BoxCollider ClickCollider;
	public Material SelectionMaterial;

	protected IElementView mGanttControl;
	protected bool mIsPressed;

	#endregion Members

	#region Properties

	public virtual float TextSize
	{
		// Font size equals the collider's height.
		get { return ClickCollider.size.y; }
	}

	public virtual float TextScale
	{
		get
		{
			// Example: panel scale (3, 4) gives min(3, 2) = 2.
			var panelSize = Panel.transform.localScale;
			return Mathf.Min(panelSize.x, panelSize.y / 2);
		}
	}

	public override Color CropBounds
	{
		set
		{
			base.CropBounds = value;
			SetCropBounds(mCropBounds);
		}
	}

	#endregion Properties

	#region Methods

	protected override void ArrangeOverride(Vector3 position, Vector3 size)
	{
		ArrangeText();
	}

	protected virtual void ArrangeText()
	{
		Text.transform.localScale = new Vector3(TextScale, TextScale, TextScale);

		// Places the text at the collider centre moved back by half the collider's depth, onto its
		// -z face, all in this object's local space.
		var colliderCenter = transform.InverseTransformPoint(ClickCollider.bounds.center);
		var colliderSize = transform.InverseTransformDirection(ClickCollider.bounds.size);
		colliderCenter.z -= colliderSize.z * 0.5f;
		Text.transform.localPosition = colliderCenter;
	}

	public virtual void SetData(IElementView ganttControl, GantItem gantItem)
	{
		Item = gantItem;
		mGanttControl = ganttControl;

		float textSize = TextSize;
		var options = new TextOptions3D
		{
			Size = textSize,
			Alignment = TextAlignment.Center,
			Anchor = TextAnchor.MiddleCenter,
			Color = Color.white,
			ExtrudeDepth = textSize / 10,
			Material = "GanttTextCrop"
		};

		// Replaces Text with new title text parented here; its GanttTextCrop material is what
		// SetCropBounds clips.
		Text = TextFactory.GetText(gantItem.Title, Vector3.zero, Quaternion.identity, options, false);
		Text.SetParent(gameObject);
		SetColor(Item.ColorARGB.ToColor());

		InputMaster.Instance.AddPointClickEventHandler(ClickCollider, OnClick);
	}

	protected virtual void SetColor(Color color)
	{
		Button.GetComponent<Renderer>().material.SetColor("_Color", color);
	}

	public virtual void SetPressed(bool pressed)
	{
		mIsPressed = pressed;
		if (pressed)
		{
			// When pressed, the button keeps its own material and appends the selection material;
			// unpressed, it drops back to one material.
			Button.GetComponent<Renderer>().materials = new Material[] { Button.GetComponent<Renderer>().material, SelectionMaterial };
		}
		else
		{
			Button.GetComponent<Renderer>().materials = new Material[] { Button.GetComponent<Renderer>().material };
		}
	}

	protected virtual void OnClick(Collider col, InputMaster.PointerClickArgs args)
	{
		SceneScript.Instance.Raise(mGanttControl, Item.Event);
	}

	public void SetCropBounds(Color colorBounds)
	{
		// Panel and its renderer are optional; Text and Button must exist.
		if (Panel != null && Panel.GetComponent<Renderer>() != null)
			Panel.GetComponent<Renderer>().material.SetColor("_CropBounds", colorBounds);
		Text.GetComponent<Renderer>().material.SetColor("_CropBounds", colorBounds);
		foreach (Material material in Button.GetComponent<Renderer>().materials)
		{
			material.SetColor("_CropBounds", colorBounds);
		}
	}

	public override GanttElement SelectItem(string id, string level)
	{
		GanttElement selected = base.SelectItem(id, level);
		// Presses the button only when it is the selection; it is never unpressed here.
		if (selected == this)
			SetPressed(true);
		return selected;
	}

	#endregion Methods
}
