/*
 * Two Unity components measure, arrange and animate a Gantt chart. GanttExpandButton is a
 * collapsible row header whose animated expansion factor, from 0 to 1, scales its own height and
 * the heights of its nested expand-button children. GanttGraphArea is a scroll panel that SetData
 * fills with a root stack panel of service panels, bar groups and bars, plus one line object per
 * date, in a horizontal or a vertical layout. Layout is deferred: a transform change on the root
 * panel sets a flag, and the next Update measures, arranges, repositions the date lines and marks
 * the scroll as invalid. Click and expansion events from bar groups are passed on through the
 * area's own events.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Assets.Platform.Scripts.Animation;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using Color = UnityEngine.Color;

public class GanttExpandButton : GanttBaseButton
{
    /// <summary>
    /// Current expansion factor. It is written only through the setter lambda given to the animator
    /// in Awake, and it multiplies the child heights in MeasureOverride, so 0 collapses the rows
    /// beneath the header to no height.
    /// </summary>
    private float mExpansion;

    private AnimatedFloat mAnimatedExpansion;

    /// <summary>
    /// Requested state. It changes at once in ToggleExpansion, while mExpansion reaches the
    /// matching value only as the animation runs.
    /// </summary>
    private bool mIsExpanded;

    /// <summary>
    /// Setting the height invalidates both measure and arrange. MeasureOverride sets each child's
    /// Height this way on every pass, so the new value is applied in the following layout pass.
    /// </summary>
    public float Height
    {
        get { return this.mHeight; }
        set
        {
            this.mHeight = value;
            this.mInvalidMeasure = true;
            this.mInvalidArrange = true;
        }
    }

    private float mHeight;

    public bool IsClusterButton;

    /// <summary>
    /// Besides the base flag, this tints the button's material: grey 80 when light and grey 30
    /// otherwise.
    /// </summary>
    public override bool IsLight {
        set {
            base.IsLight = value;
            var color = value ? new Color32(80, 80, 80, 255) : new Color32(30, 30, 30, 255);
            this.Button.GetComponent<Renderer>().material.SetColor("_Color", color);
        } 
    }

    public event HorizontalGantControlScript.ExpansionChanged ExpansionChangedEvent;

    void Awake()
    {
        // Awake must run before ToggleExpansion, AddChild or Update, because all three use
        // mAnimatedExpansion. Each animation step raises a transform change so layout runs again,
        // and the finish handler syncs child visibility.
        this.mAnimatedExpansion = new AnimatedFloat(() => this.mExpansion, (f) => this.mExpansion = f);
        this.mAnimatedExpansion.OnUpdate += this.RaiseTransformChanged;
        this.mAnimatedExpansion.OnFinish += OnExpansionFinish;
    }

    /// <summary>
    /// During a collapse, children are deactivated only here, after the animation ends, so they
    /// stay visible while the rows shrink. After an expand this only re-applies the active state
    /// that ToggleExpansion already set.
    /// </summary>
    void OnExpansionFinish()
    {
        foreach (var child in this.mChildren)
            child.gameObject.SetActive(this.mIsExpanded);
    }

    protected void Update()
    {
        // Advances the animation once per frame. Without this call mExpansion would never move
        // toward its target.
        this.mAnimatedExpansion.Update();
    }

    /// <summary>
    /// Expanding activates the children at once so they are visible while the rows grow. Collapsing
    /// leaves them active until OnExpansionFinish.
    /// </summary>
    public void ToggleExpansion(bool expanded)
    {
        this.mIsExpanded = expanded;
        this.mAnimatedExpansion.TargetValue = expanded ? 1 : 0;
        if (expanded)
            foreach (var child in this.mChildren)
                child.gameObject.SetActive(this.mIsExpanded);
    }

    /// <summary>
    /// Left empty, so base color changes have no effect on this button. Its look comes from IsLight
    /// instead.
    /// </summary>
    protected override void SetColor(Color color) { }

    public override void AddChild(GanttElement child)
    {
        base.AddChild(child);
        // Animation time grows with the child count: 5 children give 0.5 and 20 give 2.
        this.mAnimatedExpansion.TargetAnimationTime = this.mChildren.Count / 10f;
    }

    protected override void MeasureOverride(Vector3 size)
    {
        foreach (var child in this.mChildren.OfType<GanttExpandButton>())
        {
            if (!child.gameObject.activeSelf)
                continue;
            child.Height = this.Height * this.mExpansion;
            child.Measure(size);
        }
        // The count includes every child, inactive ones too. For example, Height 1, expansion 0.5
        // and 4 children give 1 × (1 + 0.5 × 4) = 3, and at expansion 0 the size is just the
        // header row.
        this.Size = new Vector3(size.x, Height * (1 + this.mExpansion * this.mChildren.Count), size.z);
    }

    protected override void ArrangeOverride(Vector3 position, Vector3 size)
    {
        // Children are stacked downward from one Height below the origin, leaving the top row to
        // the header. Each later child moves down by the measured height of the one before it, and
        // only active expand-button children are placed.
        var childPosition = new Vector3(0, -this.Height, 0);
        foreach (var child in this.mChildren.OfType<GanttExpandButton>())
        {
            if (!child.gameObject.activeSelf)
                continue;
            child.Arrange(childPosition, child.Size);
            childPosition.y -= child.Size.y;
        }
        // The panel fills the header row: full width, Height tall and 90% of the depth, centred at
        // half the size on x and z and at -Height/2 on y.
        var panelSize = new Vector3(size.x, this.Height, size.z * 0.9f);
        var panelPosition = new Vector3(size.x, -this.Height, size.z) / 2;
        this.Panel.AlignToBounds(new Bounds(panelPosition, panelSize), true);
        base.ArrangeOverride(position, size);
    }

    public override void SetPressed(bool pressed)
    {
        // The button moves 0.01 along z only when the pressed state differs from mIsPressed. The
        // comparison therefore runs before base.SetPressed.
        var pos = this.Button.transform.position;
        if (pressed && !this.mIsPressed)
            pos.z += 0.01f;
        else if (!pressed && this.mIsPressed)
            pos.z -= 0.01f;
        this.Button.transform.position = pos;
        base.SetPressed(pressed);
    }

    /// <summary>
    /// With a horizontal control, the event always reports the toggled state. A collapsed cluster
    /// button then sets its own target to collapsed instead of selecting. With any other control, a
    /// collapsed cluster button only asks to be expanded, and base click handling is skipped.
    /// </summary>
    protected override void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        if (this.mGanttControl is HorizontalGantControlScript)
        {
            if (this.ExpansionChangedEvent != null)
                this.ExpansionChangedEvent(this.Item, !this.mIsExpanded);

            if (this.IsClusterButton && !this.mIsExpanded)
                this.ToggleExpansion(false);
            else
            {
                ((HorizontalGantControlScript)this.mGanttControl).SelectItem(this.Item.ID, this.Item.Level, false);
                base.OnClick(col, args);
            }
        }
        else
        {
            if (this.IsClusterButton && !this.mIsExpanded)
            {
                if (this.ExpansionChangedEvent != null)
                    this.ExpansionChangedEvent(this.Item, true);
            }
            else base.OnClick(col, args);
        }
    }

    /// <summary>
    /// When the base search finds a match, this button reports its own item as expanded.
    /// </summary>
    public override GanttElement SelectItem(string id, string level)
    {
        var result = base.SelectItem(id, level);
        if (result != null && this.ExpansionChangedEvent != null)
            this.ExpansionChangedEvent(this.Item, true);
        return result;
    }

    /// <summary>
    /// A match needs both ID and Level. On a match this button expands and returns itself;
    /// otherwise the search goes on in base.
    /// </summary>
    public override GanttElement ExpandItem(System.String id, System.String level)
    {
        if (this.Item.ID == id && this.Item.Level == level)
        {
            this.ToggleExpansion(true);
            return this;
        }
        return base.ExpandItem(id, level);
    }
}

public class GanttGraphArea : ScrollPanelControlScript
{
    /// <summary>
    /// One line object per date, placed in ArrangeDateLines by parsing the key's Date string as
    /// yyyy-MM-dd.
    /// </summary>
    private Dictionary<GantDate, GameObject> mDateLines = new Dictionary<GantDate, GameObject>();
    /// <summary>
    /// Set by the root panel's TransformChanged and by OnAfterChildren, then cleared in Update
    /// after a full layout pass.
    /// </summary>
    private bool mInvalidTransform;
    private bool mIsHorizontal;
    /// <summary>
    /// In the horizontal layout each service panel is at least this many bar rows tall.
    /// </summary>
    private int mMinClusters = 5;
    private int mVisibleBars;
    private GanttStackPanel mRootPanel;

    /// <summary>
    /// Empty or null until SelectDate runs; while empty, ArrangeDateLines skips the selected line.
    /// </summary>
    private string mSelectedDate;
    private GameObject mSelectedDateLine;
    /// <summary>
    /// The one bar group ToggleItemExpansion last expanded; it is collapsed before another one
    /// expands.
    /// </summary>
    private GanttBarGroup mExpandedBarGroup;
    private Color32 mGreenColor = new Color32(0, 255, 151, 127);
    private Color32 mBlueColor = new Color32(0, 151, 255, 127);

    public event HorizontalGantControlScript.ExpansionChanged ExpansionChangedEvent;
    public event InputMaster.PointClickEventHandler ClickEvent;

    private TimeSpan mGanttAreaWidth;
    private float mBarSizeInTicks;
    private Vector3 mBarSize;
    private DateTime mStartDate;

    protected override bool SingleAxisScroll
    {
        get { return true; }
    }

    public void SetData(HorizontalGantControl control, IElementView ganttControl, DateTime startDate, DateTime endDate, TimeSpan ganttAreaWidth, int visibleBars)
    {
        this.CreateRootPanel(false);
        this.mIsHorizontal = true;
        this.mStartDate = startDate;
        this.mGanttAreaWidth = ganttAreaWidth;
        this.mVisibleBars = visibleBars;
        // Full span in ticks. For example, with a visible width of 30 days over a 90-day span,
        // visibleFraction is 1/3, so each bar is three times the visible width and each row is
        // ActualSize.y divided by visibleBars.
        this.mBarSizeInTicks = (endDate - startDate).Ticks;

        var visibleFraction = this.mGanttAreaWidth.Ticks / this.mBarSizeInTicks;
        this.mBarSize = new Vector3(this.ActualSize.x / visibleFraction, this.ActualSize.y / this.mVisibleBars, this.ActualSize.z);

        // Three levels: each service becomes a panel, each subservice a bar group with a cluster
        // bar, and each item below it a single bar.
        foreach (var service in control.RootItem.GantItems)
        {
            var serviceGO = new GameObject("GanttGraphPanel");
            var servicePanel = serviceGO.AddComponent<GanttGraphPanel>();
            servicePanel.IsHorizontal = false;
            servicePanel.SetColor(this.mBlueColor);
            servicePanel.SetLineColor(new Color32(255, 255, 255, 127));
            servicePanel.Item = service;
            // CreateBar reads mIsHorizontal, which is set above before any bar is created.
            servicePanel.MinHeight = this.mBarSize.y * this.mMinClusters;
            this.mRootPanel.AddChild(servicePanel);

            foreach (var subservice in service.GantItems)
            {
                var subserviceGO = new GameObject("GanttBarGroup");
                var subserivceBar = subserviceGO.AddComponent<GanttBarGroup>();
                subserivceBar.Item = subservice;
                subserivceBar.Height = this.mBarSize.y;
                subserivceBar.SetData(ganttControl, this.mBarSize, startDate, this.mBarSizeInTicks, this.mIsHorizontal);
                subserivceBar.ExpansionChangedEvent += this.OnGanttBarGroupExpansionChanged;
                subserivceBar.ClusterBar = this.CreateBar(startDate, this.mBarSizeInTicks, subservice.Pipe, true);
                servicePanel.AddChild(subserivceBar);

                foreach (var z in subservice.GantItems)
                {
                    var zBar = this.CreateBar(startDate, this.mBarSizeInTicks, z.Pipe, false);
                    zBar.Item = z;
                    subserivceBar.AddChild(zBar);
                }
            }
        }

        // Date lines are created here with a y direction and are placed later, in
        // ArrangeDateLines.
        foreach (var date in control.Dates)
        {
            var dateLine = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/GanttLine"));
            dateLine.GetComponent<Renderer>().material.SetVector("_Direction", new Vector4(0, 1, 0, 0));
            this.mDateLines[date] = dateLine;
        }

        // The selected-date line is a separate instance with _Power 1, hidden until SelectDate.
        this.mSelectedDateLine = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/GanttLine"));
        this.mSelectedDateLine.GetComponent<Renderer>().material.SetVector("_Direction", new Vector4(0, 1, 0, 0));
        this.mSelectedDateLine.GetComponent<Renderer>().material.SetFloat("_Power", 1);
        this.mSelectedDateLine.SetActive(false);

        // Parents the created objects under mRoot and flags a relayout for the next Update.
        this.OnAfterChildren();
    }

    /// <summary>
    /// The axes are swapped here: bars are columns ActualSize.x / visibleBars wide, and time runs
    /// along y. There are only two levels with no per-item bars, the bar groups forward clicks
    /// rather than expansion changes, and the group Height takes the bar width.
    /// </summary>
    public void SetData(VerticalGantControl control, IElementView ganttControl, DateTime startDate, DateTime endDate, TimeSpan ganttAreaWidth, int visibleBars)
    {
        this.CreateRootPanel(true);
        this.mIsHorizontal = false;
        this.mStartDate = startDate;
        this.mGanttAreaWidth = ganttAreaWidth;
        this.mVisibleBars = visibleBars;
        this.mBarSizeInTicks = (endDate - startDate).Ticks;

        var visibleFraction = this.mGanttAreaWidth.Ticks / this.mBarSizeInTicks;
        this.mBarSize = new Vector3(this.ActualSize.x / this.mVisibleBars, this.ActualSize.y / visibleFraction, this.ActualSize.z);

        // Flips for each service, so panels alternate green and blue starting with green.
        bool greenColor = true;
        foreach (var service in control.Services)
        {
            var serviceGO = new GameObject("GanttGraphPanel");
            var servicePanel = serviceGO.AddComponent<GanttGraphPanel>();
            servicePanel.IsHorizontal = true;
            servicePanel.SetColor(greenColor ? mGreenColor : this.mBlueColor);
            servicePanel.SetLineColor(new Color32(255, 255, 255, 127));
            servicePanel.GantService = service;
            this.mRootPanel.AddChild(servicePanel);

            foreach (var subservice in service.SubServices)
            {
                var subserviceGO = new GameObject("GanttBarGroup");
                var subserivceBar = subserviceGO.AddComponent<GanttBarGroup>();
                subserivceBar.GantSubservice = subservice;
                subserivceBar.Height = this.mBarSize.x;
                subserivceBar.SetData(ganttControl, this.mBarSize, startDate, this.mBarSizeInTicks, this.mIsHorizontal);
                subserivceBar.ClickEvent += this.OnGanttBarGroupClick;
                subserivceBar.ClusterBar = this.CreateBar(startDate, this.mBarSizeInTicks, subservice.Pipe, true);
                servicePanel.AddChild(subserivceBar);
            }

            greenColor = !greenColor;
        }

        foreach (var date in control.Dates)
        {
            var dateLine = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/GanttLine"));
            dateLine.GetComponent<Renderer>().material.SetVector("_Direction", new Vector4(1, 0, 0, 0));
            this.mDateLines[date] = dateLine;
        }

        this.mSelectedDateLine = (GameObject)UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Prefabs/GanttLine"));
        this.mSelectedDateLine.GetComponent<Renderer>().material.SetVector("_Direction", new Vector4(1, 0, 0, 0));
        this.mSelectedDateLine.GetComponent<Renderer>().material.SetFloat("_Power", 1);
        this.mSelectedDateLine.SetActive(false);

        this.OnAfterChildren();
    }

    public void SelectItem(string id, string level)
    {
        // FirstOrDefault stops at the first panel whose SelectItem returns non-null, so later
        // panels are never asked. That panel turns green and the others blue; with no match, all
        // turn blue.
        GanttElement selectedPanel = this.mRootPanel.Children.FirstOrDefault((panel) =>
            panel.SelectItem(id, level) != null);
        this.mRootPanel.Children.OfType<GanttGraphPanel>().ForEach((panel) => panel.SetColor(panel == selectedPanel ? this.mGreenColor : this.mBlueColor));
    }

    public void ToggleItemExpansion(string id, string level, bool expanded)
    {
        if (expanded)
        {
            // The Unity object check is false for null or destroyed groups. The cast leaves the
            // field null when the matched element is not a GanttBarGroup.
            if (this.mExpandedBarGroup)
                this.mExpandedBarGroup.ToggleExpansion(false);
            this.mExpandedBarGroup = this.mRootPanel.ExpandItem(id, level) as GanttBarGroup;
        }
        else if (this.mExpandedBarGroup && this.mExpandedBarGroup.Item.ID == id && this.mExpandedBarGroup.Item.Level == level)
            this.mExpandedBarGroup.ToggleExpansion(false);
    }

    public void SelectDate(string dateId)
    {
        // Reaches the bar groups two levels down and passes each the date, then places the
        // selected line at once instead of waiting for Update.
        mRootPanel.Children
            .SelectMany(districtPanel => districtPanel.Children)
            .OfType<GanttBarGroup>()
            .ForEach((group) => group.SelectDate(dateId));
        this.mSelectedDate = dateId;

        this.mSelectedDateLine.SetActive(true);
        this.ArrangeDateLines();
    }

    private void CreateRootPanel(bool isHorizontal)
    {
        var rootPanelGO = new GameObject("RootPanel");
        this.mRootPanel = rootPanelGO.AddComponent<GanttStackPanel>();
        this.mRootPanel.IsHorizontal = isHorizontal;
        // Any transform change in the root panel defers a full relayout to the next Update.
        this.mRootPanel.TransformChanged += () => this.mInvalidTransform = true;
    }

    private GanttBar CreateBar(DateTime startDate, float barSizeInTicks, GantPipe pipe, bool isCluster)
    {
        var bar = (GanttBar)UnityEngine.Object.Instantiate(Resources.Load<GanttBar>("Prefabs/GanttBar"));
        // Bars are rotated -90° about z in the horizontal layout and not at all in the vertical
        // one, and all four parts get the same rotation.
        var rotation = Quaternion.Euler(0, 0, this.mIsHorizontal ? -90 : 0);
        bar.FactBar.transform.localRotation = rotation;
        bar.PlanBar.transform.localRotation = rotation;
        bar.BottomRing.transform.localRotation = rotation;
        bar.TopRing.transform.localRotation = rotation;
        bar.SetData(startDate, barSizeInTicks, pipe, this.mIsHorizontal, isCluster, false);
        return bar;
    }

    private void OnGanttBarGroupClick(Collider col, InputMaster.PointerClickArgs args)
    {
        this.ClickEvent(col, args);
    }

    private void OnGanttBarGroupExpansionChanged(GantItem item, bool expanded)
    {
        this.ExpansionChangedEvent(item, expanded);
    }

    /// <summary>
    /// The time-axis position is (date - start) / visible width × ActualSize on that axis. For
    /// example, 15 days after start with a 30-day width and ActualSize.x 10 gives 5. Each line
    /// spans the root panel's full size on the other axis.
    /// </summary>
    private void ArrangeDateLines()
    {
        if (this.mIsHorizontal)
        {
            foreach (var date in this.mDateLines)
            {
                var position = new Vector3(
                    (Helper.ParseRDate(date.Key.Date, "yyyy-MM-dd") - this.mStartDate).Ticks / (float)this.mGanttAreaWidth.Ticks * this.ActualSize.x,
                    this.ActualSize.y, this.ActualSize.z);
                var size = new Vector3(0.05f, this.mRootPanel.Size.y, 0.05f);
                // Half the size, passed through NineRect.InvertY, is added to the anchor at the
                // top edge. The shader's _ScaleOffset is set from the line's length divided by 3.
                date.Value.transform.localPosition = position + NineRect.InvertY(size / 2);
                date.Value.transform.localScale = size;
                date.Value.GetComponent<Renderer>().material.SetVector("_ScaleOffset", new Vector4(0, size.y / 3));
            }

            if (!string.IsNullOrEmpty(this.mSelectedDate))
            {
                var position = new Vector3(
                    (Helper.ParseRDate(this.mSelectedDate, "yyyy-MM-dd") - this.mStartDate).Ticks / (float)this.mGanttAreaWidth.Ticks * this.ActualSize.x,
                    this.ActualSize.y, this.ActualSize.z / 2);
                // The selected line is twice as thick, at 0.1, sits at half the depth, and divides
                // its length by 1.5 for _ScaleOffset.
                var size = new Vector3(0.1f, this.mRootPanel.Size.y, 0.1f);
                this.mSelectedDateLine.transform.localPosition = position + NineRect.InvertY(size / 2);
                this.mSelectedDateLine.transform.localScale = size;
                this.mSelectedDateLine.GetComponent<Renderer>().material.SetVector("_ScaleOffset", new Vector4(0, size.y / 1.5f));
            }
        }
        else
        {
            foreach (var date in this.mDateLines)
            {
                var position = new Vector3(
                    0,
                    (Helper.ParseRDate(date.Key.Date, "yyyy-MM-dd") - this.mStartDate).Ticks / (float)this.mGanttAreaWidth.Ticks * this.ActualSize.y,
                    this.ActualSize.z);
                var size = new Vector3(this.mRootPanel.Size.x, 0.05f, 0.05f);
                // Vertical lines are anchored at x 0 and offset by half their size without
                // inverting y.
                date.Value.transform.localPosition = position + size / 2;
                date.Value.transform.localScale = size;
                date.Value.GetComponent<Renderer>().material.SetVector("_ScaleOffset", new Vector4(size.x / 3, 0));
            }

            if (!string.IsNullOrEmpty(this.mSelectedDate))
            {
                var position = new Vector3(
                    0,
                    (Helper.ParseRDate(this.mSelectedDate, "yyyy-MM-dd") - this.mStartDate).Ticks / (float)this.mGanttAreaWidth.Ticks * this.ActualSize.y,
                    this.ActualSize.z / 2);
                var size = new Vector3(this.mRootPanel.Size.x, 0.1f, 0.1f);
                this.mSelectedDateLine.transform.localPosition = position + size / 2;
                this.mSelectedDateLine.transform.localScale = size;
                this.mSelectedDateLine.GetComponent<Renderer>().material.SetVector("_ScaleOffset", new Vector4(size.x / 1.5f, 0));
            }
        }
    }

    protected override void OnAfterChildren()
    {
        base.OnAfterChildren();
        // Runs after base.OnAfterChildren, so mRoot is used only once the base step has run.
        foreach (var dateLine in mDateLines.Values)
            dateLine.gameObject.SetParent(mRoot);
        this.mRootPanel.gameObject.SetParent(mRoot);
        this.mSelectedDateLine.SetParent(mRoot);
        this.mInvalidTransform = true;
    }

    protected override void ApplyCrop(UnityEngine.Bounds? bounds)
    {
        base.ApplyCrop(bounds);
        if (!bounds.HasValue)
            return;

        var min = bounds.Value.min;
        var max = bounds.Value.max;
        // The crop rectangle is packed into a color, with r = min.x, g = min.y, b = max.x and a =
        // max.y, for the root panel and for each line's _CropBounds. Null bounds skip this and
        // only the base crop applies.
        var color = new Color(min.x, min.y, max.x, max.y);
        this.mRootPanel.CropBounds = color;
        foreach (var dateLine in this.mDateLines.Values)
            dateLine.GetComponent<Renderer>().material.SetColor("_CropBounds", color);
        this.mSelectedDateLine.GetComponent<Renderer>().material.SetColor("_CropBounds", color);
    }

    protected override Bounds GetChildBoundsInternal()
    {
        // The center adds the local positions of this object, mRoot and the root panel, plus half
        // the root panel size through InvertY. The size is the root panel's size.
        var result = new Bounds(
        this.transform.localPosition + this.mRoot.transform.localPosition + this.mRootPanel.transform.localPosition + NineRect.InvertY(this.mRootPanel.Size) / 2,
                this.mRootPanel.Size);
        return result;
    }

    protected override void Update()
    {
        if (this.mInvalidTransform)
        {
            // The order matters. The root panel is measured with the bar size and arranged from
            // the top, which is ActualSize.y in the horizontal layout or its own height in the
            // vertical one. Only then are the date lines placed, since their length reads
            // mRootPanel.Size, and the scroll is marked invalid.
            this.Measure(this.ActualSize);
            this.mRootPanel.Measure(this.mBarSize);
            this.mRootPanel.Arrange(
                new Vector3(0, this.mIsHorizontal ? this.ActualSize.y : this.mRootPanel.Size.y, 0),
                this.mRootPanel.Size
            );
            this.ArrangeDateLines();
            this.mInvalidScroll = true;
            this.mInvalidTransform = false;
        }
        base.Update();
    }
}
