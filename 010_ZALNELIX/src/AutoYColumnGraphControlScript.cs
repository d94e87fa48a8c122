/*
 * Builds a column graph view from a platform element description. It instantiates a graph prefab
 * as a child, turns the element's legends and graph points into per-colour series, X labels and
 * tags, and passes them to the graph control together with zoom, slide, selector and colour
 * settings. Commands that arrive before the first setup are queued in mCommands and replayed once
 * the view is built. Incoming commands are dispatched by name to selection, legend, zoom and
 * slider-title operations, which find points by the tag of their first argument.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Graphing;
using Transform = UnityEngine.Transform;


public class AutoYColumnGraphControlScript : ControlElementView<evvoLin.Platform.Entity.AutoYColumnGraphControl>
{
    /// <summary>
    /// Graph component on the instantiated prefab. It stays null until the first OnSetupView, and
    /// Command uses that to decide whether to queue.
    /// </summary>
    private Graphing.AutoYColumnGraphControl mGraphControl;

    /// <summary>
    /// Holds commands received while mGraphControl is null. It is created lazily, then replayed and
    /// cleared at the end of OnSetupView.
    /// </summary>
    private List<Command> mCommands;

    protected override void OnSetupView(evvoLin.Platform.Entity.AutoYColumnGraphControl element)
    {
        // Re-running setup replaces the previous prefab instance instead of stacking a second
        // graph under this transform.
        if (mGraphControl != null)
        {
            Destroy(mGraphControl.gameObject);
        }
        GameObject graphObject = Instantiate(Resources.Load<GameObject>("AutoYColumnGraphAreaControl"));
        Transform graphTransform = graphObject.transform;
        graphTransform.parent = transform;
        graphTransform.gameObject.MoveToLayer(transform.gameObject.layer);
        graphTransform.localPosition = Vector3.zero;
        graphTransform.localScale = Vector3.one;
        Graphing.AutoYColumnGraphControl graphControl = graphObject.GetComponent<Graphing.AutoYColumnGraphControl>();

        graphControl.MaxVisibleRange = Element.MaxRange;
        graphControl.MinVisibleRange = Element.MinRange;
        mGraphControl = graphControl;
        mGraphControl.Size = ActualSize;

        // Инициализация легенд
        Dictionary<string, string> legends = new Dictionary<string, string>();
        var texts = new List<string>();
        var colortexts = new List<string>();
        var colors = new List<string>();
        foreach (var jsonLegend in element.Legends)
        {
            texts.Add(jsonLegend.Text);
            colortexts.Add(jsonLegend.ColorText);
            colors.Add(jsonLegend.Color.ToString());
            // Maps the legend key to the colour's string form, and the series below are grouped by
            // that string. Two legends with the same colour therefore feed one series, and a
            // repeated legend key makes Add throw.
            legends.Add(jsonLegend.Key, jsonLegend.Color.ToString());
        }
        if (element.LegendVisible)
        {
            mGraphControl.SetLegend(texts, colortexts, colors, Toggle, element.Legends.Select((arg => arg.Skin)).ToList());
        }

        //Иниуиализация графиков
        var graphpoints = new Dictionary<string, Graphing.AutoYColumnGraphControl.Data>();
        var tags = new List<string>();
        var labelsData = new Dictionary<float, string>();
        foreach (var jsonGraphPoint in element.GraphPoints)
        {
            foreach (Value jsonValue in jsonGraphPoint.Value)
            {
                // Values whose key has no legend are dropped, so they appear in no series.
                if (legends.ContainsKey(jsonValue.Key))
                {
                    string color = legends[jsonValue.Key];
                    if (!graphpoints.ContainsKey(color))
                    {
                        // Values, Titles and EmptyValues grow in step, so index n in each list
                        // refers to the same point.
                        graphpoints.Add(color, new Graphing.AutoYColumnGraphControl.Data { Titles = new List<string>(), Values = new List<float>(), EmptyValues = new List<bool>() });
                    }
                    graphpoints[color].Values.Add(jsonValue.Value1);
                    graphpoints[color].Titles.Add(jsonValue.Title);
                    graphpoints[color].EmptyValues.Add(jsonValue.IsEmpty);
                }

            }
            // Each point adds one X label slot keyed by its first argument value. The slot keeps
            // an empty label unless an X axis value matches, and a repeated argument value makes
            // Add throw.
            labelsData.Add(jsonGraphPoint.Argument[0].Value, string.Empty);
            tags.Add(jsonGraphPoint.Argument[0].Tag);
        }

        if (element.Axises.Count > 0)
        {
            mGraphControl.SetGrid();
        }
        // With a single point, setup stops after the grid, so no series, axes, selector or
        // queued-command replay happen. mGraphControl is already set, so later commands run
        // directly.
        if (element.GraphPoints.Count == 1)
        {
            return;
        }


        foreach (var jsonAxi in element.Axises)
        {
            if (jsonAxi.AxisType == AxisType.X)
            {
                foreach (AxisValue axisValue in jsonAxi.AxisValue)
                {
                    if (labelsData.ContainsKey(axisValue.Value))
                    {
                        // An axis value labels only a point whose argument value is exactly equal
                        // to it; for example, 3 labels the point at 3. Axis values without a
                        // matching point are ignored.
                        labelsData[axisValue.Value] = axisValue.Title;
                    }
                }
                mGraphControl.GridXLines = jsonAxi.Lines;
                mGraphControl.SetXAxis(labelsData.Values.ToList());
                mGraphControl.ZoomEnabled = jsonAxi.Zoom;
                mGraphControl.SlideEnabled = jsonAxi.Slide;
            }
            else if (jsonAxi.AxisType == AxisType.Y)
            {
                mGraphControl.GridYLines = jsonAxi.Lines;
                mGraphControl.AxisYTitle = jsonAxi.Title;
            }
        }

        // Series, visible range and Y extent are set in this order before the selector and colour
        // overrides. The view is redrawn once, at the end.
        mGraphControl.SetGraphPoints(graphpoints, element.ColumnSkin, tags);
        mGraphControl.InitiateVisibleRange(element.Skip, element.Count, element.DefaultState);
        mGraphControl.UpdateMaxMin();
        
        // Невидимый слайдер со стралочьками
        mGraphControl.SetSelector(colors, element.SliderParamKey, element.SliderValueChanged[0], Raise);

        // Runs after SetSelector because SetAllLegends also recolours mGraphControl.Selector.
        SetAllLegends(element);

        if (element.DefaultState == "in")
        {
            mGraphControl.ZoomIn();
        }

        mGraphControl.UpdateGraphView();

        // Queued commands run only now, after the graph is fully configured.
        if (mCommands != null)
        {
            foreach (var command in mCommands)
            {
                Command(command);
            }
            mCommands.Clear();
        }
    }

    /// <summary>
    /// For legends flagged UseColorARGB, recolours the legend entry, the selector plate and the
    /// series. All three are addressed by the colour's string form, the same series key OnSetupView
    /// uses.
    /// </summary>
    private void SetAllLegends(evvoLin.Platform.Entity.AutoYColumnGraphControl element)
    {
        foreach (var legend in element.Legends)
        {
            if (legend.UseColorARGB)
            {
                mGraphControl.Legend.SetColors(legend.Color.ToString(), legend.TextColorARGB.ToColor(), legend.ColorARGB.ToColor());
                mGraphControl.Selector.SetColor(legend.Color.ToString(), legend.ColorARGB.ToColor());
                mGraphControl.SetColor(legend.Color.ToString(), legend.ColorARGB.ToColor());
            }
        }
    }

    /// <summary>
    /// Passed to SetLegend as the click callback and also used by the ToggleLegend command.
    /// </summary>
    public void Toggle(string key)
    {
        mGraphControl.ToggleGraph(key);
    }

    public override void Command(Command command)
    {
        // The base class sees every command, including ones queued here before setup.
        base.Command(command);
        if (mGraphControl == null)
        {
            if (mCommands == null)
            {
                mCommands = new List<Command>();
            }
            mCommands.Add(command);
            return;
        }

        // Enum.Parse is case-sensitive and throws ArgumentException for a name that is not a
        // ColumnGraphCommand member.
        switch ((ColumnGraphCommand)Enum.Parse(typeof(ColumnGraphCommand), command.Name))
        {
            case ColumnGraphCommand.SetSelectorState:
                var selectItemTag = command.GetParamValue(Element.SelectParamKey);
                // Linear search by first-argument tag. Only the first match is selected, and an
                // unknown tag does nothing.
                for (int i = 0; i < Element.GraphPoints.Count; i++)
                {
                    if (selectItemTag == Element.GraphPoints[i].Argument[0].Tag)
                    {
                        mGraphControl.Select(i);
                        break;
                    }
                }
                break;
            case ColumnGraphCommand.ToggleLegend:
                var toggle = command.GetParamValue(Element.LegendParamKey);
                Toggle(toggle);
                break;
            case ColumnGraphCommand.SetLegendText:
                var legendKey = command.GetParamValue(Element.LegendParamKey);
                var text = command.GetParamValue(Element.LegendTextParamKey);
                mGraphControl.SetLegendText(legendKey, text);
                break;
            case ColumnGraphCommand.ZoomInGraph:
                mGraphControl.ZoomIn();
                break;
            case ColumnGraphCommand.ZoomOutGraph:
                mGraphControl.ZoomOut();
                break;
            case ColumnGraphCommand.UpdateSliderParam:
                var sliderTag = command.GetParamValue(Element.SliderParamKey);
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
