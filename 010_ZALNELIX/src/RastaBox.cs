/*
 * Draws one labelled group of bars in a horizontally scrolling chart and shows or hides its parts
 * depending on whether the group lies inside the 0 to 1 window. The window is measured as this
 * object's local x plus its parent's local x. SetData must be called first: it stores the point,
 * its width and the value range, then destroys old bars and builds the visuals at once only if the
 * left edge is inside the window. Otherwise Update builds them with hidden text when the box first
 * overlaps the window. Each frame Update fades the label, toggles both lines and clips the
 * selection quad at the window edges.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;




public class RastaBox : MonoBehaviour
{
	/// <summary>
	/// True once Create has run; Update, Select and SetData use it so the label, lines and bars are
	/// built only once per SetData.
	/// </summary>
	private bool mIsCreated;
	private RastaGraph.GraphPoint mData;
	private float mSize;
	/// <summary>
	/// Range of the whole chart; bar heights and line extents are divided by the larger absolute
	/// value of the two.
	/// </summary>
	private float mMinValue, mMaxValue;
	private TextMesh mText;
	private Transform mTransform, mParent;
	private Transform mBtmLine, mVertLine;
	private Transform mSelectQuad;

	/// <summary>
	/// Bars built from the upward columns only; SetColorEnabled reaches only these.
	/// </summary>
	private List<RastaColumn> mColumns;

	public RastaColumn Column;
	public float ColumnOffset;
	public float TextSpeedEnabled;
	public float TextSpeedDisabled;
	public float TextSize = 1f;
	public Color TextSelectedColor;
	public float TextOffsetY;
	public float LineTail;
	public Material LineMaterial;
	public float LineWidth;
	public Material SelectMaterial;

	/// <summary>
	/// Forwards the toggle to every upward bar, each of which switches its first cell with that
	/// key.
	/// </summary>
	public void SetColorEnabled(string colorKey, bool enabled)
	{
		foreach (var column in mColumns)
			column.SetColorEnabled(colorKey, enabled);
	}

	public void SetData(RastaGraph.GraphPoint data, float size, float minValue, float maxValue)
	{
		mData = data;
		mSize = size;
		mMinValue = minValue;
		mMaxValue = maxValue;
		// Caches the transform and parent for Update, which does nothing until these are set.
		mTransform = transform;
		mParent = mTransform.parent;

		// Repeated calls destroy the earlier bars, so the old objects do not pile up under the
		// box.
		if (mColumns == null)
			mColumns = new List<RastaColumn>();
		else
			while (mColumns.Count > 0)
			{
				Object.Destroy(mColumns[0].gameObject);
				mColumns.RemoveAt(0);
			}

		// Builds right away, with visible text, only when the left edge is in [0, 1); other boxes
		// wait for Update.
		if (mTransform.localPosition.x + mParent.localPosition.x >= 0 && mTransform.localPosition.x + mParent.localPosition.x < 1)
			Create(true);
	}

	/// <summary>
	/// Builds the box first if needed, so a selected box off screen still gets its label and quad.
	/// </summary>
	public void Select()
	{
		if (!mIsCreated)
			Create(false);

		// Only the RGB changes; alpha is kept so the fade driven by Update goes on.
		var alpha = mText.color.a;
		var color = TextSelectedColor;
		color.a = alpha;
		mText.color = color;

		if (mSelectQuad == null)
		{
			var go = GameObject.CreatePrimitive(PrimitiveType.Quad);
			Object.Destroy(go.GetComponent<Collider>());

			go.SetParent(mTransform.gameObject, true);
			// Uses the same vertical extent as the vertical line, with a half-unit-high quad at
			// 0.5 as the fallback when both range ends are zero.
			var maxValuePositive = Mathf.Max(Mathf.Abs(mMaxValue), Mathf.Abs(mMinValue));
			go.transform.localPosition = new Vector3(mSize / 2,  maxValuePositive == 0 ? 0.5f : ((mMaxValue + mMinValue) / maxValuePositive - LineTail) / 2, 0);
			go.transform.localScale = new Vector3(mSize, maxValuePositive == 0 ? 1 : (mMaxValue - mMinValue) / maxValuePositive + LineTail, 1);
			go.transform.localRotation = Quaternion.AngleAxis(0, Vector3.right);
			go.GetComponent<Renderer>().sharedMaterial = SelectMaterial;
			// Lowers the queue on the quad's own material instance, so it draws before objects at
			// the default queue.
			go.GetComponent<Renderer>().material.renderQueue -= 3;

			mSelectQuad = go.transform;
		}
	}

	/// <summary>
	/// The highlight quad is destroyed here; Select makes a new one next time.
	/// </summary>
	public void Deselect()
	{
		var alpha = mText.color.a;
		var color = Color.white;
		color.a = alpha;
		mText.color = color;

		if (mSelectQuad != null)
			Object.Destroy(mSelectQuad.gameObject);
	}

	/// <summary>
	/// Builds the label, a bottom line, a vertical line at the right edge, the upward bars and the
	/// downward bars, with every size scaled by mSize. The label is parented with world position
	/// kept, and its scale is divided by lossyScale so it keeps a constant world size.
	/// </summary>
	private void Create(bool enabled)
	{
		var textOptions = new TextOptions2D();
		textOptions.Alignment = TextAlignment.Center;
		textOptions.Anchor = TextAnchor.LowerCenter;
		textOptions.LineSpacing = 0.67f;
		textOptions.Size = TextSize * mTransform.lossyScale.y;
		// A box built off screen starts with a transparent label so that Update can fade it in.
		textOptions.Color = enabled ? Color.white : new Color(1, 1, 1, 0);
		var textTransform = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, textOptions, false).transform;

		textTransform.gameObject.SetParent(mTransform.gameObject, true);
		textTransform.localPosition = new Vector3(mSize * 0.5f, TextOffsetY, -mSize);
		textTransform.localScale = new Vector3(1f / mTransform.lossyScale.x, 1f / mTransform.lossyScale.y, 1f / mTransform.lossyScale.z);
		mText = textTransform.GetComponent<TextMesh>();
		mText.text = mData.AxisTitle;




		var btmLine = GameObject.CreatePrimitive(PrimitiveType.Quad);
		Object.Destroy(btmLine.GetComponent<Collider>());

		btmLine.SetParent(mTransform.gameObject, true);
		// Lies flat (rotated 90° about x) at the right edge, reaching from z = 0 to z = -mSize/2.
		btmLine.transform.localPosition = new Vector3(mSize, 0, -mSize / 4f);
		btmLine.transform.localScale = new Vector3(mSize * LineWidth, mSize / 2f, 1);
		btmLine.transform.localRotation = Quaternion.AngleAxis(90, Vector3.right);
		btmLine.GetComponent<Renderer>().sharedMaterial = LineMaterial;

		mBtmLine = btmLine.transform;




		var vertLine = GameObject.CreatePrimitive(PrimitiveType.Quad);
		Object.Destroy(vertLine.GetComponent<Collider>());

		vertLine.SetParent(mTransform.gameObject, true);
		// Normalizer: for min -5 and max 10 it is 10, so the line is centred at (0.5 - LineTail)/2
		// with height 1.5 + LineTail. It runs from -0.5 - LineTail up to 1.
		var maxValue = Mathf.Max(Mathf.Abs(mMaxValue), Mathf.Abs(mMinValue));
		vertLine.transform.localPosition = new Vector3(mSize, maxValue == 0 ? 0 : ((mMaxValue + mMinValue) / maxValue - LineTail) / 2, 0);
		vertLine.transform.localScale = new Vector3(mSize * LineWidth, maxValue == 0 ? 0 : (mMaxValue - mMinValue) / maxValue + LineTail, 1);
		vertLine.transform.localRotation = Quaternion.AngleAxis(0, Vector3.right);
		vertLine.GetComponent<Renderer>().sharedMaterial = LineMaterial;
		vertLine.GetComponent<Renderer>().material.renderQueue -= 3;

		mVertLine = vertLine.transform;




		var columnNumber = 0;

		foreach (var column in mData.Columns)
		{
			var columnInstance = (RastaColumn)Object.Instantiate(Column);

			var numColumns = mData.Columns.Count;
			// Worked layout: with ColumnOffset 0.2 the bar width is 0.4, and with 2 columns each
			// gap is (1 - 0.8)/3 ≈ 0.067. Bar 0 is centred at about 0.267·mSize and bar 1 at about
			// 0.733·mSize.
			var columnSize = Mathf.Max(0, 1 - ColumnOffset) / 2f;
			var offsetLength = (1 - columnSize * numColumns) / (numColumns + 1);
			var size = Vector3.one * columnSize * mSize;
			// Y scale stays 1 so that the normalized cell values set the bar heights.
			size.y = 1;

			columnInstance.gameObject.SetParent(mTransform.gameObject, true);
			// Odd and even bars are staggered in depth by ±0.25 of the bar width around the box's
			// middle.
			columnInstance.transform.localPosition = new Vector3((columnNumber + 0.5f) * columnSize * mSize + offsetLength * (columnNumber + 1) * mSize, 0, -mSize * 0.5f + mSize * columnSize * ((columnNumber % 2 != 0) ? 0.25f : -0.25f));
			columnInstance.transform.localScale = size;
			// Values are divided by the normalizer, so bar heights fall within [-1, 1], with 1
			// used as the divisor when the range is all zero.
			columnInstance.SetData(column.Cells.Select(cell => cell.Key).ToList(), column.Cells.Select( cell => cell.Value / (maxValue != 0 ? maxValue : 1)).ToList(), column.MeshKey, enabled);

			mColumns.Add(columnInstance);

			columnNumber++;
		}

		columnNumber = 0;

		foreach (var column in mData.NegativeColumns)
		{
			var columnInstance = (RastaColumn)Object.Instantiate(Column);

			var numColumns = mData.Columns.Count;
			var columnSize = Mathf.Max(0, 1 - ColumnOffset) / 2f;
			var offsetLength = (1 - columnSize * numColumns) / (numColumns + 1);
			var size = Vector3.one * columnSize * mSize;
			size.y = 1;

			columnInstance.gameObject.SetParent(mTransform.gameObject, true);
			columnInstance.transform.localPosition = new Vector3((columnNumber + 0.5f) * columnSize * mSize + offsetLength * (columnNumber + 1) * mSize, 0, -mSize * 0.5f + mSize * columnSize * ((columnNumber % 2 != 0) ? 0.25f : -0.25f));
			columnInstance.transform.localScale = size;
			// A 180° turn about z flips the bar so it grows downward; the extra queue argument of
			// -2 shifts its material's draw order.
			columnInstance.transform.localRotation = Quaternion.AngleAxis(180, Vector3.forward);
			columnInstance.SetData(column.Cells.Select(cell => cell.Key).ToList(), column.Cells.Select(cell => cell.Value / maxValue).ToList(), column.MeshKey, enabled, -2);

			columnNumber++;
		}

		mIsCreated = true;
	}

	private void Update()
	{
		// SetData has not run yet.
		if (mTransform == null)
			return;
		
		if (!mIsCreated)
		{
			// Lazy build: this starts as soon as any part of the box (its right edge, left +
			// mSize) reaches the window.
			if (mTransform.localPosition.x + mParent.localPosition.x + mSize >= 0 && mTransform.localPosition.x + mParent.localPosition.x < 1)
				Create(false);
		}
		else
		{
			// The label follows the box centre: it fades out at TextSpeedDisabled per second while
			// the centre is outside [0, 1]. Its renderer turns off at alpha 0 and turns back on as
			// the label fades in.
			var posX = mTransform.localPosition.x + mParent.localPosition.x + mSize / 2;
			if (posX < 0 || posX > 1)
			{
				if (mText.GetComponent<Renderer>().enabled)
				{
					var color = mText.color;
					color.a -= TextSpeedDisabled * Time.deltaTime;
					color.a = Mathf.Max(0, color.a);
					if (color.a == 0)
						mText.GetComponent<Renderer>().enabled = false;
					mText.color = color;
				}
			}

			if (posX > 0 && posX < 1)
			{
				var color = mText.color;
				if (color.a != 1)
				{
					color.a += TextSpeedEnabled * Time.deltaTime;
					color.a = Mathf.Min(1, color.a);
					if (!mText.GetComponent<Renderer>().enabled)
						mText.GetComponent<Renderer>().enabled = true;
				}
				mText.color = color;
			}

			// The bottom line is hidden when its width around the right edge spills past either
			// window bound.
			if (mTransform.localPosition.x + mParent.localPosition.x + mSize - mSize * LineWidth < 0 || mTransform.localPosition.x + mParent.localPosition.x + mSize + mSize * LineWidth > 1)
				mBtmLine.GetComponent<Renderer>().enabled = false;
			else
				mBtmLine.GetComponent<Renderer>().enabled = true;

			if (mTransform.localPosition.x + mParent.localPosition.x + mSize - mSize * LineWidth < 0 || mTransform.localPosition.x + mParent.localPosition.x + mSize - mSize * LineWidth > 1)
				mVertLine.GetComponent<Renderer>().enabled = false;
			else
				mVertLine.GetComponent<Renderer>().enabled = true;

			if (mSelectQuad != null)
			{
				// Left overhang: width becomes mSize minus the overhang, clamped to [0, mSize], so
				// with mSize 0.2 and left edge -0.05 the width is 0.15.
				if (mTransform.localPosition.x + mParent.localPosition.x < 0)
				{
					var posSelect = mSize / 2 + Mathf.Max(0, mTransform.localPosition.x - mParent.localPosition.x) / 2 - mTransform.localPosition.x;
					posSelect = Mathf.Max(mSize / 2, posSelect);
					var pos = mSelectQuad.localPosition;
					pos.x = posSelect;
					mSelectQuad.localPosition = pos;

					var scale = mSelectQuad.localScale;
					scale.x = Mathf.Clamp(mSize + Mathf.Min(0, mParent.localPosition.x + mTransform.localPosition.x), 0, mSize);
					mSelectQuad.localScale = scale;
				}
				else if (mTransform.localPosition.x + mParent.localPosition.x < 1)
				{
					var pos = mSelectQuad.localPosition;
					pos.x = mSize / 2;
					mSelectQuad.localPosition = pos;

					var scale = mSelectQuad.localScale;
					scale.x = mSize;
					mSelectQuad.localScale = scale;
				}

				// Right overhang: with mSize 0.2 and left edge 0.9, width is 0.2 - 0.1 = 0.1 and
				// the centre moves to 0.1 - 0.05 = 0.05. That covers just the part left of the
				// window edge.
				if (mTransform.localPosition.x + mParent.localPosition.x + mSize > 1)
				{
					var posSelect = mSize / 2 - Mathf.Min(mSize, (mTransform.localPosition.x + mSize + mParent.localPosition.x) - 1) / 2;
					posSelect = Mathf.Min(mSize / 2, posSelect);
					var pos = mSelectQuad.localPosition;
					pos.x = posSelect;
					mSelectQuad.localPosition = pos;

					var scale = mSelectQuad.localScale;
					scale.x = Mathf.Clamp(mSize + Mathf.Min(0, 1 - mParent.localPosition.x - mTransform.localPosition.x - mSize), 0, mSize);
					mSelectQuad.localScale = scale;
				}
				else if (mTransform.localPosition.x + mParent.localPosition.x > 0)
				{
					var pos = mSelectQuad.localPosition;
					pos.x = mSize / 2;
					mSelectQuad.localPosition = pos;

					var scale = mSelectQuad.localScale;
					scale.x = mSize;
					mSelectQuad.localScale = scale;
				}
			}
		}
	}
}
