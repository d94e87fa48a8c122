using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;

/// <summary>
/// Base of the horizontal and vertical Gantt charts. The control is split into a top panel (the tree's title),
/// the middle band and a bottom panel (the axis along the bottom). In the middle band the tree of items
/// (GanttCityTree) takes the left GanttCityWidth share and the graph area the rest, after a GanttDateAxisWidth
/// share that the vertical chart gives its date axis. The derived charts fill both with their model and add
/// their axes; the tree's and the graph area's events come to the overridable handlers here.
/// </summary>
public abstract class GanttControlScript<T> : ControlElementView<T> where T : Control
{
	/// <summary>Time visible in the graph area at once when the model names none.</summary>
	private const int DefaultVisibleDays = 30;

	protected GanttCityTree mGanttCityTree;
	protected GanttGraphArea mGanttGraphArea;

	/// <summary>Time visible in the graph area at once; the rest scrolls.</summary>
	protected TimeSpan mVisibleTimeSpan = TimeSpan.FromDays(DefaultVisibleDays);
	/// <summary>Rows of the tree (and bars of the horizontal graph area) visible at once.</summary>
	protected int mGanttRowsCount = 10;
	/// <summary>Columns (sub-services) of the vertical graph area visible at once.</summary>
	protected int mGanttColumnsCount = 6;

	/// <summary>Shares of the control's height: the top panel, the bottom panel and the axis in the bottom panel.</summary>
	protected float mGanttTopPanelHeight = 0.1f;
	protected float mGanttBottomPanelHeight = 0.15f;
	protected float mGanttBottomAxisHeight = 0.12f;

	/// <summary>The first and the last moment the graph area shows.</summary>
	protected DateTime StartDate { get; set; }
	protected DateTime EndDate { get; set; }

	/// <summary>Share of the control's width the tree takes.</summary>
	protected virtual float GanttCityWidth
	{
		get { return 0.25f; }
	}

	/// <summary>Share of the control's width between the tree and the graph area.</summary>
	protected virtual float GanttDateAxisWidth
	{
		get { return 0.1f; }
	}

	protected virtual void Awake()
	{
		var cityTreeGo = new GameObject("GanttCityTree");
		cityTreeGo.SetParent(gameObject, true);
		mGanttCityTree = cityTreeGo.AddComponent<GanttCityTree>();
		mGanttCityTree.SizeChanged += OnGanttCityTreeSizeChanged;
		mGanttCityTree.ExpansionChangedEvent += OnGanttCityTreeExpansionChanged;

		var graphAreaGo = new GameObject("GanttGraphArea");
		graphAreaGo.SetParent(gameObject, true);
		mGanttGraphArea = graphAreaGo.AddComponent<GanttGraphArea>();
		// A bar group opened or closed in the graph area is opened or closed in the tree as well.
		mGanttGraphArea.ExpansionChangedEvent += OnGanttCityTreeExpansionChanged;
		mGanttGraphArea.ClickEvent += OnGanttGraphAreaClick;
	}

	/// <summary>
	/// Lays out and fills the tree and the graph area in the middle band. StartDate and EndDate are set before.
	/// </summary>
	protected override void OnSetupView(T element)
	{
		var vertical = element as VerticalGantControl;
		if (vertical != null && vertical.GantAreaWidth > 0)
			mVisibleTimeSpan = TimeSpan.FromDays(vertical.GantAreaWidth);

		var bandY = ActualSize.y * mGanttBottomPanelHeight;
		var bandHeight = ActualSize.y * (1 - (mGanttBottomPanelHeight + mGanttTopPanelHeight));

		var cityTreeSize = new Vector3(ActualSize.x * GanttCityWidth, bandHeight, ActualSize.z);
		mGanttCityTree.Init(new ScrollPanelControl() { Horizontal = false, Vertical = true });
		mGanttCityTree.Measure(cityTreeSize);
		SetCityTreeData(element);
		mGanttCityTree.Arrange(new Vector3(0, bandY, 0), cityTreeSize);

		var graphAreaSize = new Vector3(ActualSize.x * (1 - (GanttCityWidth + GanttDateAxisWidth)), bandHeight, ActualSize.z);
		mGanttGraphArea.Init(new ScrollPanelControl() { Horizontal = true, Vertical = true });
		mGanttGraphArea.Measure(graphAreaSize);
		SetGraphAreaData(element);
		mGanttGraphArea.Arrange(new Vector3(ActualSize.x * (GanttCityWidth + GanttDateAxisWidth), bandY, 0), graphAreaSize);
	}

	protected abstract void SetCityTreeData(T element);

	protected abstract void SetGraphAreaData(T element);

	protected abstract void SetDates(List<GantDate> dates, TimeSpan ganttAreaWidth);

	/// <summary>Only the vertical chart has a service axis.</summary>
	protected virtual void SetServices(List<GantService> services, int visibleServices)
	{
	}

	/// <summary>The tree has its size (after its first layout, and whenever it changes): the parts beside it follow.</summary>
	protected virtual void OnGanttCityTreeSizeChanged(Vector3 size)
	{
	}

	/// <summary>An item of the tree or a bar group of the graph area asks to be opened or closed: the tree does it.</summary>
	protected virtual void OnGanttCityTreeExpansionChanged(GantItem item, bool expanded)
	{
		mGanttCityTree.ToggleItemExpansion(item.ID, item.Level, expanded);
	}

	/// <summary>A click on a bar group of the vertical chart.</summary>
	protected virtual void OnGanttGraphAreaClick(Collider col, InputMaster.PointerClickArgs args)
	{
	}
}
