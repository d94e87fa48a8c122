using System;
using System.Xml.Linq;
using System.Globalization;

namespace PdfProc
{
	internal class ColumnDesc
	{
		/// <summary>
		/// Gets or sets the width.
		/// </summary>
		/// <value>The width.</value>
		public double Width { get; set; }

		/// <summary>
		/// Width is a relative weight, not points; the table scales all column weights to share the
		/// available page width.
		/// </summary>
		public static ColumnDesc Parse(XElement elem)
		{
			var res = new ColumnDesc() {
				Width = double.Parse(elem.Attribute("Width").Value, CultureInfo.InvariantCulture),
			};

			return res;
		}
	}
}
