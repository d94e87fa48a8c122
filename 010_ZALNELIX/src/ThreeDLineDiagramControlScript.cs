/*
 * Builds a 3D line chart from a ThreeDLineDiagramControl model. Each setup loads a fresh
 * Graph3DComposite prefab from Resources and retires the previous one, removing it from the shared
 * Graph3DSync. It then feeds the new composite legend, series, axis, event, range and selection
 * data. Container, GraphSync, Index and GraphCompositeCount have to be assigned before OnSetupView
 * runs, because setup copies them into the new composite. The "select", "zoomin" and "zoomout"
 * commands act on whichever composite is current.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using Graphing;
using evvoLin.Platform.Common;
using Assets.Platform.Scripts.Core;
using Transform = UnityEngine.Transform;

public class ThreeDLineDiagramControlScript : ControlElementView<ThreeDLineDiagramControl>
{
    ThreeDLineContainerControlScript mContainer;
    Graphing.Graph3DSync mGraphSync;
    Graphing.Graph3DComposite mGraphComposite;
    /// <summary>
    /// Defaults to -1 and is passed to the composite as is when no index has been assigned.
    /// </summary>
    int mIndex = -1;
    int mGraphCompositeCount;

    public ThreeDLineDiagramControlScript()
        : base()
    {
    }

    public ThreeDLineContainerControlScript Container
    {
        set
        {
            mContainer = value;
        }
    }

    public Graph3DSync GraphSync
    {
        set
        {
            mGraphSync = value;
        }
    }

    public int Index
    {
        get
        {
            return mIndex;
        }

        set
        {
            mIndex = value;
        }
    }

    public int GraphCompositeCount
    {
        get
        {
            return mGraphCompositeCount;
        }

        set
        {
            mGraphCompositeCount = value;
        }
    }

    protected override void OnSetupView(ThreeDLineDiagramControl model)
    {
        // The new composite is created before the old one is destroyed, so both exist briefly
        // under this transform.
        GameObject comp = (GameObject)GameObject.Instantiate(Resources.Load<GameObject>("Graph3DComposite"));
        Transform compTransform = comp.transform;
        compTransform.parent = transform;
        ExtensionHelpers.MoveToLayer(compTransform, transform);
        compTransform.localPosition = Vector3.zero;
        compTransform.localScale = Vector3.one;

        if (mGraphComposite)
        {
            // The old composite leaves the sync first, so the sync never keeps a reference to a
            // destroyed object.
            if (mGraphSync)
            {
                mGraphSync.Remove(mGraphComposite);
            }

            Destroy(mGraphComposite.gameObject);
        }

        mGraphComposite = comp.GetComponent<Graphing.Graph3DComposite>();
        mGraphComposite.Size = ActualSize;
        mGraphComposite.Title = model.Title;
        mGraphComposite.Control = this;

        if (mGraphSync)
        {
            mGraphSync.Add(mGraphComposite);
            mGraphComposite.GraphSync = mGraphSync;
        }

        mGraphComposite.Index = mIndex;
        mGraphComposite.GraphCompositeCount = mGraphCompositeCount;

        // Stays empty unless a legend key matches model.LegendKey; then the first legend colour is
        // used, and with an empty legend list it stays empty.
        string color = string.Empty;

        // Maps each legend key to its colour string. Dictionary.Add throws if two legends share a
        // key.
        Dictionary<string, string> keyColor = new Dictionary<string, string>();
        List<string> titles = new List<string>();
        List<string> valueTitles = new List<string>();
        List<string> colors = new List<string>();

        foreach (var item in model.Legends)
        {
            titles.Add(item.Text);
            valueTitles.Add(item.ColorText);
            colors.Add(item.Color.ToString());
            keyColor.Add(item.Key, item.Color.ToString());

            if (item.Key == model.LegendKey)
            {
                color = item.Color.ToString();
            }
        }

        if (color == string.Empty && model.Legends.Any())
        {
            color = model.Legends[0].Color.ToString();
        }
        if (model.LegendVisible)
        {
            mGraphComposite.SetLegend(titles, valueTitles, colors, color, model.CollapsedTitle);
        }

        // Series are keyed by colour, not by legend key, so two legend keys with the same colour
        // merge into one series.
        var graphs = new Dictionary<string, Graph3DComposite.Data>();

        List<string> tags = new List<string>();

        Dictionary<float, string> argumentAxisMap = new Dictionary<float, string>();

        float maxYValue = 0.0f;
        int select = 0;
        int pointCounter = 0;
        int depthCounter = 0;

        // Values whose key has no legend entry are skipped. The first value seen for a colour
        // creates its series, and its depth is taken from GraphDepth at the position of that
        // creation within the current point, defaulting to 1. For example, if point 0 creates
        // series A and B, they get GraphDepth[0] and GraphDepth[1]. A series C first seen at point
        // 1 gets GraphDepth[0], because depthCounter resets for every point.
        foreach (var gp in model.GraphPoints)
        {
            foreach (var val in gp.Value)
            {
                if (!keyColor.ContainsKey(val.Key))
                {
                    continue;
                }

                string valColor = keyColor[val.Key];

                if (!graphs.ContainsKey(valColor))
                {
                    graphs.Add(valColor, new Graph3DComposite.Data
                    {
                        Titles = new List<string>(),
                        Values = new List<float>(),
                        EmptyValues = new List<bool>(),
                        Depth = depthCounter < model.GraphDepth.Count ? model.GraphDepth[depthCounter] : 1
                    });

                    ++depthCounter;
                }

                graphs[valColor].Values.Add(val.Value1);
                graphs[valColor].Titles.Add(val.Title);
                graphs[valColor].EmptyValues.Add(val.IsEmpty);
            }

            // When several points match Selected, the last one wins. With no match, index 0 is
            // selected.
            if (model.Selected == gp.Argument[0].Value)
            {
                select = pointCounter;
            }

            // Each argument value may appear only once, since Add throws on duplicates. The axis
            // title stays empty unless an argument axis supplies a title for that value.
            argumentAxisMap.Add(gp.Argument[0].Value, string.Empty);
            tags.Add(gp.Argument[0].Tag);

            ++pointCounter;
            depthCounter = 0;
        }

        foreach (var axis in model.Axises)
        {
            if (axis.AxisType == AxisType.Argument)
            {
                foreach (var value in axis.AxisValue)
                {
                    if (argumentAxisMap.ContainsKey(value.Value))
                    {
                        argumentAxisMap[value.Value] = value.Title;
                    }
                }

                // SetXAxis runs once for each argument axis, and each call passes the titles
                // gathered so far.
                mGraphComposite.SetXAxis(argumentAxisMap.Values.ToList());

                mGraphComposite.ZoomEnabled = axis.Zoom;
                mGraphComposite.SlideEnabled = axis.Slide;
            }
            else if (axis.AxisType == AxisType.Value)
            {
                // The ToValue of the last value axis becomes the maximum passed to SetGraphPoints.
                // It stays 0 when there is no value axis.
                maxYValue = axis.ToValue;

                List<float> valuesAxis = new List<float>();
                List<string> titlesAxis = new List<string>();

                foreach (var value in axis.AxisValue)
                {
                    valuesAxis.Add(value.Value);
                    titlesAxis.Add(value.Title);
                }

                mGraphComposite.SetYAxis(valuesAxis, titlesAxis, axis.FromValue, axis.ToValue, axis.Title);
            }
        }

        mGraphComposite.SetGraphPoints(
            graphs,
            tags,
            maxYValue,
            color,
            model.GraphMode == GraphMode.Sum,
            model.UseGapOnZero );

        mGraphComposite.SetEventData(
            Raise,
            model.SliderValueChanged.FirstOrDefault(),
            model.SliderParamKey);

        mGraphComposite.SetVisibleRange(model.Skip, model.Count, false);

        mGraphComposite.Select(select);

        // Inside a container, Collapse and Expand are applied independently, and Expand runs last
        // if both flags are set. Without a container, the graph is always expanded.
        if (mContainer)
        {
            mContainer.AddGraph(mGraphComposite);

            if (mContainer.Collapse)
            {
                mGraphComposite.Collapse();
            }
            if (mContainer.Expand)
            {
                mGraphComposite.Expand();
            }
        }
        else
        {
            mGraphComposite.Expand();
        }
    }

    public override void Command(Command command)
    {
        base.Command(command);

        switch (command.Name)
        {
            case "select":
                var val = command.GetParamValue(Element.ParamKey);

                // The command value is compared with the tag of each point's first argument. The
                // first match is selected, and no match leaves the selection unchanged.
                for (int i = 0; i < Element.GraphPoints.Count; ++i)
                {
                    if (val == Element.GraphPoints[i].Argument[0].Tag)
                    {
                        mGraphComposite.Select(i);
                        break;
                    }
                }

                break;
            case "zoomin":
                mGraphComposite.ZoomIn();
                break;
            case "zoomout":
                mGraphComposite.ZoomOut();
                break;
        }
    }

}
