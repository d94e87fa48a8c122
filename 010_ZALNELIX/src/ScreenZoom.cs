/*
 * Adds pinch zoom over the whole screen: Init attaches a highest-depth camera that sees only a
 * camera-filling quad on the ScreenZoom layer, drawn with a GrabPass material. Two-finger drags
 * set animated scale and offset targets, and Update steps the animations and pushes the current
 * values into InputMaster and the material's texture scale and offset. A button resets to scale 1
 * once zoomed. Init must run before the first Update, since the animations and material are
 * created there.
 */
using System;
using Assets.Platform.Scripts.Animation;
using UnityEngine;

public class ScreenZoom : MonoBehaviour
{
	public float Time = 0.1f;

	public float MaximumScale = 4f;

	private AnimatedVector3 mAnimOffset;

	private AnimatedFloat mAnimScale;

	private Vector3 mOffset;

	private float mScale;

	private Material mMat;

	private Camera mCam;

	private Rect mBtnRect;

	public void Init()
	{
		// GUI y starts at the top, so Height minus 62 puts the 60-pixel button 2 pixels above the
		// bottom edge.
		this.mBtnRect = new Rect(0f, (float)(Assets.Platform.ScreenMaster.Height - 62), 60f, 60f);

		this.mCam = this.gameObject.AddComponent<Camera>();
		this.mCam.cullingMask = 1 << LayerMask.NameToLayer("ScreenZoom");
		this.mCam.clearFlags = CameraClearFlags.Nothing;
		// The largest depth makes this camera render after every other camera.
		this.mCam.depth = int.MaxValue;
		this.mCam.hideFlags = HideFlags.HideInHierarchy | HideFlags.DontSaveInEditor | HideFlags.NotEditable;

		GameObject quad = GameObject.CreatePrimitive(PrimitiveType.Quad);
		quad.SetParent(this.gameObject, true);
		quad.layer = LayerMask.NameToLayer("ScreenZoom");
		// The collider is removed so the quad takes no touches.
		Destroy(quad.GetComponent<Collider>());

		float t = Mathf.Tan(this.mCam.fieldOfView * 0.5f * Mathf.Deg2Rad); // Tangent of half FOV
		float t2 = t * this.mCam.aspect; // Tangent for half horizontal FOV
		float dist = this.mCam.farClipPlane / Mathf.Sqrt(1f + t * t + t2 * t2); // Get distance for a 1 by 1 quad
		float height = t * 2f * dist; // Full height for the quad
		float width = height * this.mCam.aspect; // Full width

		this.mMat = new Material(Shader.Find("GrabPass"));

		// size quad to match camera
		quad.transform.localScale = new Vector3(width, height, 1f);
		quad.transform.localPosition = new Vector3(0f, 0f, dist); // sorta...
		quad.GetComponent<Renderer>().sharedMaterial = this.mMat;

		InputMaster.Instance.AddDoublePointDragEventHandler(null, new InputMaster.DoublePointDragEventHandler(this.OnDragEvent));

		this.mAnimOffset = new AnimatedVector3(null, v =>
		{
			// nothing to do
		})
		{
			InitialValue = Vector3.zero,
			CurrentValue = Vector3.zero,
			TargetAnimationTime = this.Time
		};
		this.mAnimScale = new AnimatedFloat(null, v =>
		{
		})
		{
			InitialValue = 1f,
			CurrentValue = 1f,
			TargetAnimationTime = this.Time
		};
	}

	private void OnDragEvent(Collider coll, InputMaster.DoublePointerDragArgs args)
	{
		// positions relative to transform
		Vector3 pos0 = InputMaster.Instance.GetTransformPosition(args.ScreenPosition1);
		Vector3 pos1 = InputMaster.Instance.GetTransformPosition(args.ScreenPosition2);
		Vector3 delta0 = args.ScreenPositionDelta1 * InputMaster.Instance.Scale;
		Vector3 delta1 = args.ScreenPositionDelta2 * InputMaster.Instance.Scale;

		this.Zoom(pos0, pos1, delta0, delta1);
	}

	/// <summary>
	/// Scales about the first finger: the offset is rescaled so the point under pos0 stays put,
	/// shifted by that finger's drag, and clamped to the enlarged screen. E.g. fingers 100 apart
	/// moving to 200 apart at scale 1 give scale 2, and on a 1000-wide screen offset.x is clamped
	/// to 0..1000.
	/// </summary>
	private void Zoom(Vector3 pos0, Vector3 pos1, Vector3 delta0, Vector3 delta1)
	{
		Vector3 startPos0 = pos0 - delta0;
		Vector3 startPos1 = pos1 - delta1;
		Vector3 newSpan = pos1 - pos0;
		Vector3 oldSpan = startPos1 - startPos0;
		float newSpanLength = newSpan.magnitude;
		float oldSpanLength = oldSpan.magnitude;
		// Ratio of new to old finger distance; identical start points give a zero denominator and
		// an infinite or NaN scale.
		float spanRatio = newSpanLength / oldSpanLength;
		float oldScale = this.mAnimScale.CurrentValue;
		float scale = oldScale * spanRatio;
		// Keeps the zoom between 1 and MaximumScale.
		scale = Mathf.Clamp(scale, 1, this.MaximumScale);
		Vector3 offset = this.mAnimOffset.CurrentValue;
		offset = (offset + pos0) * (scale / oldScale) - pos0;
		offset = offset - delta0;
		offset.x = Mathf.Clamp(offset.x, 0, Screen.width * (scale - 1));
		offset.y = Mathf.Clamp(offset.y, 0, Screen.height * (scale - 1));

		this.mAnimScale.TargetValue = scale;
		this.mAnimOffset.TargetValue = offset;
	}

	/// <summary>
	/// Texture scale 1/scale shows that fraction of the frame, e.g. scale 2 shows half; the offset
	/// becomes a 0..1 texture coordinate by dividing by screen size and scale.
	/// </summary>
	private void UpdateScaleOffset(float scale, Vector3 offset)
	{
		InputMaster.Instance.Scale = scale;
		InputMaster.Instance.Offset = new Vector2(offset.x / scale, offset.y / scale);
		this.mMat.SetTextureScale("_MainTex", new Vector2(1 / scale, 1 / scale));
		this.mMat.SetTextureOffset("_MainTex", new Vector2(offset.x / Screen.width / scale, offset.y / Screen.height / scale));
	}

	private void Update()
	{
		this.mAnimOffset.Update();
		this.mAnimScale.Update();
		this.UpdateScaleOffset(this.mAnimScale.CurrentValue, this.mAnimOffset.CurrentValue);
	}

	private void OnGUI()
	{
		// The button appears only when the zoom target is above 1.01.
		if (this.mAnimScale.TargetValue < 1.01f)
		{
			return;
		}
		if (GUI.Button(this.mBtnRect, "Zoom" + Environment.NewLine + "Out"))
		{
			this.mAnimScale.TargetValue = 1;
			this.mAnimOffset.TargetValue = Vector3.zero;
		}
	}

	/// <summary>
	/// Destroys the material and camera that Init created.
	/// </summary>
	private void OnDestroy()
	{
		if (this.mMat != null)
		{
			Destroy(this.mMat);
		}
		if (this.mCam != null)
		{
			Destroy(this.mCam);
		}
	}
}
