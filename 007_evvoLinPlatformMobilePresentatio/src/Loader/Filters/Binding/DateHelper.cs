/*
 * String-in, string-out date arithmetic: each method parses with the given pattern and a new
 * DateTimeFormatInfo, and returns text or a number.
 */
using System;
using System.Globalization;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters.Binding
{
    public class DateHelper
    {
        public string CurrentDate(string pattern)
        {
            // Formats with the current culture, while the other methods parse with a fresh
            // DateTimeFormatInfo.
            return DateTime.Now.ToString(pattern);
        }

        public string AddSeconds(string date, string pattern, int count)
        {
            DateTime dt = DateTime.ParseExact(date, pattern, new DateTimeFormatInfo());
            dt = dt.AddSeconds(count);
            return dt.ToString(pattern);
        }

        public string AddDay(string date, string pattern, int count)
        {
            DateTime dt = DateTime.ParseExact(date, pattern, new DateTimeFormatInfo());
            dt = dt.AddDays(count);
            return dt.ToString(pattern);
        }

        public int DaysBetween(string date1, string date2, string pattern)
        {
            DateTime dt1 = DateTime.ParseExact(date1, pattern, new DateTimeFormatInfo());
            DateTime dt2 = DateTime.ParseExact(date2, pattern, new DateTimeFormatInfo());
            // Subtracts date2 from date1, so a later date1 gives a positive count; Convert.ToInt32
            // rounds to nearest with ties to even, so 36 hours gives 2 and 60 hours also gives 2.
            double day = (dt1 - dt2).TotalDays;
            return Convert.ToInt32(day);
        }

        public int SecondsBetween(string date1, string date2, string pattern)
        {
            DateTime dt1 = DateTime.ParseExact(date1, pattern, new DateTimeFormatInfo());
            DateTime dt2 = DateTime.ParseExact(date2, pattern, new DateTimeFormatInfo());
            // Opposite order: date2 minus date1, so a later date2 is positive.
            double sec = (dt2 - dt1).TotalSeconds;
            return Convert.ToInt32(sec);
        }

        public string FormatDate(string date, string pattern, string resultPattern)
        {
            DateTime dt = DateTime.ParseExact(date, pattern, new DateTimeFormatInfo());
            return dt.ToString(resultPattern);
        }

        public bool isDateInDayOfWeek(string date, string pattern, string daynumber)
        {
            // daynumber uses DayOfWeek numbering, 0 for Sunday through 6 for Saturday.
            DayOfWeek dayOfWeek = (DayOfWeek) Convert.ToInt32(daynumber);
            return DateTime.ParseExact(date, pattern, new DateTimeFormatInfo()).DayOfWeek == dayOfWeek;
        }
    }
}
