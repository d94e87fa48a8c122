using System;
using System.Xml.Linq;

namespace PdfProc
{
	/// <summary>
	/// Enum.Parse is case-sensitive here, so the XML alignment values must match these names
	/// exactly.
	/// </summary>
	public enum HorizontalAlign { Left, Center, Right }
	public enum VerticalAlign { Top, Center, Bottom }

	/// <summary>
	/// Cell desc.
	/// </summary>
	internal class CellDesc
	{
		/// <summary>
		/// Gets the row.
		/// </summary>
		/// <value>The row.</value>
		public int Row { get; private set; }

		/// <summary>
		/// Gets the column.
		/// </summary>
		/// <value>The column.</value>
		public int Column { get; private set; }

		/// <summary>
		/// Gets the row span.
		/// </summary>
		/// <value>The row span.</value>
		public int RowSpan { get; private set; }

		/// <summary>
		/// Gets the column span.
		/// </summary>
		/// <value>The column span.</value>
		public int ColumnSpan { get; private set; }

		/// <summary>
		/// Gets the text.
		/// </summary>
		/// <value>The text.</value>
		public string Text { get; private set; }

		/// <summary>
		/// Gets the text colour.
		/// </summary>
		/// <value>The text colour.</value>
		public ColorARGB TextColour { get; private set; }

		/// <summary>
		/// Gets the vertical alignment.
		/// </summary>
		/// <value>The vertical alignment.</value>
		public VerticalAlign VerticalAlignment { get; private set; }

		/// <summary>
		/// Gets the horizontal alignment.
		/// </summary>
		/// <value>The horizontal alignment.</value>
		public HorizontalAlign HorizontalAlignment { get; private set; }

		/// <summary>
		/// Gets the background colour.
		/// </summary>
		/// <value>The background colour.</value>
		public ColorARGB BackgroundColour { get; private set; }

		/// <summary>
		/// Every attribute is required; a missing one throws NullReferenceException. Row and Column
		/// are zero-based grid indices; RowSpan and ColumnSpan count the rows and columns covered,
		/// so 1 means a single cell. Colours use the "R,G,B" form read by ColorARGB.Parse.
		/// </summary>
		public static CellDesc Parse(XElement elem)
		{
			var res = new CellDesc() {
				Row = int.Parse(elem.Attribute("Row").Value),
				Column = int.Parse(elem.Attribute("Column").Value),
				RowSpan = int.Parse(elem.Attribute("RowSpan").Value),
				ColumnSpan = int.Parse(elem.Attribute("ColumnSpan").Value),
				Text = elem.Attribute("Text").Value,
				TextColour = ColorARGB.Parse(elem.Attribute("TextColour")),
				VerticalAlignment = (VerticalAlign)Enum.Parse(typeof(VerticalAlign), elem.Attribute("VerticalAlignment").Value),
				HorizontalAlignment = (HorizontalAlign)Enum.Parse(typeof(HorizontalAlign), elem.Attribute("HorizontalAlignment").Value),
				BackgroundColour = ColorARGB.Parse(elem.Attribute("BackgroundColour")),
			};

			return res;
		}

	}
}
