/*
 * Builds the round bar graph for a platform RoundBarGraphControl element. OnSetupView destroys the
 * graph from any earlier setup, instantiates the RoundBarGraphPrefab resource under this object
 * and sizes it to ActualSize. It turns the element's legends into colour keys and groups its graph
 * points into one series per legend colour. Then it feeds the legend, grid, axes and points to the
 * graph control in the order that control needs.
 */
using evvoLin.Platform.Entity;
using System.Linq;
using UnityEngine;
using Graphing;

public class RoundBarGraphControlScript : ControlElementView<evvoLin.Platform.Entity.RoundBarGraphControl> {
    // Use this for initialization
    void Start() {

    }

    private Graphing.RoundBarGraphControl mGraphControl;
    protected override void OnSetupView(evvoLin.Platform.Entity.RoundBarGraphControl element) {
        base.OnSetupView(element);
        if (mGraphControl != null) {
            Destroy(mGraphControl.gameObject);
        }
        // Instantiate runs the prefab control's Awake, so the Size set below can already use its
        // graph root.
        var loadObj = Resources.Load<GameObject>("RoundBarGraphPrefab");
        var graphObject = Instantiate(loadObj) as GameObject;
        var graphTransform = graphObject.transform;
        graphTransform.parent = gameObject.transform;
        graphTransform.MoveToLayer(gameObject.transform);
        graphTransform.localPosition = new Vector3(0, 0, 0);
        graphTransform.localScale = Vector3.one;
        mGraphControl = graphObject.GetComponent(typeof(Graphing.RoundBarGraphControl)) as Graphing.RoundBarGraphControl;
        mGraphControl.Size = ActualSize;

        var legendsDictionary = new System.Collections.Generic.Dictionary<string, string>();
        var legendsValues = new System.Collections.Generic.List<string>();
        var colorTextValues = new System.Collections.Generic.List<string>();
        var legendsColors = new System.Collections.Generic.List<string>();
        // A legend's Color, as a string, is both the series key and the ColorSet name the graph
        // control looks up, so it must match a ColorSet.Name on the prefab; a repeated legend Key
        // throws on Add.
        foreach (var legend in element.Legends) {
            legendsValues.Add(legend.Text);
            colorTextValues.Add(legend.ColorText);
            legendsColors.Add(legend.Color.ToString());
            legendsDictionary.Add(legend.Key, legend.Color.ToString());
        }
        if (element.LegendVisible) {
            mGraphControl.SetLegend(legendsValues, colorTextValues, legendsColors);
        }

        var graphPointsDictionary = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.KeyValuePair<System.Collections.Generic.List<string>, System.Collections.Generic.List<float>>>();

        float yMax = 0;
        var xAxisValuesDictionary = new System.Collections.Generic.Dictionary<float, string>();
        // Each graph point is one x position. Its values are visited in reverse, and those whose
        // Key is a legend key are appended to that legend colour's series. Index i of a series
        // lines up with graph point i only if every point carries that key, and two legend keys
        // with the same colour feed a single series.
        foreach (var graphPoint in element.GraphPoints) {
            foreach (var value in Enumerable.Reverse(graphPoint.Value)) {
                if (legendsDictionary.ContainsKey(value.Key)) {
                    var key = legendsDictionary[value.Key];
                    if (!graphPointsDictionary.ContainsKey(key)) {
                        graphPointsDictionary.Add(key, new System.Collections.Generic.KeyValuePair<System.Collections.Generic.List<string>, System.Collections.Generic.List<float>>(
                            new System.Collections.Generic.List<string>(), new System.Collections.Generic.List<float>()));
                    }
                    graphPointsDictionary[key].Value.Add(value.Value1);
                    graphPointsDictionary[key].Key.Add(value.Title);
                }
            }
            // Each point's first argument value starts with an empty X title; a repeated value
            // throws.
            xAxisValuesDictionary.Add(graphPoint.Argument[0].Value, string.Empty);
        }
        // SetGrid must run before SetXAxis/SetYAxis so that their grid counts apply to the
        // created grids, and before SetGraphPoints, which lays out the floor grid; with no axes
        // it makes a 3×3 grid.
        mGraphControl.SetGrid();
        foreach (var axis in element.Axises) {
            if (axis.AxisType == AxisType.XAxis) {
                // Only axis values matching a point's argument set a title; other points keep an
                // empty label.
                foreach (var axisValue in axis.AxisValue) {
                    if (xAxisValuesDictionary.ContainsKey(axisValue.Value)) {
                        xAxisValuesDictionary[axisValue.Value] = axisValue.Title;
                    }
                }
                var xAxisTitlesValues = new System.Collections.Generic.List<string>(xAxisValuesDictionary.Values);
                mGraphControl.GridXLines = axis.Lines;
                mGraphControl.SetXAxis(xAxisTitlesValues);
            } else if (axis.AxisType == AxisType.YAxis) {
                // The Y axis's ToValue becomes the maxValue passed to SetGraphPoints; with no Y
                // axis it stays 0.
                yMax = axis.ToValue;
                var valuesValues = new System.Collections.Generic.List<float>();
                var valuesValuesTitles = new System.Collections.Generic.List<string>();
                foreach (var axisValue in axis.AxisValue) {
                    valuesValues.Add(axisValue.Value);
                    valuesValuesTitles.Add(axisValue.Title);
                }
                mGraphControl.GridYLines = axis.Lines;
                mGraphControl.SetYAxis(valuesValues, valuesValuesTitles, axis.FromValue, axis.ToValue, axis.Title);
            }
        }
        mGraphControl.SetGraphPoints(graphPointsDictionary, yMax);
    }
}
