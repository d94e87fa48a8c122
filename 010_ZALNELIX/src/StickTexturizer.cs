/*
 * Shows a stick in one of eight colours by swapping the main texture of the stick's material to
 * the texture assigned for that colour. Awake builds the colour-to-texture map, so Colour can only
 * be set after Awake has run.
 */
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using UnityEngine;

public class StickTexturizer : DartsScaledShowHide
{
	private Dictionary<evvoLin.Platform.Entity.Color, Texture2D> mTextureMap;

	private evvoLin.Platform.Entity.Color mColour;

	public Texture2D TextureGreen;

	public Texture2D TextureYellow;

	public Texture2D TextureOrange;

	public Texture2D TextureRed;

	public Texture2D TextureWhite;

	public Texture2D TextureBlue;

	public Texture2D TexturePink;

	public Texture2D TexturePurple;

	[SerializeField]
	private GameObject mStick;

	public evvoLin.Platform.Entity.Color Colour
	{
		get
		{
			return mColour;
		}
		set
		{
			mColour = value;
			// A colour with no map entry is still stored, but the current texture stays in place.
			if (mTextureMap.ContainsKey(mColour))
			{
				// Renderer.material gives this renderer its own material instance, so other sticks
				// that share the material keep their texture.
				mStick.GetComponent<Renderer>().material.mainTexture = mTextureMap[mColour];
			}
		}
	}

	private void Awake()
	{
		// Each colour can appear only once as a key, because Dictionary.Add throws on duplicates.
		mTextureMap = new Dictionary<evvoLin.Platform.Entity.Color, Texture2D>();
		mTextureMap.Add(evvoLin.Platform.Entity.Color.Green, TextureGreen);
		mTextureMap.Add(evvoLin.Platform.Entity.Color.Yellow, TextureYellow);
		mTextureMap.Add(evvoLin.Platform.Entity.Color.Orange, TextureOrange);
		mTextureMap.Add(evvoLin.Platform.Entity.Color.Red, TextureRed);
		mTextureMap.Add(evvoLin.Platform.Entity.Color.White, TextureWhite);
		mTextureMap.Add(evvoLin.Platform.Entity.Color.Blue, TextureBlue);
		mTextureMap.Add(evvoLin.Platform.Entity.Color.Pink, TexturePink);
		mTextureMap.Add(evvoLin.Platform.Entity.Color.Purple, TexturePurple);
	}
}
