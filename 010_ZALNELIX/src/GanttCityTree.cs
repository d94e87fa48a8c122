using System;
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using UnityEngine;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

/// <summary>
/// The Gantt chart's tree of items beside its graph area, one row a item, in a vertical scroll panel, with the
/// title above. The vertical chart lists the root's items as expand buttons whose children open below them.
/// The horizontal chart lines up with its graph area: a side button a service (the root's items, at least
/// MinClusters rows high, as the graph area's service panels), holding an expand button a sub-service with the
/// sub-service's items below it and a filler for the rest of the height.
/// Assets: the prefabs Prefabs/GanttExpandButton and Prefabs/GanttSideButton.
/// </summary>
public class GanttCityTree : ScrollPanelControlScript
{
	/// <summary>Rows a service takes at least in the horizontal chart (as GanttGraphArea's mMinClusters).</summary>
	private const int MinClusters = 5;

	private GanttStackPanel mRootPanel;
	private GameObject mTitle;
	private IElementView mGanttControl;
	private float mRowHeight;
	private bool mInvalidTransform;
	private bool mIsLight;
	private GanttBaseButton mSelectedButton;
	private GanttExpandButton mExpandedButton;
	private Vector3? mReportedSize;

	/// <summary>The tree's size after its first layout and after each change of it.</summary>
	public event Action<Vector3> SizeChanged;

	/// <summary>A cluster button asks to be opened or closed.</summary>
	public event HorizontalGantControlScript.ExpansionChanged ExpansionChangedEvent;

	public void SetData(GantItem rootItem, string title, IElementView ganttControl, int rowsCount, bool isVertical)
	{
		mGanttControl = ganttControl;
		mRowHeight = ActualSize.y / rowsCount;

		var rootPanelGo = new GameObject("RootPanel");
		mRootPanel = rootPanelGo.AddComponent<GanttStackPanel>();
		mRootPanel.IsHorizontal = false;
		// Changes only set a flag; the layout runs once, in the next Update.
		mRootPanel.TransformChanged += () => mInvalidTransform = true;

		foreach (var item in rootItem.GantItems)
		{
			if (isVertical)
			{
				mRootPanel.AddChild(CreateExpandButton(item, true));
				continue;
			}

			var sideButton = UnityEngine.Object.Instantiate(Resources.Load<GanttSideButton>("Prefabs/GanttSideButton"));
			sideButton.SetData(ganttControl, item);
			sideButton.ButtonWidth = 1;
			sideButton.SeparatorWidth = 0.1f;
			sideButton.ChildrenWidth = 3;
			sideButton.MinHeight = mRowHeight * MinClusters;
			foreach (var subItem in item.GantItems)
				sideButton.AddChild(CreateExpandButton(subItem, true));
			sideButton.AddChild(new GameObject("GanttDummy").AddComponent<GanttDummy>());
			mRootPanel.AddChild(sideButton);
		}

		if (!string.IsNullOrEmpty(title))
		{
			var options = new TextOptions3D
			{
				Alignment = TextAlignment.Center,
				Anchor = TextAnchor.MiddleCenter,
				Color = Color.white,
				Size = mRowHeight / 2,
				ExtrudeDepth = mRowHeight / 20,
				LineSpacing = 1,
			};
			// Above the rows, in the chart's top panel; it does not scroll.
			mTitle = TextFactory.GetText(title, new Vector3(ActualSize.x / 2, ActualSize.y + mRowHeight / 2, 0), Quaternion.identity, options);
			mTitle.SetParent(gameObject);
		}

		OnAfterChildren();
	}

	/// <summary>Presses the button of the item id at level (releasing the last one) and scrolls it into view if asked.</summary>
	public void SelectItem(string id, string level, bool scrollToSelected)
	{
		if (mRootPanel == null)
			return;
		if (mSelectedButton)
			mSelectedButton.SetPressed(false);
		mSelectedButton = mRootPanel.SelectItem(id, level) as GanttBaseButton;
		if (mSelectedButton && scrollToSelected)
			ScrollTo(mSelectedButton);
	}

	/// <summary>Opens the item id at level (one at a time: the open one closes) or closes it if it is the open one.</summary>
	public void ToggleItemExpansion(string id, string level, bool expanded)
	{
		if (mRootPanel == null)
			return;
		if (expanded)
		{
			if (mExpandedButton)
				mExpandedButton.ToggleExpansion(false);
			mExpandedButton = mRootPanel.ExpandItem(id, level) as GanttExpandButton;
		}
		else if (mExpandedButton && mExpandedButton.Item.ID == id && mExpandedButton.Item.Level == level)
			mExpandedButton.ToggleExpansion(false);
	}

	/// <summary>A row of the tree; an item with children (withChildren) gets them as rows that open below it.</summary>
	private GanttExpandButton CreateExpandButton(GantItem item, bool withChildren)
	{
		var button = UnityEngine.Object.Instantiate(Resources.Load<GanttExpandButton>("Prefabs/GanttExpandButton"));
		button.SetData(mGanttControl, item);
		button.Height = mRowHeight;
		button.IsLight = mIsLight = !mIsLight;
		if (withChildren && item.GantItems.Count > 0)
		{
			button.IsClusterButton = true;
			button.ExpansionChangedEvent += OnExpansionChanged;
			foreach (var childItem in item.GantItems)
			{
				var child = CreateExpandButton(childItem, false);
				// Closed: the rows show once the button opens.
				child.gameObject.SetActive(false);
				button.AddChild(child);
			}
		}
		return button;
	}

	private void OnExpansionChanged(GantItem item, bool expanded)
	{
		if (ExpansionChangedEvent != null)
			ExpansionChangedEvent(item, expanded);
	}

	/// <summary>Scrolls so that the element's top row is at the top, unless the row is in view already.</summary>
	private void ScrollTo(GanttElement element)
	{
		if (mInvalidTransform)
			Layout();
		var top = transform.InverseTransformPoint(element.transform.position).y;
		if (top > ActualSize.y || top - mRowHeight < 0)
			Scroll(new Vector3(0, ActualSize.y - top, 0));
	}

	private void Layout()
	{
		mRootPanel.Measure(new Vector3(ActualSize.x, mRowHeight, ActualSize.z));
		mRootPanel.Arrange(new Vector3(0, ActualSize.y, 0), mRootPanel.Size);
		// The content's size may have changed: the scroll range is worked out again.
		mInvalidScroll = true;
		mInvalidTransform = false;
	}

	protected override void OnAfterChildren()
	{
		base.OnAfterChildren();
		if (mRootPanel == null)
			return;
		mRootPanel.gameObject.SetParent(mRoot);
		mInvalidTransform = true;
	}

	protected override void ApplyCrop(Bounds? bounds)
	{
		base.ApplyCrop(bounds);
		if (!bounds.HasValue || mRootPanel == null)
			return;
		var min = bounds.Value.min;
		var max = bounds.Value.max;
		mRootPanel.CropBounds = new Color(min.x, min.y, max.x, max.y);
	}

	protected override Bounds GetChildBoundsInternal()
	{
		if (mRootPanel == null)
			return base.GetChildBoundsInternal();
		// The rows hang down from the top edge.
		return new Bounds(
			transform.localPosition + mRoot.transform.localPosition + mRootPanel.transform.localPosition + NineRect.InvertY(mRootPanel.Size) / 2,
			mRootPanel.Size);
	}

	protected override void Update()
	{
		if (mRootPanel == null)
			return;
		if (mInvalidTransform)
			Layout();
		if (mReportedSize != ActualSize)
		{
			mReportedSize = ActualSize;
			if (SizeChanged != null)
				SizeChanged(ActualSize);
		}
		base.Update();
	}

	protected override void LateUpdate()
	{
		if (mRootPanel != null)
			base.LateUpdate();
	}
}
