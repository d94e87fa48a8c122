/*
 * Manages a row of TypewriterSelectableCoolBar columns cloned from a template set in the scene.
 * Initialize stores the two callbacks and creates the bar list, so it must come before Data is
 * assigned. Assigning a different list destroys the old columns, clones one per entry, scales each
 * against the largest entry total and lays them out. Clicks go through OnColumnClick, which
 * deselects the other bars before calling the click callback. ToggleColumn flips one bar and
 * reports through the selection-changed callback. OnDestroy removes the handlers and destroys the
 * clones.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TypewriterOptioinList : MonoBehaviour
{
    #region Editor Fields
    // Добавляется в инстпекторе сцены - бар.
    [SerializeField]
    private TypewriterSelectableCoolBar mSampleCoolBar;
    /// <summary>
    /// Half the width the columns spread over, from -mSemiwidth to +mSemiwidth in local x.
    /// </summary>
    [SerializeField]
    private float mSemiwidth;
    /// <summary>
    /// Local z of the first row when there are more than six bars. Every other bar gets z = 0.
    /// </summary>
    [SerializeField]
    private float mDepth;
    #endregion

    private Action<TypewriterSelectableCoolBar> mClick;
    private Action mSelectionChanged;
    private List<TypewriterSelectableCoolBar> mBars;
    private List<TypewriterSelectableCoolBar.UnUedSecectableCoolBar> mData;

    #region Public Properties

    public List<TypewriterSelectableCoolBar.UnUedSecectableCoolBar> Data
    {
        get
        {
            return mData;
        }
        set
        {
            // This is a reference comparison, so changing the current list and assigning it again
            // does not rebuild the columns.
            if (mData != value)
            {
                mData = value;
                ApplyData();
            }
        }
    }

    public string SelectedKey
    {
        get
        {
            // Returns null when no bar is selected.
            var result = mBars.FirstOrDefault(b => b.Selected);
            return result == null ? null : result.Data.mKey;
        }
    }

    #endregion

    #region Private Methods

    #region Events Handling

    private void OnDestroy()
    {
        Deinitialize();
    }

    #endregion

    #endregion

    #region Public Methods

    public void Initialize(Action<TypewriterSelectableCoolBar> click, Action selectionChanged)
    {
        mClick = click;
        mSelectionChanged = selectionChanged;
        mBars = new List<TypewriterSelectableCoolBar>();
    }

    public void Deinitialize()
    {
        DestroyColumns();
    }

    public void SetSelection(string key)
    {
        // An unknown or null key leaves bar null, so every bar is deselected. Neither callback is
        // called here.
        var bar = mBars.FirstOrDefault(b => b.Data.mKey == key);

        foreach (var b in mBars)
        {
            if (b != bar)
                b.Selected = false;
        }

        if(bar != null)
            bar.Selected = true;
    }

    public void ToggleColumn(string key)
    {
        var bar = mBars.FirstOrDefault(b => b.Data.mKey == key);

        if (bar != null)
        {
            bar.Selected = !bar.Selected;
            // Only this path calls mSelectionChanged. Clicks report through mClick instead.
            mSelectionChanged();
        }
    }

    #endregion

    #region Private Methods

    private void ApplyData()
    {
        DestroyColumns();

        // This ends up as the largest column sum, so the tallest bar gets scale 1. If every sum
        // is 0 or below, it stays 0 and the bars hide their columns.
        var maxSum = 0f;

        foreach (var cbar in Data)
        {
            // Sums every item of the entry, including any past the fifth.
            var sum = cbar.mItems.Select(bi => bi.mValue).Sum();

            if (sum > maxSum)
                maxSum = sum;
        }

        foreach (var cbar in Data)
        {
            var newColumn = AddColumn();
            newColumn.SetData(cbar, maxSum);
        }

        ArrangeColumns();
    }

    /// <summary>
    /// Deselects every other bar but leaves the clicked bar's own state to the click callback.
    /// </summary>
    private void OnColumnClick(TypewriterSelectableCoolBar column)
    {
        foreach (var c in mBars)
        {
            if (c != column)
                c.Selected = false;
        }
        mClick(column);
    }

    private TypewriterSelectableCoolBar AddColumn()
    {
        var result = (TypewriterSelectableCoolBar)Instantiate(mSampleCoolBar);

        // Clones become siblings of the template under its parent, keeping their world position
        // until ArrangeColumns moves them.
        result.gameObject.SetParent(mSampleCoolBar.gameObject.transform.parent.gameObject, true);
        result.gameObject.SetActive(true);

        result.Initialize(OnColumnClick);

        mBars.Add(result);

        return result;
    }

    private void DestroyColumns()
    {
        foreach (var column in mBars)
        {
            column.Deinitialize();
            Destroy(column.gameObject);
        }
        mBars.Clear();
    }

    private void ArrangeColumns()
    {
        if (mBars.Count == 0)
            return;

        // With more than six bars they form two rows. Example with 7 bars and mSemiwidth = 3: half
        // = 3, otherHalf = 4, delta = 2. The first row sits at x = -2, 0, 2 with z = mDepth. The
        // second row sits at x = -3, -1, 1, 3 with z = 0.
        if (mBars.Count > 6)
        {
            var half = mBars.Count >> 1;
            var otherHalf = mBars.Count - half;
            var delta = 2 * mSemiwidth / half;

            for (var i = 0; i < half; i++)
            {
                var pos = mBars[i].gameObject.transform.localPosition;
                mBars[i].gameObject.transform.localPosition = new Vector3(-mSemiwidth + delta * (i + 0.5f), pos.y, mDepth);
            }

            for (var i = 0; i < otherHalf; i++)
            {
                var pos = mBars[i + half].gameObject.transform.localPosition;
                mBars[i + half].gameObject.transform.localPosition = new Vector3(-mSemiwidth + delta * i, pos.y, 0);
            }
        }
        else
        {
            // Centres each bar in an equal cell. For 3 bars with mSemiwidth = 3, delta = 2 and the
            // bars sit at -2, 0 and 2. y is kept in both layouts.
            var delta = 2 * mSemiwidth / mBars.Count;

            for (var i = 0; i < mBars.Count; i++)
            {
                var pos = mBars[i].gameObject.transform.localPosition;
                mBars[i].gameObject.transform.localPosition = new Vector3(-mSemiwidth + delta * (i + 0.5f), pos.y, 0);
            }
        }
    }
    #endregion
}
