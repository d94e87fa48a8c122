/*
 * Builds a column graph from a ColumnGraphControl element. It instantiates the
 * "ColumnGraphAreaControl" prefab, groups each point's values into series keyed by legend colour,
 * and fills the axis labels. It then passes series, axes, selector, colours and visible range to
 * Graphing.ColumnGraphControl in that order. Commands that arrive before the first setup are
 * queued in mCommands and replayed once setup reaches its end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts;
using UnityEngine;
using evvoLin.Platform.Entity;

public class ColumnGraphControlScript : ControlElementView<ColumnGraphControl>
	{
		private Graphing.ColumnGraphControl mGraphControl;
		private List<Command> mCommands;

		protected override void OnSetupView(ColumnGraphControl element)
		{
			// A repeated setup destroys the previous graph area, so only one instance stays under
			// this transform.
			if (mGraphControl != null)
				Destroy(mGraphControl.gameObject);
			var area = (GameObject)Instantiate(Resources.Load<GameObject>("ColumnGraphAreaControl"));
			var t = area.transform;
			t.parent = transform;
			t.gameObject.MoveToLayer(gameObject.transform.gameObject.layer);
			t.localPosition = Vector3.zero;
			t.localScale = Vector3.one;
			var c = area.GetComponent<Graphing.ColumnGraphControl>();
			c.MaxVisibleRange = Element.MaxRange;
			c.MinVisibleRange = Element.MinRange;
			mGraphControl = c;
			mGraphControl.Size = ActualSize;
			mGraphControl.AutoAlignY = element.AutoAlignY;
			var colors = new Dictionary<string, string>();
			var names = new List<string>();
			var skins = new List<string>();
			var keys = new List<string>();
			foreach (var legend in Element.Legends)
			{
				names.Add(legend.Text);
				skins.Add(legend.ColorText);
				keys.Add(legend.Color.ToString());
				// colors maps a legend Key to its colour string, so two legends with the same Key
				// make Dictionary.Add throw. Two legends with the same Color end up in one shared
				// series.
				colors.Add(legend.Key, legend.Color.ToString());
			}
			if (Element.LegendVisible)
			{
				mGraphControl.SetLegend(names, skins, keys, Toggle,
					Element.Legends.Select(arg => arg.Skin).ToList());
			}
			var data = new Dictionary<string, Graphing.ColumnGraphControl.Data>();
			var tags = new List<string>();
			var xaxis = new Dictionary<float, string>();
			float vAxisTo = 0, vAxisFrom = 0;
			foreach (GraphPoint point in Element.GraphPoints)
			{
				foreach (Value value in point.Value)
				{
					// Values whose key matches no legend are dropped. Each series gets one value,
					// title and empty flag per matching value, and these three lists stay the same
					// length.
					if (colors.ContainsKey(value.Key))
					{
						string color = colors[value.Key];
						if (!data.ContainsKey(color))
						{
							data.Add(color, new Graphing.ColumnGraphControl.Data
							{
								Titles = new List<string>(),
								Values = new List<float>(),
								EmptyValues = new List<bool>()
							});
						}
						data[color].Values.Add(value.Value1);
						data[color].Titles.Add(value.Title);
						data[color].EmptyValues.Add(value.IsEmpty);
					}
				}
				// The x axis is keyed by each point's first argument value, so two points with the
				// same value make Add throw. Labels start empty and are filled only by horizontal
				// axis values that match exactly.
				xaxis.Add(point.Argument[0].Value, string.Empty);
				tags.Add(point.Argument[0].Tag);
			}
			if (Element.Axises.Count > 0)
			{
				mGraphControl.SetGrid();
			}
			// With exactly one point, the grid is set but no axes, points or selector are, and
			// setup returns before queued commands are replayed.
			if (Element.GraphPoints.Count == 1) return;
			foreach (Axis axis in Element.Axises)
			{
				if (axis.AxisType == AxisType.axisTypeHorizontal)
				{
					foreach (AxisValue av in axis.AxisValue)
					{
						if (xaxis.ContainsKey(av.Value))
						{
							xaxis[av.Value] = av.Title;
						}
					}
					mGraphControl.GridXLines = axis.Lines;
					mGraphControl.SetXAxis(xaxis.Values.ToList());
					mGraphControl.ZoomEnabled = axis.Zoom;
					mGraphControl.SlideEnabled = axis.Slide;
				}
				else if (axis.AxisType == AxisType.axisTypeVertical)
				{
					// If there is no vertical axis, vAxisFrom and vAxisTo stay 0 when passed to
					// SetGraphPoints.
					vAxisFrom = axis.FromValue;
					vAxisTo = axis.ToValue;
					var values = new List<float>();
					var titles = new List<string>();
					foreach (AxisValue av in axis.AxisValue)
					{
						values.Add(av.Value);
						titles.Add(av.Title);
					}
					mGraphControl.GridYLines = axis.Lines;
					mGraphControl.SetYAxis(values, titles, axis.FromValue, axis.ToValue, axis.Title);
				}
			}
			mGraphControl.SetGraphPoints(data, vAxisFrom, vAxisTo,
				Element.GraphMode == GraphMode.graphModeStacked,
				element.ColumnSkin, tags);
			// Only the first SliderValueChanged event is wired to the selector, and it is sent
			// through Raise.
			mGraphControl.SetSelector(keys, Element.SliderParamKey,
				Element.SliderValueChanged[0], Raise);
			foreach (var legend in Element.Legends)
			{
				if (legend.UseColorARGB)
				{
					mGraphControl.Legend.SetColors(legend.Color.ToString(),
						legend.TextColorARGB.ToColor(), legend.ColorARGB.ToColor());
					mGraphControl.Selector.SetColor(legend.Color.ToString(), legend.ColorARGB.ToColor());
					mGraphControl.SetColor(legend.Color.ToString(), legend.ColorARGB.ToColor());
				}
			}
			mGraphControl.InitiateVisibleRange(Element.Skip,
				Element.Count, Element.DefaultState);
			// Zooming in runs after InitiateVisibleRange, so it starts from the range set by Skip
			// and Count.
			if (Element.DefaultState == "in")
			{
				mGraphControl.ZoomIn();
			}
			mGraphControl.UpdateGraphView();
			// These commands were queued by Command while mGraphControl was still null; the queue
			// is emptied after replay.
			if (mCommands != null)
			{
				foreach (var command in mCommands)
				{
					Command(command);
				}
				mCommands.Clear();
			}
		}

		public void Toggle(string key)
		{
			mGraphControl.ToggleGraph(key);
		}

		public override void Command(Command command)
		{
			base.Command(command);
			// base.Command always runs first, even for commands that are only queued here.
			if (mGraphControl == null)
			{
				if (mCommands == null) mCommands = new List<Command>();
				mCommands.Add(command);
				return;
			}
			// Enum.Parse throws if command.Name is not a ColumnGraphCommand member.
			switch ((ColumnGraphCommand)Enum.Parse(typeof(ColumnGraphCommand), command.Name))
			{
				case ColumnGraphCommand.select:
					// The first point whose first argument Tag equals the parameter is selected;
					// if none matches, nothing happens.
					string selectTag = command.GetParamValue(Element.SelectParamKey);
					for (int i = 0; i < Element.GraphPoints.Count; i++)
					{
						if (selectTag == Element.GraphPoints[i].Argument[0].Tag)
						{
							mGraphControl.Select(i);
							break;
						}
					}
					break;
				case ColumnGraphCommand.toggleLegend:
					string toggledKey = command.GetParamValue(Element.LegendParamKey);
					Toggle(toggledKey);
					break;
				case ColumnGraphCommand.setLegendText:
					string legendKey = command.GetParamValue(Element.LegendParamKey);
					string legendText = command.GetParamValue(Element.LegendTextParamKey);
					mGraphControl.SetLegendText(legendKey, legendText);
					break;
				case ColumnGraphCommand.zoomIn:
					mGraphControl.ZoomIn();
					break;
				case ColumnGraphCommand.zoomOut:
					mGraphControl.ZoomOut();
					break;
				case ColumnGraphCommand.moveArgh:
					// Works like select, but shows the title of the matching point instead of
					// selecting it.
					string sliderTag = command.GetParamValue(Element.SliderParamKey);
					for (int i = 0; i < Element.GraphPoints.Count; i++)
					{
						if (sliderTag == Element.GraphPoints[i].Argument[0].Tag)
						{
							mGraphControl.ShowTitleOfPoint(i);
							break;
						}
					}
					break;
			}
		}
	}
