/*
 * Builds the header above a group of columns from ScrollColumnGroup data and forwards clicks on it
 * to the table with the group itself. RebuildHeader creates the header child on its first call and
 * refreshes its text, colors, scale and position on every call. HeaderScale, table and
 * ColumnGroupData must therefore be set before calling it.
 */
using System.Linq;
using ScrollTable;
using static InputMaster;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

namespace ScrollTable
{
	public class ColumnGroup : MonoBehaviour
	{
		public ScrollColumnGroup ColumnGroupData {get; set;}
		public string GroupID { get { return ColumnGroupData.GroupId; } }

		public Vector3 HeaderScale {get;set;}
        public Color HeaderColor { get { return ColumnGroupData.Header.ColorARGB.ToColor(); } }
		public Color HeaderValueColor { get { return ColumnGroupData.Header.ValueColorARGB.ToColor(); } }

		public Table table { get ; set; }
		public Header header { get; private set; }

		public void RebuildHeader()
		{
			if (header == null) 
			{
				header = new GameObject("Header").AddComponent<Header>();
				header.transform.parent = this.transform;
				header.table = table;
			}
			
			header.transform.localScale = HeaderScale;
			header.Name = string.IsNullOrEmpty(ColumnGroupData.Header.Title) ? string.Empty : ColumnGroupData.Header.Title;
			header.Values = string.IsNullOrEmpty(ColumnGroupData.Header.Value)?new System.Collections.Generic.List<string>():ColumnGroupData.Header.Value.Split(new []{";"}, System.StringSplitOptions.RemoveEmptyEntries).ToList();
			header.Info = string.IsNullOrEmpty(ColumnGroupData.Header.Info) ? string.Empty : ColumnGroupData.Header.Info;
			// Missing fields get defaults here: an empty name and info, an overlap of "0%", and a
			// white highlight.
			header.NameOverlap = string.IsNullOrEmpty(ColumnGroupData.Header.HeaderNameOverlap) ? "0%" : ColumnGroupData.Header.HeaderNameOverlap;
			header.Highlighted = ColumnGroupData.Header.Highlighted;
			var highlightColor = ColumnGroupData.Header.HighlightColor.ToColor();
			header.HighlightColor = highlightColor != Color.clear ? highlightColor : Color.white;
			header.Rebuild();
			header.transform.localPosition = new Vector3(0, (1f-HeaderScale.y)*0.5f, 0);
			// Unlike a column, the group takes its header color straight from the data with no
			// fallback; only the value color falls back to it when clear.
			header.Color = HeaderColor;
            header.ValueColor = HeaderValueColor != Color.clear ? HeaderValueColor : HeaderColor;
            // A group without a title hides its header.
            header.transform.gameObject.SetActive(header.Name != string.Empty);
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
	}
}
