/*
 * Builds a 3D column chart under this object and keeps its totals for each interval up to date.
 * SetStaticData must run first. It removes children generated earlier, lays out the y-axis
 * separators and labels, creates one TypewriterCoolColumn per x-axis value, prepares the overflow
 * column and hooks up the legend. SetDynamicData then gives each column and the overflow column
 * its values. UpdateIntervalsTexts, which also runs after every legend click, rebuilds the
 * floating totals, and Update turns them toward the camera each frame once they exist.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Platform.Scripts.Animation;
using UnityEngine;

public class TypewriterCoolDiagram : MonoBehaviour
{
	#region Fields

	public Transform ReferenceObjectsRoot;
	public TypewriterCoolColumn Column;
	public TypewriterCoolLegend Legend;

	public GameObject AxisText;
	public GameObject YAxisLine;
	public GameObject XAxisLine;

	public float YAxisOffset;

	public Vector2 Size;

	public float TextSize;

	public GameObject OverflowCounter;
	public TextMesh OverflowText;

	private List<TypewriterCoolColumn> mColumns;
	[SerializeField]
	private TypewriterCoolHalfcolumn mOverflowColumn;

	private List<GameObject> mIntervalCounters;
	public CultureInfo CultureInfo { get; set; }
	
	private GameObject mOverflowText;
	private string mOverflowKey;
	private string mTextFormat;

	private Color mOverflowColor;

	#endregion



	#region Public methods

	public void SetStaticData(evvoLin.Platform.Entity.TypewriterControl data)
	{
		// Removes everything generated by an earlier call; only ReferenceObjectsRoot is kept.
		// Destroy takes effect at the end of the frame, so old and new objects exist side by side
		// until then.
		foreach (Transform child in transform)
		{
			if (child != ReferenceObjectsRoot)
				Destroy(child.gameObject);
		}

		mColumns = new List<TypewriterCoolColumn>();
		mIntervalCounters = new List<GameObject>();

		mOverflowKey = data.OverflowColumn.ArgumentKey;
		mOverflowColor = data.OverflowMainColour.ToColor();

		mTextFormat = data.NumbersFormat;

		var axisY = data.Axises.FirstOrDefault(arg => arg.AxisType == evvoLin.Platform.Entity.AxisType.Y);
		var axisX = data.Axises.FirstOrDefault(arg => arg.AxisType == evvoLin.Platform.Entity.AxisType.X);

		var legends = data.Legends;

		var labelsRotation = Quaternion.AngleAxis(-54, Vector3.right) * Quaternion.AngleAxis(180, Vector3.up);

		//text of y-axis
		var dataTextObject = (GameObject)Instantiate(AxisText);
		dataTextObject.SetParent(gameObject, true);
		dataTextObject.SetActive(true);
		// The chart's height runs along local z, so the y-axis title sits at z = Size.y, at the
		// top.
		dataTextObject.transform.localPosition = new Vector3(YAxisOffset, 0, Size.y);
		var yAxisTextMesh = dataTextObject.GetComponent<TextMesh>();
		yAxisTextMesh.text = axisY.Title;
		yAxisTextMesh.anchor = TextAnchor.MiddleRight;
		//horizontal lines and text on them
		var range = axisY.ToValue - axisY.FromValue;
		foreach (var value in axisY.AxisValue)
		{
			// Maps an axis value to a height. With FromValue 0, ToValue 100 and Size.y 10, a value
			// of 25 gives 0.25 * 10 = 2.5. A zero range puts every line at 0.
			var percent = range != 0 ? (value.Value - axisY.FromValue)/range : 0f;
			percent *= Size.y;

			var lineHorizontalSeparator = (GameObject) Instantiate(YAxisLine);
			lineHorizontalSeparator.SetActive(true);
			lineHorizontalSeparator.SetParent(gameObject, true);
			var separatorTransform = lineHorizontalSeparator.transform;
			separatorTransform.localPosition = new Vector3(YAxisOffset, 0, percent);
			separatorTransform.localScale = new Vector3(1, 1, Size.x + YAxisOffset);

			// The top value still gets its separator line but no label.
			if (value.Value == axisY.ToValue)
				continue;

			dataTextObject = (GameObject)Instantiate(AxisText);
			dataTextObject.SetParent(gameObject, true);
			dataTextObject.SetActive(true);
			dataTextObject.transform.localPosition = new Vector3(YAxisOffset * 1.5f, 0, percent);
			yAxisTextMesh = dataTextObject.GetComponent<TextMesh>();
			yAxisTextMesh.text = value.Title;
			yAxisTextMesh.anchor = TextAnchor.MiddleRight;
		}

		// Each column gets an equal share of unit width, so four x values give a step of 0.25.
		var step = 1.0f / axisX.AxisValue.Count;
		var index = 0;
		var fullLength = 0.0f;

		//text of x-axis
		dataTextObject = (GameObject)Instantiate(AxisText);
		dataTextObject.SetParent(gameObject, true);
		dataTextObject.SetActive(true);
		dataTextObject.transform.localPosition = new Vector3(0, 0, -YAxisOffset * 1.5f);
		dataTextObject.transform.localRotation = labelsRotation;
		var xAxisTextMesh = dataTextObject.GetComponent<TextMesh>();
		xAxisTextMesh.text = axisX.Title;
		xAxisTextMesh.anchor = TextAnchor.LowerRight;
		foreach (var value in axisX.AxisValue)
		{
			// Columns run along negative local x. With From 0, To 3, Size.x 2 and step 0.25, the
			// value 1 gives 1/3 * 1.75 ≈ 0.583, and the column centre sits at -(0.583 + 0.125).
			fullLength = (value.Value - axisX.FromValue)/(axisX.ToValue - axisX.FromValue);
			fullLength *= Size.x - step;

			dataTextObject = (GameObject)Instantiate(AxisText);
			dataTextObject.SetParent(gameObject, true);
			dataTextObject.SetActive(true);
			dataTextObject.transform.localPosition = new Vector3(-(fullLength + step*0.5f), 0, -YAxisOffset * 1.5f);
			dataTextObject.transform.localRotation = labelsRotation;
			xAxisTextMesh = dataTextObject.GetComponent<TextMesh>();
			xAxisTextMesh.text = value.Title;
			xAxisTextMesh.anchor = TextAnchor.LowerCenter;

			var column = (TypewriterCoolColumn) Instantiate(Column);

			var columnObject = column.gameObject;
			var columnTransform = column.transform;
			columnObject.SetParent(this.gameObject, true);
			columnObject.SetActive(true);
			columnTransform.localPosition = new Vector3(-(fullLength + step*0.5f), 0, 0);
			columnTransform.localScale = new Vector3(step, step, step);

			// The column is scaled by step, so Size.y / step is the plot height in the column's
			// own units, for example 10 / 0.25 = 40.
			column.Init(value.Value, index, Size.y / step, data.Intervals, data.Legends, axisY, data.InputGraphPointKey, data.OutputGraphPointKey);

			mColumns.Add(column);
			index++;
		}


		mOverflowColumn.ReInit(data.Legends, mOverflowColor, axisY, data.InputGraphPointKey, data.OutputGraphPointKey);

		var line = (GameObject)Instantiate(XAxisLine);
		line.SetActive(true);
		line.SetParent(gameObject, true);
		var lineTransform = line.transform;
		// fullLength still holds the last value's offset, so the closing line lands half a step
		// beyond the last column's centre.
		lineTransform.localPosition = new Vector3(-(fullLength + step), 0, 0);
		lineTransform.localScale = new Vector3(1, 1, Size.y);

		// Titles carry a literal backslash-n sequence, which is turned into a real line break
		// here.
		OverflowText.text = data.OverflowColumn.Title.Replace("\\n", Environment.NewLine);

		Legend.Init(legends);
		Legend.OnLegendClick += EnableLegends;
	}

	public void SetDynamicData(List<evvoLin.Platform.Entity.GraphPoint> data)
	{
		foreach (var column in mColumns)
		{
			// Columns match the first argument's value against ValueKey, while the overflow entry
			// is matched on that value's string form. Columns with no entry are cleared rather
			// than keeping their old values.
			var entry = data.FirstOrDefault(arg => arg.Argument[0].Value == column.ValueKey);
			if (entry != null)
			{
				column.SetValues(entry.Value);
			}
			else
			{
				column.Clear();
			}
		}

		var overflowEntry = data.FirstOrDefault(arg => arg.Argument[0].Value.ToString() == mOverflowKey);
		if (overflowEntry != null)
		{
			mOverflowColumn.SetValues(overflowEntry.Value);
		}
		else
		{
			mOverflowColumn.Clear();
		}

		// Removes the old overflow total; UpdateIntervalsTexts creates its replacement.
		if (mOverflowText != null)
			Destroy(mOverflowText);

		UpdateIntervalsTexts();
	}

	private void EnableLegends()
	{
		mColumns.ForEach(column => column.SetActive(Legend.EnabledLegendPartKeys));
		mOverflowColumn.SetActive(Legend.EnabledLegendPartKeys);

		UpdateIntervalsTexts();
	}

	private void UpdateIntervalsTexts()
	{
		// Columns that share an Interval are summed into one total, counting only their active
		// legend parts.
		var intervals = new Dictionary<evvoLin.Platform.Entity.AxisXColorSelector, float>();
		foreach (var column in mColumns)
		{
			if (!intervals.ContainsKey(column.Interval))
			{
				intervals.Add(column.Interval, 0);
			}

			intervals[column.Interval] += column.GetSummatedActiveValues();
		}

		// Counters are rebuilt from scratch on every call, so the previous ones are destroyed
		// first.
		mIntervalCounters.ForEach(Destroy);
		mIntervalCounters.Clear();

		// The interval Counts set the widths along Size.x. With Counts 2 and 3 (total 5), the
		// first total is centred at 1/5 of Size.x and the second at 3.5/5.
		var fullLength = intervals.Sum(pair => pair.Key.Count);
		var currentLength = 0;

		var rotation = Quaternion.AngleAxis(-20, Vector3.right) * Quaternion.AngleAxis(180, Vector3.up);

		foreach (var pair in intervals)
		{
			var value = string.Format(CultureInfo, mTextFormat, pair.Value);

			var counterText = FlyingText.GetObject(value, Vector3.zero, Quaternion.identity, TextSize, TextSize/5,
			TextAnchor.LowerCenter);

			counterText.SetParent(gameObject, true);
			counterText.transform.localRotation = rotation;
			counterText.transform.localPosition = new Vector3(-(currentLength + pair.Key.Count*0.5f)/fullLength*Size.x, 0.0167f,
				Size.y);
			var material = counterText.GetComponent<Renderer>().material;
			// Each counter gets its own material instance. Its edge colour comes from the
			// interval's main colour.
			material.shader = Shader.Find("Typewriter/Text (Edge Colorize)");

			material.SetColor("_Color", Color.white * 0.8f);
			material.SetColor("_EdgeColor", pair.Key.ColumnMainColor.ToColor());

			currentLength += pair.Key.Count;

			mIntervalCounters.Add(counterText);
		}


		Destroy(mOverflowText);
		var overflowText = string.Format(CultureInfo, mTextFormat, mOverflowColumn.GetSummatedActiveValues());
		// The overflow total hangs under OverflowCounter and uses the overflow colour rather than
		// an interval colour.
		mOverflowText = FlyingText.GetObject(overflowText, Vector3.zero, Quaternion.identity, TextSize, TextSize/5, TextAnchor.LowerCenter);
		mOverflowText.SetParent(OverflowCounter, true);

		var overflowMaterial = mOverflowText.GetComponent<Renderer>().material;
		overflowMaterial.shader = Shader.Find("Typewriter/Text (Edge Colorize)");

		overflowMaterial.SetColor("_Color", Color.white * 0.8f);
		overflowMaterial.SetColor("_EdgeColor", mOverflowColor);
	}

	private void Update()
	{
		// There is nothing to orient until UpdateIntervalsTexts has created the texts.
		if (mIntervalCounters == null || mOverflowText == null)
			return;

		var camera = CameraControlScript.GetCameraByLayer(gameObject.layer);
		var forward = camera.transform.forward;
		// With the x component removed, the texts turn only around the world x-axis as they follow
		// the camera's view direction.
		forward.x = 0;
		var rotation = Quaternion.LookRotation(forward, Vector3.up);
		foreach (var intervalCounter in mIntervalCounters)
		{
			intervalCounter.transform.rotation = rotation;
		}
		mOverflowText.transform.rotation = rotation;
	}


	#endregion
}
