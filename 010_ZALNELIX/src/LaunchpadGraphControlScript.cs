/*
 * Connects a LaunchpadGraphControl to the GraphLaunchpad on the same object and slides the panel
 * in or out. OnSetupView runs Init, which copies the control's points into a DataSheet and
 * configures a BaseGraphControl. Init also wires the adapter events to the graph and selects the
 * control's date. Whether Init succeeds decides if the panel shows. The show flag and last
 * position are static, so all instances share them, and a newly set-up view starts where the last
 * one stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using evvoLin.Platform.Entity;

using UnityEngine;
using evvoLin.Platform.Mobile.Client;

public class LaunchpadGraphControlScript : ControlElementView<LaunchpadGraphControl>
{
    GraphLaunchpad graph;
    public TextMesh Title;

    /// <summary>
    /// Last position reached by the slide. OnSetupView restores it.
    /// </summary>
    static Vector3?  oldLocalPosition=null;
    static bool needToShowGraph = false;
    protected override void OnSetupView(LaunchpadGraphControl element)
    {
        graph = this.GetComponent<GraphLaunchpad>();
        // GetComponent runs before Init because Init subscribes this graph's methods.
        needToShowGraph=Init();
        if (oldLocalPosition != null)
        {
            transform.localPosition = oldLocalPosition.Value;
        }

        Title.text = element.Title;
    }

    private bool Init()
    {
        LaunchpadGraphControl control = this.Element;

        // With no element or no points there is nothing to draw, so Init returns false and the
        // panel slides out.
        if (control == null || !control.GraphPoints.Any())
            return false;

        DataSheet graphSheet = new DataSheet();
        DataSheet legend = new DataSheet();

        graphSheet.Points = new List<DataPoint>();

        control.GraphPoints.ForEach(
            p =>
            {
                DataPoint point = new DataPoint();
                // Each point's date is the title of its first argument, stored under "rdate", the
                // column later named in DateColumnName. Each value is stored under its own key,
                // and "min_time" is the column plotted.
                point.SetValue("rdate", p.Argument[0].Title);
                foreach (evvoLin.Platform.Entity.Value val in p.Value)
                {
                    point.SetValue(val.Key, val.Value1);
                }
                graphSheet.Points.Add(point);
            });

        BaseGraphControl.LoadedData data;
        data = new BaseGraphControl.LoadedData();
        data.GraphData = graphSheet;
        data.LegendData = legend;

        BaseGraphControl graphControl = new BaseGraphControl();

        // Parameters
        LordGraphExternalAdapter adapter = graphControl.Adapter;

        graphControl.AutoupdateEnabled = true;
        graphControl.MinYCount = 5;
        graphControl.MaxYCount = 7;
        graphControl.DateColumnName = "rdate";
        graphControl.ValueColumnsName = new List<string>();
        graphControl.ValueColumnsName.Add("min_time");
        
        // The handlers are subscribed before CreateData and SelectDate, so the first data and
        // selection events reach the graph.
        adapter.DataChangedEvent += this.graph.SetData;
        adapter.SelectedIndexChangedEvent += this.graph.SetCurrentIndex;

        graphControl.CreateData(data);
        graphControl.OnActivateGraph();


        DateTime dateTime=DateTime.Today;
        DateTime.TryParse(Element.Date, out dateTime);
        graphControl.SelectDate(dateTime);
       return true;
    }

    void Update()
    {
        // While showing, the panel rises 10 units per frame while below y = 0. Once above -180 it
        // saves its position and activates. For example, from -200 it passes -180 on the third
        // frame.
        if (needToShowGraph) {
            if (transform.localPosition.y< 0)
            {
                transform.localPosition += new Vector3(0, 10, 0);
                if (transform.localPosition.y > -180)
                {
                    oldLocalPosition = transform.localPosition;
                    gameObject.SetActive(true);
                }
            }
        }



        // While hiding, the panel sinks 10 units per frame until y ≤ -180, then saves its position
        // and deactivates.
        if (!needToShowGraph)
        {
            if (transform.localPosition.y > -180)
            {
                transform.localPosition += new Vector3(0, -10, 0);
                if (transform.localPosition.y <= -180)
                {
                    oldLocalPosition = transform.localPosition;
                    gameObject.SetActive(false);
                }
            }

        }
    }

    void Start()
    {
        // A hidden panel that already sits at or below -180 starts inactive.
        if (!needToShowGraph) {
            if (transform.localPosition.y <= -180)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
