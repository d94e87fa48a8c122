/*
 * Adds visuals to the base toggle. When enabled, it shows the selected or normal texture with
 * white text. When disabled, it always shows the normal texture with dark grey text, regardless of
 * IsSelected.
 */
using UnityEngine;
public class TrendPlacerToggleButton : TrendPlacerToggleButtonBase
{
	public Texture2D mNormalTexture;
	public Texture2D mSelectedTexture;
	public TrendTableText mText;

	public string Caption
	{
		get
		{
			return mText.Caption;
		}
		set
		{
			mText.Caption = value;
		}
	}

	protected override void CheckState()
	{
		base.CheckState();
		if (IsEnabled)
		{
			gameObject.GetComponent<Renderer>().material.mainTexture = IsSelected ? mSelectedTexture : mNormalTexture;
			mText.TextColour = Color.white;
		}
		else
		{
			gameObject.GetComponent<Renderer>().material.mainTexture = mNormalTexture;
			mText.TextColour = new Color(0.25f, 0.25f, 0.25f);
		}
	}
}
