/*
 * Lays out a report table as a grid of Unity objects and exports it as XML. Rows and columns share
 * a base that holds an offset, a size, a star weight and a selection flag. RepodumperTable builds
 * columns, rows and cells from ReportTable data, then measures and arranges them. When the content
 * is taller than the available height, header and footer rows stay fixed and the standard rows
 * move inside a scroll part. Dragging the table's collider changes the scroll offset, which clamps
 * the offset, crops cells to the window and toggles the arrow indicators. GetNode writes only the
 * selected columns, rows and cells, renumbering their positions as it goes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Xml.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;


/// <summary>
/// Shared base of rows and columns: Offset and Size are position and extent along the collection's
/// axis, and Selected is pushed to the cells it holds.
/// </summary>
public class RepodumperCellItemCollection
{
	private List<RepodumperCellItem> mCells;
	/// <summary>
	/// Starts true, so every new row and column is exported until it is deselected.
	/// </summary>
	private bool mSelected;

	// Ctor
	public RepodumperCellItemCollection(int index, ReportGeneratorControlScript.CellCollectionMajorityType type)
	{
		Index = index;
		Type = type;
		mCells = new List<RepodumperCellItem>();
		mSelected = true;
	}

	// public props
	public bool Selected
	{
		get
		{
			return mSelected;
		}
		set
		{
			// Cells are told to run CheckSelection only when the flag actually changes, so
			// assigning the same value again does no work.
			if (mSelected != value)
			{
				mSelected = value;
				foreach (RepodumperCellItem c in mCells)
				{
					c.CheckSelection();
				}
			}
		}
	}

	public int Offset { get; set; }
	public int Size { get; set; }
	/// <summary>
	/// Relative weight copied from the column data; Measure divides the table width in proportion
	/// to these values.
	/// </summary>
	public float StarSize { get; set; }
	public int Index { get; private set; }
	/// <summary>
	/// Position among selected collections only, assigned by RepodumperTable.GetNode; with column 1
	/// of three deselected, column 2 gets CorrectedIndex 1.
	/// </summary>
	public int CorrectedIndex { get; set; }

	public ReportGeneratorControlScript.CellCollectionMajorityType Type { get; private set; }
	
	// Behaviour
	public int MeasureHeight()
	{
		Size = 0;
		foreach (RepodumperCellItem c in mCells)
		{
			if (c.DesiredSize.Height > Size && c.RowSpan == 1)
			{
				Size = c.DesiredSize.Height;
			}
		}
		return Size;
	}
	
	// Internal
	internal void AddCell(RepodumperCellItem cell)
	{
		mCells.Add(cell);
	}
}

/// <summary>
/// Column view of the base, in which XPosition and Width are aliases of Offset and Size.
/// </summary>
public class RepodumperColumn : RepodumperCellItemCollection
{
	public RepodumperColumn(int index, ReportGeneratorControlScript.CellCollectionMajorityType type) : base(index, type) {}
	
	public int XPosition
	{
		get
		{
			return Offset;
		}
		set
		{
			Offset = value;
		}
	}
	
	public int Width
	{
		get
		{
			return Size;
		}
		set
		{
			Size = value;
		}
	}
	
	/// <summary>
	/// Width is formatted with the invariant culture, so the exported number does not depend on the
	/// machine's locale.
	/// </summary>
	public System.Xml.Linq.XElement GetNode()
	{
		return new System.Xml.Linq.XElement("ColumnDefinition",
			new System.Xml.Linq.XAttribute("Width", Width.ToString(System.Globalization.CultureInfo.InvariantCulture))
			);
	}
}

/// <summary>
/// Holds one top arrow and one bottom arrow per column; the table shows them while more content
/// lies beyond the scroll window in that direction.
/// </summary>
public class RepodumperIndicatorContainer
{
	bool mTopIndicatorActive;
	bool mBottomIndicatorActive;
	public List<NineRect> mTopArrows;
	public List<NineRect> mBottomArrows;
	
	// Ctor
	public RepodumperIndicatorContainer(int height, int topPosition, int bottomPosition, List<RepodumperColumn> columns, GameObject root)
	{
		mTopIndicatorActive = true;
		mBottomIndicatorActive = true;
		mTopArrows = new List<NineRect>();
		mBottomArrows = new List<NineRect>();

		// x accumulates the column widths, so each arrow spans exactly its column; the widths must
		// already be measured when this runs.
		int x = 0;
		foreach (RepodumperColumn col in columns)
		{
			GameObject topSeed = new GameObject();
			topSeed.SetParent(root, true);

			GameObject bottomSeed = new GameObject();
			bottomSeed.SetParent(root, true);

			mTopArrows.Add(CreateCell(x, topPosition, col.Width, height, topSeed, "ZALNELIX_Reports_arrow_top"));
			mBottomArrows.Add(CreateCell(x, bottomPosition, col.Width, height, bottomSeed, "ZALNELIX_Reports_arrow_bottom"));

			x += col.Width;
		}
	}
	
	public bool TopIndicatorActive
	{
		get
		{
			return mTopIndicatorActive;
		}
		set
		{
			// The flag sets the visibility of every top arrow at once, and assigning an unchanged
			// value skips the loop.
			if (mTopIndicatorActive != value)
			{
				mTopIndicatorActive = value;
				foreach (NineRect a in mTopArrows)
				{
					a.IsVisible = mTopIndicatorActive;
				}
			}
		}
	}
	
	public bool BottomIndicatorActive
	{
		get
		{
			return mBottomIndicatorActive;
		}
		set
		{
			if (mBottomIndicatorActive != value)
			{
				mBottomIndicatorActive = value;

				foreach (NineRect a in mBottomArrows)
				{
					a.IsVisible = mBottomIndicatorActive;
				}

			}
		}
	}

	private NineRect CreateCell(int x, int y, int w, int h, GameObject seed, string arrowSkin)
	{
		// y counts down from the table's top, as the rows do; the arrows lie in front of the cells.
		return NineUI.CreateImage(new IntSize(w, h), arrowSkin, new Vector3(x, y, -0.1f), false, seed);
	}
}

/// <summary>
/// Row view of the base; each row owns a "Row" GameObject whose local position follows the row
/// offset.
/// </summary>
public class RepodumperRow : RepodumperCellItemCollection
{
	// Ctor
	public RepodumperRow(int index, ReportGeneratorControlScript.CellCollectionMajorityType type, GameObject root) : base(index, type)
	{
		Origin = new GameObject("Row");
		Origin.SetParent(root, true);
	}
	
	// Props
	public int YPosition {
		get
		{
			return Offset;
		}
		set
		{
			Offset = value;
			// Offsets grow downward while Unity's y grows upward, so the offset is negated:
			// YPosition 120 puts Origin at y = -120.
			Origin.transform.localPosition = new Vector3(0, -Offset, 0);
		}
	}
	public int Height
	{
		get
		{
			return Size;
		}
		set
		{
			Size = value;
		}
	}

	public GameObject Origin
	{
		get;
		private set;
	}
	
	/// <summary>
	/// The height is divided by 4.7 and formatted invariantly, so a 47-pixel row is written as 10.
	/// </summary>
	public System.Xml.Linq.XElement GetNode()
	{
		return new System.Xml.Linq.XElement("RowDefinition",
			new System.Xml.Linq.XAttribute("Height", (Height / 4.7).ToString(CultureInfo.InvariantCulture))
		        			);
	}
}

// table
public class RepodumperTable
{
    // Members
    private List<RepodumperRow> mRows;
    private List<RepodumperColumn> mColumns;
    private List<RepodumperCellItem> mCells;
    private GameObject mRoot;
    private GameObject mScroll;
    private RepodumperIndicatorContainer mScrollIndicator;

    private IntSize mSize;
    /// <summary>
    /// The largest ScrollOffset allowed; Arrange computes it and CheckIndicator compares against
    /// it.
    /// </summary>
    private float mScrollMaxOffset;
    private bool mScrollEnabled;
    private IntRect mScrollRect;


    private float mScrollOffset;
    /// <summary>
    /// Space reserved above and below the scroll window for the arrow indicators.
    /// </summary>
    private int mIndicatorHeight;

    private bool mActive;
    // Ctor

    public RepodumperTable(ReportTable tableData, IntSize size, GameObject root)
    {
        Data = tableData;
        Id = tableData.ID;

        mRoot = new GameObject("TableRoot");
        mRoot.SetParent(root, true);

        mScroll = new GameObject("ScrollPart");
        mScroll.SetParent(mRoot, true);

        mIndicatorHeight = 40;
        mSize = size;
        // Measure and Arrange run only when SelfCreate succeeds; with no columns or fewer than two
        // rows there is no layout, collider or indicator.
        if (SelfCreate(Data))
        {
            Measure(mSize);
            Arrange(mSize);
        }

        // The table starts hidden, and callers show it through Active.
        Active = false;
    }

    // Prorerties
    public ReportTable Data { get; private set; }
    private float ScrollOffset
    {
        get
        {
            return mScrollOffset;
        }
        set
        {
            // Clamps into the range from 0 to mScrollMaxOffset; with a maximum of 280, a value of
            // 300 becomes 280 and a value of -5 becomes 0.
            if (value < 0)
            {
                mScrollOffset = 0;
            }
            else if (value > mScrollMaxOffset)
            {
                mScrollOffset = mScrollMaxOffset;
            }
            else
            {
                mScrollOffset = value;
            }

            // Rounds to whole pixels and moves only ScrollPart, which holds the standard rows; the
            // crop and the indicators are then refreshed for the new offset.
            mScroll.transform.localPosition = new Vector3(0, Mathf.Round(mScrollOffset), 0);
            CheckFrameBounds();
            CheckIndicator();
        }
    }
    
    public bool Active
    {
        get
        {
            return mActive;
        }
        set
        {
            mActive = value;
            mRoot.SetActive(mActive);
        }
    }

    public IEnumerable<bool> ChousenRows
    {
        get
        {
            // One flag per row, in row order.
            return mRows.Select(r => r.Selected);
        }
    }

    public IEnumerable<bool> ChousenColumns
    {
        get
        {
            return mColumns.Select(r => r.Selected);
        }
    }

    public string Id
    {
        get;
        private set;
    }

    public void Exterminate()
    {
    }

    // Creation
    private bool SelfCreate(ReportTable tableData)
    {
        // parse columns first
        if (tableData.ReportTableColumn.Count == 0)
        {
            // Returns before any list is created.
            return false;
        }

        mColumns = new List<RepodumperColumn>();

        for (int i = 0; i < tableData.ReportTableColumn.Count; i++)
        {
            // The first HeaderColumns columns are headers and the rest are standard.
            mColumns.Add(new RepodumperColumn(i, i < tableData.HeaderColumns ? ReportGeneratorControlScript.CellCollectionMajorityType.Header : ReportGeneratorControlScript.CellCollectionMajorityType.Standard) { StarSize = tableData.ReportTableColumn[i].Size });
        }

        // parse rows
        int rowCount = -1;
        // The row count is the highest row index among the cells plus one, so cells in rows 0 to 5
        // give 6 rows, including any row in that range that has no cells.
        foreach (ReportTableCell rep in tableData.ReportTableCell)
        {
            if (rep.Row > rowCount)
            {
                rowCount = rep.Row;
            }
        }
        rowCount += 1;

        // Leaves empty row and cell lists and reports failure.
        if (rowCount < 2)
        {
            mRows = new List<RepodumperRow>();
            mCells = new List<RepodumperCellItem>();
            return false;
        }

        mRows = new List<RepodumperRow>();
        for (int i = 0; i < rowCount; i++)
        {
            // The first HeaderRows rows are headers and the last FooterRows rows are footers;
            // header wins on overlap. With 6 rows and FooterRows 2, rows 4 and 5 are footers.
            ReportGeneratorControlScript.CellCollectionMajorityType type = i < tableData.HeaderRows ? ReportGeneratorControlScript.CellCollectionMajorityType.Header :
                (rowCount - 1 - i < tableData.FooterRows ? ReportGeneratorControlScript.CellCollectionMajorityType.Footer
                : ReportGeneratorControlScript.CellCollectionMajorityType.Standard);

            // Standard rows are parented to the scroll part so they move when scrolled; header and
            // footer rows sit on the fixed root.
            mRows.Add(new RepodumperRow(i, type, type == ReportGeneratorControlScript.CellCollectionMajorityType.Standard ? mScroll : mRoot));
        }

        // create cells and addthem to the rows and columns
        mCells = new List<RepodumperCellItem>();

        foreach (ReportTableCell cellData in tableData.ReportTableCell)
        {
            mCells.Add(RepodumperCellItem.Create(mRows, mColumns, cellData));
        }

        return true;
    }

    private void Measure(IntSize size)
    {
        int available = size.Width;
        float ratiosum = 0f;

        foreach (RepodumperColumn column in mColumns)
        {
            ratiosum += column.StarSize;
        }

        foreach (RepodumperColumn c in mColumns)
        {
            // Each column gets its share of the width still left against the weight still left, so
            // rounding losses carry forward. For a width of 100 and weights 1, 1, 1 this gives 33,
            // 33 and 34.
            c.Width = (int)((float)available / ratiosum * c.StarSize);
            available -= c.Width;
            ratiosum -= c.StarSize;
        }
        //calculate cell heights
        foreach (RepodumperCellItem cell in mCells)
        {
            // Cells are measured after the column widths are known, and rows after the cells,
            // because each step reads the one before.
            cell.Measure();
        }

        //calculate row heights
        foreach (RepodumperRow row in mRows)
        {
            row.MeasureHeight();
        }
    }

    // Arranging
    private void Arrange(IntSize size)
    {
        // upper shift columns
        int shift = 0;
        foreach (RepodumperColumn c in mColumns)
        {
            c.XPosition = shift;
            shift += c.Width;
        }

        // Calculate fixed rows sizes
        int topHeight = 0;
        int bottomHeight = 0;
        int totalHeight = 0;

        foreach (RepodumperRow r in mRows)
        {
            if (r.Type == ReportGeneratorControlScript.CellCollectionMajorityType.Header)
            {
                topHeight += r.Height;
            }
            else if (r.Type == ReportGeneratorControlScript.CellCollectionMajorityType.Footer)
            {
                bottomHeight += r.Height;
            }
            totalHeight += r.Height;
        }
        // enable scroll resoources if needed
        mScrollMaxOffset = totalHeight + 2 * mIndicatorHeight - size.Height;
        mScrollEnabled = totalHeight > size.Height;

        if (mScrollEnabled) // Divide scrolled and unscrolled areas and setup scroll window
        {
            // For a height of 400, headers of 50 and footers of 30, the window starts at y 90 and
            // is 240 high.
            mScrollRect = new IntRect(0, topHeight + mIndicatorHeight, size.Width, size.Height - 2 * mIndicatorHeight - topHeight - bottomHeight);
            // upper shift of headers
            int idx = 0;
            int rowShift = 0;
            // Header rows come first by construction and are stacked from the top edge.
            while (mRows[idx].Type == ReportGeneratorControlScript.CellCollectionMajorityType.Header)
            {
                mRows[idx].YPosition = rowShift;
                rowShift += mRows[idx].Height;
                idx++;
            }
            // lover shift of footers
            int last = mRows.Count - 1;
            // Footer rows are stacked upward from the bottom edge, with the last row lowest.
            rowShift = size.Height;
            while (mRows[last].Type == ReportGeneratorControlScript.CellCollectionMajorityType.Footer)
            {
                rowShift -= mRows[last].Height;
                mRows[last].YPosition = rowShift;
                --last;
            }

            // Standard rows start below the headers and the top indicator, measured in the scroll
            // part's coordinates.
            rowShift = topHeight + mIndicatorHeight;
            for (int i = idx; i <= last; i++)
            {
                mRows[i].YPosition = rowShift;
                rowShift += mRows[i].Height;
            }
        }
        else // Scroll is not needed
        {
            // Without scrolling, all rows are stacked from 0, including headers and footers, and
            // no indicators are created.
            int rowShift = 0;
            foreach (RepodumperRow r in mRows)
            {
                r.YPosition = rowShift;
                rowShift += r.Height;
            }
        }

        // arrange cells
        foreach (RepodumperCellItem cell in mCells)
        {
            // Cells are arranged only after every row and column has its position.
            cell.Arrange();
        }

        // Adjust colliders
        if (mScrollEnabled)
        {
            // rightEdge is the width of the leading header columns, which the collider leaves out,
            // together with the header and footer rows, so dragging there does not scroll.
            int rightEdge = 0;
            foreach (RepodumperColumn c in mColumns)
            {
                if (c.Type == ReportGeneratorControlScript.CellCollectionMajorityType.Header)
                {
                    rightEdge += c.Width;
                }
                else
                {
                    break;
                }
            }

            BoxCollider collider = mRoot.AddComponent<BoxCollider>();
            collider.size = new Vector3(size.Width - rightEdge, size.Height - topHeight - bottomHeight, 1);
            // With a width of 500, header columns of 100, a height of 400, a top of 50 and a
            // bottom of 30, the size is 400 by 320 and the center is (300, -210).
            collider.center = new Vector3(rightEdge + collider.size.x * .5f, -(topHeight + collider.size.y * .5f), 0);
            RegisterCollider();
        }
        if (mScrollEnabled)
        {
            // Top arrows sit just below the headers and bottom arrows just above the footers. This
            // must run before ScrollOffset is set, because the setter calls CheckIndicator;
            // setting 0 also applies the first crop.
            mScrollIndicator = new RepodumperIndicatorContainer(mIndicatorHeight, topHeight, size.Height - bottomHeight - mIndicatorHeight, mColumns, mRoot);
            ScrollOffset = 0;
        }
    }

    private void CheckFrameBounds()
    {
        IntRect r = mScrollRect;
        // The content has moved up by the offset, so the window is moved down by the same amount
        // into the scroll part's coordinates.
        r.Y += (int)mScrollOffset;

        foreach (RepodumperCellItem c in mCells)
        {
            c.CropForScrollWindow(r);
        }
    }

    private void CheckIndicator()
    {
        // The top arrows show once scrolled away from the top, and the bottom arrows show until
        // the maximum is reached.
        mScrollIndicator.TopIndicatorActive = ScrollOffset > 0;
        mScrollIndicator.BottomIndicatorActive = ScrollOffset < mScrollMaxOffset;
    }

    // Handlers

    private void OnDrag(Collider col, InputMaster.PointerDragArgs args)
    {
        // Divides the world-space drag by the root's world y scale to get local pixels; dragging
        // upward raises the offset and moves the content up.
        ScrollOffset += args.HitPointDelta.y / mRoot.transform.lossyScale.y;
    }

    private void RegisterCollider()
    {
        // Does nothing unless mRoot has a collider, and Arrange adds one only when scrolling is
        // enabled.
        Collider col = mRoot.GetComponent<Collider>();
        if (col != null)
        {
            InputMaster.Instance.AddPointDragEventHandler(col, OnDrag);
        }
    }

    private void UregisterCollider()
    {
        Collider col = mRoot.GetComponent<Collider>();
        // Also skips removal when no InputMaster instance exists.
        if (col != null && InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointDragHandler(col);
        }
    }

    public XElement GetNode()
    {
        XElement tableNode = new XElement("Table",
            new XAttribute("HeaderRowCount", mRows.Count(r => r.Selected && r.Type == ReportGeneratorControlScript.CellCollectionMajorityType.Header).ToString()));

        int columnPosition = 0;
        foreach (RepodumperColumn c in mColumns.Where(c => c.Selected))
        {
            // CorrectedIndex is assigned in the same pass that writes each column, and cell nodes
            // are written only after both the column and row loops.
            c.CorrectedIndex = columnPosition++;
            tableNode.Add(c.GetNode());
        }

        int rowPosition = 0;
        foreach (RepodumperRow r in mRows.Where(r => r.Selected))
        {
            r.CorrectedIndex = rowPosition++;
            tableNode.Add(r.GetNode());
        }

        // Only selected cells are written.
        foreach (var cell in mCells.Where(c => c.Selected))
        {
            tableNode.Add(cell.GetNode());
        }
        return tableNode;
    }
}
