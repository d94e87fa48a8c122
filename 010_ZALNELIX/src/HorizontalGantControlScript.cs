/*
 * Lays out a horizontal Gantt chart: a tree of items on the left, the graph area to its right, and
 * a date axis below the graph area. The date range runs from 15 days before the earliest date to
 * 15 days after the latest. The graph area and the date axis scroll together both ways, and so do
 * the tree and the graph area. When the tree expands rows or changes width, the graph area and the
 * date axis follow, so rows and columns stay lined up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using evvoLin.Platform.Mobile.Presentation;
using evvoLin.Platform.Entity;

public class HorizontalGantControlScript : GanttControlScript<evvoLin.Platform.Entity.HorizontalGantControl>
{
    public delegate void ExpansionChanged(GantItem item, bool expanded);

    private GanttGraphAxis mGanttDateAxis;

    protected override float GanttCityWidth
    {
        get
        {
            // The tree column takes 85% of the width set in the base class.
            return base.GanttCityWidth * 0.85f;
        }
    }

    protected override float GanttDateAxisWidth
    {
        get
        {
            // No side date axis, so the bottom axis starts right where the tree ends.
            return 0;
        }
    }

    public override void Command(evvoLin.Platform.Entity.Command command)
    {
        base.Command(command);
        switch (command.Name)
        {
            case "select":
                // Item id and level are read from the command parameters under the keys named by
                // the element, and default to null.
                var id = command.GetParamValue(Element.GantItemKey, default(string));
                var level = command.GetParamValue(Element.LevelKey, default(string));
                SelectItem(id, level, true);
            break;
            case "selectDate":
            break;
        }
    }

    /// <summary>
    /// Selects in both the tree and the graph area; only the tree takes the scroll flag.
    /// </summary>
    public void SelectItem(string id, string level, bool scrollToSelected)
    {
        mGanttCityTree.SelectItem(id, level, scrollToSelected);
        mGanttGraphArea.SelectItem(id, level);
    }

    protected override void Awake()
    {
        base.Awake();

        // Made in Awake so the axis exists before OnSetupView measures and fills it.
        GameObject go = new GameObject("GanttDateAxis");
        go.SetParent(gameObject, true);
        mGanttDateAxis = go.AddComponent<GanttGraphAxis>();
    }

    protected override void OnGanttCityTreeExpansionChanged(GantItem item, bool expanded)
    {
        base.OnGanttCityTreeExpansionChanged(item, expanded);
        // Mirrors the tree's expansion in the graph area by ID and level, so rows on both sides
        // stay in step.
        mGanttGraphArea.ToggleItemExpansion(item.ID, item.Level, expanded);
    }

    protected override void OnGanttCityTreeSizeChanged(Vector3 size)
    {
        base.OnGanttCityTreeSizeChanged(size);

        // Both the graph area and the date axis are moved to start at the tree's width and
        // measured to the rest of the width, with height and depth kept. With a width of 1000 and
        // a tree 300 wide, both start at 300 and are 700 wide.
        Vector3 pos = mGanttGraphArea.transform.localPosition;
        pos.x = size.x;
        mGanttGraphArea.transform.localPosition = pos;

        mGanttGraphArea.Measure(new Vector3(ActualSize.x - size.x, mGanttGraphArea.ActualSize.y, mGanttGraphArea.ActualSize.z));
        mGanttGraphArea.UpdateChildren();

        pos = mGanttDateAxis.transform.localPosition;
        pos.x = size.x;
        mGanttDateAxis.transform.localPosition = pos;

        mGanttDateAxis.Measure(new Vector3(ActualSize.x - size.x, mGanttDateAxis.ActualSize.y, mGanttDateAxis.ActualSize.z));
        mGanttDateAxis.UpdateChildren();
    }

    protected override void OnSetupView(evvoLin.Platform.Entity.HorizontalGantControl element)
    {
        // Dates are parsed as yyyy-MM-dd, and the list must not be empty, since Min and Max throw
        // on an empty sequence. The range is set before base setup runs.
        StartDate = element.Dates.Min(date => date.Date.ParseRDate("yyyy-MM-dd")) - TimeSpan.FromDays(15);
        EndDate = element.Dates.Max(date => date.Date.ParseRDate("yyyy-MM-dd")) + TimeSpan.FromDays(15);

        base.OnSetupView(element);

        CreateDateAxis(element);

        // Scroll links go both ways and only sideways between the axis and the graph area; the
        // tree is linked to the graph area separately.
        mGanttDateAxis.SynchronizeScroll<ScrollPanelControl>(mGanttGraphArea);
        mGanttGraphArea.SynchronizeScroll<ScrollPanelControl>(mGanttDateAxis);

        mGanttCityTree.SynchronizeScroll<ScrollPanelControl>(mGanttGraphArea);
        mGanttGraphArea.SynchronizeScroll<ScrollPanelControl>(mGanttCityTree);
    }

    protected override void SetGraphAreaData(evvoLin.Platform.Entity.HorizontalGantControl element)
    {
        mGanttGraphArea.SetData(element, this, StartDate, EndDate, mVisibleTimeSpan, mGanttRowsCount);
    }

    protected override void SetCityTreeData(evvoLin.Platform.Entity.HorizontalGantControl element)
    {
        mGanttCityTree.SetData(element.RootItem, element.LpuTypeTitle, this, mGanttRowsCount, false);
    }

    protected override void SetDates(List<GantDate> dates, TimeSpan ganttAreaWidth)
    {
        mGanttDateAxis.SetDates(dates, this, StartDate, EndDate, ganttAreaWidth);
    }

    private void CreateDateAxis(evvoLin.Platform.Entity.HorizontalGantControl element)
    {
        // The axis starts at the tree column's share of the width, ends at the right edge, takes
        // mGanttBottomAxisHeight of the height, and sits at -ActualSize.z in depth. With a width
        // of 1000 and a tree share of 0.25 it starts at 250 and is 750 wide.
        var dateAxisPosition = new Vector3(ActualSize.x * (GanttCityWidth + GanttDateAxisWidth), 0, -ActualSize.z);
        var dateAxisSize = new Vector3(ActualSize.x * (1 - (GanttCityWidth + GanttDateAxisWidth)), ActualSize.y * mGanttBottomAxisHeight, ActualSize.z);

        // The axis element scrolls only sideways. It is set up and measured, its dates are filled,
        // and only then is it arranged.
        var dateAxisElement = new ScrollPanelControl() { Horizontal = true, Vertical = false };
        mGanttDateAxis.Init(dateAxisElement);
        mGanttDateAxis.Measure(dateAxisSize);

        SetDates(element.Dates, mVisibleTimeSpan);
        mGanttDateAxis.Arrange(dateAxisPosition, dateAxisSize);
    }
}
