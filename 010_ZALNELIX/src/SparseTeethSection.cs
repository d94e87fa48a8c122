/*
 * Draws one group as two animated bars, left for index 0 of the group's values and right for index
 * 1, with a caption button, count labels and a selection highlight. Setting ElementInfo or
 * AlignAmount raises a data-animation flag, and setting IsSelected raises a pressed-animation
 * flag. Update runs each flagged step every frame, easing values toward their targets, and a step
 * clears its own flag once its convergence test passes. With AnimationEnabled off, each step jumps
 * to its targets in one frame. The ElementInfo setter and ChangeData use the text objects made in
 * Awake.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Platform.Scripts.Animation;
using evvoLin.Platform.Entity;
using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;

internal class SparseTeethSection : MonoBehaviour
{
	/// <summary>
	/// Shader colour on the select-area material; only its alpha changes, to fade the highlight in
	/// and out.
	/// </summary>
	private const string TintColor = "_TintColor";
	/// <summary>
	/// Serves as the convergence tolerance and as the smallest box z scale, so a zero value still
	/// leaves a thin box.
	/// </summary>
	private const float AnimationThreshold = 0.01f;
	/// <summary>
	/// Per-second lerp rate: at 60 fps the factor is 5/60 ≈ 0.083, so each frame closes about 8% of
	/// the remaining gap.
	/// </summary>
	private const float AnimationSpeed = 5f;
	/// <summary>
	/// AlignAmount from 0 to 0.3 moves both boxes back and unrotates them; from 0.3 to 1 only the
	/// male box moves forward.
	/// </summary>
	private const float AlignThreshold = 0.3f;
	private readonly Vector3 mBoxFrontPosition = new Vector3 (0f, 0f, 3.82f);
	private readonly Vector3 mBoxBackPosition = new Vector3 (0f, 0f, 1.3f);
	private readonly Vector3 mBoxGridPosition = new Vector3 (0f, 0f, 0f);
	/// <summary>
	/// X offsets added to the lerped depth position: male boxes use the left one, female boxes the
	/// right one.
	/// </summary>
	private readonly Vector3 mBoxLeftPosition = new Vector3 (-0.93f, 0f, 0f);
	private readonly Vector3 mBoxRightPosition = new Vector3 (-2.33f, 0f, 0f);
	/// <summary>
	/// Shown counts, eased toward the data values so the labels count up or down.
	/// </summary>
	private float mMaleCount = 0;
	private float mFemaleCount = 0;
	/// <summary>
	/// Also used as the gap between a box's top and its count label.
	/// </summary>
	private const float mDigitsTextSize = 0.4f;
	private const float mBoxNormalRotation = 0f;
	private const float mBoxAlignedRotation = 45f;

	public GameObject VerticalLineRoot;
	public GameObject VerticalLine;
	public GameObject SelectArea;
	public GameObject FemaleDigits;
	public GameObject MaleDigits;
	public GameObject FemaleBox;
	public GameObject FemaleBoxLeft;
	public GameObject FemaleBoxRight;
	public GameObject MaleBox;
	public GameObject MaleBoxLeft;
	public GameObject MaleBoxRight;
	public GameObject Button;
	private GameObject mButtonText;
	private GameObject mFemaleText;
	private GameObject mMaleText;
	private bool mPressedAnimationEnabled;
	private bool mDataAnimationEnabled;
	private AnimatedPropertyManual<IEnumerable<float>> mAnimatedMaleAmounts;
	private AnimatedPropertyManual<IEnumerable<float>> mAnimatedFemaleAmounts;
	private Mesh mButtonMesh;
	private Mesh mBoxMesh;
	private Mesh mSelectAreaMesh;
	private Mesh mVerticalLineMesh;
	private List<int> mButtonIndices;
	private List<int> mSelectAreaIndices;
	private SparseTeethGroup mElementInfo;
	private List<evvoLin.Platform.Entity.SparseTeethLegend> mLegendInfo;
	private float mGridScale;
	private float mGridHeight;
	private bool mIsSelected;
	private float mAlignAmount;

	private Vector3 MalePosition
	{
		get
		{
			// Lerp clamps t to 0..1, so alignIn saturates above the threshold and alignOut is 0
			// below it. At 0.15 z is 0.65. At 0.65 alignIn is 1 and alignOut is 0.5, so z is 2.56;
			// x stays at -0.93.
			float alignIn = AlignAmount / AlignThreshold;
			float alignOut = (AlignAmount - AlignThreshold) / (1 - AlignThreshold);
			return mBoxLeftPosition + Vector3.Lerp (Vector3.Lerp (mBoxGridPosition, mBoxBackPosition,
				alignIn), mBoxFrontPosition, alignOut);
		}
	}

	private Vector3 FemalePosition
	{
		get
		{
			// The female box only reaches the back position, z 1.3, and stays there for
			// AlignAmount of 0.3 and above.
			float alignIn = AlignAmount / AlignThreshold;
			return mBoxRightPosition + Vector3.Lerp (mBoxGridPosition, mBoxBackPosition, alignIn);
		}
	}

	private float BoxRotation
	{
		get
		{
			// Gives 45° at AlignAmount 0, 22.5° at 0.15, and 0° from 0.3 up.
			float alignIn = AlignAmount / AlignThreshold;
			return Mathf.Lerp (mBoxAlignedRotation, mBoxNormalRotation, alignIn);
		}
	}

	private Mesh ButtonMesh
	{
		get
		{
			// MeshFilter.mesh gives this object its own mesh instance, so vertex edits here leave
			// the shared asset alone.
			return mButtonMesh != null
				? mButtonMesh
				: mButtonMesh = Button.GetComponent<MeshFilter> ().mesh;
		}
	}

	private Mesh BoxMesh
	{
		get
		{
			// The left male box mesh is the height reference for both boxes: its bounds depth
			// turns a data value into z scale.
			return mBoxMesh != null
				? mBoxMesh
				: mBoxMesh = MaleBoxLeft.GetComponent<MeshFilter> ().mesh;
		}
	}

	private Mesh SelectAreaMesh
	{
		get
		{
			return mSelectAreaMesh != null
				? mSelectAreaMesh
				: mSelectAreaMesh = SelectArea.GetComponent<MeshFilter> ().mesh;
		}
	}

	private Mesh VerticalLineMesh
	{
		get
		{
			return mVerticalLineMesh != null
				? mVerticalLineMesh
				: mVerticalLineMesh = VerticalLine.GetComponent<MeshFilter> ().mesh;
		}
	}

	private List<int> ButtonIndices
	{
		get
		{
			// The front-face vertices lie within 0.05 of z 0. The list is built on first access,
			// before any vertex moves, so the same vertices keep being moved after they leave that
			// band.
			return mButtonIndices != null
				? mButtonIndices
				: mButtonIndices = ButtonMesh.vertices
				.FindIndices (v => Mathf.Abs (v.z) < 0.05f).ToList ();
		}
	}

	private List<int> SelectAreaIndices
	{
		get
		{
			// Built once, like the button list, from the vertices behind z 0.
			return mSelectAreaIndices != null
				? mSelectAreaIndices
				: mSelectAreaIndices = SelectAreaMesh.vertices
				.FindIndices (v => v.z < 0).ToList ();
		}
	}

	public SparseTeethGroup ElementInfo
	{
		get
		{
			return mElementInfo;
		}
		// The last space in the caption becomes a line break; a caption with no space is kept
		// on one line.
		set
		{
			mElementInfo = value;
			int wsIndex = value.Caption.LastIndexOf (' ');
			// For example, "Age group" becomes "<justify=center>Age<br>group".
			string caption = (wsIndex < 0 ? value.Caption : value.Caption.Remove (wsIndex, 1)
				.Insert (wsIndex, "<br>"))
				.Insert (0, "<justify=center>");
			// A caption colour with zero alpha leaves the text material's current colour in place.
			if (ElementInfo.CaptionColor.A != 0)
			{
				mButtonText.GetComponent<Renderer> ().material.color =
					ExtensionHelpers.ToColor (ElementInfo.CaptionColor);
			}
			FlyingText.UpdateObject (mButtonText, caption);
			// Starts ChangeData on the next Update, so the bars and labels move to the new values.
			mDataAnimationEnabled = true;
		}
	}

	public List<evvoLin.Platform.Entity.SparseTeethLegend> LegendInfo
	{
		get
		{
			return mLegendInfo;
		}
		set
		{
			mLegendInfo = value;
		}
	}

	public float GridScale
	{
		get
		{
			return mGridScale;
		}
		set
		{
			mGridScale = value;
		}
	}

	public float GridHeight
	{
		get
		{
			return mGridHeight;
		}
		set
		{
			mGridHeight = value;
			// Scales the root so the line spans the grid height: a mesh 2 units deep and a height
			// of 10 give a y scale of 5.
			VerticalLineRoot.transform.localScale = new Vector3 (1, mGridHeight / VerticalLineMesh.bounds.size.z, 1);
		}
	}

	public bool IsSelected
	{
		get
		{
			return mIsSelected;
		}
		set
		{
			mIsSelected = value;
			mPressedAnimationEnabled = true;
			// Labels are shown at once so they can grow from scale 0. They are hidden only when
			// the release animation finishes.
			if (mIsSelected)
			{
				MaleDigits.SetActive (true);
				FemaleDigits.SetActive (true);
			}
		}
	}

	public float AlignAmount
	{
		get
		{
			return mAlignAmount;
		}
		set
		{
			// Assigning the same value again does not restart the data animation.
			if (mAlignAmount == value)
				return;
			mAlignAmount = value;
			mDataAnimationEnabled = true;
		}
	}

	/// <summary>
	/// When false, every step uses a lerp factor of 1 and so snaps to its target.
	/// </summary>
	public bool AnimationEnabled { get; set; }

	private void Awake ()
	{
		AnimationEnabled = true;
		// The caption and both count labels are made once here and parented. Later code only
		// replaces their text or size.
		mButtonText = FlyingText.GetObject (string.Empty, new Vector3 (0, 0.74f, 0.31f),
			Quaternion.Euler (-10, 180, 0), 0.6f, 0.02f, TextAnchor.UpperCenter);
		mButtonText.SetParent (Button);
		mMaleText = FlyingText.GetObject (string.Empty, new Vector3 (0, 0, 0.1f), Quaternion.Euler (0, 180, 0),
			mDigitsTextSize, 0.1f, TextAnchor.MiddleCenter);
		mMaleText.SetParent (MaleDigits);
		mFemaleText = FlyingText.GetObject (string.Empty, new Vector3 (0, 0, 0.1f), Quaternion.Euler (0, 180, 0),
			mDigitsTextSize, 0.1f, TextAnchor.MiddleCenter);
		mFemaleText.SetParent (FemaleDigits);
		// Each animator drives the six _Amount properties of a right-hand box material.
		mAnimatedMaleAmounts = CreateMaterialAnimator (MaleBoxRight.GetComponent<Renderer> ().material);
		mAnimatedFemaleAmounts = CreateMaterialAnimator (FemaleBoxRight.GetComponent<Renderer> ().material);
	}

	public void Update ()
	{
		// The two material animators tick every frame, even when neither flag is set.
		if (mPressedAnimationEnabled)
			ChangePressedState ();
		if (mDataAnimationEnabled)
			ChangeData ();
		mAnimatedMaleAmounts.Update ();
		mAnimatedFemaleAmounts.Update ();
	}

	private void ChangePressedState ()
	{
		// Pressed pushes the front vertices to z -0.3, tilts the caption to -21°, and brings the
		// highlight alpha and label scale to 1. Released targets are 0, -11°, 0 and 0.
		float targetZ = IsSelected ? -0.3f : 0f;
		int targetRotation = IsSelected ? -21 : -11;
		int targetAlpha = IsSelected ? 1 : 0;
		int targetScale = IsSelected ? 1 : 0;
		float animationTime = AnimationEnabled ? AnimationSpeed * Time.deltaTime : 1f;
		var buttonVertices = ButtonMesh.vertices;
		ButtonIndices.ForEach (i => buttonVertices [i].z =
			Mathf.Lerp (buttonVertices [i].z, targetZ, animationTime));
		ButtonMesh.vertices = buttonVertices;
		var selectAreaVertices = SelectAreaMesh.vertices;
		SelectAreaIndices.ForEach (i => selectAreaVertices [i].z =
			Mathf.Lerp (selectAreaVertices [i].z, targetZ, animationTime));
		SelectAreaMesh.vertices = selectAreaVertices;
		var rotation = mButtonText.transform.localRotation.eulerAngles;
		// eulerAngles are read back in 0..360, so -21 reads as 339. LerpAngle and DeltaAngle take
		// the short way round.
		rotation.x = Mathf.LerpAngle (rotation.x, targetRotation, animationTime);
		mButtonText.transform.localRotation = Quaternion.Euler (rotation);
		var color = SelectArea.GetComponent<Renderer> ().material.GetColor (TintColor);
		color.a = Mathf.Lerp (color.a, targetAlpha, animationTime);
		SelectArea.GetComponent<Renderer> ().material.SetColor (TintColor, color);
		var localScale = MaleDigits.transform.localScale;
		localScale.x = localScale.y = localScale.z =
			Mathf.Lerp (localScale.x, targetScale, animationTime);
		MaleDigits.transform.localScale = FemaleDigits.transform.localScale = localScale;
		// Only vertices and caption tilt are tested. Alpha and label scale stop where they are
		// once this passes.
		if (ButtonIndices.All (i => Mathf.Abs (buttonVertices [i].z - targetZ) < AnimationThreshold) &&
		    SelectAreaIndices.All (i => Mathf.Abs (selectAreaVertices [i].z - targetZ) < AnimationThreshold) &&
		    Mathf.Abs (Mathf.DeltaAngle (rotation.x, targetRotation)) < AnimationThreshold)
		{
			mPressedAnimationEnabled = false;
			// Hiding waits until release has converged, so the labels shrink visibly first.
			if (!IsSelected)
			{
				MaleDigits.SetActive (false);
				FemaleDigits.SetActive (false);
			}
		}
	}

	private void ChangeData ()
	{
		float animationTime = AnimationEnabled ? AnimationSpeed * Time.deltaTime : 1f;
		// Positions are eased once and passed on, so UpdateText tests the same positions that
		// UpdatePositions applies.
		var malePosition = MaleBox.transform.localPosition;
		malePosition = Vector3.Lerp (malePosition, MalePosition, animationTime);
		var femalePosition = FemaleBox.transform.localPosition;
		femalePosition = Vector3.Lerp (femalePosition, FemalePosition, animationTime);
		// ElementAtOrDefault gives null for a missing entry, which counts as 0 for scale and text.
		var maleValue = ElementInfo.SparseTeethValue.ElementAtOrDefault (0);
		var femaleValue = ElementInfo.SparseTeethValue.ElementAtOrDefault (1);
		float value1 = maleValue != null ? maleValue.Value : 0;
		float value2 = femaleValue != null ? femaleValue.Value : 0;
		// Scale runs before positions so that label placement uses this frame's box height.
		UpdateScale (animationTime, value1, value2);
		UpdateRotation (animationTime);
		UpdatePositions (malePosition, femalePosition);
		UpdateText (animationTime, value1, value2, malePosition, femalePosition);
		UpdateColors (maleValue, femaleValue);
	}

	private void UpdatePositions (Vector3 malePosition, Vector3 femalePosition)
	{
		MaleBox.transform.localPosition = malePosition;
		FemaleBox.transform.localPosition = femalePosition;
		// A label sits above its box top at box height, which is mesh depth times z scale, plus
		// the text size. A depth of 1 and a scale of 3 put it at y 3.4.
		MaleDigits.transform.localPosition = malePosition + new Vector3 (0,
			(BoxMesh.bounds.size.z * MaleBox.transform.localScale.z) + mDigitsTextSize, 0);
		FemaleDigits.transform.localPosition = femalePosition + new Vector3 (0,
			(BoxMesh.bounds.size.z * FemaleBox.transform.localScale.z) + mDigitsTextSize, 0);
	}

	private void UpdateScale (float animationTime, float value1, float value2)
	{
		var scale = MaleBox.transform.localScale;
		// Target z scale is GridScale × value ÷ mesh depth. GridScale 0.1, value 40 and depth 2
		// give 2, and the result is never below 0.01.
		scale.z = Mathf.Max (Mathf.Lerp (scale.z, GridScale * value1 / BoxMesh.bounds.size.z, animationTime),
			AnimationThreshold);
		MaleBox.transform.localScale = scale;
		scale = FemaleBox.transform.localScale;
		scale.z = Mathf.Max (Mathf.Lerp (scale.z, GridScale * value2 / BoxMesh.bounds.size.z, animationTime),
			AnimationThreshold);
		FemaleBox.transform.localScale = scale;
	}

	private void UpdateRotation (float animationTime)
	{
		var boxRotation = MaleBox.transform.localRotation.eulerAngles;
		// BoxRotation stays within 0..45, so a plain Lerp on the y angle is enough here.
		boxRotation.y = Mathf.Lerp (boxRotation.y, BoxRotation, animationTime);
		MaleBox.transform.localRotation = Quaternion.Euler (boxRotation);
		boxRotation = FemaleBox.transform.localRotation.eulerAngles;
		boxRotation.y = Mathf.Lerp (boxRotation.y, BoxRotation, animationTime);
		FemaleBox.transform.localRotation = Quaternion.Euler (boxRotation);
	}

	private void UpdateText (float animationTime, float value1, float value2, Vector3 malePosition, Vector3 femalePosition)
	{
		// Counts ease as floats and are rounded for display, so labels step through intermediate
		// integers.
		mMaleCount = Mathf.Lerp (mMaleCount, value1, animationTime);
		mFemaleCount = Mathf.Lerp (mFemaleCount, value2, animationTime);
		int intMaleCount = Mathf.RoundToInt (mMaleCount);
		int intFemaleCount = Mathf.RoundToInt (mFemaleCount);
		string maleCount = intMaleCount.ToString (CultureInfo.InvariantCulture);
		string femaleCount = intFemaleCount.ToString (CultureInfo.InvariantCulture);
		// Labels of up to five digits get size 0.4, equal to mDigitsTextSize. Six digits give
		// 0.333, so longer numbers shrink.
		mMaleText.GetComponent<TextObjectData> ().Size = 2.0f / Mathf.Max (maleCount.Length, 5);
		mFemaleText.GetComponent<TextObjectData> ().Size = 2.0f / Mathf.Max (femaleCount.Length, 5);
		FlyingText.UpdateObject (mMaleText, maleCount);
		FlyingText.UpdateObject (mFemaleText, femaleCount);
		// Ends the data animation when both rounded labels equal their values and both boxes are
		// within the tolerance of their target positions.
		if (intMaleCount == value1 && intFemaleCount == value2 &&
		    (malePosition - MalePosition).magnitude < AnimationThreshold &&
		    (femalePosition - FemalePosition).magnitude < AnimationThreshold)
			mDataAnimationEnabled = false;
	}

	private void UpdateColors (SparseTeethValue maleValue, SparseTeethValue femaleValue)
	{
		// Both values are needed. With either missing, colours and amounts keep their last state.
		if (maleValue == null || femaleValue == null)
			return;
		// The legend is matched by Key. Its colour fills _Color0 on the left box, and also on the
		// right box when there are no subvalues. Otherwise subvalue i sets _Color{i} from its
		// matching sublegend, and unmatched slots keep their colour.
		evvoLin.Platform.Entity.SparseTeethLegend maleLegend = LegendInfo.FirstOrDefault (l => l.Key == maleValue.Key);
		if (maleLegend != null)
		{
			var maleColor = ExtensionHelpers.ToColor (maleLegend.ColorARGB);
			MaleBoxLeft.GetComponent<Renderer> ().material.SetColor ("_Color0", maleColor);
			if (maleValue.SparseTeethSubvalue.Count == 0)
				MaleBoxRight.GetComponent<Renderer> ().material.SetColor ("_Color0", maleColor);
			else
				maleValue.SparseTeethSubvalue.ForEach ((v, i) =>
				{
					var sublegend = maleLegend.SparseTeethSubLegend.FirstOrDefault (l => l.Key == v.Key);
					if (sublegend != null)
						MaleBoxRight.GetComponent<Renderer> ().material.SetColor ("_Color" + i,
							sublegend.ColorARGB.ToColor ());
				});
		}
		evvoLin.Platform.Entity.SparseTeethLegend femaleLegend = LegendInfo.FirstOrDefault (l => l.Key == femaleValue.Key);
		if (femaleLegend != null)
		{
			var femaleColor = ExtensionHelpers.ToColor (femaleLegend.ColorARGB);
			FemaleBoxLeft.GetComponent<Renderer> ().material.SetColor ("_Color0", femaleColor);
			if (femaleValue.SparseTeethSubvalue.Count == 0)
				FemaleBoxRight.GetComponent<Renderer> ().material.SetColor ("_Color0", femaleColor);
			else
				femaleValue.SparseTeethSubvalue.ForEach ((v, i) =>
				{
					var sublegend = femaleLegend.SparseTeethSubLegend.FirstOrDefault (l => l.Key == v.Key);
					if (sublegend != null)
						FemaleBoxRight.GetComponent<Renderer> ().material.SetColor ("_Color" + i,
							sublegend.ColorARGB.ToColor ());
				});
		}
		// Six slots match the six _Amount properties. With no subvalues this gives [1,0,0,0,0,0],
		// one colour for the whole box. Subvalues 0.3 and 0.7 give [0.3,0.7,0,0,0,0], and
		// subvalues past six are dropped.
		var malePercents = Enumerable.Range (0, 6)
			.Select (i =>
			{
				var sub = maleValue.SparseTeethSubvalue.ElementAtOrDefault (i);
				return sub == null
					? (maleValue.SparseTeethSubvalue.Count == 0 && i == 0 ? 1 : 0)
					: sub.Value;
			}).ToList ();
		var femalePercents = Enumerable.Range (0, 6)
			.Select (i =>
			{
				var sub = femaleValue.SparseTeethSubvalue.ElementAtOrDefault (i);
				return sub == null
					? (femaleValue.SparseTeethSubvalue.Count == 0 && i == 0 ? 1 : 0)
					: sub.Value;
			}).ToList ();
		// Setting the target lets the animator ease in its Update; setting the current value
		// applies the amounts at once.
		if (AnimationEnabled)
		{
			mAnimatedMaleAmounts.TargetValue = malePercents;
			mAnimatedFemaleAmounts.TargetValue = femalePercents;
		}
		else
		{
			mAnimatedMaleAmounts.CurrentValue = malePercents;
			mAnimatedFemaleAmounts.CurrentValue = femalePercents;
		}
	}

	private AnimatedPropertyManual<IEnumerable<float>> CreateMaterialAnimator (Material mat)
	{
		// Reads and writes six shader floats, with missing entries written as 0, and lerps
		// pairwise. Zip stops at the shorter list.
		return new AnimatedPropertyManual<IEnumerable<float>> (
			() => Enumerable.Range (0, 6).Select (i => mat.GetFloat ("_Amount" + i)).ToList (),
			f => Enumerable.Range (0, 6).ForEach (i => mat.SetFloat ("_Amount" + i, f.ElementAtOrDefault (i))),
			(starts, ends, time) => starts.Zip (ends, (start, end) => Mathf.Lerp (start, end, time)));
	}

	private static UnityEngine.Color GetColorFromEnum (evvoLin.Platform.Entity.Color colorEnum)
	{
		// Two colours get local values here; every other enum value goes to the shared helper.
		switch (colorEnum)
		{
		case evvoLin.Platform.Entity.Color.DarkCyan:
			return new Color32 (0, 233, 255, 255);
		case evvoLin.Platform.Entity.Color.Magenta:
			return new Color32 (255, 134, 216, 255);
		default:
			return StaticHelpers.GetColorFromEnum (colorEnum);
		}
	}
}
