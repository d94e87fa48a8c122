/*
 * Builds and drives a scrollable 3D table. Rebuild lays out a title box, then column groups and
 * their columns, from ScrollTableData and the widths in ScrollTableValues. Group and column
 * objects are reused by ID, and those no longer listed are destroyed. Pointer handlers on the
 * column cells and scroll arrows change the target vertical offset mTargetMove. Each frame, Update
 * eases mCurrentMove toward it, applies it to every column's cell pivot, and shows or hides the
 * arrows. Header and cell clicks are mapped back to entries of the control's Element and raised
 * through the ScrollTableControlScript taken from the parent in Awake. Rebuild must run before the
 * selection and focus methods, which read mColumns[0] and cellLocals.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using System;
using static InputMaster;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;

namespace ScrollTable
{
    /// <summary>
    /// Must sit under a parent that carries ScrollTableControlScript, because Awake reads it from
    /// transform.parent and every click callback raises events through it.
    /// </summary>
    public class Table : MonoBehaviour
    {
        /// <summary>
        /// Flat list of the columns of all groups. The first entry is the reference for row indices
        /// in SelectCellByRowID and FocusOnCell.
        /// </summary>
        private List<Column> mColumns = new List<Column>();
        private List<ColumnGroup> mGroups = new List<ColumnGroup>();
        private bool initialized;
        /// <summary>
        /// A value of zero also means no drag baseline yet. The pointer-up handler resets it to
        /// zero.
        /// </summary>
        private float mMovingUpdateY; //Копия координаты y последнего проверенного положения мышки
        /// <summary>
        /// Kept in [0, mMaxMove] by UpdateMoving every frame, so drag and focus may overshoot for
        /// one frame.
        /// </summary>
        private float mTargetMove; //Сдвиг столбца относительно настоящего положения
        private float mCurrentMove; //Смещение столбца в мировых координатах
        /// <summary>
        /// Added to mTargetMove once per frame while a scroll arrow is held: -0.07 for up, 0.07 for
        /// down, and 0 after release.
        /// </summary>
        private float mScrollButtonDelta;
        private string mSelectedCellRowID = string.Empty;
        /// <summary>
        /// Largest scroll offset: the height of the rows that do not fit in the visible area.
        /// </summary>
        private float mMaxMove;
        /// <summary>
        /// Range from the previous Rebuild, used to detect a change in content length.
        /// </summary>
        private float mMaxMovePrevious;
        private int mShowRows;
        private string mSelectedColumnId;
        private int mSelectedCellInStack = -1; //-1 unselected; 0 - first placed celled cell
        private ScrollTableControlScript tableControl;
        private bool dragged;
        private TextBox mTitle;
        /// <summary>
        /// Holds the largest number of cells that any single column has. It is passed to every
        /// column so they share the same length.
        /// </summary>
        private int mMinCellsCount;
        /// <summary>
        /// Objects whose pointer events already have handlers, so a repeated Rebuild does not
        /// subscribe them a second time.
        /// </summary>
        private HashSet<object> mHooked = new HashSet<object>();

        public ScrollTableControl ScrollTableData; //Ссылка на схему столбца клиники
        public CellLocals cellLocals;

        public GameObject columnBox; //Ссылка на куб, выступающий в роли столбца
        public GameObject scrollArrow;
        public GameObject shadow; //Тень на полосках прокрутки
        public GameObject fiveCube; //Невидимый куб, выступающий в роли интерактивной поверхности
        public GameObject cellSelection;

        //Поля для внешнего вида и байки
        public float TitleHeight = 0.1f; //[0 - 1]
        public float ColumnsHeaderHeight = 0.25f; //[0 - 1]
        public float GroupsHeaderHeight = 0.2f; //[0 - 1]

        public string headerSkin;
        public string cellSkin;
        public GameObject cellModel;
        public float cellsPadding;
        public float boxesPadding;
        public int titleFontSize;
        public int headerFontSize;
        public int CellFontSize = 30;

        //Построение таблицы - главный метод
        public void Rebuild(ScrollTableValues tableValues)
        {
            // For each column, counts the cells with its ColumnId and keeps the maximum.
            // ScrollColumn must be non-empty, because Max on an empty sequence throws.
            mMinCellsCount = ScrollTableData.ScrollColumn.Select(item => ScrollTableData.ScrollCell.Where(subItem => subItem.ColumnId == item.ColumnId).Count()).Max();
            mShowRows = ScrollTableData.ShowRows;
            cellLocals = new CellLocals(mShowRows);
            // Example: cellLocalHeight 0.1, 12 cells and 8 shown rows give 0.4. With 5 cells,
            // Max(5 - 8, 0) gives 0, so there is no scrolling.
            mMaxMove = (cellLocals.cellLocalHeight * Mathf.Max(mMinCellsCount - mShowRows, 0));

            // When the scrollable range changes, the scroll position returns to the top. When the
            // range is unchanged, the position is kept across rebuilds.
            if (mMaxMove != mMaxMovePrevious)
            {
                mMaxMovePrevious = mMaxMove;
                mCurrentMove = mTargetMove = 0f;
            }

            var TitleHeightGroups = TitleHeight;
            var OtherHeightGroups = (1 - TitleHeightGroups);

            float fullWidth = 0;
            // Adds each group's column-width sum (1 when that sum is 0) times its group width.
            // Example: columns [0.2, 0.3] with group width 2 give 1.0, and columns [0, 0] with
            // width 0.5 give 0.5, for 1.5 in total. Every key of columnWidth must exist in
            // groupWidth.
            tableValues.columnWidth.ForEach(c => { fullWidth += (c.Value.Sum() != 0 ? c.Value.Sum() : 1) * tableValues.groupWidth[c.Key]; });
            Vector3 boxScaleForSubgroupes = new Vector3(fullWidth, TitleHeightGroups, 2);

            // The title object is created only on the first build. Later builds just restyle and
            // resize it.
            if (!initialized)
            {
                mTitle = new GameObject("TitleBox").AddComponent<TextBox>();
                mTitle.transform.parent = transform;
                mTitle.RefBox = fiveCube;
            }
            mTitle.transform.localScale = boxScaleForSubgroupes;
            mTitle.FrontSkin = headerSkin;
            mTitle.Padding = boxesPadding;
            mTitle.FontSize = titleFontSize;
            mTitle.textAnchor = TextAnchor.MiddleLeft;
            mTitle.Text = ScrollTableData.Title;
            mTitle.Rebuild();
            // Puts the title's top edge at the table's top edge 0.5. Example: TitleHeight 0.1
            // gives y 0.45, covering 0.4 to 0.5.
            mTitle.transform.localPosition = new Vector3(0,  0.5f - TitleHeightGroups * 0.5f);
            mTitle.Color = new Color(110f/255f, 120f/255f, 129/255f);

            // The groups share the height left below the title.
            RebuildColumnGroupes(tableValues, OtherHeightGroups, fullWidth);

            foreach (Transform t in transform)
            {
                t.MoveToLayer(transform);
            }
            // Only the selected flag is restored on the rebuilt columns. Header highlighting is
            // left as it is.
            if (!String.IsNullOrEmpty(mSelectedColumnId))
            {
                mColumns.ForEach(c =>
                {
                    c.selected = c.ID == mSelectedColumnId;
                });
            }
            initialized = true;
        }

        public void SelectCellByRowID(string rowID)
        {
            // The row index comes from the first column's UsedCells. An unknown rowID makes Find
            // return null and IndexOf return -1, which hides the highlight below.
            int stackNum = mColumns[0].columnCells.UsedCells.IndexOf(mColumns[0].columnCells.UsedCells.Find(c => c.rowID == rowID));
            mSelectedCellInStack = stackNum;
            mSelectedCellRowID = rowID;
            PlaceCellsSelection(stackNum);
            foreach (Column column in mColumns)
            {
                // The highlight on every column is switched together, and only when the row was
                // found.
                column.columnCells.cellSelectionRenderer.enabled = mSelectedCellInStack > -1;
            }
        }

        public void DeselectCells()
        {
            // mSelectedCellRowID is left unchanged here. Only the stack index and the renderers
            // are reset.
            mSelectedCellInStack = -1;
            mColumns.ForEach(clmn => { clmn.columnCells.cellSelectionRenderer.enabled = false; });
        }

        public void SelectColumnByID(string id)
        {
            // Stored so that Rebuild can reapply the selected flag after a rebuild.
            mSelectedColumnId = id;

            // An unknown id leaves column null, groupId empty and useHeader false. Then only the
            // selected flags change, and all of them become false.
            Column column = mColumns.FirstOrDefault(c => c.ID == id);
            string groupId = column ? column.GroupID : string.Empty;
            // The style of the selected column decides whether any column or group header is
            // highlighted in this call.
            bool useHeader = column && column.columnCells.CellsStyle == RaitingCellsStyle.HeaderStyle;

            foreach (Column c in mColumns) {
                bool selected = c.ID == id;
                c.selected = selected;
                if (useHeader)
                {
                    c.header.Selected = selected;
                    c.header.SelectedFromChild = false;
                    // A column that is the parent of the selected one is marked as selected from
                    // its child. The flag is cleared on every other column.
                    if (c.ID == column.ParentId)
                    {
                        c.header.SelectedFromChild = true;
                    }
                }
            };
            // A group header is highlighted when the group contains the selected column.
            foreach (ColumnGroup g in mGroups)
            {
                bool selected = g.GroupID == groupId;
                if(useHeader)
                {
                    g.header.Selected = selected;
                }
            }
        }

        #region Callbacks

        /// <summary>
        /// Each header callback finds the matching ScrollColumn or ScrollColumnGroup in the
        /// control's Element by ID and raises one of its header events. Info and value clicks raise
        /// only the first event in their lists.
        /// </summary>
        public void ClickedAnyHeaderName(Column column)
        {
            ScrollTableControl ele = tableControl.Element;
            var scrollColumn = ele.ScrollColumn.FirstOrDefault(c => c.ColumnId == column.ID);
            tableControl.Raise(scrollColumn.Header.Event);
        }
        public void ClickedAnyHeaderName(ColumnGroup group)
        {
            ScrollTableControl ele = tableControl.Element;
            var scrollColumnGroup = ele.ScrollColumnGroup.FirstOrDefault(g => g.GroupId == group.GroupID);
            tableControl.Raise(scrollColumnGroup.Header.Event);
        }
        public void ClickedAnyHeaderInfo(Column column)
        {
            ScrollTableControl ele = tableControl.Element;
            var scrollColumn = ele.ScrollColumn.FirstOrDefault(c => c.ColumnId == column.ID);
            tableControl.Raise(scrollColumn.Header.InfoEvent.FirstOrDefault());
        }
        public void ClickedAnyHeaderInfo(ColumnGroup group)
        {
            ScrollTableControl ele = tableControl.Element;
            var scrollColumnGroup = ele.ScrollColumnGroup.FirstOrDefault(g => g.GroupId == group.GroupID);
            tableControl.Raise(scrollColumnGroup.Header.InfoEvent.FirstOrDefault());
        }
        public void ClickedAnyHeaderValue(Column column)
        {
            ScrollTableControl ele = tableControl.Element;
            var scrollColumn = ele.ScrollColumn.FirstOrDefault(c => c.ColumnId == column.ID);
            tableControl.Raise(scrollColumn.Header.ValueEvent.FirstOrDefault());
        }
        public void ClickedAnyHeaderValue(ColumnGroup group)
        {
            ScrollTableControl ele = tableControl.Element;
            var scrollColumnGroup = ele.ScrollColumnGroup.FirstOrDefault(g => g.GroupId == group.GroupID);
            tableControl.Raise(scrollColumnGroup.Header.ValueEvent.FirstOrDefault());
        }

        //При клике по определённой ячейке
        public void ClickedAnyColumn(Column column, string columnID, PointerUpArgs args)
        {
            // dragged is set by the drag handler and cleared by MouseDownAnyColumn, so a press
            // that ends a drag does not count as a click.
            if(!dragged)
            {
                float localY = column.columnCells.transform.InverseTransformPoint(args.HitPoint).y;
                // Distance from the top edge (local y 0.5) of the cell area, plus the current
                // scroll offset, gives the position within the full cell list.
                float dif = -(localY - 0.5f) + mCurrentMove;
                float cellHeight = cellLocals.cellLocalHeight;
                float shiftY = cellLocals.cellsShift;
                // Example: localY 0.2, mCurrentMove 0.1, cellsShift 0.05 and cell height 0.1 give
                // dif 0.4. Then (0.4 - 0.05) / 0.1 = 3.5, which floors to cell 3.
                int selectedCellNum = (int)Mathf.Floor((dif - shiftY) / cellHeight);
                // Clicks above the first or below the last used cell raise nothing.
                if(selectedCellNum >= 0 && selectedCellNum < column.columnCells.UsedCells.Count)
                {
                    mSelectedCellRowID = column.columnCells.UsedCells[selectedCellNum].rowID;
                    ScrollTableControl ele = tableControl.Element;
                    var cell = ele.ScrollCell.FirstOrDefault(c => c.ColumnId == columnID && c.RowId == mSelectedCellRowID);

                    tableControl.Raise(cell.Event);
                }
                
            }
        }
        public void MouseDownAnyColumn()
        {
            dragged = false;
        }
        #endregion
        #region Other Methods
        public void FocusOnCell(string rowID)
        {
            // Scrolls so that the row's cell is at the top. An unknown rowID gives index -1, which
            // clamps to 0, the top. Example: index 5 with height 0.1 gives 0.5, clamped to an
            // mMaxMove of 0.4. The motion is eased by UpdateMoving.
            int cellNum = mColumns[0].columnCells.UsedCells.IndexOf(mColumns[0].columnCells.UsedCells.FirstOrDefault(c => c.rowID == rowID));
            mTargetMove = cellLocals.cellLocalHeight * cellNum;
            mTargetMove = Mathf.Clamp(mTargetMove, 0, mMaxMove);
        }
        #endregion
        #region Local Callbacks
        private void Awake()
        {
            tableControl = transform.parent.GetComponent<ScrollTableControlScript>();
        }
        //При движении мыши по поверхности столбца
        private void onAnyColumnMouseDragEvent(UnityEngine.Collider col, PointerDragArgs args)
        {
            Vector3 hitPoint = args.HitPoint;

            // The hit point is compared in the collider's local space, so the deltas are in the
            // same units as the cell heights.
            hitPoint = col.transform.InverseTransformPoint(hitPoint);

            // The first drag event after a reset only records a baseline and adds a delta of 0.
            if (mMovingUpdateY == 0) { mMovingUpdateY = hitPoint.y; }

            float delta = 0;
            delta = hitPoint.y - mMovingUpdateY;

            // Moving the pointer up raises the offset, and the pivot moves up with it. The shared
            // handler on every column scrolls all columns together.
            mTargetMove += delta;
            mMovingUpdateY = hitPoint.y;

            dragged = true;
        }
        //При отпускании кнопки мыши на поверхности столбца
        private void onAnyColumnMouseUpEvent(UnityEngine.Collider col, PointerUpArgs args)
        {
            // Clears the baseline so the next drag starts without a jump.
            mMovingUpdateY = 0;
        }
        private void onScrollColliderArrowUpDown(UnityEngine.Collider col, PointerDownArgs args)
        {
            mScrollButtonDelta = -0.07f;
        }

        private void onScrollColliderArrowDownDown(UnityEngine.Collider col, PointerDownArgs args)
        {
            mScrollButtonDelta = 0.07f;
        }

        private void OnScrollCollidersArrowsUp(UnityEngine.Collider col, PointerUpArgs args)
        {
            mScrollButtonDelta = 0;
        }

        private void UpdateMoving()
        {
            // Mathf.Lerp clamps t to [0, 1]. At 60 fps, t is about 0.17, so each frame closes
            // about a sixth of the gap. A frame longer than 0.1 s jumps straight to the target.
            mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime * 10);
            foreach (Column c in mColumns)
            {
                Vector3 localCoord = c.columnCells.pivot.transform.localPosition;
                // Every column's pivot gets the same y, which keeps the rows aligned across
                // columns.
                localCoord.y = (mCurrentMove);
                c.columnCells.pivot.transform.localPosition = localCoord;
            }
            // The arrow delta and any overshoot from drag or focus are clamped after the position
            // is applied. With mMaxMove at 0, the offset stays at 0.
            mTargetMove += mScrollButtonDelta;
            mTargetMove = Mathf.Clamp(mTargetMove, 0, mMaxMove);
        }
        private void UpdateHidding()
        {
            foreach (Column c in mColumns)
            {
                // An arrow shows only while more than 0.05 of scroll remains in its direction.
                // When mMaxMove is 0, both arrows are hidden.
                c.columnCells.scrollUp.ArrowRenderer.enabled = mCurrentMove > 0.05f;
                c.columnCells.scrollDown.ArrowRenderer.enabled = mCurrentMove < mMaxMove - 0.05f;
            }
        }
        private void Update()
        {
            //Движение
            UpdateMoving();
            //Свертывание стрелок
            UpdateHidding();
        }
        private void RebuildColumnGroupes(ScrollTableValues tableValues, float height, float fullWidth)
        {
            // localWidth[i] pairs the i-th groupWidth value with the i-th group, so the two must
            // be in the same order and groupWidth must have at least as many entries.
            List<float> localWidth = tableValues.groupWidth.Values.ToList();
            List<ScrollColumnGroup> groups = ScrollTableData.ScrollColumnGroup;
            List<String> groupsID = ScrollTableData.ScrollColumnGroup.Select(g => g.GroupId).ToList();

            // Starts at the left edge. A y of (height - 1) / 2 aligns the groups to the bottom.
            // Example: height 0.9 gives -0.05, spanning -0.5 to 0.4, directly under the title.
            Vector3 position = new Vector3(-fullWidth * 0.5f, (height - 1) * 0.5f, 0.5f);

            //Проверяем объекты, которых не должно быть
            mGroups.FindAll(g => String.IsNullOrEmpty(groupsID.FirstOrDefault(id => id == g.GroupID))).ForEach(g => { GameObject.Destroy(g.gameObject); });
            mColumns.RemoveAll(c => String.IsNullOrEmpty(groupsID.FirstOrDefault(id => id == c.GroupID)));
            mGroups.RemoveAll(g => String.IsNullOrEmpty(groupsID.FirstOrDefault(id => id == g.GroupID)));

            int i = 0;
            groups.ForEach(columngroup =>
            {
                string groupid = columngroup.GroupId;
                var HeaderHeightGroups = GroupsHeaderHeight;
                var HeaderHeightColumns = ColumnsHeaderHeight;
                // True when the group's first column has an empty header title. False when the
                // group has no columns.
                bool noHeader = ScrollTableData.ScrollColumn.Where(item => ((ScrollColumnGroup)item).GroupId == groupid).Select(item => String.IsNullOrEmpty(((ScrollColumnGroup)item).Header.Title)).FirstOrDefault();

                float localGroupColumnWidthValue = tableValues.columnWidth.FirstOrDefault(w => w.Key == groupid).Value.Sum();

                // Matches the zero-sum rule in Rebuild, so these positions add up to fullWidth.
                if (localGroupColumnWidthValue == 0) { localGroupColumnWidthValue = 1; } // избегаем 0 ширины

                // Each group advances the cursor by half its span before and after being placed,
                // so it sits centred in its slot. Example: span 1.0 from -0.75 centres at -0.25,
                // and the next group starts at 0.25.
                position.x += localGroupColumnWidthValue * localWidth[i] * 0.5f;

                ColumnGroup groupobject = mGroups.FirstOrDefault(g => g.GroupID == groupid);

                if (groupobject == null)
                {
                    groupobject = new GameObject("ColumnGroup ID: " + groupid).AddComponent<ColumnGroup>();
                    groupobject.transform.parent = transform;
                    groupobject.table = this;
                    mGroups.Add(groupobject);
                }

                groupobject.ColumnGroupData = columngroup;

                // The x scale is only the group width. The columns inside are scaled by their own
                // widths, so their product is the span used for positioning.
                groupobject.transform.localScale = new Vector3(localWidth[i], height, 2);
                groupobject.transform.localPosition = position;

                position.x += localGroupColumnWidthValue * localWidth[i] * 0.5f;

                var remHeight = (1 - HeaderHeightGroups);
                // Without a column header, the group header also takes the column header's share
                // of the rest. Example: 0.2 + 0.8 × 0.25 = 0.4.
                HeaderHeightGroups += (noHeader ? remHeight * HeaderHeightColumns : 0);

                groupobject.HeaderScale = new Vector3(localGroupColumnWidthValue, HeaderHeightGroups, 1);

                if (!String.IsNullOrEmpty(columngroup.Header.Title) && ScrollTableData.GroupesHaveHeader)
                {
                    groupobject.RebuildHeader();
                }
                else
                {
                    // When groups have no header of their own, columns take the full group height.
                    // When groups have headers enabled, the column header also covers the group
                    // header's area. Example: 0.2 + 0.8 × 0.25 = 0.4.
                    if(ScrollTableData.GroupesHaveHeader){HeaderHeightColumns = HeaderHeightGroups + remHeight * HeaderHeightColumns;}
                    remHeight = 1;
                }

                RebuildColumns(tableValues, groupobject, remHeight, HeaderHeightColumns, noHeader);
                i++;

                // Handlers are attached once per header, so rebuilding does not add them
                // twice.
                if (groupobject.header != null && mHooked.Add(groupobject.header))
                {
                    groupobject.header.NameBox.PointerUp += groupobject.OnHeaderNameMouseUpEvent;
                    groupobject.header.ValueObjects.ForEach(item => { item.PointerUp += groupobject.OnHeaderValueMouseUpEvent; });
                    groupobject.header.InfoBoxes.ForEach(item => { item.PointerUp += groupobject.OnHeaderInfoMouseUpEvent; });
                }
            });
        }
        private void RebuildColumns(ScrollTableValues tableValues, ColumnGroup group, float height, float headerHeight, bool noHeader)
        {
            string groupid = group.GroupID;
            var groupColumns = ScrollTableData.ScrollColumn.Where(c => c.GroupId == groupid);
            // Every group ID must have an entry in columnWidth, or the indexer throws. Entries are
            // matched to columns by position.
            List<float> localWidth = tableValues.columnWidth[groupid];
            IEnumerable<string> columnIDs = groupColumns.Select(item => item.ColumnId);
            // Index 0 is the even-row colour and index 1 the odd-row colour.
            List<Color> cellColors = new List<Color>() { ScrollTableData.EvenRowColorARGB.ToColor(), ScrollTableData.OddRowColorARGB.ToColor() };

            float fullWidth = 0;
            localWidth.ForEach(value => { fullWidth += value; });

            //Проверяем объекты, которых не должно быть
            mColumns.FindAll(c => String.IsNullOrEmpty(columnIDs.FirstOrDefault(id => id == c.ID)) && c.GroupID == groupid).ForEach(c => { GameObject.Destroy(c.gameObject); });
            mColumns.RemoveAll(c => String.IsNullOrEmpty(columnIDs.FirstOrDefault(id => id == c.ID)) && c.GroupID == groupid);

            // Columns are aligned to the group's bottom. Example: height 0.8 gives y -0.1,
            // spanning -0.5 to 0.3, which leaves the top 0.2 for the group header.
            Vector3 position = new Vector3(-fullWidth * 0.5f, (height - 1) * 0.5f, 0);

            int i = 0;
            groupColumns.ForEach(c =>
            {
                string columnid = c.ColumnId;
                position.x += localWidth[i] * 0.5f;
                Vector3 scale = new Vector3(localWidth[i], height, 1);

                // Matched on both column ID and group ID, so a column that moves to another group
                // gets a new object.
                Column column = mColumns.FirstOrDefault(item => item.ID == columnid && item.GroupID == groupid);

                if (column == null)
                {
                    column = new GameObject().AddComponent<Column>();
                    column.table = this;
                    column.transform.parent = group.transform;
                    mColumns.Add(column);
                }
                column.transform.localScale = scale;
                column.NoHeader = noHeader;
                column.ScrollColumnData = c;
                column.ScrollCellsData = ScrollTableData.ScrollCell.Where(item => item.ColumnId == columnid).ToList();
                column.MinCellsCount = mMinCellsCount;
                column.GroupHeaderColor = group.HeaderColor;
                column.CellsColors = cellColors;
                column.VisibleCells = mShowRows;
                column.name = "Column ID: " + columnid;

                column.transform.localPosition = position;

                column.HeaderLocalScale = new Vector3(1, headerHeight, 1);

                // All properties are set before this call. Hooks that use header and columnCells
                // are attached only after it.
                column.Rebuild();
                position.x += localWidth[i] * 0.5f;
                i++;

                // As with groups, handlers are attached once per column.
                if (mHooked.Add(column))
                {
                    column.columnCells.PointerDrag += onAnyColumnMouseDragEvent;
                    column.columnCells.PointerUp += onAnyColumnMouseUpEvent;
                    column.columnCells.PointerUp += column.OnCellsMouseUpEvent;
                    column.columnCells.PointerDown += column.OnCellsMouseDownEvent;
                    column.header.NameBox.PointerUp += column.OnHeaderNameMouseUpEvent;
                    column.header.ValueObjects.ForEach(item => { item.PointerUp += column.OnHeaderValueMouseUpEvent; });
                    column.header.InfoBoxes.ForEach(item => { item.PointerUp += column.OnHeaderInfoMouseUpEvent; });
                    column.columnCells.scrollUp.PointerUp += OnScrollCollidersArrowsUp;
                    column.columnCells.scrollDown.PointerUp += OnScrollCollidersArrowsUp;
                    column.columnCells.scrollUp.PointerDown += onScrollColliderArrowUpDown;
                    column.columnCells.scrollDown.PointerDown += onScrollColliderArrowDownDown;
                }
            });
        }
        #endregion
        #region Selection
        private void PlaceCellsSelection(int cellNum)
        {
            // Example: cell height 0.1, shift 0.05 and cellNum 3 give 0.5 - (0.5 - 0.05) = 0.05.
            // The same offset is applied in every column.
            float yOffset = 0.5f - ((cellLocals.cellLocalHeight * (cellNum + 2)) - cellLocals.cellsShift);

            foreach (Column column in mColumns)
            {
                column.columnCells.cellSelection.transform.localPosition = new Vector3(0, yOffset, 0);
            }
        }
        #endregion
    }
}
