/*
 * Vertical Gantt chart laid out left to right: the city tree, a vertical date axis, then the graph
 * area with a horizontal service axis sharing its x position. Awake creates the two axes as child
 * objects. Setup sets the date range, builds the base panels, creates and fills the axes, and
 * links scrolling in both directions between each axis and the graph area. When the tree's width
 * changes, everything to its right is moved and remeasured. Commands select tree items or a date
 * on both the area and the date axis.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using static InputMaster;
using Entity = evvoLin.Platform.Entity;


public class VerticalGantControlScript : GanttControlScript<Entity.VerticalGantControl>
{
    private GanttGraphAxis mGanttDateAxis;
    private GanttGraphAxis mGanttServiceAxis;

    public VerticalGantControlScript()
    {
    }

    
    #region Commands

    public override void Command(Entity.Command command)
    {
        // Unlike the other controls, the base handles the command first, and the cases below run
        // after it.
        base.Command(command);

        switch (command.Name)
        {
            case "select":
                // Missing parameters come through as null and are passed on unchanged.
                var id = command.GetParamValue(Element.GantItemKey, null);
                var level = command.GetParamValue(Element.LevelKey, null);
                SelectItem(id, level);
                break;
            case "selectDate":
                var date = command.GetParamValue(Element.DateKey, null);
                // The date is selected on both the graph area and the date axis so they stay in
                // step.
                mGanttGraphArea.SelectDate(date);
                mGanttDateAxis.SelectDate(date);
                break;
            // Service selection commands are accepted but do nothing here.
            case "selectService":
                break;
            case "selectSubService":
                break;
        }
    }

    #endregion

    #region System methods

    protected override void Awake()
    {
        // init ganttCityTree, ganttGraphArea and ganttCommandLine
        base.Awake();

        // init ganttDateAxis
        {
            // Only the axis components are created here; their size, data and position come later
            // in OnSetupView.
            var ganttDateAxisGo = new GameObject("GanttDateAxis");
            ganttDateAxisGo.SetParent(gameObject, true);
            mGanttDateAxis = ganttDateAxisGo.AddComponent<GanttGraphAxis>();
        }

        // init ganttServiceAxis
        {
            var ganttServiceAxisGo = new GameObject("GanttServiceAxis");
            ganttServiceAxisGo.SetParent(gameObject, true);
            mGanttServiceAxis = ganttServiceAxisGo.AddComponent<GanttGraphAxis>();
        }


    }

    #endregion
    
    #region ganttCityTree region
    protected override void OnGanttCityTreeSizeChanged(Vector3 size)
    {
        base.OnGanttCityTreeSizeChanged(size);

        // Установка позиции оси дат
        var dateAxisPos = mGanttDateAxis.transform.localPosition;
        // The date axis starts where the tree ends.
        dateAxisPos.x = size.x;
        mGanttDateAxis.transform.localPosition = dateAxisPos;
        mGanttDateAxis.UpdateChildren();

        // Установка позиции ганта
        var graphAreaPos = mGanttGraphArea.transform.localPosition;
        // Example: tree width 200 and date axis width 100 put the area at x = 300; with a control
        // width of 1000 the area is measured 700 wide.
        graphAreaPos.x = size.x + mGanttDateAxis.ActualSize.x;
        mGanttGraphArea.transform.localPosition = graphAreaPos;

        mGanttGraphArea.Measure(new Vector3(ActualSize.x - size.x - mGanttDateAxis.ActualSize.x, mGanttGraphArea.ActualSize.y, mGanttGraphArea.ActualSize.z));
        mGanttGraphArea.UpdateChildren();
        
        // Установка позиции оси сервисов
        var serviceAxisPos = mGanttServiceAxis.transform.localPosition;
        serviceAxisPos.x = size.x + mGanttDateAxis.ActualSize.x;
        mGanttServiceAxis.transform.localPosition = serviceAxisPos;

        mGanttServiceAxis.Measure(new Vector3(ActualSize.x - size.x - mGanttDateAxis.ActualSize.x, mGanttServiceAxis.ActualSize.y, mGanttServiceAxis.ActualSize.z));
        mGanttServiceAxis.UpdateChildren();
    }
    #endregion

    #region Gant Presentation

    protected override void OnSetupView(Entity.VerticalGantControl element)
    {
        // Установить начальное и конечное время - за 2 недели до и после самой ранней и самой поздней даты       
        StartDate = element.Dates.Min(date => Helper.ParseRDate(date.Date)) - TimeSpan.FromDays(15);
        EndDate = element.Dates.Max(date => Helper.ParseRDate(date.Date)) + TimeSpan.FromDays(15);

        // Создание ganttCityTree, ganttGraphArea and ganttCommandLine
        base.OnSetupView(element);
        
        // Создание осей
        {
            CreateDateAxis(element);
            CreateServiceAxis(element);
        }

        // Пролинковать оси и панели
        mGanttDateAxis.SynchronizeScroll(mGanttGraphArea);
        mGanttGraphArea.SynchronizeScroll(mGanttDateAxis);
        mGanttServiceAxis.SynchronizeScroll(mGanttGraphArea);
        mGanttGraphArea.SynchronizeScroll(mGanttServiceAxis);
    }

    protected override void SetGraphAreaData(Entity.VerticalGantControl element)
    {
        // Hook called by the base setup to fill the graph area with the date range, the visible
        // time span and the column count.
        mGanttGraphArea.SetData(element, this, StartDate, EndDate, mVisibleTimeSpan, mGanttColumnsCount);
    }

    protected override void SetCityTreeData(Entity.VerticalGantControl element)
    {
        mGanttCityTree.SetData(element.RootItem, element.LpuTypeTitle, this, mGanttRowsCount, true);
    }

    protected override void SetDates(List<Entity.GantDate> dates, TimeSpan ganttAreaWidth)
    {
        mGanttDateAxis.SetDates(dates, this, StartDate, EndDate, ganttAreaWidth);
    }

    protected override void SetServices(List<Entity.GantService> services, int visibleServices)
    {
        mGanttServiceAxis.SetServices(services, this, visibleServices);
    }

    protected override void OnGanttGraphAreaClick(Collider col, PointerClickArgs args) 
    {
        base.OnGanttGraphAreaClick(col, args);

        // A click on the area also moves the date axis selection to the date nearest the hit
        // point.
        mGanttDateAxis.SelectClosestDate(args.HitPoint);
    }

    #endregion Gant Presentation

    #region Axises

    void CreateDateAxis(Entity.VerticalGantControl element)
    {
        // Создание позиции элемента и его размер
        var pos = new Vector3(ActualSize.x * GanttCityWidth, ActualSize.y * mGanttBottomPanelHeight, 0);
        var size = ActualSize;
        size.x *= GanttDateAxisWidth;
        size.y *= 1 - (mGanttBottomPanelHeight + mGanttTopPanelHeight);

        // создание модели элемента
        var el = new Entity.ScrollPanelControl()
        {
            Horizontal = false,
            Vertical = true
        };
                
        // инициализация элемента
        mGanttDateAxis.Init(el);

        // создание минимального размера элемента
        mGanttDateAxis.Measure(size);

        // заполнение данными элемента
        SetDates(element.Dates, mVisibleTimeSpan);

        // Арргинг отображения элемента
        mGanttDateAxis.Arrange(pos, size);
    }

    void CreateServiceAxis(Entity.VerticalGantControl element)
    {
        // Создание позиции элемента и его размер
        var pos = new Vector3(ActualSize.x * (GanttCityWidth + GanttDateAxisWidth), 0, -ActualSize.z);
        var size = ActualSize;
        size.x *= 1 - (GanttCityWidth + GanttDateAxisWidth);
        size.y *= mGanttBottomAxisHeight;

        // создание модели элемента
        var el = new Entity.ScrollPanelControl()
        {
            Horizontal = true,
            Vertical = false
        };

        // инициализация элемента
        mGanttServiceAxis.Init(el);

        // создание минимального размера элемента
        mGanttServiceAxis.Measure(size);

        // заполнение данными элемента
        SetServices(element.Services, mGanttColumnsCount);

        // Арргинг отображения элемента
        mGanttServiceAxis.Arrange(pos, size);
    }

    #endregion // Axises
  
    void SelectItem(string id, string level)
    {
        // The third argument is passed as true.
        mGanttCityTree.SelectItem(id, level, true); 
    }

}
