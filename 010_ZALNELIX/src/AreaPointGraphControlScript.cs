/*
 * Builds a point graph from an AreaPointGraphControl element by instantiating a prefab from
 * Resources and passing it legends, series grouped by color, X-axis settings and an optional
 * highlighted point. Each value key is mapped to its legend color string, and values whose keys
 * share a color go into the same series. Commands that arrive before the graph exists are queued
 * and replayed at the end of OnSetupView. After that, a "select" command moves the highlighted
 * point to the point whose tag matches.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using Graphing;
using UnityEngine;
using Transform = UnityEngine.Transform;
using GraphPoint = evvoLin.Platform.Entity.GraphPoint;

public class AreaPointGraphControlScript : ControlElementView<AreaPointGraphControl>
{
    /// <summary>
    /// The instantiated graph component. It stays null until the first OnSetupView, and Command
    /// checks it to decide whether to run a command or queue it.
    /// </summary>
    private GraphPointControl mGraphControl;

    /// <summary>
    /// Commands received before mGraphControl existed. The list is created on first use and cleared
    /// after replay.
    /// </summary>
    private List<Command> mCommands;

    private void Start()
    {
    }
    protected override void OnSetupView(AreaPointGraphControl element)
    {
        // A repeated setup destroys the previous instance, so the view keeps a single child graph.
        if (mGraphControl != null)
        {
            GameObject.Destroy(mGraphControl.gameObject);
        }

        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("GraphAreaPointControl"));
        Transform t = go.transform;
        t.parent = transform;
        go.transform.MoveToLayer(transform);
        t.localPosition = Vector3.zero;
        t.localScale = Vector3.one;

        GraphPointControl graphControl = go.GetComponent<GraphPointControl>();
        mGraphControl = graphControl;
        mGraphControl.Size = ActualSize;

        // Maps each legend Key to its color string. Dictionary.Add throws if two legends share a
        // Key.
        Dictionary<string, string> colors = new Dictionary<string, string>();
        List<string> legendTexts = new List<string>();
        List<string> legendColorTexts = new List<string>();
        List<string> legendEnableColorTexts = new List<string>();
        foreach (var legend in element.Legends)
        {
            legendTexts.Add(legend.Text);
            legendColorTexts.Add(legend.ColorText);
            legendEnableColorTexts.Add(legend.Color.ToString());

            colors.Add(legend.Key, legend.Color.ToString());
        }

        if (element.LegendVisible)
        {
            mGraphControl.SetLegend(legendTexts, legendColorTexts, legendEnableColorTexts);
        }

        // With exactly one point, setup ends here with only the legend set, and queued commands
        // are not replayed.
        if (element.GraphPoints.Count == 1)
            return;
        // Series are keyed by color string, not by legend key. For example, legends A→red and
        // B→red put both A and B values into one "red" series. Values whose key has no legend are
        // dropped.
        var points = new Dictionary<string, GraphPointControl.Data>();

        List<string> tags = new List<string>();
        var xValues = new Dictionary<float, string>();
        float toValue = 0f;

        foreach (GraphPoint point in element.GraphPoints)
        {
            foreach (Value value in point.Value)
            {
                if (colors.ContainsKey(value.Key))
                {
                    var color = colors[value.Key];

                    if (!points.ContainsKey(color))
                    {
                        points.Add(color, new GraphPointControl.Data()
                            {
                                Titles = new List<string>(),
                                Values = new List<float>(),
                                EmptyValues = new List<bool>(),
                            }
                        );
                    }
                    points[color].Values.Add(value.Value1);
                    points[color].Titles.Add(value.Title);
                    points[color].EmptyValues.Add(value.IsEmpty);
                }
            }

            // Only the first argument of each point is read. Add throws if two points share the
            // same argument value.
            xValues.Add(point.Argument[0].Value, string.Empty);
            tags.Add(point.Argument[0].Tag);
        }

        foreach (var axis in element.Axises)
        {
            if (axis.AxisType == AxisType.X)
            {
                foreach (var axisValue in axis.AxisValue)
                {
                    if (xValues.ContainsKey(axisValue.Value))
                    {
                        xValues[axisValue.Value] = axisValue.Title;
                    }
                }

                //важен порядок, выводить точки нужно после задания осей
                graphControl.SetXAxis(element.GraphPoints);
                // Zoom and slide flags come from the X axis. With several X axes, the last one
                // wins.
                graphControl.ZoomEnabled = axis.Zoom;
                graphControl.SlideEnabled = axis.Slide;
            }
            else if (axis.AxisType == AxisType.Y)
            {
                // The Y axis supplies only the upper value. toValue stays 0 if there is no Y axis.
                toValue = axis.ToValue;

                var values = new List<float>();
                var texts = new List<string>();
                foreach (var axisValue in axis.AxisValue)
                {
                    values.Add(axisValue.Value);
                    texts.Add(axisValue.Title);
                }
            }
        }

        // Tags are listed in point order, so they line up with the indices that SetPoint uses.
        graphControl.SetGraphPoints(points, toValue, (element.GraphMode == GraphMode.Custom), tags);

        // PointValue is a float index that must lie in 0..Count-1 and is truncated. For example,
        // 2.7 with 5 points selects index 2.
        if (element.PointValue >= 0f && element.PointValue <= element.GraphPoints.Count - 1)
        {
            graphControl.SetPoint((int)element.PointValue, element.PointTitle, element.PointSubTitle);
        }

        if (mCommands != null)
        {
            // Now that mGraphControl is set, Command runs each queued command instead of queueing
            // it again.
            foreach (var command in mCommands)
            {
                Command(command);
            }
            mCommands.Clear();
        }
    }

    public override void Command(Command command)
    {
        // The base handler runs before the queue check, so a queued command reaches it on arrival
        // and again on replay.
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

        string title;
        string subTitle;
        int pos;

        switch (command.Name)
        {
            case "select":
                title = command.GetParamValue("Title");
                subTitle = command.GetParamValue("SubTitle");
                // The key is read from the parameter named by Element.SelectKey. The first point
                // whose first-argument Tag equals it is selected. If nothing matches, the
                // highlighted point is left unchanged.
                var key = command.GetParamValue(Element.SelectKey);

                for (pos = 0; pos < Element.GraphPoints.Count; pos++)
                {
                    if (key == Element.GraphPoints[pos].Argument[0].Tag)
                    {
                        mGraphControl.SetPoint(pos, title, subTitle);
                        break;
                    }
                }

                break;
        }
    }
}
