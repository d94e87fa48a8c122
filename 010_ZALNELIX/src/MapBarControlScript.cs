/*
 * Shows a bar on a map whose material takes up to seven color and amount pairs from the bound
 * element. Its visibility follows the map point state set through SetState. The state is looked up
 * in the element's state descriptions, and the default description is used when no match or no
 * Visible value is found. SetArrangeMethod does nothing.
 */
using Assets.Platform.Scripts.Core;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;

public class MapBarControlScript : ControlElementView<MapBarControl>, IMapPlacerChild, IMapPlacerMovable
{
	[SerializeField]
	private GameObject mBar;
	
	private Material mMaterial;
	
	protected override void OnSetupView(MapBarControl element)
	{
		var t = mBar.transform;
		// The bar is centered in x and z and keeps its y. It is scaled by ActualSize.x times 10 on
		// every axis, with z mirrored.
		t.localPosition = new Vector3(ActualSize.x * 0.5f, t.localPosition.y, ActualSize.z * 0.5f);
		t.localScale = new Vector3(ActualSize.x * 10f, ActualSize.x * 10f, -ActualSize.x * 10f);
		
		var boxCollider = GetComponent<BoxCollider>();
		boxCollider.center = ActualSize * 0.5f;
		boxCollider.size = ActualSize;
		
		if (element.ColorBarItems.Count > 0) //It is required that such data should be sent
		{
			mBar.SetActive(true);
			mMaterial = mBar.GetComponent<Renderer>().material;
			
			// The shader has seven slots, numbered 0 to 6, so items past the seventh are ignored.
			// Unused slots get amount 0 but keep their earlier color.
			for (var i = 0; i < 7; i++)
			{
				if (i < element.ColorBarItems.Count)
				{
					var item = element.ColorBarItems[i];
					mMaterial.SetColor("_Color" + i, item.ColorARGB.ToColor());
					mMaterial.SetFloat("_Amount" + i, item.Value);
				}
				else
				{
					mMaterial.SetFloat("_Amount" + i, 0);
				}
			}
		}
		else
		{
			mBar.SetActive(false); //For the moment we simply hide the ruler
		}
		
		// Visibility is applied again after setup, using the last state given or the enum default
		// if SetState was never called.
		ApplyState (mState);
	}
	
	private void OnDestroy()
	{
		// Renderer.material gave this view its own material copy, which is destroyed here.
		if (mMaterial != null)
		{
			DestroyImmediate(mMaterial);
		}
	}

	private MapPointState mState;
	public void SetState (MapPointState state)
	{
		mState = state;
		ApplyState (mState);
	}

	private void ApplyState(MapPointState state){
		if (Element.StateDescription != null) {
			// The first description matching the state is used; no match passes null.
			ApplyParameters(Element.StateDescription.FirstOrDefault (sd => sd.State == state));
		} else {
			ApplyParameters (null);	
		}
	}

	private void ApplyParameters (MapBarControlStateDescription param)
	{
		// Turning the GameObject off also hides its collider.
		gameObject.SetActive((param != null && param.VisibleSpecified ? param.Visible : Element.DefaultDescription.Visible));
	}

	public void SetArrangeMethod (MapArrangeMethod arrangeMethod)
	{
	}
}
