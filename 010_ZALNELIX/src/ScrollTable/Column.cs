/*
 * A Unity component that builds and refreshes one table column made of a header child and a cells
 * child, filled from the ScrollColumn and ScrollCell data it holds. Rebuild creates both children
 * on its first call. On every call it copies the header's text, colours and scale, places the
 * header, and hands the data and colours to the cells before rebuilding them. Its pointer handlers
 * pass clicks back to table along with this column.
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
	public class Column : MonoBehaviour
	{
		public string ID { get { return ScrollColumnData.ColumnId; } }
		/// <summary>
		/// Null and empty parent ids both come back as an empty string.
		/// </summary>
		public string ParentId { get { return string.IsNullOrEmpty(ScrollColumnData.ParentId) ? string.Empty : ScrollColumnData.ParentId; } }
		public string GroupID { get { return ScrollColumnData.GroupId; } }

		public ScrollColumn ScrollColumnData { get; set; }
		public List<ScrollCell> ScrollCellsData { get; set; }
		public int MinCellsCount { get; set; }
		public int VisibleCells { get; set; }

		public ColumnCells columnCells { get; private set;}
		public List<GameObject> cellTexts {get; private set;}
		public Header header { get; private set; }

	    public Color GroupHeaderColor { get; set; }
		public List<Color> CellsColors {get; set;}

		private bool initialized = false;

		public bool selected { set { columnCells.selected = value; } }

		public Table table { get ; set; }
		public Vector3 HeaderLocalScale { get; set; }

		public bool NoHeader;

		/// <summary>
		/// ScrollColumnData and table must be set first. table is given to the children only when
		/// they are created, so a later change to it does not reach them.
		/// </summary>
		public void Rebuild()
		{
			if (!initialized) 
			{
				header = new GameObject("Header").AddComponent<Header>();
				header.transform.parent = this.transform;		
				header.table = table;
				columnCells = new GameObject("Cells").AddComponent<ColumnCells>();
				columnCells.transform.parent = this.transform;
				columnCells.table = table;
			}

			header.transform.localScale = HeaderLocalScale;
			header.Name = ScrollColumnData.Header.Title;
			// The value is split on ";" with empty pieces dropped, so "a;;b" gives two values.
			header.Values = string.IsNullOrEmpty(ScrollColumnData.Header.Value)?new List<string>():ScrollColumnData.Header.Value.Split(new []{";"}, System.StringSplitOptions.RemoveEmptyEntries).ToList();
			header.Info = ScrollColumnData.Header.Info;
			header.NameOverlap = ScrollColumnData.Header.HeaderNameOverlap;
			header.Highlighted = ScrollColumnData.Header.Highlighted;
			var highlightColor = ScrollColumnData.Header.HighlightColor.ToColor();
			// Color.clear stands for an unset colour here, so white is used instead.
			header.HighlightColor = highlightColor != Color.clear ? highlightColor : Color.white;
			header.Rebuild();
			var headerColor = ScrollColumnData.Header.ColorARGB.ToColor();
			header.Color = headerColor != Color.clear ? headerColor : this.GroupHeaderColor;
			var headerValueColor = ScrollColumnData.Header.ValueColorARGB.ToColor();
			// If no value colour is given, the applied header colour is used (the group colour
			// when the column gives no header colour).
			header.ValueColor = headerValueColor != Color.clear ? headerValueColor : headerColor != Color.clear ? headerColor : this.GroupHeaderColor;
			// The header is raised by half of its missing height, so a y scale of 0.2 gives an
			// offset of 0.4.
			header.transform.localPosition = new Vector3(0, (1f-header.transform.localScale.y)*0.5f, 0);

			columnCells.ScrollCellsData = this.ScrollCellsData;
			columnCells.MinCellsCount = this.MinCellsCount;
			columnCells.FitCount = this.VisibleCells;
			columnCells.color = headerColor != Color.clear ? headerColor : GroupHeaderColor;
			columnCells.TextColor = ScrollColumnData.TextColorARGB.ToColor();
			columnCells.CellsColors = CellsColors;
			// lossyScale is the world scale, so it reflects the localScale set above.
			columnCells.HeaderHeight = header.transform.lossyScale.y;
			columnCells.ColumnType = ScrollColumnData.RaitingColumnType;
			columnCells.CellsStyle = ScrollColumnData.RaitingCellsStyle;
			columnCells.Rebuild();
			cellTexts = columnCells.texts;

			// The header is still built when NoHeader is set; it is only deactivated.
			header.transform.gameObject.SetActive(!NoHeader);

			initialized = true;
		}

		#region header events
		public void OnHeaderNameMouseUpEvent(Collider col, PointerUpArgs args)
		{
			this.table.ClickedAnyHeaderName(this);
		}
		public void OnHeaderValueMouseUpEvent(Collider col, PointerUpArgs args)
		{
			this.table.ClickedAnyHeaderValue(this);
		}
		public void OnHeaderInfoMouseUpEvent(Collider col, PointerUpArgs args)
		{
			this.table.ClickedAnyHeaderInfo(this);
		}
		#endregion
		#region columnCells events
		/// <summary>
		/// Unlike the header handlers, this passes the column ID and the pointer args too.
		/// </summary>
		public void OnCellsMouseUpEvent(Collider col, PointerUpArgs args)
		{
			this.table.ClickedAnyColumn(this,this.ID, args);
		}
		public void OnCellsMouseDownEvent(Collider col, PointerDownArgs args)
		{
			this.table.MouseDownAnyColumn();
		}
		#endregion
	}
}
