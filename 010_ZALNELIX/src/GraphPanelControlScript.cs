/*
 * Holds dated graph points and a visible window over them, and lets a panel slide open and shut.
 * LordGraphBorderValue keeps that window as a pair of indices and can turn it into a pair of dates
 * and back, so the same span can be found again in a new point list. LordGraphExternalAdapter sits
 * in front of a BaseGraphControl: each subscriber is called at once with the owner's current
 * state, and again whenever the owner raises a change. GraphPanelControlScript shows a title,
 * slides down by its full height on "hide" and back up on "show", and turns itself invisible only
 * once the closing slide ends.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using Assets.Platform.Scripts.Core;

/// <summary>
/// Window bounds over a list of LordGraphPoint, kept as inclusive indices and, once known, as
/// dates.
/// </summary>
public class LordGraphBorderValue
{
    public LordGraphBorderValue()
    {
        LeftIndex = 0;
        RightIndex = 0;
        mIsDateSet = false;
    }

    public DateTime LeftDate { get; private set; }
    public DateTime RightDate { get; private set; }
    public int LeftIndex { get; set; }
    public int RightIndex { get; set; }

    /// <summary>
    /// Stores dates only when both indices are in range and the left date is strictly earlier than
    /// the right; otherwise the earlier dates and flag stay as they were.
    /// </summary>
    public void CalculateDateValues(List<LordGraphPoint> graph)
    {
        if (graph != null && LeftIndex >= 0 && RightIndex >= 0 && LeftIndex < graph.Count && RightIndex < graph.Count)
        {
            var leftDate = graph[LeftIndex].Date;
            var rightDate = graph[RightIndex].Date;
            if (leftDate < rightDate)
            {
                LeftDate = leftDate;
                RightDate = rightDate;
                mIsDateSet = true;
            }
        }
    }

    /// <summary>
    /// With stored dates, LeftIndex becomes the first point on or after LeftDate and RightIndex the
    /// last point on or before RightDate. For dates 1, 2, 3, 4 with LeftDate 2.5 and RightDate 3.5,
    /// both indices become 2. Without stored dates the whole list is selected.
    /// </summary>
    public void CalculateIndexValues(List<LordGraphPoint> graph)
    {
        if (graph != null && graph.Count > 0 && mIsDateSet)
        {
            var left = graph.FirstOrDefault(pt => pt.Date >= LeftDate);
            // No point at or after LeftDate: the window starts collapsed onto the last point.
            if (left == null)
            {
                RightIndex = LeftIndex = graph.Count - 1;
            }

            var right = graph.AsEnumerable().Reverse().FirstOrDefault(pt => pt.Date <= RightDate);
            // No point at or before RightDate: the window collapses onto the first point, and this
            // overrides the step above.
            if (right == null)
            {
                RightIndex = LeftIndex = 0;
            }
            if (left != null && right != null)
            {
                LeftIndex = graph.IndexOf(left);
                RightIndex = graph.IndexOf(right);
            }
            mIsDateSet = true;
        }
        else if (graph != null)
        {
            LeftIndex = 0;
            RightIndex = graph.Count - 1;
        }
        else
        {
            RightIndex = LeftIndex = 0;
        }
    }

    /// <summary>
    /// Keeps the current window width: with LeftIndex 3 and RightIndex 7 the count passed on is 5.
    /// </summary>
    public void CalculateIndexValues(List<LordGraphPoint> graph, DateTime right)
    {
        CalculateIndexValues(graph, right, RightIndex - LeftIndex + 1);
    }

    /// <summary>
    /// RightIndex becomes the first point on or after the given date, or the last point if none;
    /// LeftIndex is then count - 1 places to the left, clamped to 0 and to RightIndex. With
    /// RightIndex 10 and count 5, LeftIndex is 6; with count 0 it clamps to 10.
    /// </summary>
    public void CalculateIndexValues(List<LordGraphPoint> graph, DateTime right, int count)
    {
        if (graph != null)
        {
            var rightPoint = graph.FirstOrDefault(pt => pt.Date >= right);
            if (rightPoint != null)
            {
                RightIndex = graph.IndexOf(rightPoint);
            }
            else
            {
                RightIndex = graph.Count - 1;
            }

            var left = RightIndex - count + 1;
            if (left < 0)
            {
                left = 0;
            }
            if (left > RightIndex)
            {
                left = RightIndex;
            }
            LeftIndex = left;
            mIsDateSet = true;
        }
        else
        {
            LeftIndex = RightIndex = 0;            
        }
    }

    /// <summary>
    /// Same search as the overload without dates, but with the given dates; they are not stored in
    /// LeftDate or RightDate.
    /// </summary>
    public void CalculateIndexValues(List<LordGraphPoint> graph, DateTime left, DateTime right)
    {
        if (graph != null && graph.Count > 0)
        {
            var leftPoint = graph.FirstOrDefault(pt => pt.Date >= left);
            if (leftPoint == null)
            {
                RightIndex = LeftIndex = graph.Count - 1;
            }

            var rightPoint = graph.AsEnumerable().Reverse().FirstOrDefault(pt => pt.Date <= right);
            if (rightPoint == null)
            {
                RightIndex = LeftIndex = 0;
            }
            if (leftPoint != null && rightPoint != null)
            {
                LeftIndex = graph.IndexOf(leftPoint);
                RightIndex = graph.IndexOf(rightPoint);
            }
            mIsDateSet = true;
        }
        else if (graph != null)
        {
            LeftIndex = 0;
            RightIndex = graph.Count - 1;
        }
        else
        {
            RightIndex = LeftIndex = 0;
        }
    }

    private bool mIsDateSet;
}

/// <summary>
/// Connects outside listeners to a BaseGraphControl: the owner's state goes out through five
/// events, and border changes come back in through OnBordersChanged.
/// </summary>
public class LordGraphExternalAdapter
{
    public LordGraphExternalAdapter(BaseGraphControl owner)
    {
        mOwner = owner;
    }

    public event SetDataCallback DataChangedEvent
    {
        // Adding a handler calls it at once with the owner's current values, so a late subscriber
        // starts in sync without waiting for the next change.
        add
        {
            mDataChangedHandler = (SetDataCallback)System.Delegate.Combine(mDataChangedHandler, value);
            value(mOwner.OutYValues, mOwner.OutGraphPoints, mOwner.LeftIndex, mOwner.RightIndex);
        }
        remove
        {
            mDataChangedHandler = (SetDataCallback)System.Delegate.Remove(mDataChangedHandler, value);
        }
    }

    public event SetLegendCallback LegendChangedEvent
    {
        add
        {
            mLegendChangedHandler = (SetLegendCallback)System.Delegate.Combine(mLegendChangedHandler, value);
            value(mOwner.Legend);
        }
        remove
        {
            mLegendChangedHandler = (SetLegendCallback)System.Delegate.Remove(mLegendChangedHandler, value);
        }
    }

    public event SetBoundsCallback BoundsChangedEvent
    {
        add
        {
            mBoundsChangedHandler = (SetBoundsCallback)System.Delegate.Combine(mBoundsChangedHandler, value);
            value(mOwner.LeftIndex, mOwner.RightIndex);
        }
        remove
        {
            mBoundsChangedHandler = (SetBoundsCallback)System.Delegate.Remove(mBoundsChangedHandler, value);
        }
    }

    public event SetSelectedCallback SelectedIndexChangedEvent
    {
        add
        {
            mSelectedIndexChangedHandler = (SetSelectedCallback)System.Delegate.Combine(mSelectedIndexChangedHandler, value);
            value(mOwner.SelectedPointIndex);
        }
        remove
        {
            mSelectedIndexChangedHandler = (SetSelectedCallback)System.Delegate.Remove(mSelectedIndexChangedHandler, value);
        }
    }

    public event VisibleChangedCallback VisibleChangedEvent
    {
        add
        {
            mVisibleChangedHandler = (VisibleChangedCallback)System.Delegate.Combine(mVisibleChangedHandler, value);
            value(mOwner.Visible);
        }
        remove
        {
            mVisibleChangedHandler = (VisibleChangedCallback)System.Delegate.Remove(mVisibleChangedHandler, value);
        }
    }

    public BaseGraphControl BaseGraphControl
    {
        get { return mOwner; }
    }

    /// <summary>
    /// Each Raise method re-reads the owner's current values at call time and does nothing when
    /// there is no subscriber.
    /// </summary>
    internal void RaiseDataChanged()
    {
        if (mDataChangedHandler != null)
        {
            mDataChangedHandler(mOwner.OutYValues, mOwner.OutGraphPoints, mOwner.LeftIndex, mOwner.RightIndex);
        }
    }

    internal void RaiseLegendChanged()
    {
        if (mLegendChangedHandler != null)
        {
            mLegendChangedHandler(mOwner.Legend);
        }
    }

    internal void RaiseBordersChanged()
    {
        if (mBoundsChangedHandler != null)
        {
            mBoundsChangedHandler(mOwner.LeftIndex, mOwner.RightIndex);
        }
    }

    internal void RaiseSelectedIndexChanged()
    {
        if (mSelectedIndexChangedHandler != null)
        {
            mSelectedIndexChangedHandler(mOwner.SelectedPointIndex);
        }
    }

    internal void RaiseVisibleChanged()
    {
        if (mVisibleChangedHandler != null)
        {
            mVisibleChangedHandler(mOwner.Visible);
        }
    }

    /// <summary>
    /// Runs the other way to the events: a listener moves the visible borders, and the owner
    /// applies the change.
    /// </summary>
    public void OnBordersChanged(int left, int right)
    {
        mOwner.OnBordersChanged(left, right);
    }

    /// <summary>
    /// The data callback gets the Y axis values, each date with its list of series values, and the
    /// inclusive begin and end indices of the visible window.
    /// </summary>
    public delegate void SetDataCallback(List<float> yAxisValues, List<KeyValuePair<DateTime, List<float>>> xPoints, int beginIndex, int endIndex);
    public delegate void SetBoundsCallback(int beginIndex, int endIndex);
    public delegate void SetLegendCallback(List<string> legend);
    public delegate void SetSelectedCallback(int index);
    public delegate void VisibleChangedCallback(bool vis);
    private BaseGraphControl mOwner;
    private SetDataCallback mDataChangedHandler;
    private SetLegendCallback mLegendChangedHandler;
    private SetBoundsCallback mBoundsChangedHandler;
    private SetSelectedCallback mSelectedIndexChangedHandler;
    private VisibleChangedCallback mVisibleChangedHandler;
}

public class LordGraphPoint
{
    public LordGraphPoint()
    {
    }

    public DateTime Date { get; set; }
    public List<float> Values { get; set; }

    /// <summary>
    /// Returns 0 when Values is null or the index is past the end.
    /// </summary>
    public float GetValueOrZero(int index)
    {
        if (Values != null && Values.Count > index)
        {
            return Values[index];
        }
        return 0;
    }
}

public class GraphPanelControlScript : ControlElementView<evvoLin.Platform.Entity.GraphPanelControl>
{
    /// <summary>
    /// Length of the open and close slide, given to the position animation as its target time.
    /// </summary>
    private const float mAnimationTime = 0.5f;

    public GameObject GraphPanelBackground;
    public GameObject TextPlace;
    public GameObject Plane;

    private Vector3 mOpenedPosition;
    private Vector3 mClosedPosition;
    private Assets.Platform.Scripts.Animation.AnimatedVector3 mPosition;
    private bool mIsOpened;

    /// <summary>
    /// The animation reads and writes the local position through these lambdas. The panel starts in
    /// the open state.
    /// </summary>
    private void Awake()
    {
        mPosition = new Assets.Platform.Scripts.Animation.AnimatedVector3(
            () => { return gameObject.transform.localPosition; },
            (v) => { gameObject.transform.localPosition = v; }
        );
        mPosition.TargetAnimationTime = mAnimationTime;
        mPosition.OnFinish = OnFinished;

        mIsOpened = true;
    }

    protected override void OnSetupView(evvoLin.Platform.Entity.GraphPanelControl element)
    {
        var style = new TextOptions3D
        {
            ExtrudeDepth = 0.3f,
            Size = 3f,
            Color = new Color(0.7254902f, 1f, 1f),
            Alignment = TextAlignment.Left,
            Anchor = TextAnchor.MiddleLeft,
            Font = "PFDinDisplayPro-Regular"
        };
        // Removes any earlier title before a new one is made, so calling setup again does not
        // stack labels.
        for (int i = TextPlace.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(TextPlace.transform.GetChild(i).gameObject);
        }
        var label = TextFactory.GetText(element.Title, Vector3.zero, Quaternion.identity, style, false);
        label.name = "GraphPanelTitle";
        label.SetParent(TextPlace, true);
        // The plane is shown only when the element has no hole.
        Plane.SetActive(!element.HasHole);

        GraphPanelBackground.AlignToBounds(new Bounds(ActualSize / 2f, ActualSize), true, AlignType.Stretch, AlignType.Bottom, AlignType.Stretch);

        // The open position is wherever the panel sits during setup, and the closed position is
        // one full height below it.
        mOpenedPosition = gameObject.transform.localPosition;
        mClosedPosition = mOpenedPosition - new Vector3(0f, FullSize.y, 0f);

        // If a hide command came in before setup, the panel snaps straight to the closed spot and
        // is hidden, with no animation.
        if (!mIsOpened)
        {
            gameObject.transform.localPosition = mClosedPosition;
            Visibility = false;
        }
    }

    /// <summary>
    /// Runs at the end of every slide; visibility is turned off only after closing, because opening
    /// turns it on before the slide starts.
    /// </summary>
    private void OnFinished()
    {
        if (!mIsOpened)
        {
            Visibility = false;
        }
    }

    /// <summary>
    /// Commands other than hide and show are ignored.
    /// </summary>
    public override void Command(evvoLin.Platform.Entity.Command command)
    {
        switch (command.Name)
        {
            case StrHide:
                SetOpened(false);
                break;
            case StrShow:
                SetOpened(true);
                break;
        }
    }

    /// <summary>
    /// Advances the slide animation once per frame.
    /// </summary>
    private void Update()
    {
        mPosition.Update();
    }

    void SetOpened(bool opened)
    {
        // Asking for the state the panel is already in does nothing, so repeated commands do not
        // restart the slide.
        if (mIsOpened == opened)
        {
            return;
        }

        if (opened)
        {
            // Made visible first so the panel can be seen while it slides up.
            Visibility = true;
            mPosition.StartFromToAnimation(mClosedPosition, mOpenedPosition);           
        }
        else
        {
            mPosition.StartFromToAnimation(mOpenedPosition, mClosedPosition);
        }

        // Set right away, not when the slide ends, so OnFinished and later commands see the target
        // state.
        mIsOpened = opened;
    }
}
