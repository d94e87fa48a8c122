/*
 * Extension helpers for merging Unity bounds, mapping colour indices and model colour values to
 * names and Unity colours, and parsing percentage strings such as "25%" into fractions.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class StaticHelpers
{
    public static Bounds EncapsulateBounds(this IEnumerable<Bounds> bounds)
    {
        // An empty sequence yields zero-sized bounds at the origin instead of Aggregate throwing;
        // the sequence is enumerated twice.
        if (bounds.Any())
        {
            return bounds
                .Aggregate((bounds1, bounds2) =>
                    {
                        // Bounds is a struct, so the accumulator is a copy that grows to contain
                        // each next element and is passed on as the running result.
                        bounds1.Encapsulate(bounds2);
                        return bounds1;
                    });
        }

        return new Bounds(Vector3.zero, Vector3.zero);
    }

    public static string GetColorName(this int colorIndex)
    {

        // Unlisted indices, 5 and 6 among them, fall back to "Gray", the same as 0.
        switch (colorIndex)
        {
            case 0:
                return "Gray";

            case 1:
                return "Red";

            case 2:
                return "Yellow";

            case 3:
                return "Green";

            case 4:
                return "Crimson";

            case 7:
                return "White";

            default:
                return "Gray";
        }
    }

    public static Color GetColorFromEnum(this evvoLin.Platform.Entity.Color colorEnum)
    {
        switch (colorEnum)
        {
            case evvoLin.Platform.Entity.Color.Crimson: return new Color32(220, 20, 60, 255);
            case evvoLin.Platform.Entity.Color.CrimsonAlert: return new Color32(190, 0, 50, 255);
            case evvoLin.Platform.Entity.Color.CrimsonWarning: return new Color32(228, 208, 10, 255);
            case evvoLin.Platform.Entity.Color.DarkGray: return new Color32(84, 84, 84, 255);
            case evvoLin.Platform.Entity.Color.Gray: return new Color32(169, 169, 169, 255);
            case evvoLin.Platform.Entity.Color.Green: return new Color32(50, 205, 50, 255);
            case evvoLin.Platform.Entity.Color.GreenInverted: return new Color32(0, 100, 0, 255);
            case evvoLin.Platform.Entity.Color.HighlightGray: return new Color32(128, 128, 128, 255);
            case evvoLin.Platform.Entity.Color.GreenOk: return new Color32(0, 128, 0, 255);
            case evvoLin.Platform.Entity.Color.RedAlert: return new Color32(255, 0, 0, 255);
            case evvoLin.Platform.Entity.Color.Transparent: return new Color32(0, 0, 0, 0);
            case evvoLin.Platform.Entity.Color.VinousRed: return new Color32(128, 0, 37, 255);
            case evvoLin.Platform.Entity.Color.White: return new Color32(255, 255, 255, 255);
            case evvoLin.Platform.Entity.Color.Yellow: return new Color32(255, 255, 0, 255);

            case evvoLin.Platform.Entity.Color.Violet: return new Color32(150, 120, 255, 255);
            case evvoLin.Platform.Entity.Color.LightViolet: return new Color32(190, 160, 255, 255);
            case evvoLin.Platform.Entity.Color.LightVioletWhite: return new Color32(245, 200, 255, 255);
            case evvoLin.Platform.Entity.Color.RedCrimson: return new Color32(230, 32, 32, 255);

            case evvoLin.Platform.Entity.Color.Cyan: return new Color32(0, 255, 255, 255);
            case evvoLin.Platform.Entity.Color.LightBlue: return new Color32(64, 64, 255, 255);
            case evvoLin.Platform.Entity.Color.Orange: return new Color32(255, 108, 19, 255);
            case evvoLin.Platform.Entity.Color.Black: return new Color32(0, 0, 0, 255);

        }

        // Model colours without a case get opaque magenta.
        return new Color32(255, 0, 255, 255);
    }

    /// <summary>
    /// Пытается получить число с плавающей точкой из значения типа "25%".
    /// </summary>
    /// <param name="stringPercent">Строковое значение.</param>
    /// <param name="floatPercent">Найденное число.</param>
    /// <returns>true, если проценты успешно разобраны и получено число floatPercent; в противном случае - false.</returns>
    public static bool PercentToFloat(this string stringPercent, out float floatPercent)
    {
        if (string.IsNullOrEmpty(stringPercent))
        {
            floatPercent = 0f;
            return false;
        }

        // The '%' must be the string's only percent sign and its last character; "2%5%" fails
        // because its first '%' sits at index 1, not 3.
        var lenPercent = stringPercent.Length - 1;

        var idx = stringPercent.IndexOf('%');

        if (idx != lenPercent)
        {
            floatPercent = 0f;
            return false;
        }

        // Parsed with the invariant culture, so "12.5%" gives 0.125; "%" alone leaves an empty
        // number and fails, with TryParse setting the result to 0.
        if (!float.TryParse(stringPercent.Substring(0, lenPercent), NumberStyles.Float, CultureInfo.InvariantCulture, out floatPercent))
        {
            return false;
        }
        floatPercent = floatPercent / 100f;
        return true;

    }

}
