/*
 * Lays out one scrollable table column inside the column's unit square: a stack of Cell objects
 * under a scrolling parent, a background box, a selection plane and two scroll arrows.
 * RebuildLocal derives the row height and scroll range from the layout, matches existing cells to
 * rows by RowId, creates the missing ones and rebuilds each. Drag and arrow input send scroll
 * deltas, together with the range maxMove, to updateScrollTargetDelegate. Each frame, Update hands
 * cellsParent to updateScrollPositionDelegate, so whoever sets those two delegates performs the
 * actual scrolling. A click raises the event of the row under the pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;

namespace RatingTableElements {
    public class Column : RatingTableElement {
        /// <summary>
        /// Scroll delta sent every frame while an arrow is held, in column-local units. The up
        /// arrow sends its negative.
        /// </summary>
        private float arrowMovingSpeed = 0.15f;
        /// <summary>
        /// Largest scroll offset, equal to the height of the rows that don't fit. It is recomputed
        /// on every rebuild.
        /// </summary>
        private float maxMove = 1f;
        /// <summary>
        /// Local y of the last drag event. Zero marks no drag in progress, and pointer up resets
        /// it.
        /// </summary>
        private float movingUpdateY;
        /// <summary>
        /// Current per-frame arrow delta: 0, +arrowMovingSpeed or -arrowMovingSpeed.
        /// </summary>
        private float arrowMovingUpdate;
        /// <summary>
        /// maxMove from the previous rebuild. The scroll target is notified only when the range
        /// changes.
        /// </summary>
        private float maxMovePrevious;
        private System.Collections.Generic.List<Cell> cells = new System.Collections.Generic.List<Cell>();
        /// <summary>
        /// Height of one row as a fraction of the column's height.
        /// </summary>
        private float cellLocalHeight;

        /// <summary>
        /// The no-op defaults keep Update and the input handlers callable before the owner wires in
        /// scrolling.
        /// </summary>
        private System.Action<float, float> updateScrollTargetDelegate = (x, y) => { };
        private System.Action<GameObject> updateScrollPositionDelegate = (x) => { };

        private GameObject cellsParent;
        private Collider elementCollider;
        private GameObject columnBoxModel;
        private GameObject cellSelectionModel;
        private Material columnBoxMaterial;

        private GameObject arrowUpContainer;
        private GameObject arrowDownContainer;
        private GameObject arrowUpModel;
        private GameObject arrowDownModel;

        #region public actions

        public System.Action<float, float> UpdateScrollTargetDelegate {
            set { updateScrollTargetDelegate = value; }
        }

        public System.Action<GameObject> UpdateScrollPositionDelegate {
            set { updateScrollPositionDelegate = value; }
        }

        #endregion

        /// <summary>
        /// cellsParent and both arrow containers must exist before Update or OnDestroy run, because
        /// those methods use them without null checks.
        /// </summary>
        protected override void RebuildLocal ()
        {
            var layoutColumn = (RatingTableColumn)LayoutElement;

            var oddRowColor = layoutColumn.OddRowColorARGB.ToColor();
            var evenRowColor = layoutColumn.EvenRowColorARGB.ToColor();

            // Example: with VizibleCount 4 the row height is 0.2. That fits four full rows plus
            // one row split across the top and bottom edges.
            cellLocalHeight = 1f / (layoutColumn.VizibleCount + 1f); //здесь +1 это перекрытие

            // Example: with 10 rows and 4 visible, maxMove = 0.2 × 6 = 1.2. With 3 rows, Max
            // clamps the range to 0.
            maxMove = cellLocalHeight * Mathf.Max(layoutColumn.Cell.Count - layoutColumn.VizibleCount, 0);

            // The collider and its three input handlers are added on the first rebuild only. Later
            // rebuilds reuse them.
            if (!initialized) {
                elementCollider = this.gameObject.AddComponent<BoxCollider>();
                InputMaster.Instance.AddPointDragEventHandler(elementCollider, OnColumnPointerDrag);
                InputMaster.Instance.AddPointUpEventHandler(elementCollider, OnColumnMouseUp);
                InputMaster.Instance.AddPointClickEventHandler(elementCollider, OnColumnPointerClick);
            }

            (elementCollider as BoxCollider).center = new Vector3(0, 0, 0.45f);
            (elementCollider as BoxCollider).size = new Vector3(1, 1, 0.1f);


            // Парент для ячеек. Он будет скроллится.
            if (cellsParent == null) {
                // Created once at the column origin with unit scale, so cell positions below are
                // in the column's own units.
                cellsParent = new GameObject("CellsParent");
                cellsParent.SetParent(this.transform);
                cellsParent.transform.localPosition = Vector3.zero;
                cellsParent.transform.localScale = Vector3.one;
            }

            // Passes the negated current offset as the delta along with the new range.
            if (maxMove != maxMovePrevious)
                updateScrollTargetDelegate(-cellsParent.transform.localPosition.y, maxMove);

            // Удаляем несуществующие ячейки.
            var rejectedCells = from item in cells where !(from cell in layoutColumn.Cell select cell.RowId).Contains(item.RowId) select item;
            // The deferred query runs again for both ForEach and RemoveAll. Placeholder ids such
            // as "empty-1" never match a layout row, so placeholders are removed here too and the
            // loop below creates them again.
            rejectedCells.ForEach(item => Destroy(item.gameObject));
            cells.RemoveAll(item => rejectedCells.Contains(item));

            // At least VizibleCount rows are laid out, so a short list is padded with empty
            // placeholders.
            var totalItemsCount = layoutColumn.Cell.Count > layoutColumn.VizibleCount ? layoutColumn.Cell.Count : layoutColumn.VizibleCount;

            // The index runs from -1 to totalItemsCount inclusive, which gives one spare row above
            // and one below. That makes totalItemsCount + 2 cells.
            for (var i = -1; i <= totalItemsCount; i++)
            {
                RatingTableCell layoutCell = null;

                // Rows without layout data keep this placeholder id and a null layoutCell.
                var cellRowId = "empty" + i;

                if (i > -1 && i <layoutColumn.Cell.Count)
                {
                    layoutCell = layoutColumn.Cell[i];
                    cellRowId = layoutCell.RowId;
                }

                // The existing Cell with this row id is reused, so its child objects survive the
                // rebuild.
                var cell = cells.FirstOrDefault( item => item.RowId == cellRowId );

                if(!cell)
                {
                    cell = new GameObject("Cell:" + cellRowId).AddComponent<Cell>();
                    cell.RowId = cellRowId;
                    cell.gameObject.SetParent(cellsParent);
                    cells.Add(cell);
                }

                // Simplifies to 0.5 - h - h·i. With h = 0.2, row -1 is centred on the top edge at
                // 0.5, row 0 at 0.3 and row 1 at 0.1.
                var pos = 0.5f - cellLocalHeight * 0.5f - (cellLocalHeight * 0.5f + cellLocalHeight * i);

                cell.transform.localPosition = new Vector3(0, pos, 0);
                cell.transform.localScale = new Vector3(1, cellLocalHeight, 1);

                cell.layoutCell = layoutCell;
                cell.layoutCellStyle = layoutColumn.CellStyle;

                cell.Bounds = elementCollider.bounds;
                // C# keeps the sign of the dividend, so i = -1 gives -1 % 2 == -1 and the spare
                // top row takes the odd colour.
                cell.CellColor = i % 2 == 0 ? evenRowColor : oddRowColor;

                cell.VolumetricCellPrefab = Prefabs.VolumetricCell;
                cell.VisualType = layoutColumn.CellStyle.CellsType;

                // Both hiding tests measure the cell centre in column space. With h = 0.2, text
                // shows while |y| < 0.35, so the edge rows at ±0.5 have no text. Models stay
                // visible while |y| < 0.6. Each closure captures this iteration's cell, because
                // cell is declared inside the loop body.
                cell.TextHiddingDelegate = (TextMesh tm) => tm.GetComponent<Renderer>().enabled = Mathf.Abs(transform.InverseTransformPoint(cell.transform.position).y) < 0.5f - cellLocalHeight * 0.75f;

                // Скрываем ячейки выходящие за пределы области колонки.
                cell.ModelHiddingDelegate = (GameObject m) => m.GetComponent<Renderer>().enabled = Mathf.Abs(transform.InverseTransformPoint(cell.transform.position).y) < 0.5f + cellLocalHeight * 0.5f;

                // Called only after every property is set, because Rebuild reads them directly.
                cell.Rebuild();
            }

            // Создаём темную плашку колонки
            if(layoutColumn.CellStyle.CellsType == RatingTableCellType.TableEmbedded) {
                if (columnBoxModel == null) {
                    // Reading renderer.material gives the box its own material instance. That
                    // instance is kept as columnBoxMaterial for SetColumnSelection.
                    columnBoxModel = (GameObject)Instantiate (Prefabs.ColumnBox);

                    var renderer = columnBoxModel.GetComponent<Renderer> ();
                    var mat = renderer.material;

                    columnBoxMaterial = columnBoxModel.GetComponent<Renderer> ().sharedMaterial;

                    columnBoxModel.SetParent (this.transform);
                }

                columnBoxModel.transform.localPosition = new Vector3 (0, 0, 0.5f);
                columnBoxModel.transform.localScale = new Vector3 (1, 1, 6);
            } else {
                if(columnBoxModel != null)
                    Destroy(columnBoxModel.gameObject);
            }

            // Plane выделенной ячейки.
            if (cellSelectionModel == null) {
                // Created once, hidden until SetCellSelection finds a row. It lives under
                // cellsParent, so it scrolls with the cells. Its height comes from the rebuild
                // that creates it.
                cellSelectionModel = (GameObject)Instantiate (Prefabs.CellSelection);

                cellSelectionModel.SetParent (cellsParent);

                cellSelectionModel.SetActive (false);

                cellSelectionModel.transform.localPosition = Vector3.zero;
                cellSelectionModel.transform.localScale = new Vector3(1, cellLocalHeight, 5);
            }

            // Стрелочки
            {
                // The up container gets a BoxCollider and pointer handlers. Its arrow model stays
                // unparented until the style branch below.
                if(arrowUpContainer == null) {
                    arrowUpContainer = new GameObject("ArrowContainer");
                    arrowUpContainer.AddComponent<BoxCollider>();
                    arrowUpContainer.SetParent(this.transform);

                    arrowUpModel = (GameObject)Instantiate (Prefabs.ScrollArrow);

                    InputMaster.Instance.AddPointDownEventHandler(arrowUpContainer.GetComponent<Collider>(), OnArrowUpPointerDown);
                    InputMaster.Instance.AddPointUpEventHandler(arrowUpContainer.GetComponent<Collider>(), OnArrowPointerUp);
                }

                if(arrowDownContainer == null) {
                    // The clone is made before the up arrow model is parented, so it copies only
                    // the container and its collider. The down arrow gets its own model and
                    // handlers.
                    arrowDownContainer = (GameObject)Instantiate (arrowUpContainer);
                    arrowDownContainer.SetParent(this.transform);

                    arrowDownModel = (GameObject)Instantiate (Prefabs.ScrollArrow);

                    InputMaster.Instance.AddPointDownEventHandler(arrowDownContainer.GetComponent<Collider>(), OnArrowDownPointerDown);
                    InputMaster.Instance.AddPointUpEventHandler(arrowDownContainer.GetComponent<Collider>(), OnArrowPointerUp);
                }

                // Example: with h = 0.2 each arrow band is 0.1 high and centred at ±0.45, covering
                // 0.4..0.5 at the top and the mirror band at the bottom.
                var arrowPosOffset = 0.5f - cellLocalHeight * 0.25f;

                if(layoutColumn.CellStyle.CellsType == RatingTableCellType.TableEmbedded) {
                    arrowUpContainer.transform.localScale = new Vector3(1, cellLocalHeight * 0.5f, 0.3f);
                    arrowDownContainer.transform.localScale = arrowUpContainer.transform.localScale;

                    arrowUpContainer.transform.localPosition = new Vector3(0, arrowPosOffset, 0.35f);
                    arrowDownContainer.transform.localPosition = new Vector3(0, -arrowPosOffset, 0.35f);

                    arrowDownModel.SetParent (arrowDownContainer);
                    arrowDownModel.transform.localPosition = new Vector3(0, 0, 0.5f);

                    arrowUpModel.SetParent (arrowUpContainer);
                    arrowUpModel.transform.localPosition = arrowDownModel.transform.localPosition;

                } else if(layoutColumn.CellStyle.CellsType == RatingTableCellType.TableVolumetric) {
                    arrowUpContainer.transform.localScale = new Vector3(1, cellLocalHeight * 0.5f, 1);
                    arrowDownContainer.transform.localScale = arrowUpContainer.transform.localScale;

                    arrowUpContainer.transform.localPosition = new Vector3(0, arrowPosOffset, 0);
                    arrowDownContainer.transform.localPosition = new Vector3(0, -arrowPosOffset, 0);

                    arrowDownModel.SetParent (arrowDownContainer);
                    arrowDownModel.transform.localPosition = new Vector3(0, 0, -0.5f);

                    arrowUpModel.SetParent (arrowUpContainer);
                    arrowUpModel.transform.localPosition = arrowDownModel.transform.localPosition;
                }

                // The down arrow is the same model turned 180 degrees about z.
                arrowDownModel.transform.localRotation = Quaternion.Euler(0, 0, 180);

                // Почитаем глобальный scale контрола. В зависисмости от пропорций экрана вносим поправки, чтобы он выглядел квадратом.
                var scaler = (Vector3)(arrowUpContainer.transform.localToWorldMatrix * Vector3.one);

                // The longer world axis is shrunk to match the shorter one. Example: a world
                // vector of (2, 0.5) gives a ratio of 4 and a model scale of (0.25, 1, 1), which
                // is 0.5 × 0.5 in world units.
                var axisRatio = scaler.x / scaler.y;

                var scale = Vector3.one;

                if(axisRatio > 1)
                    scale = new Vector3(1f / axisRatio, 1, 1);
                else
                    scale = new Vector3(1, axisRatio, 1);

                arrowUpModel.transform.localScale = scale;
                arrowDownModel.transform.localScale = scale;

                // Renamed on every rebuild. Otherwise the clone would keep the name Unity gives
                // copies, "ArrowContainer(Clone)".
                arrowUpContainer.name = "ArrowUpContainer";
                arrowDownContainer.name = "ArrowDownContainer";
            }

            // Saved after the range check, so the next rebuild compares against this value.
            maxMovePrevious = maxMove;

            // Applies scrolling and visibility immediately instead of waiting for the next frame.
            Update();
        }

        /// <summary>
        /// Does nothing until an embedded rebuild has created the box material. The shader float
        /// switches between 0.6 and 0.01.
        /// </summary>
        public void SetColumnSelection(bool value)
        {
            if(columnBoxMaterial)
                columnBoxMaterial.SetFloat("_SelectionStrength", value ? 0.6f : 0.01f);
        }

        /// <summary>
        /// Moves the plane to the row's y inside the scrolling parent. A row id that matches no
        /// cell hides the plane.
        /// </summary>
        public void SetCellSelection(string rowId)
        {
            if(cellSelectionModel) {
                var cell = cells.FirstOrDefault(item => item.RowId == rowId);

                if(cell) {
                    var yPos = cell.transform.localPosition.y;
                    var pos = cellSelectionModel.transform.localPosition;
                    pos.y = yPos;
                    cellSelectionModel.transform.localPosition = pos;
                    cellSelectionModel.SetActive(true);
                }
                else {
                    cellSelectionModel.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Example: with h = 0.2, the row at index 6 sits at -0.9. From offset 0 the delta is 0.5 +
        /// 0.9 - 0 - 0.2 = 1.2, which brings the row to 0.3, the top visible slot. An unknown id
        /// uses pos 0.5.
        /// </summary>
        public void FocusOnRow(string rowId) {
            var pos = 0.5f;

            var cell = cells.FirstOrDefault(item => item.RowId == rowId);

            if(cell) {
                pos = cell.transform.localPosition.y;
            }

            var deltaMove = 0.5f - pos - cellsParent.transform.localPosition.y - cellLocalHeight;

            updateScrollTargetDelegate(deltaMove, maxMove);
        }

        /// <summary>
        /// Both positions are bucketed as floor((y + (h + 1)/2) / h). With h = 0.2, the cell at 0.3
        /// and hits from 0.2 to just under 0.4 all give bucket 4. Placeholders have no matching
        /// layout cell, so clicking them raises nothing.
        /// </summary>
        void OnColumnPointerClick (Collider col, InputMaster.PointerClickArgs args)
        {
            var hitLocalPos = cellsParent.transform.InverseTransformPoint (args.HitPoint).y;
            var selectedCell = cells.FirstOrDefault (item => Mathf.Floor((item.transform.localPosition.y + (cellLocalHeight + 1f) * 0.5f) / cellLocalHeight) == Mathf.Floor ((hitLocalPos + (cellLocalHeight + 1f) * 0.5f) / cellLocalHeight));

            if (selectedCell && eventRaiserDelegate != null) {
                var cell = (LayoutElement as RatingTableColumn).Cell.FirstOrDefault (item => item.RowId == selectedCell.RowId);

                if (cell != null)
                    eventRaiserDelegate (cell.Event);
            }
        }

        /// <summary>
        /// The first event of a drag yields a delta of 0, because movingUpdateY is seeded with the
        /// current y. Later events send the change since the previous event.
        /// </summary>
        void OnColumnPointerDrag (Collider col, InputMaster.PointerDragArgs args)
        {
            var pos = args.HitPoint;
            pos = transform.InverseTransformPoint(pos);

            if(movingUpdateY == 0)
                movingUpdateY = pos.y;

            var delta = 0f;

            delta = pos.y- movingUpdateY;

            updateScrollTargetDelegate(delta, maxMove);

            movingUpdateY = pos.y;
        }

        void OnArrowPointerUp (Collider col, InputMaster.PointerUpArgs args)
        {
            arrowMovingUpdate = 0;
        }

        /// <summary>
        /// Up sends negative deltas and down sends positive ones. Pointer up on either arrow stops
        /// the motion.
        /// </summary>
        void OnArrowUpPointerDown (Collider col, InputMaster.PointerDownArgs args)
        {
            arrowMovingUpdate = -arrowMovingSpeed;
        }

        void OnArrowDownPointerDown (Collider col, InputMaster.PointerDownArgs args)
        {
            arrowMovingUpdate = arrowMovingSpeed;
        }

        void OnColumnMouseUp (Collider col, InputMaster.PointerUpArgs args)
        {
            movingUpdateY = 0;
        }

        /// <summary>
        /// Runs every frame and after each rebuild. Example: with h = 0.2 and maxMove = 1.2, the up
        /// arrow appears once the offset passes 0.2, and the down arrow hides once it reaches 1.0.
        /// </summary>
        void Update()
        {
            updateScrollPositionDelegate(cellsParent);

            updateScrollTargetDelegate(arrowMovingUpdate, maxMove);

            if(cellSelectionModel)
                cellSelectionModel.GetComponent<Renderer>().enabled = Mathf.Abs(transform.InverseTransformPoint(cellSelectionModel.transform.position).y) < 0.5f + cellLocalHeight * 0.5f;

            if (arrowUpModel) {
                arrowUpModel.GetComponent<Renderer>().enabled = cellsParent.transform.localPosition.y > cellLocalHeight;
            }

            if (arrowDownModel) {
                arrowDownModel.GetComponent<Renderer>().enabled = cellsParent.transform.localPosition.y < maxMove - cellLocalHeight;
            }
        }

        /// <summary>
        /// Removes the drag, up and click handlers from the column collider, and the down and up
        /// handlers from both arrow colliders.
        /// </summary>
        void OnDestroy()
        {
            InputMaster.Instance.RemovePointDragHandler(elementCollider);
            InputMaster.Instance.RemovePointUpHandler(elementCollider);
            InputMaster.Instance.RemovePointClickHandler(elementCollider);
            InputMaster.Instance.RemovePointDownHandler(arrowDownContainer.GetComponent<Collider>());
            InputMaster.Instance.RemovePointDownHandler(arrowUpContainer.GetComponent<Collider>());
            InputMaster.Instance.RemovePointUpHandler(arrowDownContainer.GetComponent<Collider>());
            InputMaster.Instance.RemovePointUpHandler(arrowUpContainer.GetComponent<Collider>());
        }
    }
}
