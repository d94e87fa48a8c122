using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class OrganumFactGraph: MonoBehaviour
{
	public OrganumPushButton ButtonPrefab;
	public OrganumColumn ColumnPrefab;
	public int ColumnCount;
	public float ColumnSize;
	public float ColumnPadding;
	public float CaptionSize;
	public float FontOffset;
	public Color FontColor;
	public float FontSize;
	public float LineWidth;
	public Material LineMaterial;
	public float Height;
	public Material FrameMaterial;
	public float LeftFrameSize;
	public float RightFrameSize;

	private OrganFact mData;
	private float mMaxValue;
	private float mMinValue;
	private float mLength;
	private Color mColor;
	private List<OrganumColumn> mColumns;
	private Transform mRoot;
	private float mLeftBorder;
	private float mRightBorder;
	private List<OrganumPushButton> mButtons;
	private Dictionary<double, GameObject> mLines;
	private Dictionary<double, GameObject> mAxisTexts;
	private double mStepSize;
	private bool mScaledIn;
	public float StepSizeThreshold = 2.0f;
	public double ScaledMaxMultiplier = 0.1f;
	private float mCurrentScale = 1;

	public List<OrganumColumn> Columns { get { return mColumns; } }

	public string Key { get { return mData.Key; } }

	public Color Color { get { return mColor; } }

	public float Move
	{
		set
		{
			Vector3 position = mRoot.localPosition;
			position.x = value;
			mRoot.localPosition = position;

			mColumns.ForEach((c) =>
			{
				c.SetActive(c.transform.localPosition.x + value > mLeftBorder && c.transform.localPosition.x + value < mRightBorder);
			});
		}
	}

	public void Init(OrganFact data, OrganumControl control)
	{
		mColumns = new List<OrganumColumn>();
		mLines = new Dictionary<double, GameObject>();
		mAxisTexts = new Dictionary<double, GameObject>();

		mData = data;
		mMaxValue = data.Axis.ToValue;
		mMinValue = mMaxValue;
		mLength = (ColumnPadding + ColumnSize) * ColumnCount;
		mColor = data.ColorARGB.ToColor();

		mLeftBorder = -ColumnSize * 0.5f;
		mRightBorder = mLength + ColumnSize * 0.5f;

		{
			GameObject root = new GameObject("root");
			root.SetParent(gameObject, true);
			mRoot = root.transform;
		}

		mRoot.localScale = new Vector3(1, Height, 1);

		UpdateAxis();

		{
			TextOptions2D captionOptions = new TextOptions2D();
			captionOptions.Alignment = TextAlignment.Right;
			captionOptions.Color = FontColor;
			captionOptions.LineSpacing = 0.67f;
			captionOptions.Anchor = TextAnchor.MiddleCenter;
			captionOptions.Size = CaptionSize * 0.67f;
			GameObject caption = TextFactory.GetText(data.Title, Vector3.zero, Quaternion.identity, captionOptions, false);

			caption.SetParent(gameObject, true);
			caption.transform.localPosition = new Vector3(mLength * 0.5f, -CaptionSize * 0.5f, FontOffset);
		}

		{
            GameObject container = GameObject.CreatePrimitive(PrimitiveType.Cube);
            GameObject.Destroy(container.GetComponent<Collider>());
			container.SetParent(gameObject, true);
			container.transform.localPosition = new Vector3(mLength * 0.5f, -CaptionSize * 0.5f, ColumnSize * 0.5f);
			container.transform.localScale = new Vector3(mLength, CaptionSize, ColumnSize);
			container.GetComponent<Renderer>().sharedMaterial = FrameMaterial;
		}

		{
            GameObject container = GameObject.CreatePrimitive(PrimitiveType.Cube);
            container.SetParent(gameObject, true);
			container.transform.localPosition = new Vector3(-LeftFrameSize * 0.5f, (Height - CaptionSize) * 0.5f, ColumnSize * 0.5f);
			container.transform.localScale = new Vector3(LeftFrameSize, CaptionSize + Height, ColumnSize);
			container.GetComponent<Renderer>().sharedMaterial = FrameMaterial;
			InputMaster.Instance.AddPointDragEventHandler(container.GetComponent<Collider>(), ScaleAxis);
		}

		{
            GameObject container = GameObject.CreatePrimitive(PrimitiveType.Cube);
            GameObject.Destroy(container.GetComponent<Collider>());
			container.SetParent(gameObject, true);
			container.transform.localPosition = new Vector3(mLength + RightFrameSize * 0.5f, (Height - CaptionSize) * 0.5f, ColumnSize * 0.5f);
			container.transform.localScale = new Vector3(RightFrameSize, CaptionSize + Height, ColumnSize);
			container.GetComponent<Renderer>().sharedMaterial = FrameMaterial;
		}

		mButtons = new List<OrganumPushButton>();
		{
			OrganumPushButton btn = Instantiate(ButtonPrefab);
			btn.gameObject.SetParent(gameObject, true);
			btn.transform.localPosition = new Vector3(mLength + RightFrameSize * 0.5f, Height * 0.1f, 0);
			btn.transform.localScale = new Vector3(RightFrameSize, RightFrameSize, RightFrameSize);
			OrganumPushButton descSortBtn = btn;
			btn.Init(mColor, OrganumPushButton.ButtonIconType.SortDesc, () => 
            {
				control.Sort(false, mData.Key, descSortBtn);
			});
			mButtons.Add(btn);
		}

		{
			OrganumPushButton btn = Instantiate(ButtonPrefab);
			btn.gameObject.SetParent(gameObject, true);
			btn.transform.localPosition = new Vector3(mLength + RightFrameSize * 0.5f, Height * 0.5f, 0);
			btn.transform.localScale = new Vector3(RightFrameSize, RightFrameSize, RightFrameSize);
			OrganumPushButton ascSortBtn = btn;
			btn.Init(mColor, OrganumPushButton.ButtonIconType.SortAsc, () => 
            {
				control.Sort(true, mData.Key, ascSortBtn);
			});
			mButtons.Add(btn);
		}

		{
			OrganumPushButton btn = Instantiate(ButtonPrefab);
			btn.gameObject.SetParent(gameObject, true);
			btn.transform.localPosition = new Vector3(mLength + RightFrameSize * 0.5f, Height * 0.9f, 0);
			btn.transform.localScale = new Vector3(RightFrameSize, 1.2f * RightFrameSize, RightFrameSize);
			btn.Init(mColor, OrganumPushButton.ButtonIconType.Scale, ToggleScale);
			mButtons.Add(btn);
		}
	}

	void ToggleScale()
	{
		float scale = 1;
		if (!mScaledIn)
		{
			double scaledMaxValue = mMaxValue * ScaledMaxMultiplier;
			float maxSkippedColumnsCount = mColumns.Count * 0.2f;
			float scaledMax = mColumns.OrderByDescending(c => c.Value)
					.SkipWhile((c, i) => c.Value > scaledMaxValue && i < maxSkippedColumnsCount)
					.Max(c => c.Value);

			scale = mMaxValue / scaledMax;
		}
		SetScale(scale);
		mScaledIn = !mScaledIn;
	}

	void ScaleAxis(Collider col, InputMaster.PointerDragArgs args)
	{
		Plane plane = new Plane(Vector3.back, transform.position);
		Vector3 currentPosition = args.ScreenPosition;
		Vector3 previousPosition = args.ScreenPosition - args.ScreenPositionDelta;
		Camera cam = InputMaster.Instance.CurrentCamera;
		Ray currentRay = cam.ScreenPointToRay(currentPosition);
		Ray previousRay = cam.ScreenPointToRay(previousPosition);
		float currentEnter;
		float previousEnter;
		if (!plane.Raycast(currentRay, out currentEnter) || !plane.Raycast(previousRay, out previousEnter))
			return;
		
		Vector3 currentPoint = currentRay.GetPoint(currentEnter);
		Vector3 previousPoint = previousRay.GetPoint(previousEnter);
		Vector3 currentVector = currentPoint - transform.position;
		Vector3 previousVector = previousPoint - transform.position;

		if (currentVector.y < 0 || previousVector.y < 0)
			return;

		SetScale(mCurrentScale * currentVector.y / previousVector.y);
	}

	void SetScale(float scale)
	{
		mCurrentScale = Mathf.Clamp(scale, 1, mMaxValue / mMinValue);
		mColumns.ForEach((c) => c.SetMaxValue(mMaxValue / mCurrentScale));
		UpdateAxis();
	}

	public void DeselectSortButtons()
	{
		mButtons.ForEach(b => b.IsPushed = false);
	}

	public void ApplyOrder(List<int> orderList)
	{
		orderList.ForEach((i, j) =>
		{
			mColumns[i].transform.localPosition = new Vector3((j + 0.5f) * (ColumnSize + ColumnPadding), 0, ColumnSize * 0.5f);
		});
	}

	public void AddItem(OrganValue benefitValue, string benefitId)
	{
		OrganumColumn column = Instantiate(ColumnPrefab);
		column.gameObject.SetParent(mRoot, true);
		column.Init(benefitValue, benefitId, mMaxValue, ColumnSize, mColumns.Count < ColumnCount, mColor);
		Transform transform = column.transform;
		transform.localPosition = new Vector3((mColumns.Count + 0.5f) * (ColumnSize + ColumnPadding), 0, ColumnSize * 0.5f);
		mMinValue = Mathf.Clamp(mMinValue, 1, column.Value);
		mColumns.Add(column);
	}

	void UpdateAxis()
	{
		int axisIntervalsCount;
		double axisIntervalsStep;

		float maxValue = mMaxValue / mCurrentScale;

		YAxisCalculatorParameters parameters = new YAxisCalculatorParameters();
		parameters.MaxValue = maxValue;
		parameters.MinIntervalCount = 4;
		parameters.MaxIntervalCount = 6;
		YAxisCalculator.CalculateValuesFromData(parameters, out axisIntervalsCount, out axisIntervalsStep);

		double stepRatio = axisIntervalsStep / mStepSize;
		if (stepRatio > StepSizeThreshold || stepRatio < 1 / StepSizeThreshold)
			mStepSize = axisIntervalsStep;

		mLines.Values.ForEach((line) => GameObject.Destroy(line));
		mLines.Clear();

		mAxisTexts.Values.ForEach((text) => GameObject.Destroy(text));
		mAxisTexts.Clear();

		TextOptions2D textOptions = new TextOptions2D();
		textOptions.Alignment = TextAlignment.Right;
		textOptions.Anchor = TextAnchor.MiddleCenter;
		textOptions.Color = FontColor;
		textOptions.Size = FontSize;
		textOptions.LineSpacing = 0.67f;
		int i = 0;
		for (double y = 0; y <= maxValue; y += mStepSize)
		{
#if UNITY_5_4_OR_NEWER
            GameObject line = GameObject.CreatePrimitive(PrimitiveType.Cylinder);
#else
        	GameObject line = GameObject.CreatePrimitive(PrimitiveType.Cube);
#endif
            line.SetParent(gameObject, true);
			line.GetComponent<Renderer>().sharedMaterial = LineMaterial;
			GameObject.Destroy(line.GetComponent<Collider>());
			Transform t = line.transform;
			t.localPosition = new Vector3(mLength * 0.5f, 0, ColumnSize);
			t.localRotation = Quaternion.identity;
			t.localScale = new Vector3(mLength, LineWidth / axisIntervalsCount, 1);
			mLines.Add(y, line);

			GameObject text = TextFactory.GetText(y + " ", Vector3.zero, Quaternion.identity, textOptions, false);
			text.SetParent(gameObject, true);
			t = text.transform;
			t.localPosition = new Vector3(-ColumnPadding, 0, FontOffset);
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			mAxisTexts.Add(y, text);
			i++;
		}

		foreach (KeyValuePair<double, GameObject> pair in mLines)
		{
			Vector3 pos = pair.Value.transform.localPosition;
			pos.y = (float) (pair.Key * mCurrentScale * Height / mMaxValue);
			pair.Value.transform.localPosition = pos;
		}
		foreach (KeyValuePair<double, GameObject> pair in mAxisTexts)
		{
			Vector3 pos = pair.Value.transform.localPosition;
			pos.y = (float)(pair.Key * mCurrentScale * Height / mMaxValue);
			pair.Value.transform.localPosition = pos;
		}
	}
}
