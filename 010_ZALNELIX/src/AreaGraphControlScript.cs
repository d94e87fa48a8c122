/*
 * Drives a child GraphControl from an AreaGraphControl element by translating its legends, points
 * and axes into series data and axis labels. OnStyleChanged finds the GraphControl; until it does,
 * Init and Command return without effect. OnSetupView and OnUpdateView both run the full Init
 * rebuild. Command maps named commands to zoom, selection, slider, legend toggle and legend text
 * calls on the same GraphControl.
 */
using Graphing;
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using GraphControl = Graphing.GraphControl;

public class AreaGraphControlScript : ControlElementView<AreaGraphControl>
{
	#region Types

	[Serializable]
	public class ColorSet
	{
		public string Name;
		public Color GraphLineColor;
		public Color GraphTopColor;
		public Color GraphDownColor;
        public Color LegendRectEnabledColor;
        public Color LegendRectDisabledColor;
		public Color LegendCaptionEnabledColor;
		public Color LegendCaptionDisabledColor;
		public Color LegendValueColor;
	}

	#endregion

	#region Properties

    /// <summary>
    /// Set only by OnStyleChanged, so Init and Command depend on that call having found a child
    /// GraphControl.
    /// </summary>
    private GraphControl mGraphControl;

    [SerializeField]
    private List<ColorSet> mColorSets;

    private static Dictionary<string, int> rd;
    #endregion

	#region Methods

    protected override void OnSetupView(AreaGraphControl element)
    {
        Init(element);
    }

    protected override void OnUpdateView()
    {
        Init(Element);
    }

	protected override void OnStyleChanged ()
	{
		mGraphControl = GetComponentInChildren<GraphControl> ();
		if (mGraphControl == null) 
		{
			Debug.LogWarning ("Can not found GraphControl component");
		}
	}

	public void Toggle (string key)
	{
		mGraphControl.ToggleGraph (key);
	}
	
	public override void Command (Command command)
	{
		// The base handling runs first, even when no GraphControl has been found yet.
		base.Command (command);
		if (mGraphControl == null)
        {
            return;
        }

		switch (command.Name)
		{
            case "zoomin":
            {
                mGraphControl.ZoomIn();
                break;
            }
            case "zoomout":
            {
                mGraphControl.ZoomOut();
                break;
            }
            case "select":
            {
                // The parameter is compared with the Tag of each point's first argument, and only
                // the first matching index is selected; with no match nothing is selected.
                var key = command.GetParamValue(Element.SelectParamKey);
                for (var i = 0; i < Element.GraphPoints.Count; i++)
                {
                    if (key == Element.GraphPoints[i].Argument[0].Tag)
                    {
                        mGraphControl.Select(i);
                        break;
                    }
                }
                
                break;
            }
            case "setlegendstate":
            {
                // The legend key passed on names the series whose visibility GraphControl toggles.
                var key = command.GetParamValue(Element.LegendParamKey);
                Toggle(key);
                break;
            }
            case "setslider":
            {
                // Matching works as in "select", but the matched index only shows that point's
                // title.
                var key = command.GetParamValue(Element.SliderParamKey);
                for (var i = 0; i < Element.GraphPoints.Count; i++)
                {
                    if (key == Element.GraphPoints[i].Argument[0].Tag)
                    {
                        mGraphControl.ShowTitleOfPoint(i);
                        break;
                    }
                }
                break;
            }
            case "setlegendtext":
            {
                var key = command.GetParamValue(Element.LegendParamKey);
                var text = command.GetParamValue(Element.LegendTextParamKey);
                mGraphControl.SetLegendText(key, text);
                break;
            }
		    default:
		        break;
		}
	}

	#endregion



    /// <summary>
    /// Rebuilds the whole graph from the element: legends first, then series grouped by colour,
    /// then axes, then per-legend colour overrides, and finally the visible range and a view
    /// refresh.
    /// </summary>
    private void Init(AreaGraphControl element)
    {
		if (mGraphControl == null)
        {
            return;
        }


		var graphControlGameObject = mGraphControl.gameObject;
		var graphControlTransform = graphControlGameObject.transform;
        // The graph is reparented before its layer and local transform are reset, so it sits at
        // this control's origin at unit scale and renders on the same layer.
        graphControlTransform.parent = transform;
        graphControlGameObject.MoveToLayer(transform.gameObject.layer);

        graphControlTransform.localPosition = Vector3.zero;
        graphControlTransform.localScale = Vector3.one;
		mGraphControl.Init(mColorSets);
		mGraphControl.Size = ActualSize;

        var colors = new Dictionary<string, string>();
        var legendTexts = new List<string>();
        var colorTexts = new List<string>();
        var colorKeys = new List<string>();

        // Legend keys must be unique, because Dictionary.Add throws on a repeated key.
        foreach (var part in element.Legends)
        {
            legendTexts.Add(part.Text);
            colorTexts.Add(part.ColorText);
            colorKeys.Add(part.Color.ToString());
            colors.Add(part.Key, part.Color.ToString());
        }

        if (element.LegendVisible)
        {
            mGraphControl.SetLegend(legendTexts, colorTexts, colorKeys, Toggle);
        }

        var graphs = new Dictionary<string, GraphControl.Data>();

        var tags = new List<string>();
        var argumentPairs = new Dictionary<float, string>();
        float toValue = 0f;

        foreach (var point in element.GraphPoints)
        {
            foreach (var value in point.Value)
            {
                // Values whose key has no legend are dropped. Series are keyed by the legend's
                // colour string, so two legends with the same colour feed one list; for example,
                // keys "a" and "b" both mapped to the same colour give that series two values per
                // point.
                if (colors.ContainsKey(value.Key))
                {
                    var c = colors[value.Key];
                    if (!graphs.ContainsKey(c))
                    {
                        graphs.Add(c, new GraphControl.Data
                            {
                                Titles = new List<string>(),
                                Values = new List<float>(),
                                EmptyValues = new List<bool>()
                            });
                    }

                    graphs[c].Values.Add(value.Value1);
                    graphs[c].Titles.Add(value.Title);
                    graphs[c].EmptyValues.Add(value.IsEmpty);
                }
            }

            // Each point's first argument value must be distinct, or Add throws; its title stays
            // empty unless an X axis value names it.
            argumentPairs.Add(point.Argument[0].Value, string.Empty);
            tags.Add(point.Argument[0].Tag);
        }

        if (element.Axises.Count > 0)
        {
            mGraphControl.SetGrid();
        }
        
        // With a single point the grid is still set, but axes, series and the selector are not.
        if (element.GraphPoints.Count == 1)
        {
            return;
        }

        foreach (var axis in element.Axises)
        {
            if (axis.AxisType == AxisType.X)
            {
                foreach (var axisValue in axis.AxisValue)
                {
                    // Only axis values equal to an existing argument value supply a title; any
                    // other axis value is ignored.
                    if (argumentPairs.ContainsKey(axisValue.Value))
                    {
                        argumentPairs[axisValue.Value] = axisValue.Title;
                    }
                }

			    mGraphControl.GridXLines = axis.Lines;
                mGraphControl.SetXAxis(argumentPairs.Values.ToList());
			    mGraphControl.ZoomEnabled = axis.Zoom;
			    mGraphControl.SlideEnabled = axis.Slide;
                
            }
            else if (axis.AxisType == AxisType.Y)
            {
                // If several Y axes exist, the last one's ToValue is the one passed to
                // SetGraphPoints; with none it stays 0.
                toValue = axis.ToValue;
                var values = new List<float>();
                var ytitles = new List<string>();
                foreach (var axisValue in axis.AxisValue)
                {
                    values.Add(axisValue.Value);
                    ytitles.Add(axisValue.Title);
                }

			    mGraphControl.GridYLines = axis.Lines;
                mGraphControl.SetYAxis(values, ytitles, axis.FromValue, axis.ToValue, axis.Title);
            }
        }

		mGraphControl.SetGraphPoints(graphs, toValue, element.GraphMode == GraphMode.Relative, tags);
		// SliderValueChanged must contain at least one entry, because only its first item is read.
		mGraphControl.SetSelector(colorKeys, element.SliderParamKey, element.SliderValueChanged[0], Raise);

		foreach (var part in element.Legends)
		{
			// Legends with UseColorARGB replace the colour-set colours of their legend entry,
			// selector and graph, all looked up by the colour string used above.
			if (part.UseColorARGB)
			{
				mGraphControl.Legend.SetColors(part.Color.ToString(), part.TextColorARGB.ToColor(), part.ColorARGB.ToColor());
				mGraphControl.Selector.SetColor(part.Color.ToString(), part.ColorARGB.ToColor());
				var graph = mGraphControl.GetGraph(part.Color.ToString());
				graph.SetColors(part.GraphTopColorARGB.ToColor(), part.GraphDownColorARGB.ToColor(), part.GraphLineColorARGB.ToColor());
				graph.HighlightedMode = part.IsLineHighlighted;
			}
		}

		// The visible range is set before the "in" zoom so that ZoomIn acts on the initial range.
		mGraphControl.InitiateVisibleRange(element.Skip, element.Count, element.DefaultState);
		if (element.DefaultState == "in")
		{
			mGraphControl.ZoomIn();
		}
		mGraphControl.UpdateGraphView();
    }

}
