using System.Globalization;

namespace LinguaGreco
{
    /// <summary>
    /// Text helper that TableColumnGraphFront calls for its axis labels (written from that caller):
    /// a label that is a number is written with its thousands grouped by spaces and at most the
    /// decimal places the format asks for; any other label is returned as it is.
    /// </summary>
    public static class Text
    {
        public enum LargeFormatType
        {
            /// <summary>At most one decimal place: "1234567.89" gives "1 234 567.9".</summary>
            OnePlace
        }

        private static readonly NumberFormatInfo sFormat = new NumberFormatInfo
        {
            NumberGroupSeparator = " ",
            NumberDecimalSeparator = ".",
            NegativeSign = "-"
        };

        public static string ToLargeFormat(string value, LargeFormatType type)
        {
            double number;
            if (string.IsNullOrEmpty(value) ||
                !double.TryParse(value.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                return value;
            return number.ToString("#,0.#", sFormat);
        }
    }
}
