/*
 * Lays out fact graphs stacked in rows, an axle row of checkers and a column selection highlight
 * that all share one set of columns. It animates them between a collapsed state, where every
 * column fits the width mLength, and an expanded state, where 20 column pitches span that width.
 * Init builds all children from a RastagunControl. Update then runs CustomUpdate each frame,
 * easing the collapse factor and a horizontal scroll offset and pushing both to every child.
 * Dragging on graph_root's collider sets the target offset, and releasing snaps it to a whole
 * column. A click raises the events of the column under the pointer, and sorting reorders every
 * child with one index list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class RastagunController : MonoBehaviour
{
    public OrganumSelection SelectionPrefab;
    public RastagunFactGraph FactGraphPrefab;
    public RastagunAxle AxlePrefab;

    /// <summary>
    /// Smoothing is the time constant of the per-frame Lerp toward mTargetMove; Duration is the
    /// length of the collapse animation, and Curve maps its progress to the collapse factor.
    /// </summary>
    public float Smoothing;
    public float Duration;
    public AnimationCurve Curve;
    
    /// <summary>
    /// CustomUpdate reads this every frame to decide which way mElapsedTime runs.
    /// </summary>
    public bool IsCollapsed;

    /// <summary>
    /// Empty means no column is selected; otherwise CustomUpdate centres this id while expanding,
    /// and both sorts reselect it.
    /// </summary>
    private string mSelectedKey = string.Empty;

    private Transform mGraphRoot;
    private Dictionary<string, RastagunFactGraph> mFactGraphs;
    /// <summary>
    /// Maps each column id to its position in input order; sorting never updates it.
    /// </summary>
    private Dictionary<string, int> mIdDictionary;
    /// <summary>
    /// mOrigIds and mOrigItemEvents keep input order, while mIds and mItemEvents hold the current
    /// sorted order and are rebuilt from the originals on each sort, so sorts never compound.
    /// </summary>
    private List<string> mOrigIds;
    private List<string> mIds;

    private OrganumSelection mSelection;
    private RastagunAxle mAxle;

    private List<List<Event>> mOrigItemEvents;
    private List<List<Event>> mItemEvents;

    /// <summary>
    /// Total row width: collapsed, all mColumnCount pitches fit in it; expanded, 20 pitches do.
    /// </summary>
    private float mLength;
    private float mItemCount;

    /// <summary>
    /// mTargetMove is the wanted scroll offset set by drags, snapping and centring; mCurrentMove
    /// eases toward it and is what the children and click mapping use.
    /// </summary>
    private float mTargetMove;
    private float mCurrentMove;

    /// <summary>
    /// Local x of the previous drag sample; 0 means no drag is in progress.
    /// </summary>
    private float mPrevX;

    private int mColumnCount;

    private Action<Event> mRaiser;

    private bool mIsSorted;

    /// <summary>
    /// mElapsedTime runs between 0 and Duration; mCollapsingTime is Curve at mElapsedTime /
    /// Duration and blends the visible column count from mColumnCount toward 20.
    /// </summary>
    private float mElapsedTime;
    private float mCollapsingTime;

    public void Init(RastagunControl data, Action<Event> raiser)
    {
        mRaiser = raiser;
        mColumnCount = data.RastagunColumn.Count;

        IsCollapsed = data.Collapsed;

        // Starting at an end point means CustomUpdate has no animation to run until IsCollapsed
        // changes.
        mElapsedTime = IsCollapsed ? 0f : Duration;
        mCollapsingTime = IsCollapsed ? 0f : 1f;

        var grdGraphContainer = new GameObject("graph_root");
        grdGraphContainer.SetParent(this.gameObject);
        grdGraphContainer.transform.localPosition = Vector3.zero;
        grdGraphContainer.transform.localScale = Vector3.one;
        grdGraphContainer.transform.localRotation = Quaternion.identity;

        mGraphRoot = grdGraphContainer.transform;

        // Collapsed pitch is padding plus the prefab column size scaled by 20 / mColumnCount:
        // padding 0.1, size 1 and 40 columns give (0.1 + 0.5) * 40 = 24.
        mLength = (FactGraphPrefab.ColumnPadding + FactGraphPrefab.ColumnSize * 20.0f / mColumnCount) * mColumnCount;
        mItemCount = data.RastagunColumn.Count;

        mFactGraphs = new Dictionary<string, RastagunFactGraph>();
        mOrigItemEvents = new List<List<Event>>();
        mOrigIds = new List<string>();
        mIdDictionary = new Dictionary<string, int>();


        var idx = 0;
        foreach (var item in data.RastagunFact)
        {
            var objGraph = (RastagunFactGraph)Instantiate(FactGraphPrefab);
            objGraph.gameObject.SetParent(mGraphRoot);
            objGraph.transform.localPosition = new Vector3(0, idx * (objGraph.Height + objGraph.CaptionSize));

            objGraph.ColumnSize *= 20.0f / mColumnCount;
            objGraph.ColumnCount = mColumnCount;
            objGraph.ColumnPadding = FactGraphPrefab.ColumnPadding;
            // This padding makes an expanded pitch mLength / 20; with the numbers above, 24 / 20 -
            // 0.5 = 0.7.
            objGraph.ColumnExpandedPadding = mLength / 20.0f - objGraph.ColumnSize;

            objGraph.Init(item, raiser);

            mFactGraphs.Add(item.ID, objGraph);

            idx++;
        }

        mAxle = (RastagunAxle)Instantiate(AxlePrefab);
        mAxle.gameObject.SetParent(this.gameObject);
        mAxle.transform.localPosition = new Vector3(0,0,0);

        mAxle.Init(mColumnCount, 20, FactGraphPrefab.CaptionSize * 0.5f, mLength, mRaiser, data.MaxSelectedCount);

        idx = 0;
        foreach (var item in data.RastagunColumn)
        {
            var lpu = item;
            // Each column goes to every graph and to the axle in input order; Dictionary.Add
            // throws on a duplicate column id.
            mFactGraphs.ForEach(v => v.Value.AddItem(lpu, lpu.ID));
            mAxle.AddItem(lpu.Title, lpu.CheckClick, lpu.Checked, lpu.ID, lpu.Highlighted);

            mOrigItemEvents.Add(lpu.ColumnClick);
            mOrigIds.Add(lpu.ID);
            mIdDictionary.Add(lpu.ID, idx);

            idx++;
        }

        // The List copy is shallow, so the inner event lists are shared with the originals.
        mIds = new List<string>(mOrigIds);
        mItemEvents = new List<List<Event>>(mOrigItemEvents);


        TextOptions2D options = new TextOptions2D();
        options.Alignment = TextAlignment.Center;
        options.Color = FactGraphPrefab.FontColor;
        options.LineSpacing = 0.67f;
        options.Anchor = TextAnchor.MiddleCenter;
        options.Size = FactGraphPrefab.CaptionSize * 0.67f;

        var col = grdGraphContainer.AddComponent<BoxCollider>();

        // The collider covers all stacked graphs plus two caption heights of margin; Toggle
        // recomputes size and center from the visible count only.
        col.size = new Vector3(mLength, (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * mFactGraphs.Count + FactGraphPrefab.CaptionSize * 2, FactGraphPrefab.ColumnSize);

        col.center = new Vector3(mLength * 0.5f, ((FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * mFactGraphs.Count - FactGraphPrefab.CaptionSize * 2) * 0.5f, FactGraphPrefab.ColumnSize * 0.5f);


        // All pointer input for the grid arrives through this collider on graph_root.
        InputMaster.Instance.AddPointDragEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseDragEvent);
        InputMaster.Instance.AddPointUpEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseUpEvent);
        InputMaster.Instance.AddPointClickEventHandler(mGraphRoot.GetComponent<Collider>(), OnMouseClickEvent);

        mSelection = (OrganumSelection)Instantiate(SelectionPrefab);
        mSelection.gameObject.SetParent(this.gameObject);

        // The fourth argument reduces to mLength / 20 because the ColumnSize terms cancel.
        mSelection.Init(
            FactGraphPrefab.ColumnPadding + FactGraphPrefab.ColumnSize * 20.0f / mColumnCount,
            (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * mFactGraphs.Count - FactGraphPrefab.CaptionSize,
            mLength,
            mLength / 20.0f - FactGraphPrefab.ColumnSize * (20.0f / mColumnCount) + FactGraphPrefab.ColumnSize * (20.0f / mColumnCount),
            FactGraphPrefab.ColumnSize * (20.0f / mColumnCount)
            );

        // New graphs are active, so Toggle hides each fact that is not Visible and restacks the
        // rest.
        foreach (var item in data.RastagunFact)
        {
            if (!item.Visible)
                Toggle(item.ID);
        }

        Sort(data.SortSubFactID);

        mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime / Smoothing);

        mFactGraphs.ForEach(g => g.Value.Move = mCurrentMove);

        mSelection.Move = mCurrentMove;
        mAxle.Move = mCurrentMove;

        // Sort has reset the scroll to 0; forcing the update applies the collapse factor and
        // bounds now rather than waiting for an animation.
        CustomUpdate(true);
    }

    public List<string> GetSelectedCheckerIds()
    {
        var checkers = mAxle.GetSelectedCheckers();
        return checkers.Select(v => v.Key).ToList();
    }

    public List<string> GetSelectedSubfactKeys()
    {
        var checkers = new List<RastagunButton>();
        
        mFactGraphs.ForEach(p => checkers.AddRange(p.Value.GetSelectedCheckers()));

        return checkers.Select(v => v.Key).ToList();
    }

    public void ToggleCollapse()
    {
        // Only the flag flips; CustomUpdate animates the change over Duration.
        IsCollapsed = !IsCollapsed;
    }

    public void DeselectAll()
    {
        // Deactivates every graph but, unlike Toggle, leaves positions, collider and selection
        // height as they were.
        foreach (var item in mFactGraphs)
        {
            mFactGraphs[item.Key].gameObject.SetActive(false);
        }
    }

    public bool GetSubfactState(string key)
    {
        // The first graph that has settings for the key answers; false when no graph has them.
        foreach (var item in mFactGraphs)
        {
            var subfact = item.Value.GetSubfactSettings(key);
            if (subfact != null)
                return item.Value.GetSubfactState(key);
        }
        return false;
    }

    public void SetActiveAllSubfacts(bool active)
    {
        foreach (var pair in mFactGraphs)
        {
            // Applies to every checker key of every graph.
            pair.Value.Checkers.ForEach(v => pair.Value.SetActiveSubfact(v.Key, active));
        }
    }

    public void SetActiveSubfact(string key, bool active)
    {
        // Only the first graph that has settings for the key is changed.
        foreach (var item in mFactGraphs)
        {
            var subfact = item.Value.GetSubfactSettings(key);
            if (subfact != null)
            {
                item.Value.SetActiveSubfact(key, active);
                break;
            }
        }
    }

    public void Toggle(string factKey)
    {
        // An unknown fact key throws KeyNotFoundException.
        var grdGraph = mFactGraphs[factKey];
        mFactGraphs[factKey].gameObject.SetActive(!grdGraph.gameObject.activeSelf);

        var idx = 0;
        // Each graph is placed at the count of active graphs before it: with three graphs and the
        // middle one hidden, rows are 0, 1 and 1, and idx ends at 2.
        foreach (var item in mFactGraphs)
        {
            var grdGraphToPosition = item.Value;
            grdGraphToPosition.transform.localPosition = new Vector3(0, idx * (grdGraphToPosition.Height + grdGraphToPosition.CaptionSize));

            if (grdGraphToPosition.gameObject.activeSelf)
                idx++;
        }

        var col = mGraphRoot.GetComponent<BoxCollider>();

        col.size = new Vector3(mLength, (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * idx + FactGraphPrefab.CaptionSize * 2, FactGraphPrefab.ColumnSize);

        col.center = new Vector3(mLength * 0.5f, ((FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * idx - FactGraphPrefab.CaptionSize * 2) * 0.5f, FactGraphPrefab.ColumnSize * 0.5f);

        // Selection spans the visible rows minus one caption, as in Init.
        mSelection.Height = (FactGraphPrefab.Height + FactGraphPrefab.CaptionSize) * idx - FactGraphPrefab.CaptionSize;

    }

    public void SelectColumn(string key)
    {
        if (string.IsNullOrEmpty(key))
            return;

        var idx = 0;
        // Searches the current sorted order; an absent key leaves idx equal to mIds.Count.
        foreach (var item in mIds)
        {
            if (key == item)
                break;

            idx++;
        }

        mSelection.Select(idx);

        mFactGraphs.ForEach(p => p.Value.Select(key));

        mSelectedKey = key;
    }

    public void SelectChecker(string key)
    {
        // Passes the input-order index from mIdDictionary, not the sorted position; an unknown key
        // throws.
        mAxle.Select(mIdDictionary[key]);
    }

    public void Sort(string key)
    {
        List<RastagunColumn> columns = new List<RastagunColumn>();
        // Columns come from the first graph with settings for key; if none has them, the method
        // returns without reordering.
        foreach (var item in mFactGraphs)
        {
            var subfact = item.Value.GetSubfactSettings(key);
            if (subfact != null)
            {
                columns = item.Value.Columns;
                break;
            }
        }
        if (columns.Count == 0)
            return;

        // The comparer compares the second pair against the first, reversing the natural order of
        // the keys.
        var indices = columns.SortedIndices(column => column.GetValue(key), (pair1, pair2) => pair2.Key.CompareTo(pair1.Key)).ToList();

        mFactGraphs.ForEach(g => g.Value.ApplyOrder(indices));
        mAxle.ApplyOrder(indices);

        // Slot j of the working lists receives original column i, read from the Orig lists.
        indices.ForEach((i, j) => 
            {
                mItemEvents[j] = mOrigItemEvents[i];
                mIds[j] = mOrigIds[i];
            }
        );

        // Scroll returns to the start, reselecting moves the highlight to the key's new slot, and
        // Update pushes the offset to the children.
        mTargetMove = 0;
        mCurrentMove = 0;

        if (mSelectedKey != string.Empty)
            SelectColumn(mSelectedKey);

        Update();
    }

    public void SortByVisibleFactParts(string factKey, bool reversed = false)
    {
        // A null or unknown fact key does nothing.
        if (factKey != null && mFactGraphs.ContainsKey(factKey))
        {
            List<RastagunColumn> columns = mFactGraphs[factKey].Columns;
            if (columns.Count == 0)
                return;

            var indices = columns
                .SortedIndices(
                    column => column.GetVisibleValue(),
                    (pair1, pair2) => pair2.Key.CompareTo(pair1.Key)
                )
                .ToList();

            // reversed flips the order the comparer produced.
            if (reversed)
                indices.Reverse();

            mFactGraphs.ForEach(g => g.Value.ApplyOrder(indices));
            mAxle.ApplyOrder(indices);

            indices.ForEach((i, j) =>
            {
                mItemEvents[j] = mOrigItemEvents[i];
                mIds[j] = mOrigIds[i];
            }
            );

            mTargetMove = 0;
            mCurrentMove = 0;

            if (mSelectedKey != string.Empty)
                SelectColumn(mSelectedKey);

            Update();
        }
    }

    private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        var hitPoint = args.HitPoint;
        // Local x minus the scroll offset, divided by mLength, gives the fraction of the row under
        // the pointer.
        hitPoint = mGraphRoot.InverseTransformPoint(hitPoint);

        var v = hitPoint.x;
        v -= mCurrentMove;

        v /= mLength;

        var columnCount = Mathf.Lerp(mColumnCount, 20.0f, mCollapsingTime);

        // round(v * columnCount - 0.5) picks the pitch containing the point: mLength 24, 20
        // columns and x 3.0 give 2.5 - 0.5, so index 2, spanning x 2.4 to 3.6.
        var index = Mathf.RoundToInt((v - (0.5f) / columnCount) * columnCount);

        if (index < 0 || index >= mItemEvents.Count)
            return;

        // Events come from the sorted list, so the index matches the drawn column.
        mItemEvents[index].ForEach(ev => mRaiser(ev));
    }

    private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
    {
        var hitPoint = Vector3.zero;
        // With a hit but no movement, the point is recomputed by raycasting onto a plane through
        // graph_root with local normal (0, 1, -1); a missed ray leaves Vector3.zero.
        if (args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero)
        {
            var plane = new Plane(mGraphRoot.TransformDirection(new Vector3(0, 1, -1).normalized), mGraphRoot.position);
            var ray = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);
            var enter = 0.0f;
            if (plane.Raycast(ray, out enter))
            {
                hitPoint = ray.GetPoint(enter);
            }
        }
        else
        {
            hitPoint = args.HitPoint;
        }

        var hitPos = mGraphRoot.InverseTransformPoint(hitPoint);

        // The first sample of a drag only sets the reference, so its delta is zero.
        if (mPrevX == 0f)
            mPrevX = hitPos.x;

        var delta = 0.0f;
        delta = hitPos.x - mPrevX;

        mTargetMove += delta;

        var columnCount = Mathf.Lerp(mColumnCount, 20.0f, mCollapsingTime);

        // With mLength 24 and 40 items expanded, pitch 1.2 gives min -1.2 * 20.266 ≈ -24.32 and
        // max ≈ 0.32; collapsed, columnCount 40 gives 0 and 0, so no scrolling.
        var min = -(mLength / columnCount) * (mItemCount - columnCount + (IsCollapsed ? 0 : 0.266f));
        var max = IsCollapsed ? 0 : 0.266f * mLength / columnCount;

        mTargetMove = Mathf.Clamp(mTargetMove, min, max);

        mPrevX = hitPos.x;
    }

    private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
    {
        mPrevX = 0f;

        var columnCount = Mathf.Lerp(mColumnCount, 20.0f, mCollapsingTime);

        // Snaps to whole pitches: pitch 1.2 and target -3.9 give round(-3.25) = -3, then -3.6.
        mTargetMove = Mathf.RoundToInt(mTargetMove / (mLength / columnCount));

        mTargetMove = mTargetMove * (mLength / columnCount);
    }

    void Update()
    {
        CustomUpdate();
    }

    void CustomUpdate(bool forceUpdate = false)
    {
        var needsUpdate = forceUpdate;
        // mElapsedTime moves toward Duration or 0, clamped; layout is recomputed only while it
        // moves or when forced.
        if (!IsCollapsed && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            needsUpdate = true;
        }
        else if (IsCollapsed && mElapsedTime != 0f)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0f);
            needsUpdate = true;
        }

        if (needsUpdate)
        {
            // Every child gets the same factor, which keeps the column spacing aligned across
            // them.
            mCollapsingTime = Curve.Evaluate(mElapsedTime / Duration);

            mAxle.Padding(mCollapsingTime);

            mFactGraphs.ForEach(g => g.Value.Padding(mCollapsingTime));

            mSelection.Padding(mCollapsingTime);

            var columnCount = Mathf.Lerp(mColumnCount, 20.0f, mCollapsingTime);

            var min = -(mLength / columnCount) * (mItemCount - columnCount + (IsCollapsed ? 0 : 0.266f));
            var max = IsCollapsed ? 0 : 0.266f * mLength / columnCount;

            // While expanding with a selection, this overrides drags each frame to centre it: slot
            // 30, columnCount 20 and pitch 1.2 give -1.2 * (30 - 10) = -24.
            if (!IsCollapsed && mSelectedKey != string.Empty)
            {
                var idx = 0;
                foreach (var item in mIds)
                {
                    if (mSelectedKey == item)
                        break;

                    idx++;
                }
                mTargetMove = -(mLength / columnCount) * (idx - columnCount * 0.5f);
            }

            mTargetMove = Mathf.Clamp(mTargetMove, min, max);
            // The current offset is clamped too, so shrinking bounds never leave the view past the
            // end.
            mCurrentMove = Mathf.Clamp(mCurrentMove, min, max);
        }

        // Each frame covers deltaTime / Smoothing of the gap; Lerp clamps t to 1, so a frame at
        // least Smoothing long jumps straight to the target.
        mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime / Smoothing);

        mFactGraphs.ForEach(g => g.Value.Move = mCurrentMove);

        mSelection.Move = mCurrentMove;
        mAxle.Move = mCurrentMove;
    }
}
