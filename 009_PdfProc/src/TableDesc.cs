using System;
using System.Xml.Linq;
using System.Linq;
using System.Collections.Generic;

namespace PdfProc
{
	/// <summary>
	/// Table desc.
	/// </summary>
	internal class TableDesc
	{
		/// <summary>
		/// Gets the columns.
		/// </summary>
		/// <value>The columns.</value>
		public List<ColumnDesc> Columns { get; private set; }

		/// <summary>
		/// Gets the rows.
		/// </summary>
		/// <value>The rows.</value>
		public List<RowDesc> Rows { get; private set; }

		/// <summary>
		/// Gets the header row count.
		/// </summary>
		/// <value>The header row count.</value>
		public int HeaderRowCount { get; private set; }

		/// <summary>
		/// Gets the cells.
		/// </summary>
		/// <value>The cells.</value>
		public List<CellDesc> Cells { get; private set; }

		/// <summary>
		/// Row and column order follow the order of the definitions in the XML. The first
		/// HeaderRowCount rows are the header that is redrawn at the top of every page. A cell
		/// whose Row or Column lies outside the definitions throws when the table is laid out.
		/// </summary>
		public static TableDesc Parse(XElement elem)
		{
			var res = new TableDesc() {
				Columns = elem.Elements("ColumnDefinition").Select(c => ColumnDesc.Parse(c)).ToList(),
				Rows = elem.Elements("RowDefinition").Select(r => RowDesc.Parse(r)).ToList(),
				HeaderRowCount = int.Parse(elem.Attribute("HeaderRowCount").Value),
				Cells = elem.Elements("Cell").Select(c => CellDesc.Parse(c)).ToList(),
			};

			return res;
		}
	}
}
