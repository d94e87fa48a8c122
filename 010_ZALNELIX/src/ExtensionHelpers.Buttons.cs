using System;

// The buttons' part of the product's extension helpers (buttons, inputs, calendar).
public static partial class ExtensionHelpers
{
    /// <summary>
    /// The calendar panel calls CalendarControlScript's week start as an extension of DateTime.
    /// </summary>
    public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
    {
        return CalendarControlScript.StartOfWeek(dt, startOfWeek);
    }
}
