/*
 * Lays out one table cell, possibly merged over several rows and columns, as a clickable 9-slice
 * button with an outline rect behind it. Create clamps the cell's range to the table, builds the
 * cell under its first row's origin and registers it with every row and column it covers. The
 * table then calls Measure for the desired height, Arrange to place and size the cell from its
 * rows and columns, and CropForScrollWindow while scrolling. A cell counts as selected while at
 * least one of its rows and one of its columns are selected. Clicking a header cell toggles those
 * collections, which call back into CheckSelection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;



public class RepodumperCellItem
{
    // Members
	private List<RepodumperRow> mRows;
	private List<RepodumperColumn> mColumns;
	/// <summary>
	/// Decides what a click toggles: Row, Column or Both; with any other value the click does
	/// nothing.
	/// </summary>
	private ReportGeneratorControlScript.RowColumnIdentifier mAfffectType;
	private bool mSelected;
	/// <summary>
	/// Top of the first row plus the 2-pixel inset; set by Arrange and used to turn the scroll
	/// window into cell-local crop coordinates.
	/// </summary>
	private int mYOffset;
	private bool mScrollable;
	public string mText;
	private NineRect mFillNinerect;
	private NineRect mStrokeNinerect;
	public Color mBGColour;
	/// <summary>
	/// Source data kept for the alignments in Arrange and for export; GetNode writes its text and
	/// colours, not mText or mBGColour.
	/// </summary>
	private ReportTableCell mCreationData;
	
	// Ctor
	private RepodumperCellItem(
		List<RepodumperRow> rows,
		List<RepodumperColumn> columns,
		ReportTableCell data,
		ReportGeneratorControlScript.RowColumnIdentifier affectedType,
		GameObject seed)
	{
		mRows = rows;
		mColumns = columns;
		mCreationData = data;
		mAfffectType = affectedType;
		RowIndex = data.Row;
		ColumnIndex = data.Column;
		RowSpan = rows.Count;
		ColumnSpan = columns.Count;
		mText = data.Text;
		mBGColour = data.BackColor.ToColor();
		// Body cells hang under the scroll part and are cropped to the scroll window.
		mScrollable = rows[0].Type == ReportGeneratorControlScript.CellCollectionMajorityType.Standard;

		// The fill is the clickable cell; the stroke is its child, 4 up and left and just behind it.
		NineButton fill = NineUI.CreateButton(new IntSize(1, 1), Skinner.DefaultSkin, seed);
		fill.Click += OnClick;
		mFillNinerect = fill;
		mStrokeNinerect = NineUI.CreateRect(new IntSize(1, 1), Skinner.DefaultSkin, fill.gameObject);
		mStrokeNinerect.IsNeedMouse = false;
		mStrokeNinerect.Position = new Vector3(-4, -4, 0.1f);
		// Its rows and columns start selected, so the cell takes the selected look.
		CheckSelection();
	}

	// Prorerties
	public int RowIndex { get; private set; }
	public int ColumnIndex { get; private set; }
	public int RowSpan { get; private set; }
	public int ColumnSpan { get; private set; }

	public IntSize DesiredSize { get; private set; }

	public bool Selected
	{
		get
		{
			return mSelected;
		}
		private set
		{
			// Skin and colours change only on a real change. A selected cell shows its own
			// background colour with white text, a deselected one a white fill with grey text.
			if (mSelected != value)
			{
				mSelected = value;
				mFillNinerect.Skin = mSelected ? Skinner.GetSkin("ZALNELIX_Reports_simple_cell_select_grad") : Skinner.GetSkin("ZALNELIX_Reports_simple_cell_deselect_grad");
				mFillNinerect.Colour = mSelected ? mBGColour : Color.white;
				mFillNinerect.TextColor = mSelected ? Color.white : new Color(.52f, .52f, .52f);
			}
		}
	}
	
	// Static stuff
	public static RepodumperCellItem Create(List<RepodumperRow> rowsCollection, List<RepodumperColumn> columnsCollection, ReportTableCell data)
	{
		// A start index past the end is pulled back onto the last row; e.g. 5 rows and Row 7 give
		// rowStart 4. The span is then cut at the table edge: Row 3 with RowSpan 4 in 5 rows gives
		// mergeCount 2, rows 3 and 4.
		int rowStart = data.Row < rowsCollection.Count ? data.Row : rowsCollection.Count - 1;
		// Writes the corrected span back into data, so a span below 1 is stored as 1.
		if (data.RowSpan < 1) data.RowSpan = 1;
		int mergeCount = rowStart + data.RowSpan - 1 < rowsCollection.Count ? data.RowSpan : rowsCollection.Count - rowStart;
		List<RepodumperRow> mergedRows = rowsCollection.GetRange(rowStart, mergeCount).ToList();

		int columnStart = data.Column < columnsCollection.Count ? data.Column : columnsCollection.Count - 1;
		if (data.ColumnSpan < 1) data.ColumnSpan = 1;
		int mergeCountC = columnStart + data.ColumnSpan - 1 < columnsCollection.Count ? data.ColumnSpan : columnsCollection.Count - columnStart;
		List<RepodumperColumn> mergedColumns = columnsCollection.GetRange(columnStart, mergeCountC).ToList();

		GameObject seed = new GameObject("cell");
		// Parented to the first covered row's origin, so the cell moves with that row and, for
		// body rows, with the scroll part.
		seed.SetParent(mergedRows[0].Origin, true);

		RepodumperCellItem newCell = new RepodumperCellItem(mergedRows, mergedColumns, data, DetermineAffectType(mergedRows[0], mergedColumns[0]), seed);

		// inject it to the collections
		foreach (RepodumperRow r in mergedRows)
		{
			// Registering with every covered row and column lets each collection re-check this
			// cell's selection when its own Selected flag changes.
			r.AddCell(newCell);
		}

		foreach (RepodumperColumn c in mergedColumns)
		{
			c.AddCell(newCell);
		}

		return newCell;
	}

	/// <summary>
	/// Valid only after the table's GetNode has set CorrectedIndex, and only for a selected cell,
	/// which has a selected row and column for First to find. Spans count just the selected
	/// collections, so a merged cell over one deselected row shrinks by one. Newlines in the text
	/// are written as a backslash and n.
	/// </summary>
	public XElement GetNode()
	{
		return new XElement("Cell",
			new XAttribute("Row",mRows.First(r => r.Selected).CorrectedIndex),
			new XAttribute("Column", mColumns.First(c => c.Selected).CorrectedIndex),
			new XAttribute("RowSpan", mRows.Count(r => r.Selected)),
			new XAttribute("ColumnSpan", mColumns.Count(c => c.Selected)),
			new XAttribute("Text", mCreationData.Text.Replace("\n", "\\n")),
			new XAttribute("TextColour", string.Format("{0},{1},{2}", mCreationData.TextColor.R, mCreationData.TextColor.G, mCreationData.TextColor.B)),
			new XAttribute("VerticalAlignment", ExtensionHelpers.ToVerticalAligment(mCreationData.VerticalAlignment).ToString()),
			new XAttribute("HorizontalAlignment", ExtensionHelpers.ToHorizontalAligment(mCreationData.HorizontalAlignment).ToString()),
			new XAttribute("BackgroundColour", string.Format("{0},{1},{2}", mCreationData.BackColor.R, mCreationData.BackColor.G, mCreationData.BackColor.B))
			);
	}

	/// <summary>
	/// Footer cells and the corner where a header row meets a header column affect nothing. A cell
	/// in a header row toggles its columns, one in a header column toggles its rows, and body cells
	/// affect nothing.
	/// </summary>
	private static ReportGeneratorControlScript.RowColumnIdentifier DetermineAffectType(RepodumperCellItemCollection row, RepodumperCellItemCollection column)
	{
		if (row.Type == ReportGeneratorControlScript.CellCollectionMajorityType.Footer)
		{
			return ReportGeneratorControlScript.RowColumnIdentifier.None;
		}

		if (row.Type == ReportGeneratorControlScript.CellCollectionMajorityType.Header && column.Type == ReportGeneratorControlScript.CellCollectionMajorityType.Header)
		{
			return ReportGeneratorControlScript.RowColumnIdentifier.None;
		}

		if (row.Type == ReportGeneratorControlScript.CellCollectionMajorityType.Header)
		{
			return ReportGeneratorControlScript.RowColumnIdentifier.Column;
		}

		if (column.Type == ReportGeneratorControlScript.CellCollectionMajorityType.Header)
		{
			return ReportGeneratorControlScript.RowColumnIdentifier.Row;
		}

		return ReportGeneratorControlScript.RowColumnIdentifier.None;
	}
	
	/// <summary>
	/// Width sums the covered columns' widths, so column widths must be set first. Height is 30 for
	/// empty text, else 40 per line plus 28; e.g. "a\nb" gives 2 * 40 + 28 = 108.
	/// </summary>
	public IntSize Measure()
	{
		int width = 0;
		foreach (RepodumperColumn column in mColumns)
		{
			width += column.Size;
		}
		
		int height = 30;
		if (!string.IsNullOrEmpty(mText))
		{
			height = mText.Split('\n').Length * 40 + 28;
		}

		DesiredSize = new IntSize(width, height);
		return DesiredSize;
	}
	
	public void Arrange()
	{
		// Placed relative to the first row's origin, inset 2 pixels from the column's left edge
		// and the row's top.
		mFillNinerect.gameObject.transform.localPosition = new Vector3(mColumns[0].XPosition + 2, -2, 0);
		mYOffset = mRows[0].YPosition + 2;
		
		int height = 0;
		foreach (RepodumperRow r in mRows)
		{
			height += r.Height;
		}
		int width = 0;
		foreach (RepodumperColumn c in mColumns)
		{
			width += c.Width;
		}
		
		// The fill is 4 smaller and the stroke 4 larger than the covered area; e.g. rows of 50 and
		// 60 under a column of 100 give a 96 by 106 fill and a 104 by 114 stroke.
		mFillNinerect.Size = new IntSize(width - 4, height - 4);
		mStrokeNinerect.Size = new IntSize(width + 4, height + 4);
		mFillNinerect.Text = mText;
		mFillNinerect.TextVerticalAlignment = ExtensionHelpers.ToVerticalAligment(mCreationData.VerticalAlignment);
		mFillNinerect.TextHorizontalAlignment = ExtensionHelpers.ToHorizontalAligment(mCreationData.HorizontalAlignment);
	}
	
	// behaviour
	public void CropForScrollWindow(IntRect crop)
	{
		// Header and footer cells stay fixed and are never cropped.
		if (!mScrollable)
			return;
		
		// Moves the window into the cell's own coordinates; e.g. window Y 150 and mYOffset 202
		// give a fill crop Y of -52. The stroke's crop Y is 4 larger, to match its 4-pixel offset
		// from the fill.
		crop.Y = crop.Y - mYOffset;
		mFillNinerect.CropRect = crop;
		crop.Y += 4;
		mStrokeNinerect.CropRect = crop;
	}
	
	/// <summary>
	/// A cell is selected while at least one covered row and at least one covered column are
	/// selected.
	/// </summary>
	public void CheckSelection()
	{		Selected = mRows.Any(ic => ic.Selected) && mColumns.Any(ic => ic.Selected);
	}
	
	// Handlers
	private void OnClick(NineButton sender)
	{
        ChangeSelectionAtCollections();
	}

    private void ChangeSelectionAtCollections()
    {
        // Sets the covered collections to the opposite of this cell's state. Each collection then
        // calls CheckSelection on its cells, which updates this one and any others sharing those
        // rows or columns.
        bool newState = !Selected;

        switch (mAfffectType)
        {
            case ReportGeneratorControlScript.RowColumnIdentifier.Row:
                foreach (RepodumperRow r in mRows)
                {
                    r.Selected = newState;
                }
                break;

            case ReportGeneratorControlScript.RowColumnIdentifier.Column:
                foreach (RepodumperColumn c in mColumns)
                {
                    c.Selected = newState;
                }
                break;

            case ReportGeneratorControlScript.RowColumnIdentifier.Both:
                foreach (RepodumperRow r in mRows)
                {
                    r.Selected = newState;
                }
                foreach (RepodumperColumn c in mColumns)
                {
                    c.Selected = newState;
                }
                break;
        }
    }
}
