/*
 * Builds and runs one row of a 3D bar graph for a single fact. Init creates a root transform and,
 * when the axis starts below zero, a platform under it, then places one legend checker per check
 * entry to the right of the row and a pair of linked title buttons at both ends. Columns are added
 * afterwards through AddItem, each parented to the root and placed by its index along local x.
 * Later calls reorder columns, resize heights, toggle sub-fact cells and checkers, and switch
 * column selection and visibility. Init must run first, because it creates the lists and fields
 * every other member reads.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Linq;
using Transform = UnityEngine.Transform;

public class RastabladeFactGraph : MonoBehaviour
{
    public LSDButton ButtonPrefab;
    public RastabladeColumn ColumnPrefab;
    public RastagunButton CheckerPrefab;
    public RastabladePlatform PlatformPrefab;

    /// <summary>
    /// Reads mData, so it throws before Init has run.
    /// </summary>
    public string Key { get { return mData.ID; } }

    public int ColumnCount;
    public float ColumnSize;
    public float ColumnPadding;
    public float Height;
    public float RightFrameSize;

    RastagunFact mData;
    float mZeroPosition;
    float mMaxValue;
    float mLength;
    List<RastabladeColumn> mColumns;
    Transform mRoot;
    List<RastagunButton> mCheckers;
    float mCurrentPadding;
    List<int> mOrderList;
    Action<evvoLin.Platform.Entity.Event> mRaiser;
    LSDButton mButton;
    RastabladePlatform mPlatform;

    /// <summary>
    /// True only when Init created a platform, which happens when the axis FromValue is below zero.
    /// </summary>
    public bool HasNegative { get { return mPlatform != null; } }
    public List<RastagunButton> Checkers { get { return mCheckers; } }
    public LSDButton Button { get { return mButton; } }

    /// <summary>
    /// Returns null when no sub-fact has that ID.
    /// </summary>
    public RastagunSubFact GetSubfactSettings(string key)
    {
        return mData.RastagunSubFact.FirstOrDefault(v => v.ID == key);
    }

    public List<RastabladeColumn> Columns { get { return mColumns; } }

    public void SetActivePlatform(bool active)
    {
        if (mPlatform)
            mPlatform.Hide = !active;
    }

    public List<RastagunButton> GetSelectedCheckers()
    {
        return mCheckers.Where(b => b.Clicked).ToList();
    }

    public void Init(RastagunFact data, Action<evvoLin.Platform.Entity.Event> raiser, int index, float checkerOffset)
    {
        mData = data;
        mMaxValue = data.Axis.ToValue;
        // Full row length; for example ColumnPadding 0.1, ColumnSize 0.9 and ColumnCount 10 give
        // 10. It places the platform, the checkers and the right-hand button.
        mLength = (ColumnPadding + ColumnSize) * ColumnCount;
        mColumns = new List<RastabladeColumn>();
        mCurrentPadding = ColumnPadding;
        mOrderList = new List<int>();
        mRaiser = raiser;

        // Columns and the platform hang under this separate root, while the checkers and title
        // buttons are parented directly to this object.
        GameObject root = new GameObject("root");
        root.SetParent(gameObject, true);
        mRoot = root.transform;
        mRoot.localScale = new Vector3(1f, 1f, 1f);

        if(data.Axis.FromValue < 0)
        {
            var platform = (RastabladePlatform)Instantiate(PlatformPrefab);
            platform.gameObject.SetParent(mRoot, true);
            platform.SetSize(mLength, Height * index);
            platform.SetText(data.Title);
            Transform t = platform.transform;
            // Centers the platform along the row at half its length.
            t.localPosition = new Vector3(mLength * 0.5f, 0f, ColumnSize * 0.5f);
            t.localRotation = Quaternion.identity;
            // The y scale of 1/Height is applied here and again in UpdateHeight after each resize.
            t.localScale = new Vector3(1f, 1f / Height, 1f);
            // Raising every material's render queue by one draws the platform one queue slot after
            // its default.
            platform.GetComponentsInChildren<Renderer>().ForEach(r => r.materials.ForEach(m => m.renderQueue++));
            mPlatform = platform;
        }

        mCheckers = new List<RastagunButton>();
        int counter = 0;
        foreach (var c in data.RastagunCheck)
        {
            RastagunButton button = (RastagunButton)Instantiate(CheckerPrefab);
            button.gameObject.SetParent(gameObject, true);
            // Checkers sit past the row end; in y the first checker is highest. With three checks
            // and index 0, counters 0, 1 and 2 get 2, 1 and 0 times RightFrameSize.
            button.transform.localPosition = new Vector3(mLength + ColumnSize * 0.5f + RightFrameSize, 0.8f * index + RightFrameSize * (data.RastagunCheck.Count - (counter + 1)), (checkerOffset - index) * (ColumnSize + ColumnPadding));
            button.transform.localScale = new Vector3(RightFrameSize, RightFrameSize, RightFrameSize);
            button.Init(c.Title, c.ColorARGB.ToColor(), c.Event, raiser, c.Checked, c.SubFactID);
            // Checkers are still created when HideCheckers is set, but start inactive.
            button.gameObject.SetActive(!data.HideCheckers);
            mCheckers.Add(button);
            ++counter;
        }

        LSDButton rowButton = (LSDButton)Instantiate(ButtonPrefab);
        rowButton.gameObject.SetParent(gameObject, true);
        rowButton.transform.localPosition = new Vector3(0f, 0f, 0.5f);
        rowButton.transform.localRotation = Quaternion.AngleAxis(-90f, Vector3.up);
        rowButton.transform.localScale = new Vector3(ColumnSize, ColumnSize, ColumnSize);
        rowButton.Init(data.Title, LSDCell.CellColor.Dark, data.Event, raiser, data.ID, string.Empty, string.Empty);
        rowButton.SetButtonColor(data.TitleBackgroundColorARGB.ToColor());
        // Only the left button's RowSelect spans the row; the right button's RowSelect is scaled
        // to zero below.
        rowButton.RowSelect.transform.localPosition = new Vector3(0f, 0f, -mLength * 0.5f);
        rowButton.RowSelect.transform.localScale = new Vector3(mLength - ColumnPadding, 1f, 1f);

        LSDButton rightRowButton = (LSDButton)Instantiate(ButtonPrefab);
        rightRowButton.gameObject.SetParent(gameObject, true);
        rightRowButton.transform.localPosition = new Vector3(mLength, 0f, 0.5f);
        rightRowButton.transform.localRotation = Quaternion.AngleAxis(90f, Vector3.up);
        rightRowButton.transform.localScale = new Vector3(ColumnSize, ColumnSize, ColumnSize);
        rightRowButton.Init(data.Title, LSDCell.CellColor.Dark, data.Event, raiser, data.ID, string.Empty, string.Empty);
        rightRowButton.SetButtonColor(data.TitleBackgroundColorARGB.ToColor());
        rightRowButton.RowSelect.transform.localPosition = Vector3.zero;
        rightRowButton.RowSelect.transform.localScale = Vector3.zero;		
		
        // Linking both ways lets Deselect clear both buttons through mButton.
        rowButton.ConnectedButton = rightRowButton;
        rightRowButton.ConnectedButton = rowButton;
        mButton = rowButton;
    }

    /// <summary>
    /// Walks the checkers in reverse so the last one gets the lowest y; inactive checkers are
    /// skipped and take no slot. With offsetY 0, RightFrameSize 0.2 and three active checkers, y
    /// becomes 0, 0.2 and 0.4, and 0.6 is returned for the caller's next row.
    /// </summary>
    public float UpdateCheckerPositions(float offsetY, float offsetZ)
    {
        List<RastagunButton> reversed = new List<RastagunButton>(mCheckers);
        reversed.Reverse();

        foreach (var c in reversed)
        {
            if (!c.gameObject.activeSelf)
            {
                continue;
            }
            float x = mLength + ColumnSize * 0.5f + RightFrameSize;
            c.transform.localPosition = new Vector3(x, offsetY, offsetZ);
            offsetY += RightFrameSize;
        }

        return offsetY;
    }

    public void UpdateHeight(float height, float offset)
    {
        // Every column receives the same values; the platform takes offset as its height.
        mColumns.ForEach(v => v.UpdateHeight(height, offset));
        if (mPlatform)
        {
            mPlatform.SetSize(mLength, offset);
            mPlatform.transform.localScale = new Vector3(1f, 1f / Height, 1f);
        }
    }

    /// <summary>
    /// Leaves other columns as they are, and does nothing when no column has the key.
    /// </summary>
    public void SelectItem(string key)
    {
        RastabladeColumn column = mColumns.FirstOrDefault(c => c.Key == key);
        if (column)
        {
            column.SetActiveDescription(true);
            column.ShowSelect = true;
        }
    }

    public void Select(string key)
    {
        // Clears the previous state first, so only the matching column is shown and rotating and
        // all others are hidden.
        Deselect();
        foreach (var c in mColumns)
            if (c.Key == key)
            {
                c.SetActiveDescription(true);
                c.UseRotation = true;
            }
            else
                c.Hide = true;
    }

    public void Deselect()
    {
        // Needs Init to have run, since mButton is set there.
        mButton.Clicked = false;
        mButton.ConnectedButton.Clicked = false;
        mColumns.ForEach(c =>
        {
            c.SetActiveDescription(false);
            c.UseRotation = false;
            c.Hide = false;
            c.ShowSelect = false;
        });
    }

    public bool GetSubfactState(string key)
    {
        // First throws when no checker has this key.
        RastagunButton button = mCheckers.First(v => v.Key == key);
        return button.Clicked;
    }

    public void SetActiveSubfact(string key, bool active)
    {
        // Cells are updated before the checker lookup, so an unknown key throws only after the
        // columns have changed.
        mColumns.ForEach(v => v.SetActiveCell(key, active));

        RastagunButton button = mCheckers.First(v => v.Key == key);
        button.Clicked = active;
    }

    public void SetActiveLegend(bool active)
    {
        // Keeps legends hidden for facts configured with HideCheckers.
        if (mData.HideCheckers)
            return;
        foreach (var c in mCheckers)
        {
            c.gameObject.SetActive(active);
        }
    }

    public void ApplyOrder(List<int> orderList)
    {
        // Each entry's value i names a column and j is its new slot. For example, with j 2, size
        // 0.9 and padding 0.1, x is 2.5.
        orderList.ForEach((i, j) =>
        {
            mColumns[i].ColorizedCells.ForEach(c => c.SetActive(false));
            // Picks the colorized cell by slot parity, so the stripes keep alternating after
            // reordering.
            mColumns[i].ColorizedCells[j % 2 == 0 ? 0 : 1].SetActive(true);
            mColumns[i].transform.localPosition = new Vector3((j + 0.5f) * (ColumnSize + mCurrentPadding), 0f, ColumnSize * 0.5f);
        });
        mOrderList = orderList;
    }

    public void AddItem(evvoLin.Platform.Entity.RastagunColumn data, string key, RastaponControl control)
    {
        RastabladeColumn r = (RastabladeColumn)Instantiate(ColumnPrefab);
        r.gameObject.SetParent(mRoot, true);
        // A new column's slot is the current count. Its color alternates White and Gray, and the
        // flag is true only for the first ColumnCount columns.
        r.Init(data, mData, key, mMaxValue, mColumns.Count < ColumnCount, mColumns.Count % 2 == 0 ? LSDCell.CellColor.White : LSDCell.CellColor.Gray, mRaiser, control);
        Transform t = r.transform;
        t.localPosition = new Vector3((mColumns.Count + 0.5f) * (ColumnSize + mCurrentPadding), 0f, 0.5f);
        // Extends the identity order with the new column's index.
        mOrderList.Add(mColumns.Count);
        mColumns.Add(r);
    }
}
