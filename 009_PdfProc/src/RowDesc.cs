using System;
using System.Xml.Linq;
using System.Globalization;

namespace PdfProc
{
	/// <summary>
	/// Row desc.
	/// </summary>
	internal class RowDesc
	{
		/// <summary>
		/// Gets or sets the height.
		/// </summary>
		/// <value>The height.</value>
		public double Height { get; set; }

		/// <summary>
		/// Height is in points and used as-is; the attribute is required and parsed with invariant
		/// culture, so '.' is the decimal separator.
		/// </summary>
		public static RowDesc Parse(XElement elem)
		{
			var res = new RowDesc() {
				Height = double.Parse(elem.Attribute("Height").Value, CultureInfo.InvariantCulture),
			};

			return res;
		}
	}
}
