/*
 * Builds and refreshes a 3D column chart from a graph control's data: axis labels and grid lines,
 * one column per graph point, a side legend, a clickable bottom legend row, mode/day buttons and
 * an animated header. SetData or SetSimpleData must run first; SetData stores the element and
 * control that ChangeMode, the click handlers and SelectColumn later read. Positions are linear
 * interpolations between the corner marker and the right, up and back marker objects. Child
 * objects are kept in lists and dictionaries and reused across updates: extras are destroyed and
 * missing ones instantiated from the serialized templates.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using System;
using LinguaGreco;
using Assets.Platform.Scripts.Animation;
using Event = evvoLin.Platform.Entity.Event;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;
using Color = UnityEngine.Color;
using Text = LinguaGreco.Text;

class TableColumnGraphFront : MonoBehaviour
{
	/// <summary>
	/// Stays null in simple mode, which makes UpdateColumns skip wiring column click handlers.
	/// </summary>
	TableColumnGraphControl mElement;
	TableColumnGraphControlScript mControl;
	[SerializeField]
	GameObject mGraphCorner;
	[SerializeField]
	GameObject mGraphUp;
	[SerializeField]
	GameObject mGraphRight;
	[SerializeField]
	GameObject mGraphBack;
	[SerializeField]
	GameObject mXAxis;
	[SerializeField]
	GameObject mYAxis;
	[SerializeField]
	GameObject mLegendStart;
	[SerializeField]
	GameObject mLegendEnd;
	[SerializeField]
	GameObject mBottomLegendStart;
	[SerializeField]
	GameObject mBottomLegendEnd;
	[SerializeField]
	GameObject mColumn;
	[SerializeField]
	GameObject mLegend;
	[SerializeField]
	GameObject mHorizontalLineLong;
	[SerializeField]
	GameObject mHorizontalLineShort;
	[SerializeField]
	GameObject mVerticalLineLong;
	[SerializeField]
	GameObject mVerticalLineShort;
	[SerializeField]
	GameObject mStartDayButton;
	[SerializeField]
	GameObject mEndDayButton;
	[SerializeField]
	GameObject mTableModeButton;
	[SerializeField]
	GameObject mHeaderButton;
	[SerializeField]
	GameObject mHeaderTextRoot;
	[SerializeField]
	GameObject mBoxBack;

	string mCurrentHeaderText = string.Empty;
	AnimatedString mAnimatedHeaderText;
	GameObject mHeaderText;

	readonly List<TableColumnGraphColumn> mColumns = new List<TableColumnGraphColumn>();
	readonly List<TableColumnGraphLegend> mLegends = new List<TableColumnGraphLegend>();
	readonly List<TableColumnGraphLegend> mBottomLegends = new List<TableColumnGraphLegend>();
	/// <summary>
	/// Label objects keyed by axis value so SelectColumn can find the label matching a column's
	/// Value; the axis title sits under float.PositiveInfinity.
	/// </summary>
	readonly Dictionary<float, GameObject> mXAxisTexts = new Dictionary<float, GameObject>();
	readonly Dictionary<float, GameObject> mYAxisTexts = new Dictionary<float, GameObject>();
	readonly List<GameObject> mHorizontalLines = new List<GameObject>();
	readonly List<GameObject> mVerticalLines = new List<GameObject>();

	/// <summary>
	/// The reference is readonly but the object is not: SetSimpleData changes sizes on these option
	/// objects, which affects every text built afterwards.
	/// </summary>
	readonly TextOptions3D mTextOptions = new TextOptions3D
	{
		Alignment = TextAlignment.Left,
		Anchor = TextAnchor.UpperLeft,
		Color = Color.white,
		Size = 0.28f,
		ExtrudeDepth = 0.05f,
		LineSpacing = 1.00f
	};

	readonly TextOptions3D mHeaderTextOptions = new TextOptions3D
	{
		Alignment = TextAlignment.Center,
		Anchor = TextAnchor.MiddleCenter,
		Color = Color.white,
		Size = 0.6f,
		ExtrudeDepth = 0.05f,
		LineSpacing = 1.00f
	};

	readonly TextOptions3D mXAxisTextOptions = new TextOptions3D
	{
		Alignment = TextAlignment.Center,
		Anchor = TextAnchor.MiddleCenter,
		Color = Color.white,
		Size = 0.25f,
		ExtrudeDepth = 0.05f,
		LineSpacing = 1.00f
	};

	readonly TextOptions3D mYAxisTextOptions = new TextOptions3D
	{
		Alignment = TextAlignment.Right,
		Anchor = TextAnchor.MiddleRight,
		Color = Color.white,
		Size = 0.3f,
		ExtrudeDepth = 0.05f,
		LineSpacing = 1.00f
	};

	/// <summary>
	/// The animated string reads the text through mCurrentHeaderText and, on each new value,
	/// destroys the previous header mesh and builds a fresh one under mHeaderTextRoot.
	/// </summary>
	void Awake()
	{
		mAnimatedHeaderText = new AnimatedString(() =>
		{
			return mCurrentHeaderText;
		}, s =>
		{
			Destroy(mHeaderText);

			mHeaderText = TextFactory.GetText(s, Vector3.zero, Quaternion.identity, mHeaderTextOptions);
			mHeaderText.SetParent(mHeaderTextRoot);
		});
	}

	void Update()
	{
		// Advances the header animation once per frame.
		mAnimatedHeaderText.Update();
	}

	/// <summary>
	/// Full-mode entry point: stores element and control, then rebuilds buttons, header, both axes,
	/// columns and both legends for the element's current Mode.
	/// </summary>
	public void SetData(TableColumnGraphControl element, TableColumnGraphControlScript control)
	{
		mElement = element;
		mControl = control;

		var xAxis = element.Axises.First(axis => axis.AxisType == AxisType.X);
		var yAxis = element.Axises.First(axis => axis.AxisType == AxisType.Y);

		// First throws InvalidOperationException if no mode matches element.Mode, and likewise for
		// a missing X or Y axis above.
		var mode = element.TableColumnMode.First(m => m.Key == element.Mode);

		// Removes any handler from an earlier SetData before a new one may be added, so a repeated
		// call does not keep an old one on the mode button.
		InputMaster.Instance.RemovePointClickHandler(mTableModeButton.GetComponent<Collider>());

		if (mElement.IsRotatable)
		{
			mTableModeButton.SetActive(true);
			InputMaster.Instance.AddPointClickEventHandler(mTableModeButton.GetComponent<Collider>(), (col, args) => control.RaiseList(mElement.ShowBackClick));
		}
		else
			mTableModeButton.SetActive(false);

		UpdateButtons(mode, control.DisableButtonModeKey(mode.Key));
		UpdateHeader(mode.Title, mode.Event, true);
		UpdateAxis(xAxis);
		UpdateAxis(yAxis);
		UpdateColumns(element.GraphPoints, xAxis, yAxis, mode.GraphLegends, false, true);
		UpdateLegend(mode.GraphLegends);
		UpdateBottomLegend(mode.ButtonLegends);
	}

	/// <summary>
	/// Simple-mode entry point: larger fonts, no buttons or legends, header set without animation
	/// but fitted to the box, thicker grid lines and columns without cubemap.
	/// </summary>
	public void SetSimpleData(SimpleTableColumnGraphControl element)
	{
		// Must come before UpdateHeader and UpdateAxis, since those build their texts with these
		// option objects.
		mXAxisTextOptions.Size = 0.8f;
		mYAxisTextOptions.Size = 0.8f;
		mHeaderTextOptions.Size = 1f;

		var xAxis = element.Axises.First(axis => axis.AxisType == AxisType.X);
		var yAxis = element.Axises.First(axis => axis.AxisType == AxisType.Y);

		UpdateHeader(element.Title, null, false, true);
		UpdateAxis(xAxis);
		UpdateAxis(yAxis);
		UpdateColumns(element.GraphPoints, xAxis, yAxis, element.Legends, false, false);

		DisableCubemap();

		// Applied after UpdateAxis, which recreates the line objects, so the new lines are the
		// ones scaled.
		mHorizontalLines.ForEach(line => line.transform.localScale = new Vector3(1f, 1f, 3f));
		mVerticalLines.ForEach(line => line.transform.localScale = new Vector3(3f, 1f, 1f));
	}

	/// <summary>
	/// Switches to another mode of the stored element; axes are not rebuilt, only buttons, header,
	/// columns and legends.
	/// </summary>
	public void ChangeMode(string mode, bool disableButton, bool rotate)
	{
		var data = mElement.TableColumnMode.First(m => m.Key == mode);
		var xAxis = mElement.Axises.First(axis => axis.AxisType == AxisType.X);
		var yAxis = mElement.Axises.First(axis => axis.AxisType == AxisType.Y);

		UpdateButtons(data, disableButton);
		UpdateHeader(data.Title, data.Event, true);
		UpdateColumns(mElement.GraphPoints, xAxis, yAxis, data.GraphLegends, rotate, true);
		UpdateLegend(data.GraphLegends);
		UpdateBottomLegend(data.ButtonLegends);
	}

	TableColumnGraphColumn mSelectedColumn;

	/// <summary>
	/// Highlights the column with the given tag and the X-axis label whose key equals that column's
	/// Value exactly; an unknown tag or the already selected column changes nothing.
	/// </summary>
	public void SelectColumn(string selectedTag)
	{
		var column = mColumns.FirstOrDefault(c => c.Tag == selectedTag);

		if (column == null || column == mSelectedColumn)
			return;

		if (mSelectedColumn != null)
			mSelectedColumn.SetSelected(false);

		column.SetSelected(true);
		mSelectedColumn = column;

		// On a miss FirstOrDefault yields a default pair whose Value is null, which the next check
		// treats as no label.
		var axisText = mXAxisTexts.FirstOrDefault(t => t.Key == column.Value).Value;

		if (axisText == null || axisText == mSelectedAxisValue)
			return;

		if (mSelectedAxisValue != null)
			mSelectedAxisValue.GetComponent<Renderer>().material.color = Color.white;

		axisText.GetComponent<Renderer>().material.color = new Color32(0x7f, 0xff, 0xff, 255);
		mSelectedAxisValue = axisText;
	}

	GameObject mSelectedAxisValue;

	/// <summary>
	/// Shows the Select and Remark buttons at full brightness when selected and at half otherwise;
	/// the mode button is dimmed when disableButton is true.
	/// </summary>
	void UpdateButtons(TableColumnMode mode, bool disableButton)
	{
		var startButton = mode.TableButton.First(b => b.Type == TableButtonType.Select);
		var endButton = mode.TableButton.First(b => b.Type == TableButtonType.Remark);

		mTableModeButton.GetComponent<Renderer>().material.color = Color.white * (disableButton ? 0.5f : 1);
		mStartDayButton.GetComponent<Renderer>().material.color = Color.white * (startButton.Selected ? 1 : 0.5f);
		mEndDayButton.GetComponent<Renderer>().material.color = Color.white * (endButton.Selected ? 1 : 0.5f);

		InputMaster.Instance.AddPointClickEventHandler(
			mStartDayButton.GetComponent<Collider>(),
			(col, args) =>
			{
				// Clicking an already selected button does nothing.
				if (!startButton.Selected)
				{
					mControl.Raise(startButton.Event);
				}
			}
		);

		InputMaster.Instance.AddPointClickEventHandler(
			mEndDayButton.GetComponent<Collider>(),
			(col, args) =>
			{
				if (!endButton.Selected)
				{
					mControl.Raise(endButton.Event);
				}
			}
		);

		InputMaster.Instance.AddPointClickEventHandler(
			mTableModeButton.GetComponent<Collider>(),
			(col, args) =>
			{
				if (!disableButton)
					mControl.RaiseList(mElement.ShowBackClick);
			}
		);
	}

	/// <summary>
	/// With animate the title becomes the animation target; otherwise it is set as the current
	/// value directly.
	/// </summary>
	void UpdateHeader(string title, Event e, bool animate, bool fitOversizedText = false)
	{
		if (animate)
		{
			mAnimatedHeaderText.TargetValue = title;
		}
		else
		{
			mAnimatedHeaderText.CurrentValue = title;
		}

		mCurrentHeaderText = title;

		if (fitOversizedText)
		{
			// Fitting compares half-widths of the header mesh and the background box; a zero-width
			// text is left as it is.
			float headerTextMeshBoxSize = mHeaderText.GetMeshBounds().extents.x;
			if (headerTextMeshBoxSize > 0)
			{
				// Example: box extent 5 and text extent 8 give 0.625, which is below 1, so the
				// text is scaled by 0.625 × 0.95 = 0.59375; text that already fits keeps its
				// scale.
				float clampKoeficient = mBoxBack.GetMeshBounds().extents.x / headerTextMeshBoxSize;

				if (clampKoeficient < 1)
				{
					clampKoeficient *= 0.95f;

					mHeaderText.transform.localScale = new Vector3(clampKoeficient, clampKoeficient, 1);
				}
			}
		}

		// Simple mode passes null here, so no header click handler is added.
		if (e != null) 
			InputMaster.Instance.AddPointClickEventHandler(
				mHeaderButton.GetComponent<Collider>(),
				(col, args) => mControl.Raise(e)
			);
	}

	/// <summary>
	/// Rebuilds the labels and grid lines for one axis: old labels and lines for that axis are
	/// destroyed, then one label and one long line per axis value, plus the axis title at the far
	/// end.
	/// </summary>
	void UpdateAxis(Axis axis)
	{
		if (axis.AxisType == AxisType.X)
		{
			mXAxisTexts.ForEach(t => Destroy(t.Value));
			mXAxisTexts.Clear();

			mVerticalLines.ForEach(Destroy);
			mVerticalLines.Clear();
		}
		else if (axis.AxisType == AxisType.Y)
		{
			mYAxisTexts.ForEach(t => Destroy(t.Value));
			mYAxisTexts.Clear();

			mHorizontalLines.ForEach(Destroy);
			mHorizontalLines.Clear();
		}

		var axisRange = axis.ToValue - axis.FromValue;
		var graphEnd = axis.AxisType == AxisType.X ? mGraphRight : mGraphUp;
		var graphAxisLength = graphEnd.transform.localPosition - mGraphCorner.transform.localPosition;

		foreach (var value in axis.AxisValue)
		{
			// Maps the value linearly onto the axis: corner (0,0,0), right end (10,0,0), From 0,
			// To 50, value 20 gives offset (4,0,0). A zero range puts every label at the axis
			// origin.
			var offset = axisRange == 0f ? Vector3.zero : graphAxisLength * (value.Value - axis.FromValue) / axisRange;

			var axisPosition = (axis.AxisType == AxisType.X ? mXAxis : mYAxis).transform.localPosition;
			var position = axisPosition + offset;

			var text = Text.ToLargeFormat(value.Title, Text.LargeFormatType.OnePlace);

			var go = TextFactory.GetText(text, position, Quaternion.identity, axis.AxisType == AxisType.X ? mXAxisTextOptions : mYAxisTextOptions);
			go.SetParent(gameObject);

			GameObject lineGameObject;

			if (axis.AxisType == AxisType.X)
			{
				lineGameObject = (GameObject)Instantiate(mVerticalLineLong);
				mVerticalLines.Add(lineGameObject);
				// Dictionary.Add throws ArgumentException if two axis values are equal.
				mXAxisTexts.Add(value.Value, go);
			}
			else
			{
				lineGameObject = (GameObject)Instantiate(mHorizontalLineLong);
				mHorizontalLines.Add(lineGameObject);
				mYAxisTexts.Add(value.Value, go);
			}

			lineGameObject.SetParent(gameObject);
			lineGameObject.SetActive(true);
			// The template's own local position is kept and only shifted along the axis, so the
			// line keeps its placement across the graph.
			lineGameObject.transform.localPosition += offset;
		}

		{
			var offset = graphAxisLength;

			var axisPosition = (axis.AxisType == AxisType.X ? mXAxis : mYAxis).transform.localPosition;
			var position = axisPosition + offset;

			var text = Text.ToLargeFormat(axis.Title, Text.LargeFormatType.OnePlace);

			var go = TextFactory.GetText(text, position, Quaternion.identity, axis.AxisType == AxisType.X ? mXAxisTextOptions : mYAxisTextOptions);
			go.SetParent(gameObject);

			if (axis.AxisType == AxisType.X)
			{
				// PositiveInfinity keeps the title apart from real axis values in the dictionary.
				mXAxisTexts.Add(float.PositiveInfinity, go);
			}
			else
			{
				mYAxisTexts.Add(float.PositiveInfinity, go);
			}
		}
	}

	/// <summary>
	/// Places one column per graph point along X, using only the first Argument of each point,
	/// centred halfway into the graph depth; the column itself handles height, legend colours,
	/// rotation and animation via UpdateData.
	/// </summary>
	void UpdateColumns(List<GraphPoint> points, Axis xAxis, Axis yAxis, List<TableColumnLegend> legends, bool rotate, bool animate)
	{
		var axisRange = xAxis.ToValue - xAxis.FromValue;
		var graphDepth = mGraphBack.transform.localPosition - mGraphCorner.transform.localPosition;
		var graphLength = mGraphRight.transform.localPosition - mGraphCorner.transform.localPosition;
		var graphHeight = mGraphUp.transform.localPosition - mGraphCorner.transform.localPosition;

		while (mColumns.Count < points.Count)
		{
			// Добавляем недостоющие столбцы
			var column = ((GameObject)Instantiate(mColumn)).GetComponent<TableColumnGraphColumn>();
			column.gameObject.SetParent(gameObject);
			mColumns.Add(column);
		}

		while (mColumns.Count > points.Count)
		{
			// Убираем лишние столбцы
			var column = mColumns.Last();
			// The click handler is unregistered before the column is destroyed, so no handler is
			// left on a removed collider.
			InputMaster.Instance.RemovePointClickHandler(column.GetComponent<Collider>());
			Destroy(column.gameObject);
			mColumns.RemoveAt(mColumns.Count - 1);
		}

		mColumns.ZipDo(points, (column, graphPoint) =>
		{
			var arg = graphPoint.Argument.First();

			var localPosition = mGraphCorner.transform.localPosition + graphLength * (arg.Value - xAxis.FromValue) / axisRange + graphDepth / 2;
			column.Tag = arg.Tag;
			column.Value = arg.Value;
			column.transform.localPosition = localPosition;
			column.UpdateData(graphPoint, yAxis, legends, graphHeight.y, rotate, animate);

			if (mElement == null)
				return;

			// The same event object is shared by all column handlers and edited on each click.
			var columnClickEvent = mElement.SelectClick.First();
			InputMaster.Instance.AddPointClickEventHandler(column.GetComponent<Collider>(), (col, args) =>
			{
				if (columnClickEvent.Params != null)
				{
					// Any earlier selection parameter is removed first, so the raised event
					// carries only the tag of the clicked column.
					columnClickEvent.Params.RemoveAll(p => p.Key == mElement.SelectParamKey);
				}
				else
				{
					columnClickEvent.Params = new List<Param>();
				}

				columnClickEvent.Params.Add(new Param { Key = mElement.SelectParamKey, Value = arg.Tag });
				mControl.Raise(columnClickEvent);
			});
		});
	}

	/// <summary>
	/// Resizes the side legend list to match the mode, then places each entry by its fractional
	/// offsets between the start and end markers.
	/// </summary>
	void UpdateLegend(List<TableColumnLegend> legends)
	{
		while (mLegends.Count < legends.Count)
		{
			// Добавляем недостоющие легенды
			var annotation = ((GameObject)Instantiate(mLegend)).GetComponent<TableColumnGraphLegend>();
			annotation.gameObject.SetParent(gameObject);
			annotation.transform.localPosition = mLegendEnd.transform.localPosition;
			mLegends.Add(annotation);
		}

		while (mLegends.Count > legends.Count)
		{
			// Убираем лишние легенды
			var annotation = mLegends.Last();
			Destroy(annotation.gameObject);
			mLegends.RemoveAt(mLegends.Count - 1);
		}

		var start = mLegendStart.transform.localPosition;
		var end = mLegendEnd.transform.localPosition;
		mLegends.ZipDo(legends, (graphLegend, legend) =>
		{
			// Example: start x 0, end x 4 and OffsetX 0.5 give x 2; z is always the midpoint of
			// the two markers.
			var position = new Vector3(
				start.x + (end.x - start.x) * legend.OffsetX,
				start.y + (end.y - start.y) * legend.OffsetY,
				(start.z + end.z) / 2
			);

			graphLegend.UpdateData(
				position,
				legend.Text,
				legend.ColorARGB.Select(c => c.ToColor()).ToList(),
				mTextOptions,
				legend.Active
			);
		});
	}

	/// <summary>
	/// Lays bottom legends out in equal slots between the start and end markers, each starting a
	/// quarter slot in.
	/// </summary>
	void UpdateBottomLegend(List<TableColumnLegend> bottomLegends)
	{
		// Example: a span of 8 with 4 legends gives slots of 2 and positions 0.5, 2.5, 4.5, 6.5
		// after the offset / 4 start and one offset step per legend.
		var offset = (mBottomLegendEnd.transform.localPosition - mBottomLegendStart.transform.localPosition) / bottomLegends.Count;
		var legendPosition = mBottomLegendStart.transform.localPosition + offset / 4;

		while (mBottomLegends.Count < bottomLegends.Count)
		{
			// Добавляем недостоющие легенды
			var annotation = ((GameObject)Instantiate(mLegend)).GetComponent<TableColumnGraphLegend>();
			annotation.gameObject.SetParent(gameObject);
			annotation.transform.localPosition = mBottomLegendEnd.transform.localPosition;
			mBottomLegends.Add(annotation);
		}

		while (mBottomLegends.Count > bottomLegends.Count)
		{
			// Убираем лишние легенды
			var annotation = mBottomLegends.Last();
			InputMaster.Instance.RemovePointClickHandler(annotation.GetComponent<Collider>());
			Destroy(annotation.gameObject);
			mBottomLegends.RemoveAt(mBottomLegends.Count - 1);
		}

		mBottomLegends.ZipDo(bottomLegends, (graphLegend, legend) =>
		{
			graphLegend.UpdateData(
				legendPosition,
				legend.Text,
				legend.ColorARGB.Select(c => c.ToColor()).ToList(),
				(TextOptions3D)mTextOptions.Clone(),
				legend.Active
			);

			InputMaster.Instance.AddPointClickEventHandler(
				graphLegend.GetComponent<Collider>(),
				(col, args) =>
				{
					// Only an inactive legend raises its event; clicking the active one does
					// nothing.
					if (!legend.Active)
					{
						mControl.Raise(legend.Event);
					}
				}
			);
			legendPosition += offset;
		});
	}

	/// <summary>
	/// Called from SetSimpleData after the columns exist, so it reaches every column UpdateColumns
	/// just made.
	/// </summary>
	void DisableCubemap()
	{
		mColumns.ForEach((TableColumnGraphColumn c) => c.DisableCubemap());
	}
}
