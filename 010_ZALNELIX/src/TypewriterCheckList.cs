/*
 * Builds a row of selectable bar columns from a data list by cloning a sample bar for each entry,
 * spreading them across a fixed width and placing stick objects between neighbours. Initialize
 * must run before Data is set or selection methods are called, because it creates the lists those
 * paths use. Setting Data rebuilds every column, scales each against the largest item sum, then
 * lays out columns and sticks. Column clicks go to the caller's handler, and selection changes are
 * reported through the two supplied actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TypewriterCheckList : MonoBehaviour
{
    [SerializeField] private TypewriterSelectableCoolBar mSampleCoolBar;
    [SerializeField] private GameObject mSapleStick;
    [SerializeField] private float mSemiwidth;
    [SerializeField] private float mSemidepth;
    [SerializeField] private float mColumnSize;

    private Action<TypewriterSelectableCoolBar> mClick;
    private Action mSelectionChanged;
    private Action mRaiseSelectionChanged;

    private List<TypewriterSelectableCoolBar> mBars;
    private List<GameObject> mSticks;

    private List<TypewriterSelectableCoolBar.UnUedSecectableCoolBar> mData;

    public List<TypewriterSelectableCoolBar.UnUedSecectableCoolBar> Data
    {
        get { return mData; }
        set
        {
            // Only a different list instance triggers a rebuild, so editing the current list in
            // place and assigning it again changes nothing on screen.
            if (!ReferenceEquals(mData, value))
            {
                mData = value;
                ApplyData();
            }
        }
    }

    public IEnumerable<string> SelectedKeys
    {
        // The query is lazy and reads the selection state at the moment it is enumerated.
        get { return mBars.Where(b => b.Selected).Select(b => b.Data.mKey); }
    }

    void OnDestroy()
    {
        Deinitialize();
    }

    public void Initialize(Action<TypewriterSelectableCoolBar> click, Action selectionChanged, Action raiseSelectionChanged)
    {
        mClick = click;
        mSelectionChanged = selectionChanged;
        mRaiseSelectionChanged = raiseSelectionChanged;
        mBars = new List<TypewriterSelectableCoolBar>();
        mSticks = new List<GameObject>();
    }

    public void Deinitialize()
    {
        DestroyColumns();
    }

    public void SetSelection(IEnumerable<string> keys)
    {
        foreach (var bar in mBars)
            bar.Selected = keys.Contains(bar.Data.mKey);
        mSelectionChanged();
    }

    public void SelectAll()
    {
        foreach (var bar in mBars)
            bar.Selected = true;
        mSelectionChanged();
    }

    public void ToggleColumn(string key)
    {
        var bar = mBars.FirstOrDefault(b => b.Data.mKey == key);
        if (bar != null)
        {
            // Turning off the only selected bar is ignored, so a toggle never leaves the selection
            // empty.
            if (mBars.Count(b => b.Selected) == 1 && bar.Selected)
                return;
            bar.Selected = !bar.Selected;
            mSelectionChanged();
            // Unlike SetSelection and SelectAll, a toggle also fires the raise callback.
            mRaiseSelectionChanged();
        }
    }

    private void ApplyData()
    {
        DestroyColumns();

        // If Data is empty, or every sum is zero or less, maxSum stays 0 when it is passed to the
        // columns.
        var maxSum = 0f;
        foreach (var it in Data)
        {
            var sum = it.mItems.Select(bi => bi.mValue).Sum();
            if (sum > maxSum)
                maxSum = sum;
        }

        foreach (var it in Data)
        {
            var column = AddColumn();
            column.SetData(it, maxSum);
        }

        ArrangeColumns();
        ArangeSeparators();
    }

    private TypewriterSelectableCoolBar AddColumn()
    {
        var column = Instantiate(mSampleCoolBar);
        // Clones share the sample's parent and keep their world position until ArrangeColumns
        // moves them.
        column.gameObject.SetParent(mSampleCoolBar.gameObject.transform.parent.gameObject, true);
        column.gameObject.SetActive(true);
        column.Initialize(OnColumnClick);
        mBars.Add(column);
        return column;
    }

    private void OnColumnClick(TypewriterSelectableCoolBar column)
    {
        mClick(column);
    }

    private void DestroyColumns()
    {
        foreach (var bar in mBars)
        {
            bar.Deinitialize();
            Destroy(bar.gameObject);
        }
        mBars.Clear();
    }

    private void ArrangeColumns()
    {
        if (mBars.Count == 0)
            return;

        Vector3 start = mSampleCoolBar.gameObject.transform.localPosition;
        // More than six bars are split into two rows. With 7 bars, 3 go in the front row at z =
        // +mSemidepth, centred in slots of 2*mSemiwidth/3. The other 4 go in the back row at
        // -mSemidepth, start on slot edges so they run from -mSemiwidth to +mSemiwidth, and sit
        // 0.0072 lower. With an even count, both rows shift by a quarter step.
        if (mBars.Count > 6)
        {
            var partLength = mBars.Count >> 1;
            var lastPartLenght = mBars.Count - partLength;
            float step = 2 * mSemiwidth / partLength;
            var shift = partLength == lastPartLenght ? (step / 4) : 0;
            for (int i = 0; i < partLength; ++i)
                mBars[i].gameObject.transform.localPosition = new Vector3(-mSemiwidth + step * (i + 0.5f) + shift, start.y, mSemidepth);
            for (int i = 0; i < lastPartLenght; ++i)
                mBars[i + partLength].gameObject.transform.localPosition = new Vector3(-mSemiwidth + step * i + shift, start.y - 0.0072f, -mSemidepth);
        }
        else
        {
            // With 4 bars and mSemiwidth 1, the step is 0.5 and the bars sit at x = -0.75, -0.25,
            // 0.25 and 0.75.
            float step = 2 * mSemiwidth / mBars.Count;
            for (int i = 0; i < mBars.Count; ++i)
                mBars[i].gameObject.transform.localPosition = new Vector3(-mSemiwidth + step * (i + 0.5f), start.y, 0);
        }
    }

    private void ArangeSeparators()
    {
        int i = 0;
        if (mBars.Count > 1)
        {
            int n = mBars.Count;
            // n is the last front-row index, and the pair that starts there is skipped because it
            // spans both rows. With a single row, n equals Count and is never reached.
            if (mBars.Count > 6)
                n = (mBars.Count >> 1) - 1;
            for (int j = 0; j < mBars.Count - 1; ++j)
            {
                if (j == n)
                    continue;
                var position = (mBars[j].transform.localPosition + mBars[j + 1].transform.localPosition) * 0.5f;
                // The stick width is the gap between neighbouring bar centres minus one column
                // width.
                var size = mBars[j + 1].transform.localPosition.x - mBars[j].transform.localPosition.x - mColumnSize;
                // Sticks in the back row are lowered by 0.0074 to match the lower back row of
                // bars.
                SetStick(i, position.x, (j > n) ? (-0.0074f) : 0, position.z, size);
                ++i;
            }
        }

        // Sticks are reused between layouts, and any left over from a layout with more bars are
        // destroyed here.
        while (mSticks.Count > i)
        {
            var stick = mSticks.Last();
            mSticks.Remove(stick);
            Destroy(stick);
        }
    }

    private void SetStick(int index, float x, float yOffset, float z, float size)
    {
        while (index >= mSticks.Count)
        {
            var stick = Instantiate(mSapleStick);
            stick.gameObject.SetParent(mSapleStick.transform.parent.gameObject, true);
            stick.SetActive(true);
            mSticks.Add(stick);
        }

        var item = mSticks[index];
        item.transform.localPosition = new Vector3(x, (mSapleStick.transform.localPosition.y + yOffset), z);
        // The x scale divides by the mesh's own width so that the stick ends up exactly size wide.
        item.transform.localScale = new Vector3(size / item.GetComponent<MeshFilter>().mesh.bounds.size.x, 1, 1);
    }
}
