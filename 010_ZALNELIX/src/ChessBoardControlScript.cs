/*
 * Builds and lays out a 3D board made of row headers on the right, column headers in front, a grid
 * of cells and a back panel, and keeps a row or column selection plus one selected cell.
 * OnBeforeChildren creates empty containers, OnAfterChildren sorts the children into them and
 * restores the selection, MeasureOverride derives every size from one grid unit, and
 * ArrangeOverride places rows, columns, cells and back in that order. Row and column selections
 * exclude each other. Each selected id maps to a stripe selector object. Commands change the
 * selection, and SelectionChanged reports it through the element's event as comma-joined ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using UnityEngine;
using Assets.Platform.Scripts.Core;

public class ChessBoardControlScript : ControlElementView<ChessBoardControl>
{
    /// <summary>
    /// Side length of one square cell, set by CalculateSize. Every other size and position is a
    /// multiple of it.
    /// </summary>
    private float mGridUnit;
    /// <summary>
    /// The counts are kept as floats so that the size formulas in CalculateSize divide in floating
    /// point. They are set in OnAfterChildren.
    /// </summary>
    private float mColumnsCount;
    private float mRowsCount;

    private Vector3 mGridCellSize;

    /// <summary>
    /// Row header size relative to one cell: 1.2 cells wide and 0.4 cells deep.
    /// </summary>
    private Vector3 mRowItemScale = new Vector3(1.2f, 1f, 0.4f);
    private Vector3 mRowItemSize;

    /// <summary>
    /// Column header size relative to one cell: half a cell wide and one cell deep.
    /// </summary>
    private Vector3 mColumnItemScale = new Vector3(0.5f, 1f, 1f);
    private Vector3 mColumnItemSize;

    private Vector3 mBackItemSize;

    /// <summary>
    /// Origins are the cell-aligned positions of the next row or column, and insert positions are
    /// where its header goes. The arrange methods advance these fields per child, so CalculateSize
    /// must run before each arrange pass to reset them.
    /// </summary>
    private Vector3 mRowOriginPosition;
    private Vector3 mColumnOriginPosition;

    private Vector3 mRowInsertPosition;
    private Vector3 mColumnInsertPosition;

    private Vector3 mBackOriginPosition;

    private ChessBoard.RowsConteiner mRows;
    private ChessBoard.ColumnsConteiner mColumns;
    private ChessBoard.CellsConteiner mCells;

    private ChessBackControlScript mBack;

    /// <summary>
    /// Single cell highlight object. It is created lazily and moved under whichever cell is
    /// selected.
    /// </summary>
    private GameObject mCellSelector;
    private string mSelectedCellColumnId;
    private string mSelectedCellRowId;

    /// <summary>
    /// Selected ids mapped to their stripe selector objects. A value may be null as a placeholder
    /// until arrange rebuilds the selector. SelectRow and SelectColumn empty the other map, so at
    /// most one map stays non-empty after either call.
    /// </summary>
    private Dictionary<string, GameObject> mSelectedRows;
    private Dictionary<string, GameObject> mSelectedColumns;

    private bool mHelpCreated;
    private CubeWithStroke mFrontHelpCube;
    private CubeWithStroke mRightHelpCube;
    private CubeWithStroke mCenterHelpCube;
    private CubeWithStroke mBackHelpCube;

    public ChessBoardControlScript()
    {

    }

    private GameObject CellSelector
    {
        get
        {
            if (mCellSelector != null)
            {
                return mCellSelector;
            }

            // First access instantiates the prefab; later accesses reuse the same instance.
            return mCellSelector = (GameObject) Instantiate(Resources.Load<GameObject>("BoxSelector"));
        }
    }

    private GameObject StripeSelector
    {
        // Returns the prefab itself. CreateSelector instantiates a copy for each stripe.
        get { return Resources.Load<GameObject>("StripeSelector"); }
    }

    protected override void OnBeforeChildren()
    {
        mRows = new ChessBoard.RowsConteiner();
        mColumns = new ChessBoard.ColumnsConteiner();
        mCells = new ChessBoard.CellsConteiner();
        mSelectedRows = new Dictionary<string, GameObject>();
        mSelectedColumns = new Dictionary<string, GameObject>();
    }

    /// <summary>
    /// Sizes must be computed before measuring, because each kind of child is measured with its
    /// derived size. mBack must already be set by OnAfterChildren.
    /// </summary>
    protected override void MeasureOverride(Vector3 availableSize)
    {
        CalculateSize(availableSize);

        foreach (var rowScript in mRows.Rows)
        {
            rowScript.Measure(mRowItemSize);
        }

        foreach (var columnScript in mColumns.Columns)
        {
            columnScript.Measure(mColumnItemSize);
        }

        foreach (var cellScript in mCells.Cells)
        {
            cellScript.Measure(mGridCellSize);
        }

        mBack.Measure(mBackItemSize);
    }

    /// <summary>
    /// The order matters. Rows and columns record RowOriginPosition and ColumnOriginPosition, which
    /// ArrangeCellChild reads. The back goes last because ArrangeBackChild sets the visibility of
    /// the cells' children after the cells have been arranged.
    /// </summary>
    protected override void ArrangeOverride(Vector3 size)
    {
        foreach (var row in mRows.Rows)
        {
            ArrangeRowChild(row);
        }

        foreach (var column in mColumns.Columns)
        {
            ArrangeColumnChild(column);
        }

        foreach (var cell in mCells.Cells)
        {
            ArrangeCellChild(cell);
        }

        ArrangeBackChild(mBack);
    }

    protected override void OnAfterChildren()
    {
        // Each child is matched by type in a fixed order. Children of any other type are ignored,
        // and if there are several backs, the last one wins.
        foreach (var child in Children)
        {
            var row = child as ChessRowControlScript;
            if (row != null)
            {
                mRows.AddRow(row);
                continue;
            }

            var column = child as ChessColumnControlScript;
            if (column != null)
            {
                mColumns.AddColumn(column);
                continue;
            }

            var cell = child as ChessCellControlScript;
            if (cell != null)
            {
                mCells.AddCell(cell);
                continue;
            }

            var back = child as ChessBackControlScript;
            if (back != null)
            {
                mBack = back;
            }
        }

        mColumnsCount = mColumns.Count;
        mRowsCount = mRows.Count;

        // Column and row selection is restored first, then cell selection, both against the
        // current set of controls.
        UpdateColumnRowSelection(mColumns.Columns.Select(c => c.Element), mRows.Rows.Select(r => r.Element));
        UpdateCellSelection(mColumns.Columns.Select(c => c.Element), mRows.Rows.Select(r => r.Element));
    }

    protected override void OnSetupView(ChessBoardControl bindingElement)
    {

    }

    /// <summary>
    /// Keeps the current cell ids when both still exist among the controls. Otherwise it adopts the
    /// first cell whose element is flagged Selected and raises that cell's event. Failing that, it
    /// falls back to the last column and last row. Last() throws on an empty sequence.
    /// </summary>
    private void UpdateCellSelection(IEnumerable<ChessColumnControl> columnControlList, IEnumerable<ChessRowControl> rowControlList)
    {
        var currentColumnIsStillSelected = columnControlList.Any(column => column.ColumnID == mSelectedCellColumnId);
        var currentRowIsStillSelected = rowControlList.Any(row => row.RowID == mSelectedCellRowId);
        if (currentColumnIsStillSelected && currentRowIsStillSelected)
        {
            return;
        }

        var selectedElementScript = mCells.Cells.FirstOrDefault(c => c.Element.Selected);
        if (selectedElementScript != null)
        {
            mSelectedCellColumnId = selectedElementScript.ColumnId;
            mSelectedCellRowId = selectedElementScript.RowId;
            selectedElementScript.RaiseEvent();
        }
        else
        {
            mSelectedCellColumnId = columnControlList.Last().ColumnID;
            mSelectedCellRowId = rowControlList.Last().RowID;
        }
    }

    /// <summary>
    /// If rows were selected, their stripes are destroyed and the ids that still exist are kept
    /// with null placeholders, which ArrangeRowChild turns into new selectors; columns are handled
    /// the same way when no rows were selected. If nothing survives, the selection is rebuilt from
    /// the controls' Selected flags, preferring columns. Example: rows {"r2"} with new rows r1 and
    /// r3 keeps nothing, so the flags decide.
    /// </summary>
    private void UpdateColumnRowSelection(IEnumerable<ChessColumnControl> columnControlList, IEnumerable<ChessRowControl> rowControlList)
    {
        if (mSelectedRows.Any())
        {
            mSelectedRows.ForEach(row => Destroy(row.Value));
            var rowList = mSelectedRows.Keys.Where(key => rowControlList.Any(row => row.RowID == key)).ToList();
            if (rowList.Any())
            {
                mSelectedRows = rowList.ToDictionary(row => row, row => (GameObject)null);
                return;
            }
        }
        else
        {
            mSelectedColumns.ForEach(column => Destroy(column.Value));
            var columnList = mSelectedColumns.Keys.Where(key => columnControlList.Any(column => column.ColumnID == key)).ToList();
            if (columnList.Any())
            {
                mSelectedColumns = columnList.ToDictionary(column => column, column => (GameObject)null);
                return;
            }
        }

        //если выбранные колонка/строка не актуальны, делаем новый выбор
        var selectedColumns = columnControlList.Where(column => column.Selected).Select(column => column.ColumnID);
        var selectedRows = rowControlList.Where(row => row.Selected).Select(row => row.RowID);
        if (selectedColumns.Any())
        {
            mSelectedColumns = selectedColumns.ToDictionary(column => column, column => (GameObject)null);
        }
        else
        {
            mSelectedRows = selectedRows.ToDictionary(row => row, row => (GameObject)null);
        }

        if (!mSelectedColumns.Any() && !mSelectedRows.Any())
        {
            // At least one column or one row must end up selected.
            throw new NotSupportedException("Both column and row selections are empty");
        }
    }

    /// <summary>
    /// Does nothing when the element has no event. Otherwise it ensures there are two params and
    /// writes the column ids into the first and the row ids into the second. Example: columns
    /// {"a","b"} and no rows give "a,b" and "".
    /// </summary>
    private void SelectionChanged()
    {
        var e = Element.Event;
        if (e == null)
        {
            return;
        }

        if (e.Params == null || e.Params.Count < 2)
        {
            e.Params = new List<Param> { new Param(), new Param() };
        }

        e.Params[0].Value = string.Join(",", mSelectedColumns.Keys.ToArray());
        e.Params[1].Value = string.Join(",", mSelectedRows.Keys.ToArray());

        Raise(e);
    }

    /// <summary>
    /// Commands that change the row or column selection raise SelectionChanged. "selectcell" does
    /// not. "selectrowandcell" keeps the current cell column and only switches the row.
    /// </summary>
    public override void Command(Command command)
    {
        base.Command(command);

        switch (command.Name)
        {
            case "selectcell":
                SelectCell(command.GetParamValue(Element.CellRowKey), command.GetParamValue(Element.CellColumnKey));
                break;

            case "selectrow":
                SelectRow(command.GetParamValue(Element.RowKey));
                SelectionChanged();
                break;

            case "selectrowandcell":
                SelectRow(command.GetParamValue(Element.RowKey));
                SelectCell(command.GetParamValue(Element.CellRowKey), mSelectedCellColumnId);
                SelectionChanged();
                break;

            case "selectcolumn":
                SelectColumn(command.GetParamValue(Element.ColumnKey));
                SelectionChanged();
                break;

            case "selectrows":
            {
                var keyValue = command.Params.FirstOrDefault(x => x.Key == Element.RowsKey);
                // A missing or empty parameter ends the command without raising any event.
                if (keyValue == null || string.IsNullOrEmpty(keyValue.Value))
                {
                    return;
                }

                SelectRow(keyValue.Value);
                SelectionChanged();
            }
                break;

            case "selectcolumns":
            {
                var keyValue = command.Params.FirstOrDefault(x => x.Key == Element.ColumnsKey);
                if (keyValue == null || string.IsNullOrEmpty(keyValue.Value))
                {
                    return;
                }

                // The existing column selection is cleared first, because SelectColumn toggles and
                // would otherwise deselect ids that are already selected.
                if (mSelectedColumns.Any())
                {
                    mSelectedColumns.Values.ToList().ForEach(Destroy);
                    mSelectedColumns.Clear();
                }

                // Ids pass through SelectColumn's toggle in order. For example, "a,b,a" selects a,
                // then b, then deselects a because two columns are selected, which leaves {b}.
                // "a,a" keeps a, because the last column is never removed.
                foreach (var column in keyValue.Value.Split(','))
                {
                    SelectColumn(column);
                }

                SelectionChanged();
            }
                break;
        }
    }

    private void CalculateSize(Vector3 size)
    {
        var availableSize = size;
        var originGrid = size/2;

        // The grid unit is the largest square cell for which the columns plus a 1.2-cell row
        // header fit the width and the rows plus a one-cell column header fit the depth. Example:
        // size (10,2,8) with 6 columns and 5 rows gives min(10/7.2, 8/6) = min(1.389, 1.333) =
        // 1.333.
        mGridUnit = Mathf.Min(availableSize.x/(mColumnsCount + mRowItemScale.x), availableSize.z/(mRowsCount + mColumnItemScale.z));
        mGridCellSize = new Vector3(mGridUnit, availableSize.y, mGridUnit);
        mRowItemSize = Vector3.Scale(mGridCellSize, mRowItemScale);
        mColumnItemSize = Vector3.Scale(mGridCellSize, mColumnItemScale);
        // The back spans the grid width, with height at 0.6 of that width and depth at 0.052 of
        // it. With unit 1.333 and 6 columns this gives (8, 4.8, 0.416).
        mBackItemSize = new Vector3(mGridUnit*mColumnsCount, mGridUnit*mColumnsCount*0.6f, mGridUnit*mColumnsCount*0.052f);

        // The first row sits one cell in from the far edge, in front of the back. Horizontally,
        // the grid plus row header is centred on the available width.
        mRowOriginPosition = originGrid + new Vector3(-(mGridCellSize.x*mColumnsCount + mRowItemSize.x)*0.5f, -availableSize.y*0.5f, availableSize.z*0.5f - mGridCellSize.z - mBackItemSize.z);
        // The column origin has the z of the last row, which is one cell further forward for each
        // row.
        mColumnOriginPosition = originGrid + new Vector3(-(mGridCellSize.x*mColumnsCount + mRowItemSize.x)*0.5f, -availableSize.y*0.5f, availableSize.z*0.5f - mGridCellSize.z*mRowsCount - mBackItemSize.z);

        // Row headers sit to the right of the grid, centred in the depth of the cell.
        mRowInsertPosition = mRowOriginPosition + new Vector3(mGridCellSize.x * mColumnsCount, 0, (mGridCellSize.z - mRowItemSize.z) * 0.5f);
        // Column headers are centred on the cell width and placed one header depth in front of the
        // grid.
        mColumnInsertPosition = mColumnOriginPosition + new Vector3((mGridCellSize.x - mColumnItemSize.x)*0.5f, 0, -mColumnItemSize.z);
        // The back starts at the left edge of the grid, slightly raised, and touches the far edge
        // of the available depth.
        mBackOriginPosition = new Vector3(mColumnOriginPosition.x, mGridUnit * 0.13f, size.z - mBackItemSize.z);
    }

    private void ArrangeBackChild(ChessBackControlScript back)
    {
        // Uses the mBack field; the parameter is not read.
        mBack.Arrange(mBackOriginPosition, mBackItemSize);

        mCells.Cells.ForEach(cell => cell.Children.ForEach(child => child.Visibility = mSelectedColumns.ContainsKey(cell.ColumnId) || mSelectedRows.ContainsKey(cell.RowId)));
    }

    /// <summary>
    /// Places the header, stores the cell-aligned origin for this column's cells, and steps both
    /// positions one cell along +x.
    /// </summary>
    private void ArrangeColumnChild(ChessColumnControlScript column)
    {
        column.Arrange(mColumnInsertPosition, mColumnItemSize);
        column.ColumnOriginPosition = mColumnOriginPosition;
        mColumnOriginPosition = mColumnOriginPosition + new Vector3(mGridCellSize.x, 0, 0);
        mColumnInsertPosition = mColumnInsertPosition + new Vector3(mGridCellSize.x, 0, 0);

        // A selected column gets its stripe destroyed and recreated through SelectColumn, so the
        // stripe matches the new layout.
        if (mSelectedColumns.ContainsKey(column.ColumnId))
        {
            Destroy(mSelectedColumns[column.ColumnId]);
            mSelectedColumns.Remove(column.ColumnId);
            SelectColumn(column.ColumnId);
        }
    }

    private void ArrangeRowChild(ChessRowControlScript row)
    {
        row.Arrange(mRowInsertPosition, mRowItemSize);
        row.RowOriginPosition = mRowOriginPosition;
        // Rows step one cell toward -z, so the first row is the farthest back.
        mRowOriginPosition = mRowOriginPosition + new Vector3(0, 0, - mGridCellSize.z);
        mRowInsertPosition = mRowInsertPosition + new Vector3(0, 0, - mGridCellSize.z);

        // Rebuilds the row stripe for the new layout, the same way as for columns.
        if (mSelectedRows.ContainsKey(row.RowId))
        {
            Destroy(mSelectedRows[row.RowId]);
            mSelectedRows.Remove(row.RowId);
            SelectRow(row.RowId);
        }
    }
    
    private void ArrangeCellChild(ChessCellControlScript cell)
    {
        var rowIndex = mRows.IndexOf(cell.RowId);
        // Shading depends only on the row's distance from the end. With 5 rows, index 1 gives 4,
        // which is even, so the cell is dark, and index 0 gives 5, so it is light.
        cell.UseDarkTexture = (mRows.Count - rowIndex) % 2 == 0;
        // X and y come from the cell's column origin, and z comes from its row origin.
        cell.Arrange(new Vector3(mColumns.GetColumn(cell.ColumnId).ColumnOriginPosition.x, mColumns.GetColumn(cell.ColumnId).ColumnOriginPosition.y, mRows.GetRow(cell.RowId).RowOriginPosition.z), mGridCellSize);

        var columnSelected = mSelectedColumns.ContainsKey(cell.ColumnId);
        var rowSelected = mSelectedRows.ContainsKey(cell.RowId);

        // A cell with content enables the crossing header: its row header under a column
        // selection, or its column header under a row selection.
        if (cell.Element.Children.Any())
        {
            if (columnSelected)
            {
                mRows.GetRow(cell.RowId).Enabled = true;
            }
            else if (rowSelected)
            {
                mColumns.GetColumn(cell.ColumnId).Enabled = true;
            }
        }

        //вебклиент заново присылает элемент - обновляем выброр
        if (mSelectedCellColumnId == cell.ColumnId && mSelectedCellRowId == cell.RowId)
        {
            SelectCell(mSelectedCellRowId, mSelectedCellColumnId);
        }
    }

    /// <summary>
    /// Null ids or an unknown cell leave the current selection unchanged. Otherwise the ids are
    /// stored and the selector is fitted to 98% of the cell's footprint, just above the box height,
    /// then parented under the cell.
    /// </summary>
    private void SelectCell(string rowID, string columnID)
    {
        if (rowID == null || columnID == null)
        {
            return;
        }

        var selectedCell = mCells.GetCell(rowID, columnID);
        if (selectedCell == null)
        {
            return;
        }

        mSelectedCellColumnId = columnID;
        mSelectedCellRowId = rowID;

        var center = new Vector3(selectedCell.ActualSize.x/2, selectedCell.ActualSize.x * ChessCellControlScript.BoxHeightCoef*1.05f, selectedCell.ActualSize.z/2);
        var boundsSize = new Vector3(selectedCell.ActualSize.x, 0, selectedCell.ActualSize.z);
        boundsSize.Scale(new Vector3(0.98f, 1, 0.98f));
        CellSelector.AlignToBounds(new Bounds(center, boundsSize), false, AlignType.Stretch, AlignType.Bottom, AlignType.Stretch);
        CellSelector.SetParent(selectedCell.gameObject, true);
    }

    /// <summary>
    /// An unknown id is ignored. Selecting a row clears any column selection and replaces the
    /// previous row, so only one row is selected at a time. Reselecting the same row keeps its
    /// stripe and only refreshes the highlight.
    /// </summary>
    private void SelectRow(string id)
    {
        var rowControlScript = mRows.GetRow(id);
        if (rowControlScript == null)
        {
            return;
        }

        // Убираем выборку по колонкам, если есть
        if (mSelectedColumns.Any())
        {
            mSelectedColumns.Values.ToList().ForEach(Destroy);
            mSelectedColumns.Clear();
        }

        if (id != null && !mSelectedRows.ContainsKey(id))
        {
            mSelectedRows.Values.ToList().ForEach(Destroy);
            mSelectedRows.Clear();

            var row = mRows.GetRow(id);
            if (row != null)
            {
                // The stripe extends leftwards across all columns from the row header, which sits
                // to the right of the grid.
                var center = new Vector3(-mGridCellSize.x * mColumnsCount * 0.5f, mGridCellSize.x * ChessCellControlScript.BoxHeightCoef, mRowItemSize.z * 0.5f);
                var boundsSize = new Vector3(mGridCellSize.x * mColumnsCount, 0f, mGridCellSize.z);
                boundsSize.Scale(new Vector3(1f, 1f, 0.98f));
                mSelectedRows.Add(id, CreateSelector(new Bounds(center, boundsSize), row, true));
            }
        }

        UpdateHighlight();
    }

    /// <summary>
    /// Columns toggle and may be multi-selected. An already selected id is removed unless it is the
    /// only one, so at least one column stays selected. Any row selection is cleared first.
    /// </summary>
    private void SelectColumn(string id)
    {
        var chessColumnControlScript = mColumns.GetColumn(id);
        if (chessColumnControlScript == null)
        {
            return;
        }

        // Убираем выборку по строкам, если есть
        if (mSelectedRows.Any())
        {
            mSelectedRows.Values.ToList().ForEach(Destroy);
            mSelectedRows.Clear();
        }

        if (id != null)
        {
            if (mSelectedColumns.ContainsKey(id))
            {
                //Минимум одна колонка должна быть выбрана
                if (mSelectedColumns.Count > 1)
                {
                    Destroy(mSelectedColumns[id]);
                    mSelectedColumns.Remove(id);
                }
            }
            else
            {
                var column = mColumns.GetColumn(id);
                // The stripe runs along all rows, behind the column header.
                var center = new Vector3(mColumnItemSize.x * 0.5f, mGridCellSize.x * ChessCellControlScript.BoxHeightCoef, mGridCellSize.z * mRowsCount * 0.5f + mColumnItemSize.z);
                var boundsSize = new Vector3(mGridCellSize.x, 0, mGridCellSize.z * mRowsCount);
                boundsSize.Scale(new Vector3(0.98f, 1f, 1f));
                mSelectedColumns.Add(id, CreateSelector(new Bounds(center, boundsSize), column, false));
            }
        }

        UpdateHighlight();
    }

    private void UpdateHighlight()
    {
        // A deferred query that is re-run on each use below. It holds every cell in a selected
        // column or row.
        var selectedCells = mSelectedColumns.SelectMany(column => mCells.GetCells(null, column.Key)).Concat(mSelectedRows.SelectMany(row => mCells.GetCells(row.Key, null)));
        mCells.Cells.ForEach(cell => cell.Children.ForEach(child => child.Visibility = selectedCells.Contains(cell)));
        // A header is enabled only if a highlighted cell in its line has children.
        mColumns.Columns.ForEach(column => { column.Selected = mSelectedColumns.ContainsKey(column.ColumnId); column.Enabled = selectedCells.Any(cell => cell.ColumnId == column.ColumnId && cell.Children.Any());});
        mRows.Rows.ForEach(row =>
        {
            // Rows missing either child list are left untouched.
            if (row.SelectedChildren == null || row.HighlightedChildren == null)
            {
                return;
            }

            row.Selected = mSelectedRows.ContainsKey(row.RowId);
            row.Enabled = selectedCells.Any(cell => cell.RowId == row.RowId && cell.Children.Any());
        });
    }

    /// <summary>
    /// Each stripe is a new copy of the prefab. It is oriented by isVertical, fitted to the bounds
    /// and parented under the header it marks.
    /// </summary>
    private GameObject CreateSelector(Bounds bounds, Component root, bool isVertical)
    {
        var selector = (GameObject)Instantiate(StripeSelector);
        selector.GetComponent<ChessBoardSelector>().IsVertical = isVertical;
        selector.AlignToBounds(bounds, false, AlignType.Stretch, AlignType.Bottom, AlignType.Stretch);
        selector.SetParent(root.gameObject, true);
        return selector;
    }

    /// <summary>
    /// The four help cubes are created only once. The flag makes later calls no-ops.
    /// </summary>
    private void CreateHelp()
    {
        if (mHelpCreated)
        {
            return;
        }

        mFrontHelpCube = CreateHelpCube(LaunchpadHelpZoneName.ColumnsSelector);
        mRightHelpCube = CreateHelpCube(LaunchpadHelpZoneName.RowsSelector);
        mCenterHelpCube = CreateHelpCube(LaunchpadHelpZoneName.Cell);
        mBackHelpCube = CreateHelpCube(LaunchpadHelpZoneName.Legend);
        mHelpCreated = true;
    }

    private CubeWithStroke CreateHelpCube(LaunchpadHelpZoneName launchpadHelpZoneName)
    {
        var zoneName = launchpadHelpZoneName.ToString();
        var helpCubeObject = new GameObject(zoneName);
        // Each cube is named after its zone, and clicking it reports that zone through
        // RaiseHelpZoneClick.
        helpCubeObject.SetParent(base.gameObject, true);
        var helpCube = helpCubeObject.AddComponent<CubeWithStroke>();
        helpCube.Offset = 0.2f;
        helpCube.Name = zoneName;
        helpCube.Click = RaiseHelpZoneClick;
        return helpCube;
    }

    /// <summary>
    /// When help is on, each cube wraps the world mesh bounds of one group: the column headers'
    /// first ElementView, the row headers' first ElementView, the cells, and the back. Each box is
    /// enlarged slightly, 10% in height for all but the cells, then converted to local space.
    /// First() throws if a header has no ElementView child.
    /// </summary>
    protected override void HelpStateChanged(bool helpIsOn)
    {
        CreateHelp();
        if (helpIsOn)
        {
            var frontBounds = StaticHelpers.EncapsulateBounds(Children.OfType<ChessColumnControlScript>().Select(c => c.Children.OfType<ElementView>().First().gameObject.GetMeshBounds()));
            var frontSize = frontBounds.size;
            frontSize.Scale(new Vector3(1.01f, 1.1f, 1.01f));
            mFrontHelpCube.Size = transform.InverseTransformVector(frontSize);
            mFrontHelpCube.transform.localPosition = transform.InverseTransformPoint(frontBounds.center);
            mFrontHelpCube.Enabled = true;

            var rightBounds = StaticHelpers.EncapsulateBounds(Children.OfType<ChessRowControlScript>().Select(c => c.Children.OfType<ElementView>().First().gameObject.GetMeshBounds()));
            var rightSize = rightBounds.size;
            rightSize.Scale(new Vector3(1.01f, 1.1f, 1.01f));
            mRightHelpCube.Size = transform.InverseTransformVector(rightSize);
            mRightHelpCube.transform.localPosition = transform.InverseTransformPoint(rightBounds.center);
            mRightHelpCube.Enabled = true;

            var centerBounds = StaticHelpers.EncapsulateBounds(Children.OfType<ChessCellControlScript>().Select(c => c.gameObject.GetMeshBounds()));
            var centerSize = centerBounds.size;
            centerSize.Scale(new Vector3(1.01f, 1.01f, 1.01f));
            mCenterHelpCube.Size = transform.InverseTransformVector(centerSize);
            mCenterHelpCube.transform.localPosition = transform.InverseTransformPoint(centerBounds.center);
            mCenterHelpCube.Enabled = true;

            var backBounds = StaticHelpers.EncapsulateBounds(Children.OfType<ChessBackControlScript>().Select(c => c.gameObject.GetMeshBounds()));
            var backSize = backBounds.size;
            backSize.Scale(new Vector3(1.01f, 1.1f, 1.01f));
            mBackHelpCube.Size = transform.InverseTransformVector(backSize);
            mBackHelpCube.transform.localPosition = transform.InverseTransformPoint(backBounds.center);
            mBackHelpCube.Enabled = true;
        }
        else
        {
            mFrontHelpCube.Enabled = false;
            mRightHelpCube.Enabled = false;
            mCenterHelpCube.Enabled = false;
            mBackHelpCube.Enabled = false;
        }
    }

    /// <summary>
    /// Only the cube whose name equals id is highlighted, and an unknown id clears all four. The
    /// cubes exist only after HelpStateChanged has run.
    /// </summary>
    protected override void HighliteHelpZone(string id)
    {
        mFrontHelpCube.Highlited = mFrontHelpCube.Name == id;
        mRightHelpCube.Highlited = mRightHelpCube.Name == id;
        mCenterHelpCube.Highlited = mCenterHelpCube.Name == id;
        mBackHelpCube.Highlited = mBackHelpCube.Name == id;
    }
}
