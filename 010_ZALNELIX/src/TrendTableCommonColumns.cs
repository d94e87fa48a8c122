/*
 * Builds, lays out and scrolls a grid of trend table columns from prefab templates. Recreate
 * instantiates one column and one separator per entry, plus a closing separator and row lines,
 * under a node chain mMoveableRoot → HorizontalScroll → VerticalScroll. Separators are parented to
 * the horizontal node, while lines and each column's cells use the vertical node, which rides
 * inside it. The offset setters clamp to limits derived from counts and sizes, move their node and
 * crop every piece to the main collider's bounds. Drags on the main collider become normalized
 * deltas handed to caller delegates, and clicks are raycast to route them to individual columns.
 * Initialize must run first, because it creates the collections and scroll nodes every other
 * member uses.
 */
using evvoLin.Platform.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Color = UnityEngine.Color;

public class TrendTableCommonColumns : MonoBehaviour
{
    /// <summary>
    /// Serves three roles: it receives all pointer input, its center and size define the crop
    /// bounds, and its size normalizes drag deltas.
    /// </summary>
    public BoxCollider mMainCollider;
    public GameObject mColumnTemplate;
    public GameObject mSeparatorTemplate;
    public GameObject mLineTemplate;
    public GameObject mMoveableRoot;

    /// <summary>
    /// Keyed by ColumnCreationInformation.Key. The enumeration order of this dictionary decides the
    /// packed column positions in RearrangeColumns.
    /// </summary>
    private Dictionary<string, TrendTableCommonColumn> mColumns;
    /// <summary>
    /// Holds both the body and header collider of every column, so OnClick can map a raycast hit
    /// back to its column.
    /// </summary>
    private Dictionary<Collider, TrendTableCommonColumn> mColumnsColliders;
    /// <summary>
    /// After Recreate this holds one more entry than there are columns, one per column boundary.
    /// </summary>
    private List<TrendTableCommonColumnSeparator> mSeparators;
    private List<TrendTableVerticalBlackLine> mLines;

    private Action<float> mHorizontalDrag;
    private Action<float> mVerticalDrag;
    private TrendTableControlScript.TrendTableSizes mSizes;
    private GameObject mVerticalScrollNode;
    private GameObject mHorizontalScrollNode;
    private float mVerticalOffset;
    private float mHorizontalOffset;
    /// <summary>
    /// Holds the horizontal scroll from before selected mode was entered, so it can be restored on
    /// leaving.
    /// </summary>
    private float mStoredHorizontalOffset;
    private float mMaxVerticalOffset;
    private float mMaxHorizontalOffset;
    private TrendTableSmartBounds mCropBounds;
    private bool mIsSelectedMode;

    /// <summary>
    /// Locked by the first drag event of a gesture and reset to Unknown on pointer up.
    /// </summary>
    private ScrollDirection mScrollDirection;

    private enum ScrollDirection
    {
        Unknown,
        Horizontal,
        Vertical
    }

    public bool IsSelectedMode
    {
        get
        {
            return mIsSelectedMode;
        }
        // Leaving selected mode restores the saved offset, but RearrangeColumns then re-clamps it
        // against the new maximum through the HorizontalOffset setter.
        set
        {
            mIsSelectedMode = value;
            if (mIsSelectedMode)
            {
                mStoredHorizontalOffset = mHorizontalOffset;
            }
            else
            {
                mHorizontalOffset = mStoredHorizontalOffset;
            }
            RearrangeColumns();
        }
    }

    public bool CanUseSelectMode
    {
        get
        {
            // Selected mode is only offered when at least two columns are selected.
            return mColumns.Count(c => c.Value.Selected) >= 2;
        }
    }

    private float VerticalOffset
    {
        get
        {
            return mVerticalOffset;
        }
        // Clamps to the range 0 to mMaxVerticalOffset; for example, with a maximum of 120, a value
        // of 150 becomes 120. Separators are not cropped here because they sit on the horizontal
        // node and never move vertically.
        set
        {
            if (value < 0)
            {
                mVerticalOffset = 0;
            }
            else if (value > mMaxVerticalOffset)
            {
                mVerticalOffset = mMaxVerticalOffset;
            }
            else
            {
                mVerticalOffset = value;
            }
            mVerticalScrollNode.transform.localPosition = new Vector3(0, mVerticalOffset, 0);

            foreach (var col in mColumns)
            {
                col.Value.Crop(mCropBounds);
            }

            foreach (var line in mLines)
            {
                line.Crop(mCropBounds);
            }
        }
    }

    private float HorizontalOffset
    {
        get
        {
            return mHorizontalOffset;
        }
        set
        {
            if (value < 0)
            {
                mHorizontalOffset = 0;
            }
            else if (value > mMaxHorizontalOffset)
            {
                mHorizontalOffset = mMaxHorizontalOffset;
            }
            else
            {
                mHorizontalOffset = value;
            }
            // The node moves by the negative offset, so a larger offset brings columns further to
            // the right into view.
            mHorizontalScrollNode.transform.localPosition = new Vector3(-mHorizontalOffset, 0, 0);

            foreach (var col in mColumns)
            {
                col.Value.Crop(mCropBounds);
            }

            foreach (var sep in mSeparators)
            {
                sep.Crop(mCropBounds);
            }

            foreach (var line in mLines)
            {
                line.Crop(mCropBounds);
            }
        }
    }

    /// <summary>
    /// Resets the offsets and collections, builds the crop bounds from the collider, and creates
    /// the two nested scroll nodes.
    /// </summary>
    private void AwakeMeTenderByYourHands()
    {
        mVerticalOffset = 0;
        mHorizontalOffset = mStoredHorizontalOffset = 0;
        mMaxVerticalOffset = 0;
        mMaxHorizontalOffset = 0;
        mColumns = new Dictionary<string, TrendTableCommonColumn>();
        mColumnsColliders = new Dictionary<Collider, TrendTableCommonColumn>();
        mSeparators = new List<TrendTableCommonColumnSeparator>();
        mLines = new List<TrendTableVerticalBlackLine>();
        mCropBounds = new TrendTableSmartBounds(new Bounds()
        {
            center = mMainCollider.center,
            size = mMainCollider.size
        }, gameObject);

        mHorizontalScrollNode = new GameObject("HorizontalScroll");
        mHorizontalScrollNode.SetParent(mMoveableRoot, true);
        mVerticalScrollNode = new GameObject("VerticalScroll");
        mVerticalScrollNode.SetParent(mHorizontalScrollNode, true);
    }

    public void Initialize(Action<float> horizontalDragDelegate, Action<float> verticalDragDelegate, TrendTableControlScript.TrendTableSizes sizes)
    {
        AwakeMeTenderByYourHands();
        // These handlers are keyed by mMainCollider, which is the same key Deinitialize uses to
        // remove them.
        InputMaster.Instance.AddPointDragEventHandler(mMainCollider, OnDrag);
        InputMaster.Instance.AddPointUpEventHandler(mMainCollider, OnPointerUp);
        InputMaster.Instance.AddPointClickEventHandler(mMainCollider, OnClick);
        mHorizontalDrag = horizontalDragDelegate;
        mVerticalDrag = verticalDragDelegate;
        mSizes = sizes;
    }

    public void Deinitialize()
    {
        // Removal is skipped when no InputMaster instance exists.
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointDragHandler(mMainCollider);
            InputMaster.Instance.RemovePointUpHandler(mMainCollider);
            InputMaster.Instance.RemovePointClickHandler(mMainCollider);
        }
    }


    public struct ColoredText
    {
        public string Text;
        public Color Color;
    }

    public struct CellCreationInfo
    {
        public string Text;
        public TrendDirection Direction;
        public float SortValue;
    }

    public struct ColumnCreationInformation
    {
        public string Key;
        public ColoredText CaptionLine1;
        public ColoredText CaptionLine2;
        public TrendTableRaisableEvent ClickSelectEvent;
        public TrendTableRaisableEvent ClickSortEvent;
        public bool IsLight;   
        public bool Selected;  
        public Color? BackgrounColour;

        public TrendCell[] Cells;
    }

    /// <summary>
    /// Copies each column's selection flag back onto matching TrendColumn objects by ColumnID.
    /// Entries with a null or unknown ID are left unchanged.
    /// </summary>
    public void ApplySelectedOn(List<TrendColumn> columns)
    {
        foreach (var col in columns)
        {
            if (col.ColumnID != null && mColumns.ContainsKey(col.ColumnID))
            {
                col.IsSelected = mColumns[col.ColumnID].Selected;
            }
        }
    }

    /// <summary>
    /// Tears everything down and rebuilds it. Example: 5 columns with AreaColumnWidth 100 and
    /// AreaWidth 350 give a horizontal max of 150; 10 rows with AreaRowHeight 30 and AreaHeigh 200
    /// give a vertical max of 100.
    /// </summary>
    public void Recreate(IEnumerable<ColumnCreationInformation> columnsInfo, int rowsCount)
    {
        DestroyColumnsAndSeparators();
        DestroyLines();

        int i = 0;
        foreach (var info in columnsInfo)
        {
            CreateColumn(info, i);
            CreateSeparator(i);
            ++i;
        }
        // Adds the closing separator at the right edge of the last column.
        CreateSeparator(i);
        // Creates rowsCount + 1 lines, one at each row boundary including the top and bottom.
        for (int j = 0; j < rowsCount + 1; j++)
        {
            CreateLine(j);
        }

        mMaxHorizontalOffset = i * mSizes.AreaColumnWidth - mSizes.AreaWidth;
        if (mMaxHorizontalOffset < 0)
        {
            mMaxHorizontalOffset = 0;
        }

        mMaxVerticalOffset = rowsCount * mSizes.AreaRowHeight - mSizes.AreaHeigh;
        if (mMaxVerticalOffset < 0)
        {
            mMaxVerticalOffset = 0;
        }

        // Reassigning the current value clamps it to the new maximum and crops the newly created
        // objects.
        VerticalOffset = mVerticalOffset;
        // Both the live and the stored horizontal offsets jump to the right end, so leaving
        // selected mode later also returns there.
        mStoredHorizontalOffset = mMaxHorizontalOffset;
        HorizontalOffset = mMaxHorizontalOffset;

        RearrangeColumns();
    }

    public void SelectRow(string rowId)
    {
        foreach (var col in mColumns)
        {
            col.Value.SelectCell(rowId);
        }
    }

    /// <summary>
    /// Returns the column's own index list for the requested direction. The result is null for a
    /// null or unknown key, or for any other sort mode.
    /// </summary>
    public List<int> GetSortOrder(TrendTableControlScript.SortData sortData)
    {
        if (sortData.mKey != null && mColumns.ContainsKey(sortData.mKey))
        {
            switch (sortData.mSortMode)
            {
                case TrendTableControlScript.SortModeEnum.MaxToMin:
                    return mColumns[sortData.mKey].SortOrderMaxToMin;
                case TrendTableControlScript.SortModeEnum.MinToMax:
                    return mColumns[sortData.mKey].SortOrderMinToMax;
                default:
                    return null;
            }
        }
        return null;
    }

    /// <summary>
    /// Every column takes the same order so rows stay aligned across columns. Cropping follows
    /// because cells have moved.
    /// </summary>
    public void ApplySortOrder(List<int> order)
    {
        foreach (var col in mColumns)
        {
            col.Value.ApplySortOrder(order);
            col.Value.Crop(mCropBounds);
        }
    }

    /// <summary>
    /// Unknown IDs are ignored. In selected mode, any toggle is refused while two or fewer columns
    /// are selected.
    /// </summary>
    public void ToggleSelect(string columnID)
    {
        if (mColumns.ContainsKey(columnID))
        {
            if (IsSelectedMode)
            {
                if (mColumns.Count(c => c.Value.Selected) <= 2)
                {
                    return;
                }
            }

            mColumns[columnID].Selected = !mColumns[columnID].Selected;

            if (IsSelectedMode)
            {
                RearrangeColumns();
            }
        }
    }

    /// <summary>
    /// In selected mode, the rearrange that follows leaves no column active.
    /// </summary>
    public void DeselectAll()
    {
        foreach (var col in mColumns)
        {
            col.Value.Selected = false;
        }

        if (IsSelectedMode)
        {
            RearrangeColumns();
        }
    }

    /// <summary>
    /// A column is active when it is selected or when selected mode is off. Active columns get
    /// consecutive indices, and separators 0 to the active count stay enabled while the rest are
    /// disabled. Example: with 4 columns and only the 2nd and 4th selected, they become indices 0
    /// and 1, separators 0–2 stay on, and separators 3–4 go off.
    /// </summary>
    private void RearrangeColumns()
    {
        int i = 0;
        foreach (var col in mColumns)
        {
            col.Value.Active = col.Value.Selected || !IsSelectedMode;
            if (col.Value.Active)
            {
                col.Value.ColumnIndex = i;
                // Enables the separator at the left edge of this active column.
                mSeparators[i].Disabled = false;
                ++i;
            }
        }

        // This guard matters before the first Recreate, when there are no separators. After
        // Recreate, index i always exists because there is one more separator than columns.
        if (mSeparators.Count > 0)
        {
            mSeparators[i].Disabled = false;
        }
        for (int j = i + 1; j < mSeparators.Count; j++)
        {
            mSeparators[j].Disabled = true;
        }

        foreach (var line in mLines)
        {
            // Lines are resized to span only the active columns.
            line.SetOriginSize(i * mSizes.AreaColumnWidth);
        }

        mMaxHorizontalOffset = i * mSizes.AreaColumnWidth - mSizes.AreaWidth;
        if (mMaxHorizontalOffset < 0)
        {
            mMaxHorizontalOffset = 0;
        }

        // Reassigning the offset re-clamps it to the new maximum and re-crops every piece.
        HorizontalOffset = mHorizontalOffset;
    }


    private void CreateColumn(ColumnCreationInformation columnInfo, int index)
    {
        GameObject instObj = (GameObject)Instantiate(mColumnTemplate);
        instObj.SetParent(mHorizontalScrollNode, true);
        instObj.SetActive(true);

        TrendTableCommonColumn instScript = instObj.GetComponent<TrendTableCommonColumn>();
        // The column's own setup must run before its Initialize, mirroring this class's own order.
        instScript.AwakeMeTenderByYourHands();
        instScript.Initialize(
            mVerticalScrollNode,
            index,
            columnInfo.ClickSelectEvent,
            columnInfo.ClickSortEvent,
            columnInfo.IsLight,
            mSizes,
            columnInfo.BackgrounColour);

        instScript.CaptionLine1 = columnInfo.CaptionLine1;
        instScript.CaptionLine2 = columnInfo.CaptionLine2;
        instScript.Selected = columnInfo.Selected;
        instScript.Recreate(columnInfo.Cells);
        // Dictionary.Add throws on a duplicate key, so column keys and colliders must be unique.
        mColumns.Add(columnInfo.Key, instScript);
        mColumnsColliders.Add(instScript.mColumnCollider, instScript);
        mColumnsColliders.Add(instScript.mHeaderCollider, instScript);
    }

    private void CreateSeparator(int index)
    {
        GameObject instObj = (GameObject)Instantiate(mSeparatorTemplate);
        instObj.SetParent(mHorizontalScrollNode, true);

        TrendTableCommonColumnSeparator instScript = instObj.GetComponent<TrendTableCommonColumnSeparator>();
        // Each separator is placed at its boundary: index × column width.
        instScript.Initialize(index * mSizes.AreaColumnWidth);

        mSeparators.Add(instScript);
    }

    private void CreateLine(int index)
    {
        GameObject instObj = (GameObject)Instantiate(mLineTemplate);
        instObj.SetParent(mVerticalScrollNode, true);

        TrendTableVerticalBlackLine instScript = instObj.GetComponent<TrendTableVerticalBlackLine>();
        // Line width counts every column, because lines are created only after the column loop has
        // finished.
        instScript.Initialize(index * mSizes.AreaRowHeight, mColumns.Count * mSizes.AreaColumnWidth);

        mLines.Add(instScript);
    }

    /// <summary>
    /// Converts a fraction of the visible width into an offset. For example, 0.5 with an AreaWidth
    /// of 400 gives 200 before clamping.
    /// </summary>
    public void SetHorizontalOffsetViaNormalize(float partOfWidth)
    {
        HorizontalOffset = partOfWidth * mSizes.AreaWidth;
    }

    public void SetVerticalOffsetViaNormalize(float partOfHeight)
    {
        VerticalOffset = partOfHeight * mSizes.AreaHeigh;
    }

    public float GetHorizontalOffsetViaNormalize()
    {
        return HorizontalOffset / mSizes.AreaWidth;
    }

    public float GetVerticalOffsetViaNormalize()
    {
        return VerticalOffset / mSizes.AreaHeigh;
    }

    public void MoveHorizontalViaNormalize(float partOfWidth)
    {
        HorizontalOffset += partOfWidth * mSizes.AreaWidth;
    }

    public void MoveVerticalViaNormalize(float partOfHeight)
    {
        VerticalOffset += partOfHeight * mSizes.AreaHeigh;
    }

    /// <summary>
    /// Emits one ColumnDefinition of width "1" for each active column. It filters the same way as
    /// GetCellsNodes, so the definitions match the cell nodes.
    /// </summary>
    public IEnumerable<XElement> GetDefinitionsNodes()
    {
        return mColumns.Where(c => c.Value.Active).Select(c => new XElement("ColumnDefinition", new XAttribute("Width", "1")));
    }

    public IEnumerable<XElement> GetCellsNodes()
    {
        return mColumns.Where(c => c.Value.Active).SelectMany(c => c.Value.GetNodes());
    }

    private void DestroyColumnsAndSeparators()
    {
        foreach (var col in mColumns)
        {
            col.Value.Suicide();
        }
        mColumns.Clear();
        mColumnsColliders.Clear();

        foreach (var sep in mSeparators)
        {
            sep.Suicide();
        }
        mSeparators.Clear();
    }

    private void DestroyLines()
    {
        foreach (var line in mLines)
        {
            line.Suicide();
        }
        mLines.Clear();
    }

    private void OnDrag(Collider col, InputMaster.PointerDragArgs args)
    {
        // Converts the world-space hit delta into this object's local space: first undo the
        // rotation, then divide by the lossy scale.
        Vector3 mod = new Vector3(1f / gameObject.transform.lossyScale.x, 1f / gameObject.transform.lossyScale.y, 1f / gameObject.transform.lossyScale.z);
        Vector3 delta = Quaternion.Inverse(gameObject.transform.rotation) * args.HitPointDelta;
        delta.Scale(mod);

        // The first delta of a gesture picks the axis. The vertical axis wins only when |y| is
        // strictly greater than |x|, so a tie counts as horizontal.
        if (mScrollDirection == ScrollDirection.Unknown)
        {
            if (Mathf.Abs(delta.y) > Mathf.Abs(delta.x))
            {
                mScrollDirection = ScrollDirection.Vertical;
            }
            else
            {
                mScrollDirection = ScrollDirection.Horizontal;
            }
        }

        if (mScrollDirection == ScrollDirection.Vertical)
        {
            // Deltas are passed as fractions of the collider size. The horizontal value is
            // negated, so dragging left yields a positive value.
            mVerticalDrag(delta.y / mMainCollider.size.y);
        }
        else if (mScrollDirection == ScrollDirection.Horizontal)
        {
            mHorizontalDrag(-delta.x / mMainCollider.size.x);
        }


    }

    private void OnPointerUp(Collider col, InputMaster.PointerUpArgs args)
    {
        mScrollDirection = ScrollDirection.Unknown;
    }

    private void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        // The main collider receives the click. A RaycastAll along the camera-to-hit-point ray
        // then finds column and header colliders behind it, and every hit that belongs to a column
        // is forwarded to that column.
        Camera cam = CameraControlScript.GetCameraByLayer(gameObject.layer);
        Vector3 from = cam.transform.position;
        Vector3 direction = (args.HitPoint - from).normalized;
        Ray ray = new Ray(from, direction);
        RaycastHit[] hits = Physics.RaycastAll(ray, cam.farClipPlane, cam.cullingMask);
        foreach (var hit in hits)
        {
            if (mColumnsColliders.ContainsKey(hit.collider))
            {
                mColumnsColliders[hit.collider].OnClick(hit.collider);
            }
        }
    }
}
