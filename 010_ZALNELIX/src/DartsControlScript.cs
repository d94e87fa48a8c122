/*
 * Shows a darts chart control either as live 3D content or, when RenderToTexture is set, as a
 * still image rendered once into a texture on a clickable flat rect. Awake loads the content and
 * routes its events to Raise. OnSetupView applies the data, fits the geometry to ActualSize and,
 * in the texture case, does the capture. Command maps zoom and selection commands onto
 * DartsValuesContainer.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using DartsSector = evvoLin.Platform.Entity.DartsSector;
using Object = UnityEngine.Object;
using Transform = UnityEngine.Transform;

public class DartsControlScript : ControlElementView<DartsControl>
{
	public override Vector3 MinimumSize { get { return new Vector3(256, 256, 0); } }

	/// <summary>
	/// Textures are rendered at twice ActualSize, and the rect built from them is scaled by 0.5.
	/// </summary>
	private const float mWonderScale = 2;

	private DartsValuesContainer mMaster;
	private NineRect mNineRect;
	private GameObject mContent;
	private Vector3 mCameraGoodPosition;

	private void Awake()
	{
		mContent = (GameObject)Instantiate(Resources.Load("Darts"));
		mContent.SetParent(gameObject, true);
		mMaster = gameObject.GetComponentInChildren<DartsValuesContainer>();
		mMaster.Initialize(RaiseEvent);
		// The starting camera position is kept so each capture works from it, not from the last
		// adjusted position.
		mCameraGoodPosition = mMaster.Camera.transform.localPosition;
	}

	protected override void OnSetupView(DartsControl element)
	{
		// The camera stays off unless the texture path below switches it on for the capture.
		mMaster.Geometry.SetActive(true);
		mMaster.Camera.SetActive(false);

		base.OnSetupView(element);

		mMaster.ApplyData(element, !element.RenderToTexture);

		if (element.ZoomedSpecified)
			mMaster.LooksLikePreviewInLeftTopCorner = !element.Zoomed;

		FitToSize();

		if (element.RenderToTexture)
		{
			// The preview of an earlier setup goes with its click handler, texture and material; at
			// once, so it is not drawn into the new texture.
			if (mNineRect)
			{
				InputMaster.Instance.RemovePointClickHandler(mNineRect.GetComponent<Collider>());
				Object.Destroy(mNineRect.Skin.Material.mainTexture);
				Object.Destroy(mNineRect.Skin.Material);
				Object.DestroyImmediate(mNineRect.gameObject);
			}

			mMaster.Camera.SetActive(true);

			Camera camera = mMaster.Camera.GetComponent<Camera>();
			camera.aspect = ActualSize.x / ActualSize.y;
			mMaster.Light.gameObject.SetActive(true);

			// Layer and parent are saved so they can be restored after the capture.
			int layer = gameObject.layer;

			Transform parent = gameObject.transform.parent;
			gameObject.transform.parent = null;
			
			// Content goes on layer 30, and the camera and light act only on that layer, so only
			// this control ends up in the texture.
			gameObject.MoveToLayer(30);
			
			camera.cullingMask = 1 << 30;
			mMaster.Light.cullingMask = camera.cullingMask;

			// Below an aspect of 1.33 the camera is pulled back in proportion: aspect 1.0 moves it
			// to 1.33 times the stored position.
			if (camera.aspect < 1.33)
			{
				mMaster.Camera.transform.localPosition = mCameraGoodPosition * 1.33f / camera.aspect;
			}
			else
			{
				mMaster.Camera.transform.localPosition = mCameraGoodPosition;
			}

			// With ActualSize 256 by 256, the texture is 512 by 512.
			int textureWidth = (int) (ActualSize.x * mWonderScale);
			int textureHeight = (int) (ActualSize.y * mWonderScale);
			RenderTexture rndr = new RenderTexture(textureWidth, textureHeight, 24);
			camera.targetTexture = rndr;
			camera.Render();
			// ReadPixels copies from RenderTexture.active, so the render target is made active
			// before reading.
			RenderTexture.active = rndr;
			Texture2D tex = new Texture2D(textureWidth, textureHeight, TextureFormat.ARGB32, false);
			tex.ReadPixels(new Rect(0, 0, textureWidth, textureHeight), 0, 0);
			tex.Apply();
			
			Object.Destroy(rndr);
			
			// With the capture done, the 3D parts are switched off and only the image rect stays
			// visible.
			mMaster.Light.gameObject.SetActive(false);
			mMaster.Geometry.SetActive(false);
			mMaster.Camera.SetActive(false);
			mNineRect = CreateNineRect(textureWidth, textureHeight, tex, gameObject);
			mNineRect.gameObject.transform.localPosition = new Vector3(0, ActualSize.y, 0);
			mNineRect.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 1f);

			// A click on the image raises each of the element's zoom-in events.
			InputMaster.Instance.AddPointClickEventHandler(mNineRect.GetComponent<Collider>(),
			                                               (col, args) =>
			                                               {
				element.DartsHandleZoomIn.ForEach(Raise);
			});

			gameObject.transform.parent = parent;
			gameObject.MoveToLayer(parent);
		}
	}

	public override void Command(Command command)
	{
		base.Command(command);
		switch (command.Name)
		{
			case "zoomin":
				mMaster.ZoomIn();
				break;
			case "zoomout":
				mMaster.ZoomOut();
				break;
			case "unselect":
				// Sector_8_20 is also the value DartsColliderMaster gives the center collider.
				mMaster.SelectedSector = DartsValuesContainer.ClockSector.Sector_8_20;
				break;
			case "select":
				Param par = command.Params.FirstOrDefault(p => p.Key == "SectorId");
				if (par != null)
				{
					DartsSector sec = Element.DartsSectorGroup.SelectMany(c=>c.DartsSector).FirstOrDefault(s => s.SectorKey == par.Value);
					if (sec != null)
					{
						// The ClockSector value is the sector's position across all groups
						// flattened, plus 1, so the third sector overall selects value 3.
						mMaster.SelectedSector = (DartsValuesContainer.ClockSector)(Element.DartsSectorGroup.SelectMany(c=>c.DartsSector).ToList().IndexOf(sec) + 1);
					}
				}
				break;
		}
	}

	/// <summary>
	/// Derives two uniform scales from ActualSize. kmin comes from x/2.2 and from y and z each
	/// divided by 2.3*1.4243. synckm comes from x/2.2, y/2.2 and z/0.1. For (440, 330, 100), synckm
	/// is min(200, 150, 1000) = 150, giving a first vector of (165, 165, 15): the centre of a
	/// 330-wide square touching x = 0 and y = ActualSize.y.
	/// </summary>
	private void FitToSize()
	{
		float sc = 1.0f;

		float kx = ActualSize.x / 2.2f;
		float ky = ActualSize.y / 2.3f / 1.4243f;
		float kz = ActualSize.z / 2.3f / 1.4243f;

		float kmin = Math.Min(kx, ky);
		kmin = Math.Min(kmin, kz);

		kx = ActualSize.x / 2.2f / sc;
		ky = ActualSize.y / 2.2f / sc;
		kz = ActualSize.z / 0.1f / sc;
		
		float synckm = Math.Min(kx, ky);
		synckm = Math.Min(synckm, kz);

		mMaster.SetOrientationValues(new Vector3(2.2f * synckm * 0.5f, ActualSize.y - 2.2f * synckm * 0.5f, 0.1f * synckm),
									 new Vector3(synckm, synckm, synckm),
                                      new Vector3(ActualSize.x * 0.5f, ActualSize.y * 0.5f, ActualSize.z * 0.5f),
	                                     new Vector3(kmin, kmin, kmin));
	}

	private void RaiseEvent(evvoLin.Platform.Entity.Event evnt)
	{
		Raise(evnt);
	}

	/// <summary>
	/// One Normal skin state covers the whole texture. The new material is destroyed along with the
	/// rect at the next texture setup.
	/// </summary>
	private NineRect CreateNineRect(int width, int height, Texture text, GameObject parent)
	{
		Dictionary<SkinState, IntRect> descriptorSkinStates = new Dictionary<SkinState, IntRect>
		{
			{SkinState.Normal, new IntRect(0, 0, width, height)}
		};

		Material material = new Material(Shader.Find(Skinner.DefaultShader)) { mainTexture = text };
		SkinDescriptor descriptor = new SkinDescriptor("darts", new IntSize(width, height), 0, 0, 0, 0, descriptorSkinStates, material);

		NineRect rect = NineUI.CreateRect(new IntSize(width, height), descriptor, parent);

		return rect;
	}

	protected override void ApplyCrop(Bounds? bounds)
	{
		// mNineRect is created only in the render-to-texture path; without it there is nothing to crop.
		if (mNineRect)
			mNineRect.CropRect = ExtensionHelpers.BoundsToRect(mNineRect.gameObject, bounds);
	}
}
