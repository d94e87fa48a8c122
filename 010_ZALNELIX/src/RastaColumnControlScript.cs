/*
 * Turns a RastaColumnControl element into a scrolling column chart and then drives that chart from
 * incoming commands. OnSetupView loads a RastaGraphControl prefab under this view and converts the
 * element's graph points into GraphPoint records, one per distinct first-argument value. It splits
 * each record's values into a positive and a negative column, adds axis titles and the vertical
 * range, and hands the result to the control. Command later finds a point by its Tag and, through
 * the same control, scrolls to it, selects it or toggles a legend color.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = evvoLin.Platform.Entity.Color;
using GraphPoint = RastaGraph.GraphPoint;

#endregion

public class RastaColumnControlScript : ControlElementView<RastaColumnControl>
{
    private RastaGraphControl mGraphControl;
    private bool mRequireSelect;
    private int mRequireIndex;
    public List<GraphPoint> points;

    protected override void OnSetupView(RastaColumnControl element)
    {
        base.OnSetupView(element);

        // A repeated setup throws away the previous chart object before building a new one.
        if (mGraphControl != null)
        {
            Destroy(mGraphControl.gameObject);
        }

        var go = (GameObject) Instantiate(Resources.Load<GameObject>("RastaControlPrefab"));
        var trans = go.transform;
        go.SetParent(gameObject);
        trans.localPosition = new Vector3(0, 0, 0);
        trans.localScale = Vector3.one;

        mGraphControl = go.GetComponent<RastaGraphControl>();
        mGraphControl.Init();
        // Size is set only after Init because the Size setter positions the graph_root transform
        // that Init creates.
        mGraphControl.Size = ActualSize;
        mGraphControl.Control = this;

        // A zero or negative Count leaves the prefab's own visible-column count in place.
        if (element.Count > 0)
        {
            mGraphControl.Count = element.Count;
        }

        var legendDict = new Dictionary<string, string>();
        // Maps each legend key to its color string, and Dictionary.Add throws if two legends share
        // a key.
        element.Legends.ForEach(l => legendDict.Add(l.Key, l.Color.ToString()));
        // Points are keyed by the float Value of the first argument, so entries with equal values
        // merge into one GraphPoint. For example, two entries with argument 3.0, each with
        // positive cells, give point 3.0 two positive Columns.
        var graphPoints = new Dictionary<float, GraphPoint>();
        var defaultTitles = new Dictionary<float, string>();
        //Parse graph points
        foreach (var graphPoint in element.GraphPoints)
        {
            // if point is new
            if (!graphPoints.ContainsKey(graphPoint.Argument[0].Value))
            {
                //Add it and fill argument data
                var p = new GraphPoint();
                // Only the first entry for an argument value supplies the Tag and creates the
                // point.
                p.Tag = graphPoint.Argument[0].Tag;
                p.Columns = new List<GraphPoint.Column>();

                p.NegativeColumns = new List<GraphPoint.Column>();
                //Create column
                var col = new GraphPoint.Column();
                col.Cells = new List<GraphPoint.Column.Cell>();

                var ncol = new GraphPoint.Column();
                ncol.Cells = new List<GraphPoint.Column.Cell>();

                foreach (var v in graphPoint.Value)
                {
                    // The value whose Key equals MeshValueKey yields no cell, and its Tag becomes
                    // the positive column's MeshKey.
                    if (element.MeshValueKey == v.Key)
                    {
                        col.MeshKey = v.Tag;
                        continue;
                    }
                    //Create cell from rest values
                    var cell = new GraphPoint.Column.Cell();
                    cell.Title = v.Title;
                    // A value key with no legend entry is drawn in gray.
                    cell.Key = legendDict.ContainsKey(v.Key) ? legendDict[v.Key] : Color.Gray.ToString();
                    // Only the magnitude is stored, and the sign is carried by whether the cell
                    // lands in the positive or the negative column.
                    cell.Value = Mathf.Abs(v.Value1);

                    // A value whose Tag matches neither PositiveTagValue nor NegativeTagValue is
                    // dropped.
                    if (v.Tag == element.PositiveTagValue)
                    {
                        col.Cells.Add(cell);
                    }
                    else if (v.Tag == element.NegativeTagValue)
                    {
                        ncol.Cells.Add(cell);
                    }
                }

                // An empty column is not added, so a point can end up with no positive or no
                // negative columns.
                if (col.Cells.Count > 0)
                {
                    p.Columns.Add(col);
                }

                if (ncol.Cells.Count > 0)
                {
                    p.NegativeColumns.Add(ncol);
                }

                graphPoints.Add(graphPoint.Argument[0].Value, p);
                defaultTitles.Add(graphPoint.Argument[0].Value, string.Empty);
            }
            //if point already exists
            else
            {
                //Get them
                var p = graphPoints[graphPoint.Argument[0].Value];
                //Create column
                var col = new GraphPoint.Column();
                col.Cells = new List<GraphPoint.Column.Cell>();

                var ncol = new GraphPoint.Column();
                ncol.Cells = new List<GraphPoint.Column.Cell>();

                foreach (var v in graphPoint.Value)
                {
                    if (element.MeshValueKey == v.Key)
                    {
                        col.MeshKey = v.Tag;
                        continue;
                    }
                    //Create cell from rest values
                    var cell = new GraphPoint.Column.Cell();
                    cell.Title = v.Title;
                    cell.Key = legendDict.ContainsKey(v.Key) ? legendDict[v.Key] : Color.Gray.ToString();
                    cell.Value = Mathf.Abs(v.Value1);

                    if (v.Tag == element.PositiveTagValue)
                    {
                        col.Cells.Add(cell);
                    }
                    else if (v.Tag == element.NegativeTagValue)
                    {
                        ncol.Cells.Add(cell);
                    }
                }

                if (col.Cells.Count > 0)
                {
                    p.Columns.Add(col);
                }

                if (ncol.Cells.Count > 0)
                {
                    p.NegativeColumns.Add(ncol);
                }
            }
        }


        float max = 0;
        float min = 0;

        foreach (var axis in element.Axises)
        {
            if (axis.AxisType == AxisType.Horizontal)
            {
                foreach (var point in axis.AxisValue)
                {
                    // A horizontal axis title is attached only to a point whose argument value
                    // matches exactly, and the rest are ignored.
                    if (graphPoints.ContainsKey(point.Value))
                    {
                        graphPoints[point.Value].AxisTitle = point.Title;
                    }
                }
            }
            else if (axis.AxisType == AxisType.Vertical)
            {
                // The last vertical axis sets the range passed to SetGraphPoints, and with no
                // vertical axis both bounds stay 0.
                min = axis.FromValue;
                max = axis.ToValue;
                var values = new List<float>();
                var titles = new List<string>();
                foreach (var point in axis.AxisValue)
                {
                    values.Add(point.Value);
                    titles.Add(point.Title);
                }

                mGraphControl.SetYAxis(values, titles, axis.FromValue, axis.ToValue, axis.Title);
            }
        }


        // The legend colors become the keys that togglecolor switches on and off.
        List<string> colorKeys = legendDict.Values.ToList();
        // The position in this list is the column index used by move, select and click handling.
        points = graphPoints.Values.ToList();
        mGraphControl.SetGraphPoints(points, colorKeys, min, max);
        // The initial scroll to Skip is applied at once, without easing.
        mGraphControl.MoveToElement(element.Skip, false);
    }


    public override void Command(Command command)
    {
        base.Command(command);

        switch (command.Name)
        {
            // Scrolls, with easing, to the first point whose Tag equals the command's key
            // parameter, and does nothing when no Tag matches.
            case "move": // Команда move для смены позиции графика графика
            {
                var itemKey = command.GetParamValue(Element.ParamKey);
                for (int i = 0; i < points.Count; i++)
                {
                    if (itemKey == points[i].Tag)
                    {
                        mGraphControl.MoveToElement(i, true);
                        break;
                    }
                }
            }
                break;
            // Selects the first point whose Tag matches, and the control scrolls to it if it is
            // out of view.
            case "select":
            {
                var itemKey = command.GetParamValue(Element.ParamKey);
                for (int i = 0; i < points.Count; i++)
                {
                    if (itemKey == points[i].Tag)
                    {
                        mGraphControl.Select(i);
                        break;
                    }
                }
            }
                break;
            case "togglecolor":
            {
                // Without a "Color" parameter the command is ignored.
                var colparam = command.Params.FirstOrDefault(x => x.Key == "Color");
                if (colparam == null)
                {
                    return;
                }

                // Enum.Parse throws if the value is not a name in the Color enum, and an unknown
                // key is ignored by SwitchColorEnabled.
                Color color = (Color)Enum.Parse(typeof(Color), colparam.Value);
                mGraphControl.SwitchColorEnabled(color.ToString());
            }
                break;
            default:
            {
            }
                break;
        }
    }
}
