/*
 * Lays out the scrollable cell area of one column. It sizes itself under the header and keeps a
 * pivot holding one Cell per visible slot, plus a padding cell at each end. It also places the up
 * and down scroll arrows on its edges. Rebuild must run after table, data, counts, colors and
 * HeaderHeight are set, and its first run creates the pivot, arrows and selection marker. Each
 * frame Update hides the selection marker near the edges, and each cell's hiding delegate fades
 * its text in the same band.
 */
using System.Collections.Generic;
using System.Linq;
using ScrollTable;
using static InputMaster;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

namespace ScrollTable
{
	public class ColumnCells : MonoBehaviour
	{
		private GameObject mColumnBox;
		private Material mColumnBoxMaterial;

		private List<Cell> mAllCells = new List<Cell>();
		private List<Cell> mUsedCells = new List<Cell>();

		private List<GameObject> mTexts = new List<GameObject>();

	    public List<GameObject> texts { get { return mTexts; } }
		public GameObject pivot { get; private set; }
		public List<Cell> UsedCells { get { return mUsedCells; } }

	    public List<ScrollCell> ScrollCellsData { get; set; }
		public int MinCellsCount { get; set; }
		public int FitCount { get; set; }
		public Color color { get; set; }
	    public Color TextColor { get; set; }
		public List<Color> CellsColors { get; set; }
		public float HeaderHeight { get; set; }

		public bool selected { set {ColumnBoxMaterialUpdate(value);} } 
		public GameObject cellSelection {get; private set;}
		public Renderer cellSelectionRenderer {get; private set;}
		public ColumnScroll scrollUp { get; private set; }
		public ColumnScroll scrollDown { get; private set; }

		/// <summary>
		/// Handlers must be added before Start. Start registers the delegate instance held at that
		/// moment, and delegates are immutable, so handlers added later never reach InputMaster.
		/// </summary>
		public event PointDragEventHandler PointerDrag {add{onPointerDragDelegate += value;} remove{onPointerDragDelegate -= value;}}
		public event PointUpEventHandler PointerUp {add{onPointerUpDelegate += value;} remove{onPointerUpDelegate -= value;}}
		public event PointDownEventHandler PointerDown {add{onPointerDownDelegate += value;} remove{onPointerDownDelegate -= value;}}

		private PointDragEventHandler onPointerDragDelegate;
		private PointUpEventHandler onPointerUpDelegate;
		private PointDownEventHandler onPointerDownDelegate;

		private bool initialized = false;

		public Table table { get ; set; }
		public RaitingColumnType ColumnType { get; set; }
		public RaitingCellsStyle CellsStyle { get; set; }

		public void Rebuild()
		{
			var cellModelByCellType = (CellsStyle == RaitingCellsStyle.cell);
			var boxCollider = this.gameObject.GetOrSetComponent<BoxCollider>();
			// The default style gets a thin collider of depth 0.02; other styles get a full unit
			// cube.
			boxCollider.size = (CellsStyle == default(RaitingCellsStyle)) ? new Vector3(1f,1f,0.02f) : new Vector3(1f,1f,1f);
			var parentScale = this.transform.parent.localToWorldMatrix *  new Vector4(1, 1, 1, 0);
			var padding = table.cellsPadding;
			// Multiplying by w=0 vectors applies only scale and rotation. For an unrotated parent
			// of world size 2 by 5, with padding 0.1 and header height 0.5, the area becomes 1.8
			// by 4.4 world units, converted back to local scale.
			this.transform.localScale = this.transform.parent.worldToLocalMatrix * new Vector3(parentScale.x - padding * 2, parentScale.y - padding - HeaderHeight, parentScale.z);
			// Moves the area down by half the header height so it sits directly below the header.
			this.transform.position = this.transform.parent.position - new Vector3(0,HeaderHeight*0.5f,0);

			if (!initialized) 
			{
				pivot = new GameObject("Pivot");
				pivot.transform.parent = this.gameObject.transform;
				pivot.transform.localPosition = Vector3.zero;
				pivot.transform.localScale = Vector3.one;

				scrollUp = new GameObject("ColumnScroll").AddComponent<ColumnScroll>();
				scrollUp.Model = table.scrollArrow;
				scrollUp.transform.parent = this.transform;
				scrollDown = (ColumnScroll)Instantiate(scrollUp);
				scrollDown.transform.parent = this.transform;
				scrollDown.ScrollMode = ColumnScroll.Mode.down;
			}

			var localColor = TextColor != Color.clear ? TextColor : color;
			var localScale = new Vector3(1, table.cellLocals.cellLocalHeight, 1);
			var shiftDownByCell = table.cellLocals.cellsShift;

			// Example: with cell height 0.2 and no shift, the padding cell at index -1 sits at y
			// 0.3, the first data cell at 0.1 and the next at -0.1, each step one cell height
			// lower.
			float currentY = (0.5f - table.cellLocals.cellLocalHeight + shiftDownByCell);

			// At least FitCount slots are drawn even with less data. The loop adds one padding
			// cell before and one after, so MinCellsCount 3 and FitCount 5 give seven cells.
			int cellstToDraw = MinCellsCount>FitCount ? MinCellsCount : FitCount;

			List<Cell> allFiting = new List<Cell>();

			scrollUp.transform.localScale = scrollDown.transform.localScale = Vector3.Scale(localScale,new Vector3(1,1,0.25f));

			scrollUp.Rebuild();
			scrollDown.Rebuild();

			if(!cellModelByCellType){
				if (!mColumnBox)
				{
					mColumnBox = (GameObject)Instantiate(table.columnBox);
					mColumnBox.transform.parent = this.transform;
					mColumnBoxMaterial = mColumnBox.GetComponent<Renderer>().material;
				}

				var boxScale = Vector3.one;
				boxScale.z *= 4;
				mColumnBox.transform.localScale = boxScale;
				mColumnBox.transform.localPosition = Vector3.zero;

				// Only non-cell styles get the column box. With the cell style no material exists,
				// so selection highlighting does nothing.
				ColumnBoxMaterialUpdate(false);
			}

			if (!cellSelection) {
				cellSelection = (GameObject)Instantiate(table.cellSelection);
				cellSelectionRenderer = cellSelection.GetComponent<Renderer>();
				cellSelection.transform.parent = pivot.transform;
			}
			cellSelection.transform.localPosition = new Vector3(0,1,0);
			cellSelection.transform.localScale = new Vector3(1,table.cellLocals.cellLocalHeight,4);
			cellSelectionRenderer.enabled = false;

			var rowIDs = ScrollCellsData.Select(item => item.RowId);
			// Destroys cells whose row id is absent from the data, which normally includes every
			// "empty_" padding cell, so padding cells are recreated on each rebuild. Kept cells
			// stay in mUsedCells, which is why mAllCells can be cleared without destroying them.
			mAllCells.FindAll(c => string.IsNullOrEmpty(rowIDs.FirstOrDefault(id => id == c.rowID))).ForEach(c => Destroy(c.gameObject));
			mUsedCells.RemoveAll(c => string.IsNullOrEmpty(rowIDs.FirstOrDefault(id => id == c.rowID)));
			mTexts.Clear();
			mAllCells.Clear();
			for (int i = -1; i <= cellstToDraw; i++)
			{
				var cellText = string.Empty;
				var rowID = "empty_" + i;
				var highlighted = false;
				var hColor = Color.white;

				if (i > -1 && i < cellstToDraw)
				{
					if (i < ScrollCellsData.Count)
					{
						cellText = string.IsNullOrEmpty(ScrollCellsData[i].Value) ? " " : ScrollCellsData[i].Value;
						rowID = string.IsNullOrEmpty(ScrollCellsData[i].RowId) ? " " : ScrollCellsData[i].RowId;
						highlighted = ScrollCellsData[i].Highlighted;
						var hc = ScrollCellsData[i].HighlightColor.ToColor();
						hColor = hc != Color.clear ? hc : hColor;
					}
				}
				else
				{
					// The two padding indices also put the arrows flush with the top and bottom
					// edges; with the cell style the arrows are pulled 0.5 toward negative z.
					var shift = cellModelByCellType ? -0.5f : 0f;
					if (i < 0)
					{
						scrollUp.transform.localPosition = new Vector3(0, (1f - localScale.y)*0.5f, shift);
					}
					else
					{
						scrollDown.transform.localPosition = new Vector3(0, (1f - localScale.y)*-0.5f, shift);
					}
				}

				var cell = mUsedCells.FirstOrDefault(c => c.rowID == rowID);
				if (cell == null)
				{
					cell = new GameObject("cell ID: " + rowID).AddComponent<Cell>();
					cell.table = table;
					cell.transform.parent = pivot.transform;
					cell.rowID = rowID;
				}

				cell.transform.localScale = localScale;
				cell.ColumnType = ColumnType;
				cell.CellsStyle = CellsStyle;

				cell.MainText = cellText;
				cell.TextColor = localColor;
				cell.CellNum = i + 1;

				cell.CropCollider = boxCollider;
				cell.Highlighted = highlighted;
				cell.HighlightColor = hColor;
				cell.HidingDelegate = () => CellHiding(cell);

				cell.transform.localPosition = new Vector3(0, currentY, 0);
				cell.transform.position -= new Vector3 (0, 0, 1);
				currentY -= localScale.y;

				cell.Rebuild();
				// Alternates between two colors, so CellsColors needs at least two entries. Index
				// -1 and odd indices take the first color; 0 and even indices take the second.
				cell.color = Mathf.Abs(i)%2 == 1 ? CellsColors[0] : CellsColors[1];

				mAllCells.Add(cell);

				// FIND: used cells
				if (rowIDs.Any(item => item == rowID))
				{
					allFiting.Add (cell);
					mTexts.Add(cell.MainTextObject);
				}
			}
			mUsedCells = allFiting;

			initialized = true;
		}

		private void ColumnBoxMaterialUpdate(bool selected)
		{
			if (mColumnBoxMaterial) 
			{
				float strength = 0f;
				if (selected) 
				{
					strength = 0.5f;
				}
				else 
				{
					strength = 0.01f;
				}
				mColumnBoxMaterial.SetFloat("_SelectionStrength",strength);	
			}
		}

		private void UpdateHiding()
		{
			// The selection marker is shown only while it is nearer the center than limit. With
			// FitCount 5, limit is 0.5 - 1/5.5 ≈ 0.318. With FitCount 0 the division gives
			// infinity, so limit is negative infinity and the marker stays hidden.
			float limit = 0.5f - (1f/(float)(FitCount*1.1));
			var localPos = this.transform.InverseTransformPoint(cellSelection.transform.position);
			var insideLimit = Mathf.Abs(localPos.y) < limit;
			cellSelectionRenderer.enabled = insideLimit;
		}

		void CellHiding(Cell cell)
		{
			float limit = 0.5f - (1f/(float)(FitCount*1.1));
			var cellPos = this.transform.InverseTransformPoint(cell.transform.position);
			var cellInside = ( Mathf.Abs(cellPos.y) < limit );
			var modelInside = ( Mathf.Abs(cellPos.y) < limit*1.3f );
			if (cellInside) {
				var invalidLimit = 0.5f - (1f/(float)(FitCount));
				// Alpha is 0 at limit and 1 at 0.5 - 1/FitCount, and it keeps rising toward the
				// center. With FitCount 5 that band runs from 0.300 to 0.318, and a centered cell
				// gets about 17.5.
				var alpha = (limit - Mathf.Abs(cellPos.y))/(limit - invalidLimit);
				cell.textsAlpha = alpha;
			}
			// The model stays visible further out than the text, up to 1.3 times the limit (about
			// 0.414 for FitCount 5).
			cell.ShowModel = modelInside;
			cell.textEnabled = cellInside;
		}
		#region get&del pointer handlers
		void Start(){
			Collider col = this.gameObject.GetComponent<Collider>();
			InputMaster.Instance.AddPointDragEventHandler(col, onPointerDragDelegate);
			InputMaster.Instance.AddPointUpEventHandler(col, onPointerUpDelegate);
			InputMaster.Instance.AddPointDownEventHandler(col, onPointerDownDelegate);
		}
		#endregion

		void Update()
		{
			UpdateHiding();
		}

		void OnDestroy()
		{
			InputMaster.Instance.RemovePointDragHandler(this.gameObject.GetComponent<Collider>());
			InputMaster.Instance.RemovePointUpHandler(this.gameObject.GetComponent<Collider>());
			InputMaster.Instance.RemovePointDownHandler(this.gameObject.GetComponent<Collider>());
		}
	}
}
