/*
 * Builds and runs one column of a trend table: a skinned background, a header hood, two caption
 * lines and a list of TrendTableCell components. AwakeMeTenderByYourHands must run first because
 * it creates the cell list, and Initialize must run next because it creates the rects and the
 * cells root that later calls use. Recreate rebuilds the cells from data and computes two sort
 * orders, which ApplySortOrder turns into row positions. OnClick turns clicks into select or sort
 * events, Crop clips every visual to the given bounds, and GetNodes exports the header and cells
 * as XML elements.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;

using evvoLin.Platform.Entity;

using System.Collections;
using Color = UnityEngine.Color;

[ExecuteInEditMode]
public class TrendTableCommonColumn : MonoBehaviour {

    [SerializeField] public GameObject mBGPos;
    
    [SerializeField] public GameObject mHoodNode;
    [SerializeField] public GameObject mCaptionNode;

    [SerializeField] public BoxCollider mHeaderCollider;
    [SerializeField] public BoxCollider mColumnCollider;

    private SkinDescriptor mLightSkin;
    private SkinDescriptor mDarkSkin;

    private TrendTableRaisableEvent mClickSelectEvent; 
    private TrendTableRaisableEvent mClickSortEvent;

    private List<TrendTableCell> mCells;
    private TrendTableControlScript.TrendTableSizes mSizes;

    private NineRect mBackground;

    private NineRect mCaption1;
    private NineRect mCaption2;

    private NineRect mHood;

    private bool mSelected;

    /// <summary>
    /// Ratio of the skin's pixel width to the column width; the background's parent is scaled by
    /// its inverse so the pixel-sized rect spans exactly one column.
    /// </summary>
    private float mBackgroundScaler;
    private int mBackgroundWidth;
    private int mBackgroundHeight;

    private GameObject mVericalRoot;

    /// <summary>
    /// Parented to the vertical root rather than to this object, so SetPosition moves it separately
    /// and Suicide destroys it separately.
    /// </summary>
    private GameObject mCellsRoot;

    private bool mActive;

    private int mColumnIndex;
    
    private Color? mBackgroundColour;

    /// <summary>
    /// The getter builds a new value from the rect on each call; both accessors need Initialize to
    /// have created mCaption1.
    /// </summary>
    public TrendTableCommonColumns.ColoredText CaptionLine1 {
        get { return new TrendTableCommonColumns.ColoredText {Text = mCaption1.Text, Color = mCaption1.TextColor}; }
        set {
            mCaption1.Text = value.Text;
            mCaption1.TextColor = value.Color;
        }
    }

    public TrendTableCommonColumns.ColoredText CaptionLine2 {
        get { return new TrendTableCommonColumns.ColoredText { Text = mCaption2.Text, Color = mCaption2.TextColor }; }
        set {
            mCaption2.Text = value.Text;
            mCaption2.TextColor = value.Color;
        }
    }

    /// <summary>
    /// Changes only the background and hood; cell selection is set separately through SelectCell.
    /// </summary>
    public bool Selected {
        get { return mSelected; }
        set {
            if (mSelected != value) {
                mSelected = value;
                mBackground.IsSelected = mSelected;
                mHood.IsSelected = mSelected;
            }
        }
    }

    /// <summary>
    /// Acts only on a change; SetActive must reach every cell because cells live under mCellsRoot,
    /// not under this object.
    /// </summary>
    public bool Active {
        get { return mActive; }
        set {
            if (mActive != value) {
                mActive = value;
                SetActive(mActive);
            }
        }
    }

    /// <summary>
    /// Repositions on every set, even with the same value; e.g. index 3 with a column width of 100
    /// puts the column at x 300.
    /// </summary>
    public int ColumnIndex {
        get { return mColumnIndex; }
        set { 
            mColumnIndex = value;
            SetPosition(mColumnIndex * mSizes.AreaColumnWidth);
        }
    }

    /// <summary>
    /// One-based index, used as the column of the header node in GetNodes.
    /// </summary>
    public int CorrectedColumnIndex {
        get { return ColumnIndex + 1; }
    }

    /// <summary>
    /// Both lists stay null until Recreate fills them.
    /// </summary>
    public List<int> SortOrderMaxToMin { get; private set; }
    public List<int> SortOrderMinToMax { get; private set; }

    /// <summary>
    /// Creates the list that CreateCell, DestroyCells, Crop and SetActive use, so it must run
    /// before Initialize or Recreate.
    /// </summary>
    public void AwakeMeTenderByYourHands() {
        mCells = new List<TrendTableCell>();
        mActive = true;
    }

    public void Initialize(GameObject verticalRoot, int columnIndex, TrendTableRaisableEvent clickSelectEvent, TrendTableRaisableEvent clickSortEvent, bool isLight, TrendTableControlScript.TrendTableSizes sizes, Color? bgColour) {
        Skinner.TemporaryHelperChangeOpaqueMode("ZALNELIX_column_1_type", true);
        Skinner.TemporaryHelperChangeOpaqueMode("ZALNELIX_column_2_type", true);
        Skinner.TemporaryHelperChangeOpaqueMode("ZALNELIX_date_header", true);

        mSizes = sizes;

        // Centring each collider at half the column width with full width makes it cover local x
        // from 0 to the column width.
        var pos = mHeaderCollider.center;
        var size = mHeaderCollider.size;
        pos.x = mSizes.AreaColumnWidth * 0.5f;
        size.x = mSizes.AreaColumnWidth;
        mHeaderCollider.center = pos;
        mHeaderCollider.size = size;

        pos = mColumnCollider.center;
        size = mColumnCollider.size;
        pos.x = mSizes.AreaColumnWidth * 0.5f;
        size.x = mSizes.AreaColumnWidth;
        mColumnCollider.center = pos;
        mColumnCollider.size = size;

        mVericalRoot = verticalRoot;

        mCellsRoot = new GameObject("columnCells");
        mCellsRoot.SetParent(mVericalRoot, true);

        mBackgroundColour = bgColour;

        mClickSelectEvent = clickSelectEvent;

        mClickSortEvent = clickSortEvent;

        
        var bgPosition = new GameObject();
        bgPosition.SetParent(mBGPos, true);
        
        
        mBackgroundWidth = Skinner.GetSkin("ZALNELIX_column_1_type").Size.Width;
        // Keeps the aspect of the column area plus header row; e.g. skin width 200, column width
        // 100, area height 350 and header 50 give (400 / 100) * 200 = 800 pixels.
        mBackgroundHeight = (int)(((sizes.AreaHeigh + sizes.HeaderRowHeight) / sizes.AreaColumnWidth) * mBackgroundWidth);
        mBackgroundScaler = mBackgroundWidth / sizes.AreaColumnWidth;
        // With the numbers above the scaler is 2, so the scale is 0.5 and 200 skin pixels span 100
        // units.
        bgPosition.transform.localScale = new Vector3(1f / mBackgroundScaler, 1f / mBackgroundScaler, 1f / mBackgroundScaler);
        mBackground = NineUI.CreateRect(new IntSize(mBackgroundWidth, mBackgroundHeight), isLight ? "ZALNELIX_column_2_type" : "ZALNELIX_column_1_type", bgPosition);
        mBackground.IsNeedMouse = false;

        var hoodSize = Skinner.GetSkin("ZALNELIX_date_header").Size;
        // Fits the hood skin into the base column width less the node's x offset on both sides;
        // the rect width is then stretched by width / base width so wider columns draw a wider
        // hood.
        var scaler = (sizes.AreaColumnBaseWidth - mHoodNode.transform.localPosition.x * 2f) / hoodSize.Width;
        mHoodNode.transform.localScale = new Vector3(scaler, scaler, scaler);
        hoodSize.Width = (int)(hoodSize.Width * sizes.AreaColumnWidth / sizes.AreaColumnBaseWidth);
        mHood = NineUI.CreateRect(hoodSize, "ZALNELIX_date_header", mHoodNode);
        mHood.IsNeedMouse = false;

        var captionHeight = 120;
        // Caption height is fixed at 120 pixels and the width takes the column-to-header aspect;
        // e.g. width 100 and header 50 give 240 pixels.
        var captionWidth = (int)((sizes.AreaColumnWidth / sizes.HeaderRowHeight) * captionHeight);
        scaler = (sizes.AreaColumnWidth - mHoodNode.transform.localPosition.x * 2f) / captionWidth;
        mCaptionNode.transform.localScale = new Vector3(scaler, scaler, scaler);

        mCaption1 = NineUI.CreateRect(new IntSize(captionWidth, captionHeight), Skinner.DefaultSkin, mCaptionNode);
        mCaption1.TextHorizontalAlignment = HorizontalAlignment.Center;
        mCaption1.TextVerticalAlignment = VerticalAlignment.Top;
        mCaption1.TextSize = 20f;
        mCaption1.IsNeedMouse = false;
        mCaption1.IsBackgroundVisible = false;

        mCaption2 = NineUI.CreateRect(new IntSize(captionWidth, captionHeight), Skinner.DefaultSkin, mCaptionNode);
        mCaption2.TextHorizontalAlignment = HorizontalAlignment.Center;
        mCaption2.TextVerticalAlignment = VerticalAlignment.Top;
        mCaption2.TextSize = 20f;
        mCaption2.IsNeedMouse = false;
        mCaption2.IsBackgroundVisible = false;

        // Set last, because its setter calls SetPosition, which needs mSizes and mCellsRoot.
        ColumnIndex = columnIndex;
    }

    public void SetPosition(float position) {
        var pos = gameObject.transform.localPosition;
        pos.x = position;
        gameObject.transform.localPosition = pos;

        // The cells root gets the same x, y of 0 and a z of 0.8 times the background node's local
        // z.
        mCellsRoot.transform.localPosition = new Vector3(position, 0, mBGPos.transform.localPosition.z * 0.8f);
    }


    /// <summary>
    /// The cells root is destroyed on its own because it is not a child of this object.
    /// </summary>
    public void Suicide() {
        Destroy(mCellsRoot);
        Destroy(gameObject);
    }

    /// <summary>
    /// Does nothing while inactive; each rect is cropped to the x extent of its parent's bounds,
    /// with the background keeping its own height and the other rects a fixed 1000.
    /// </summary>
    public void Crop(TrendTableSmartBounds bounds) {
        if (Active) {
            var bds = bounds.GetBounds(mBackground.gameObject.transform.parent.gameObject);
            mBackground.CropRect = new IntRect((int)bds.min.x, 0, (int)(bds.max.x - bds.min.x), mBackgroundHeight);
            
            var bds0 = bounds.GetBounds(mHood.gameObject.transform.parent.gameObject);
            mHood.CropRect = new IntRect((int)bds0.min.x, 0, (int)(bds0.max.x - bds0.min.x), 1000);

            var bds1 = bounds.GetBounds(mCaption1.gameObject.transform.parent.gameObject);
            mCaption1.CropRect = new IntRect((int)bds1.min.x, 0, (int)(bds1.max.x - bds1.min.x), 1000);

            var bds2 = bounds.GetBounds(mCaption2.gameObject.transform.parent.gameObject);
            mCaption2.CropRect = new IntRect((int)bds2.min.x, 0, (int)(bds2.max.x - bds2.min.x), 1000);


            foreach (var cell in mCells) {
                cell.Crop(bounds);
            }
        }
    }

    /// <summary>
    /// Creates a cell for every entry, even null or empty ones, whose indexes go after the sorted
    /// ones in input order; e.g. values 3, empty, 1, 5 give max-to-min 3,0,2,1 and min-to-max
    /// 2,0,3,1, and equal values keep input order.
    /// </summary>
    public void Recreate(IEnumerable<TrendCell> cells) {
        DestroyCells();

        var list = new List<FloatInt>();
        var missingData = new List<int>();

        var i = 0;
        foreach (var c in cells) {
            if (c == null || string.IsNullOrEmpty(c.Value)) {
                missingData.Add(i);
            } else {
                list.Add(new FloatInt(c.SortValue, i));
            }
            CreateCell(c, i++);
        }
        
        SortOrderMaxToMin = new List<int>();
        foreach (var x in list.OrderByDescending(e => e.mFloat)) {
            SortOrderMaxToMin.Add(x.mInt);
        }

        SortOrderMinToMax = new List<int>();
        foreach (var x in list.OrderBy(e => e.mFloat)) {
            SortOrderMinToMax.Add(x.mInt);
        }

        SortOrderMaxToMin.AddRange(missingData);
        SortOrderMinToMax.AddRange(missingData);
    }

    /// <summary>
    /// Selects only the cells whose RowId equals rowId and clears all the others.
    /// </summary>
    public void SelectCell(string rowId) {
        foreach (var cell in mCells) {
            cell.Selected = cell.RowId == rowId;
        }
    }
    
    /// <summary>
    /// Null restores input order and a list of the wrong length is ignored; otherwise order[i] is
    /// the cell shown at row i, so order 2,0,1 puts cell 2 at row 0 and cell 0 at row 1.
    /// </summary>
    public void ApplySortOrder(List<int> order) {
        if (order == null) {
            for (var i = 0; i < mCells.Count; i++) {
                mCells[i].RowIndex = i;
            }
            return;
        }

        if (order.Count != mCells.Count) {
            return;
        }

        for (var i = 0; i < mCells.Count; i++) {
            mCells[order[i]].RowIndex = i;
        }
    }

    /// <summary>
    /// The header node sits at row 0 with both captions joined; cell nodes follow in creation
    /// order, not sort order.
    /// </summary>
    public IEnumerable<XElement> GetNodes() {
        var list = new List<XElement>();
        list.Add(TrendTableCell.GenerateNode(0, CorrectedColumnIndex, CaptionLine1.Text + CaptionLine2.Text, 1, 1, null, mBackgroundColour, VerticalAlignment.Center, HorizontalAlignment.Center));
        list.AddRange(mCells.Select(c => c.GetNode()));
        return list;
    }


    private void DestroyCells() {
        foreach (var c in mCells) {
            c.Suicide();
        }
        mCells.Clear();
    }

    /// <summary>
    /// Clicks on any other collider are ignored.
    /// </summary>
    public void OnClick(Collider col) {
        if (col == mColumnCollider) {
            mClickSelectEvent.Raise();
        } else if (col == mHeaderCollider) {
            mClickSortEvent.Raise();
        }
    }


    /// <summary>
    /// Initialize runs before SetData, and the new cell takes the column's current active state.
    /// </summary>
    private void CreateCell(TrendCell info, int index) {
        var go = new GameObject("cell");
        go.SetParent(mCellsRoot, true);
        var cell = (TrendTableCell) go.AddComponent(typeof (TrendTableCell));
        cell.Initialize(index, mSizes, this);
        cell.SetData(info);
        mCells.Add(cell);
        go.SetActive(mActive);
    }


    private void SetActive(bool value) {
        gameObject.SetActive(value);
        foreach (var c in mCells) {
            c.gameObject.SetActive(value);
        }
    }


    /// <summary>
    /// Pairs a sort value with the cell's input index, so sorting by value still gives the cell
    /// index back.
    /// </summary>
    class FloatInt {
        public float mFloat;
        public int mInt;
        public FloatInt(float f, int i) {
            mFloat = f;
            mInt = i;
        }
    }


}
