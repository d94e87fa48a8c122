/*
 * Builds a two-dimensional column chart under a new child object from the model's Y axis, legends
 * and first graph point. Sizes are first mapped into a plane 300 units high. The first loop draws
 * one horizontal line and right-aligned label for each Y axis value, and it measures the label
 * column width. That width then sets the plot width, the column spacing and where the first column
 * sits. The second loop draws one column and title for each legend, and the finished object is
 * fitted into ActualSize.
 */
using System;
using System.Linq;
using UnityEngine;
using Graphing;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

public class ColumnChart2DControlScript : ControlElementView<ColumnChart2DControl>
{
	private GameObject mColumnBarGameObject;

	protected override void OnSetupView(ColumnChart2DControl model)
	{
		mColumnBarGameObject = new GameObject("ColumnBar");
		mColumnBarGameObject.transform.localPosition = Vector3.zero;
		mColumnBarGameObject.SetParent(this.gameObject);

		const float height = 300; // размер плоскости по вертикали в условных единицах
		// Maps the control into a plane 300 units high, so for an ActualSize of (800, 600) the
		// scale is 0.5, width is 400, screenHeight is 300, heightInPixels is 225 and spacing is
		// 11.25.
		var scale = height / this.ActualSize.y;
		var width = Mathf.FloorToInt(ActualSize.x * scale);
		int screenHeight = Mathf.FloorToInt(ActualSize.y * scale);
		var heightInPixels = screenHeight * 0.75f;
		var spacing = heightInPixels * 0.05f;
		var bottomSpacing = spacing;
		var topSpacing = spacing;
		var textSize = model.TextSize;
		var columnWidth = model.ColumnWidth;

		// Only the first axis whose type is specified as Y is used; a missing one throws.
		var yAxis = model.Axises.FirstOrDefault(axis => axis.AxisTypeSpecified && axis.AxisType == AxisType.Y);
		if (yAxis == null)
		{
			throw new ArgumentException("Y axis not found for column bar 2d");
		}
		var yValueRange = yAxis.ToValue - yAxis.FromValue;
		// Titles that are null count as length 0 when choosing the longest one.
		var longestYAxisValue = yAxis.AxisValue.MaxBy(yAxisValue => yAxisValue.Title == null ? 0 : yAxisValue.Title.Length);
		string longestYAxisValueString = longestYAxisValue.Title;

		float yLine = screenHeight * 0.9f;
		// Because bottomSpacing equals spacing, y0 equals yLine, which is 270 in the 300-unit
		// example.
		float y0 = yLine + bottomSpacing - spacing;


		TextOptions2D textSettings = new TextOptions2D()
		{
			Alignment = TextAlignment.Right,
			Anchor = TextAnchor.MiddleRight,
			Color = Color.white,
			Size = textSize,
			LineSpacing = 0.1f
		};

		// Stays 0 when every axis value is titled "0" or there are none, so the plot then spans
		// the full width.
		float widthLeftOffset = 0;
		foreach (var yAxisValue in yAxis.AxisValue)
		{
			// Values titled exactly "0" get neither a line nor a label.
			if (yAxisValue.Title == "0")
				continue;

			// Lines are placed by (Value - FromValue) / range, as the bars are; a zero range
			// divides by zero.
			Vector3 position = new Vector3(0, y0 - ((yAxisValue.Value - yAxis.FromValue)/yValueRange)*heightInPixels, 0);
			IntSize size = new IntSize(width, 1);
			NineRect rect = NineUI.CreateRect(size, Skinner.DefaultSkin, mColumnBarGameObject);
			rect.Position = position;
			rect.Colour = new Color(0, 1, 1);


			// The label is first built with the longest title, so the measured width is the widest
			// label's width; the real title is set afterwards.
			GameObject valueText = TextFactory.GetText(longestYAxisValueString, Vector3.zero, Quaternion.identity, textSettings, false);
			valueText.transform.localPosition = -position + new Vector3(8, 0, 0);
			valueText.SetParent(mColumnBarGameObject);
			// The width is converted into the parent's local space and overwritten on each pass;
			// every pass measures the same text, so the last value equals the first.
			widthLeftOffset = valueText.transform.parent.InverseTransformDirection(valueText.GetMeshBounds().size).x;
			valueText.GetComponent<TextMesh>().text = yAxisValue.Title;
		}

		float barGraphWidth = (width - widthLeftOffset) * 0.8f;
		var columnSpacing = barGraphWidth / model.Legends.Count;


		NineRect barGraphRect = NineUI.CreateRect(new IntSize(width, screenHeight), Skinner.DefaultSkin, mColumnBarGameObject);
		// Removing the renderer keeps a full-size rect in the hierarchy but stops it being drawn.
		GameObject.Destroy(barGraphRect.gameObject.GetComponent<MeshRenderer>());

		NineUI.CreateImage(new IntSize((int)barGraphWidth, (int)(topSpacing+bottomSpacing)), "ZALNELIX_Balance_Platform", new Vector3((widthLeftOffset + width - barGraphWidth) * 0.5f, yLine, 0), false, mColumnBarGameObject);

		var graphPoint = model.GraphPoints.FirstOrDefault();
		if (graphPoint == null)
		{
			throw new ArgumentException("Column values not found");
		}

		// Centres the columns in the area right of the labels: for width 400, offset 40 and three
		// legends, barGraphWidth is 288 and columnSpacing is 96, and a 20-wide column gives (440 -
		// 288 + 96 - 20) / 2 = 114.
		float columnsX = (widthLeftOffset + width - columnSpacing * model.Legends.Count + columnSpacing - columnWidth) * 0.5f;

		var valueTextSettings = new TextOptions2D()
		{
			Alignment = TextAlignment.Center,
			Anchor = TextAnchor.LowerCenter,
			Color = Color.white,
			Size = textSize,
			LineSpacing = 0.1f
		};


		foreach (var legend in model.Legends)
		{
			var key = legend.Key;
			// Each legend must have a value with the same key in the first graph point, or the
			// method throws.
			var value = graphPoint.Value.FirstOrDefault(val => val.Key == key);
			if (value == null)
			{
				throw new ArgumentException(String.Format("Value for {0} not found", key));
			}
			// An empty value gets no column but can still get its title.
			if (!value.IsEmpty)
			{
				// For an axis from 0 to 100, a value of 50 gives 0.5 * 225 + 11.25 = 123.75, which
				// the int cast below truncates to 123.
				var h = ((value.Value1 - yAxis.FromValue)/yValueRange)*heightInPixels + spacing;
				

				IntSize size = new IntSize((int) columnWidth, (int) h);
				Vector3 position = new Vector3(columnsX, y0 + topSpacing - h, -ActualSize.z);

				NineRect column = NineUI.CreateImage(size, "ZALNELIX_Balance_Column", position, false, mColumnBarGameObject);
				column.Colour = legend.Color.GetColorFromEnum();
			}

			if (!String.IsNullOrEmpty(value.Title))
			{
				var valueTextGameObject = TextFactory.GetText("Title", Vector3.zero, Quaternion.identity, valueTextSettings, false);
				valueTextGameObject.transform.localPosition = new Vector3(columnsX + columnWidth*0.5f, -screenHeight*0.02f, 0);
				valueTextGameObject.SetParent(mColumnBarGameObject);
				valueTextGameObject.GetComponent<TextMesh>().text = value.Title;
			}

			columnsX += columnSpacing;
		}

		// Fits the whole chart into a box centred at ActualSize / 2 with size ActualSize.
		mColumnBarGameObject.gameObject.AlignToBounds(new Bounds(ActualSize/2, ActualSize));
	}
}
