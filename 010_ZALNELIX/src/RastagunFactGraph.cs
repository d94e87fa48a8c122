/*
 * Builds a 3D chart under its game object from a RastagunFact: a background, horizontal axis lines
 * with labels, header and title texts, frame cubes, one checker button per RastagunCheck entry and
 * a description panel. Init must run first, because it creates the root transform, the column and
 * order lists, the chart length and the visible borders that AddItem, ApplyOrder, Padding and Move
 * use. Columns sit under the root, in slots spaced by ColumnSize plus the current padding. Move
 * slides the root sideways and hides columns that leave the visible band. Select fills the
 * description panel from a column, and SetActiveSubfact pushes one on/off state to every column,
 * the description and the matching checker.
 */
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class RastagunFactGraph : MonoBehaviour
{
	public RastagunColumnDescription DescriptionPrefab;
	public RastagunColumn ColumnPrefab;
	public RastagunButton CheckerPrefab;

	/// <summary>
	/// Number of column slots that set the chart length; AddItem also tells each column whether it
	/// falls within this count.
	/// </summary>
	public int ColumnCount;

	public float ColumnSize, ColumnPadding, ColumnExpandedPadding;
	public float CaptionSize;
	public string FontName;
	public float FontOffset;
	public Color FontColor;
	public float FontSize;

	public float LineWidth;
	public Material LineMaterial;
	public Material LineGlassMaterial;

	public float Height;
	public Material FrameMaterial;
	public float LeftFrameSize, RightFrameSize;

	public Material BackMaterial, TitleBackMaterial;

	/// <summary>
	/// Normalized height (0..1) of the zero axis line. It is set only when the axis starts below
	/// zero and otherwise stays 0.
	/// </summary>
	RastagunFact mData;
	float mZeroPositon;
	float mMaxValue;
	float mNegativeMaxValue;
	/// <summary>
	/// Width of ColumnCount slots at the base padding, e.g. size 1, padding 0.5, count 4 gives 6.
	/// </summary>
	float mLength;
	private string mSelectedKey = string.Empty;
	/// <summary>
	/// Returns the first subfact whose ID equals key, or null when none matches.
	/// </summary>
	public evvoLin.Platform.Entity.RastagunSubFact GetSubfactSettings(string key)
	{
		return this.mData.RastagunSubFact.FirstOrDefault(v => v.ID == key);
	}

	List<RastagunColumn> mColumns;

	Transform mRoot;

	/// <summary>
	/// Horizontal range in which a column counts as visible, reaching half a column past each end,
	/// e.g. -0.5 to 6.5 for a length of 6 and a column size of 1.
	/// </summary>
	float mLeftBorder, mRightBorder;
	
	List<RastagunButton> mCheckers;

	public List<RastagunButton> Checkers
	{
		get
		{
			return mCheckers;
		}
	}

	public List<RastagunColumn> Columns
	{
		get
		{
			return mColumns;
		}
	}

	float mCurrentPadding;
	List<int> mOrderList;

	public float Move
	{
		set
		{
			var v = mRoot.localPosition;
			v.x = value;
			mRoot.localPosition = v;
			
			// A column stays active only while its shifted x lies strictly inside the borders. A
			// column at 0.75 stays visible at Move -1 (x becomes -0.25) and is hidden at Move -1.5
			// (x becomes -0.75).
			mColumns.ForEach(c => c.SetActive(c.transform.localPosition.x + value > mLeftBorder && c.transform.localPosition.x + value < mRightBorder));
		}
	}

	RastagunColumnDescription mDesc;
	public void Init(RastagunFact data, System.Action<evvoLin.Platform.Entity.Event> raiser)
	{
		mData = data;
		mMaxValue = data.Axis.ToValue;

		mLength = (ColumnPadding + ColumnSize) * ColumnCount;
		mColumns = new List<RastagunColumn>();
		mLeftBorder = -ColumnSize * 0.5f;
		mRightBorder = mLength + ColumnSize * 0.5f;
		mCurrentPadding = ColumnPadding;
		mOrderList = new List<int>();

		TextOptions2D options = new TextOptions2D();
		options.Alignment = TextAlignment.Right;
		options.Anchor = TextAnchor.MiddleRight;
		options.Color = FontColor;
		options.Size = FontSize;
		options.LineSpacing = 0.67f;

		var rootGo = new GameObject("root");
		rootGo.SetParent(gameObject, moveToLayer: true);
		mRoot = rootGo.transform;
		// Columns are children of this root and inherit its vertical scale by Height.
		mRoot.localScale = new Vector3(1, Height, 1);
		var back = GameObject.CreatePrimitive(PrimitiveType.Cube);
		GameObject.Destroy(back.GetComponent<Collider>());
		back.SetParent(gameObject, moveToLayer: true);
		back.transform.localPosition = new Vector3(0.5f * mLength, 0.5f * Height, ColumnSize);
		back.transform.localScale = new Vector3(mLength, Height, ColumnSize);
		back.GetComponent<Renderer>().sharedMaterial = BackMaterial;
		// Reading material gives this renderer its own instance, so lowering its queue by 2 draws
		// the background before the axis lines, which are lowered by 1.
		back.GetComponent<Renderer>().material.renderQueue -= 2;

		var axisBelowZero = data.Axis.FromValue < 0;

		foreach (var axisValue in data.Axis.AxisValue)
		{
			var title = axisValue.Title;
			var value = axisValue.Value;
			// No line or label is drawn at the top value.
			if (value == data.Axis.ToValue) continue;
			// Normalized height of this value, e.g. From -50, To 100, value 0 gives 50/150 =
			// 0.333.
			float p = (value - data.Axis.FromValue) /
				(data.Axis.ToValue - data.Axis.FromValue);

			var line = GameObject.CreatePrimitive(PrimitiveType.Cube);
			line.SetParent(gameObject, moveToLayer: true);
			line.GetComponent<Renderer>().sharedMaterial = LineMaterial;
			line.GetComponent<Renderer>().material.renderQueue--;
			GameObject.Destroy(line.GetComponent<Collider>());
			var tr = line.transform;
			tr.localPosition = new Vector3(0.5f * mLength, p * Height, ColumnSize);
			tr.localRotation = Quaternion.identity;
			// Line thickness shrinks as the number of axis values grows.
			tr.localScale = new Vector3(mLength, LineWidth / data.Axis.AxisValue.Count, 1);

			// The glass quad and the recorded zero position exist only for the zero line of an
			// axis that reaches below zero.
			if (axisBelowZero && axisValue.Value == 0f)
			{
				mZeroPositon = p;

				var glass = GameObject.CreatePrimitive(PrimitiveType.Quad);
				glass.SetParent(gameObject, moveToLayer: true);
				glass.GetComponent<Renderer>().sharedMaterial = LineGlassMaterial;
				glass.GetComponent<Renderer>().material.renderQueue--;
				GameObject.Destroy(glass.GetComponent<Collider>());
				var glassTransform = glass.transform;
				glassTransform.localPosition = new Vector3(0.5f * mLength, p * Height, ColumnSize * 0.5f);
				glassTransform.localRotation = Quaternion.identity;
				glassTransform.localScale = new Vector3(mLength, LineWidth / data.Axis.AxisValue.Count, ColumnSize);
			}

			var text = TextFactory.GetText(title + " ", Vector3.zero, Quaternion.identity, options);
			text.SetParent(gameObject, moveToLayer: true);
			tr = text.transform;
			// Labels are right-anchored just left of the chart at -ColumnPadding.
			tr.localPosition = new Vector3(-ColumnPadding, p * Height, FontOffset);
			tr.localRotation = Quaternion.identity;
			tr.localScale = Vector3.one;
		}

		// The same options object is reused, so these changes carry over to the title text below.
		options.Anchor = TextAnchor.UpperRight;
		options.Size = FontSize * 0.6f;
		options.Font = FontName;

		var headerText = TextFactory.GetText(data.Axis.Title, Vector3.zero, Quaternion.identity, options);
		headerText.SetParent(gameObject, moveToLayer: true);
		headerText.transform.localPosition = new Vector3(-ColumnPadding, Height - ColumnPadding, FontOffset);
		headerText.transform.localRotation = Quaternion.identity;
		headerText.transform.localScale = Vector3.one;

		options.Anchor = TextAnchor.UpperCenter;
		options.Size = CaptionSize;
		// A title color with zero alpha falls back to white.
		options.Color = data.TitleColorARGB.A == 0 ? Color.white : data.TitleColorARGB.ToColor();
		var titleText = TextFactory.GetText(data.Title, Vector3.zero, Quaternion.identity, options);
		titleText.SetParent(gameObject, moveToLayer: true);
		titleText.transform.localPosition = new Vector3(mLength * 0.5f, Height, FontOffset);

		// Raises the title's queue so it draws after the background and lines.
		titleText.GetComponent<Renderer>().material.renderQueue += 10;

		var sub = GameObject.CreatePrimitive(PrimitiveType.Cube);
		GameObject.Destroy(sub.GetComponent<Collider>());
		sub.SetParent(gameObject, moveToLayer: true);
		sub.transform.localPosition = new Vector3(mLength * 0.5f, -CaptionSize * 0.5f, ColumnSize * 0.5f);
		sub.transform.localScale = new Vector3(mLength, CaptionSize, ColumnSize);
		sub.GetComponent<Renderer>().sharedMaterial = FrameMaterial;

		var left = GameObject.CreatePrimitive(PrimitiveType.Cube);
		GameObject.Destroy(left.GetComponent<Collider>());
		left.SetParent(gameObject, moveToLayer: true);
		// Side frames run from -CaptionSize up to Height, so their center is (Height -
		// CaptionSize) / 2 and their height is CaptionSize + Height.
		left.transform.localPosition = new Vector3(-LeftFrameSize * 0.5f, (Height - CaptionSize) * 0.5f, ColumnSize * 0.5f);
		left.transform.localScale = new Vector3(LeftFrameSize, CaptionSize + Height, ColumnSize);
		left.GetComponent<Renderer>().sharedMaterial = FrameMaterial;

		var right = GameObject.CreatePrimitive(PrimitiveType.Cube);
		GameObject.Destroy(right.GetComponent<Collider>());
		right.SetParent(gameObject, moveToLayer: true);
		right.transform.localPosition = new Vector3(mLength + RightFrameSize * 0.5f, (Height - CaptionSize) * 0.5f, ColumnSize * 0.5f);
		right.transform.localScale = new Vector3(RightFrameSize, CaptionSize + Height, ColumnSize);
		right.GetComponent<Renderer>().sharedMaterial = FrameMaterial;

		mCheckers = new List<RastagunButton>();
		var i = 0;
		foreach (var f in data.RastagunCheck)
		{
			var checker = (RastagunButton)Instantiate(CheckerPrefab);
			checker.gameObject.SetParent(gameObject, moveToLayer: true);
			// Checkers stack downward beside the right frame, the i-th one at Height -
			// RightFrameSize * (i + 1).
			checker.transform.localPosition = new Vector3(mLength + RightFrameSize * 1.5f, Height - RightFrameSize * (i + 1), 0);
			checker.transform.localScale = new Vector3(RightFrameSize, RightFrameSize, RightFrameSize);
			checker.Init(f.Title, f.ColorARGB.ToColor(), f.Event, raiser, f.Checked, f.SubFactID);
			checker.gameObject.SetActive(!data.HideCheckers);
			mCheckers.Add(checker);
			i++;
		}

		mDesc = (RastagunColumnDescription)Instantiate(DescriptionPrefab, Vector3.zero, Quaternion.identity);
		mDesc.gameObject.SetParent(gameObject, moveToLayer: true);
		mDesc.transform.localPosition = new Vector3(0, Height, 0);
		mDesc.transform.localScale = new Vector3(1, 1, 1);
		// The panel starts with no column data, only the fact data.
		mDesc.SetData(null, data);
	}

	public List<RastagunButton> GetSelectedCheckers()
	{
		return mCheckers.Where(b => b.Clicked).ToList();
	}

	public void Select(string key)
	{
		// Deselect hides the description whatever key it is given. When no column matches, the
		// panel stays hidden, but the key is still recorded.
		Deselect(mSelectedKey);
		var column = mColumns.FirstOrDefault(v => v.Key == key);
		if(column != null)
		{
			mDesc.SetData(column.Data, column.FactData);
			mDesc.SetActive(true);
		}
		
		mSelectedKey = key;
	}

	public void Deselect(string key)
	{
		mDesc.SetActive(false);
	}

	public bool GetSubfactState(string key)
	{
		// First throws InvalidOperationException when no checker has this key.
		var button = mCheckers.First(v => v.Key == key);
		return button.Clicked;
	}

	public void SetActiveSubfact(string key, bool active)
	{
		// Columns, the description and the checker button all receive the same state, which keeps
		// them in step.
		mColumns.ForEach(v => v.SetActiveCell(key, active));

			mDesc.SetActiveCell(key, active);
			var button = mCheckers.First(v => v.Key == key);
			button.Clicked = active;
		
	}

	public void Padding(float time)
	{
		// Mathf.Lerp clamps time to 0..1, so the padding stays between the two settings. Columns
		// are then placed again in the stored order.
		mCurrentPadding = Mathf.Lerp(ColumnPadding, ColumnExpandedPadding, time);
		ApplyOrder(mOrderList);
	}

	public void ApplyOrder(List<int> orderList)
	{
		// Each column is placed at x = (slot + 0.5) * (ColumnSize + mCurrentPadding), e.g. slot 2
		// with size 1 and padding 0.5 gives 3.75.
		orderList.ForEach((int i, int j) => mColumns[i].transform.localPosition = new Vector3((j + 0.5f) * (ColumnSize + mCurrentPadding), 0, ColumnSize * 0.5f));
		// The list is kept so that Padding can place the columns again later.
		mOrderList = orderList;
	}

	public void AddItem(evvoLin.Platform.Entity.RastagunColumn data, string key)
	{
		var column = (RastagunColumn)Instantiate(ColumnPrefab);
		column.gameObject.SetParent(mRoot, moveToLayer: true);
		// The column receives the zero position, the axis maximum, its size, the chart length and
		// whether it is among the first ColumnCount columns.
		column.Init(data, mData, key, mZeroPositon, mMaxValue, ColumnSize, mLength, mColumns.Count < ColumnCount);
		var tr = column.transform;
		// A new column takes the next slot at the current padding.
		tr.localPosition = new Vector3((mColumns.Count + 0.5f) * (ColumnSize + mCurrentPadding), 0, ColumnSize * 0.5f);
		
		// The order entry equals the new column's index, so added columns keep their slot until
		// ApplyOrder changes it.
		mOrderList.Add(mColumns.Count);
		mColumns.Add(column);
	}
}
