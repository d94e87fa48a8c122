/*
 * Converts between DateTime and year-month-day text: parsing uses the given format, invariant
 * culture and allowed whitespace, and formatting pads the year to four digits and the month and
 * day to two.
 */
using System;
using System.Globalization;

using evvoLin.Platform.Entity;

public static class Helper
{
    public static DateTime ParseRDate(this string rdate, string format = "yyyy-MM-dd")
    {
        return
            DateTime.ParseExact(
                rdate, format, CultureInfo.InvariantCulture,
                DateTimeStyles.AllowWhiteSpaces);
    }

    public static string ToRDate(this DateTime obj)
    {
        return String.Format("{0,4:d4}-{1,2:d2}-{2,2:d2}", obj.Year, obj.Month, obj.Day);
    }
}
