/*
 * Draws a legend cell whose background is one of nine skins, chosen by transparency, light or
 * dark, and which bottom corners are rounded. SetBackground creates the image when first called
 * and picks the skin. OnSetupView only resizes and places that image, so SetBackground must have
 * run before setup.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;

public class BoxLegendCellControlScript : ControlElementView<BoxLegendCellControl>
{
    /// <summary>
    /// A row of the skin table. A null flag matches either value, and the first matching row wins.
    /// </summary>
    private struct CellBackground
    {
        // true - прозрачный фон
        public bool? IsTransparent;
        // true - темный фон
        public bool? IsDark;
        // true - левый нижний угол закруглен
        public bool? IsLeft;
        // true - правый нижний угол закруглен
        public bool? IsRight;
        // наименование скина закрашивающего фон ячейки
        public string SkinName;
        public CellBackground(bool? isTransparent, bool? isDark, bool? isLeft, bool? isRight, string skinName)
        {
            IsTransparent = isTransparent;
            IsDark = isDark;
            IsLeft = isLeft;
            IsRight = isRight;
            SkinName = skinName;
        }

        /// <summary>
        /// Row order matters. The first row catches every transparent request, whatever the other
        /// flags, and returns an empty skin name. Each of the eight opaque combinations matches
        /// exactly one later row, so a lookup never falls through to the default.
        /// </summary>
        private static List<CellBackground> mCellBackgrounds = new List<CellBackground> {
            new CellBackground(true, null, null, null, string.Empty),
            new CellBackground(false, true, true, true, "ZALNELIX_BoxLegend_CellDarkLeftRight"),
            new CellBackground(false, true, true, false, "ZALNELIX_BoxLegend_CellDarkLeft"),
            new CellBackground(false, true, false, true, "ZALNELIX_BoxLegend_CellDarkRight"),
            new CellBackground(false, true, false, false, "ZALNELIX_BoxLegend_CellDark"),

            new CellBackground(false, false, true, true, "ZALNELIX_BoxLegend_CellLightLeftRight"),
            new CellBackground(false, false, true, false, "ZALNELIX_BoxLegend_CellLightLeft"),
            new CellBackground(false, false, false, true, "ZALNELIX_BoxLegend_CellLightRight"),
            new CellBackground(false, false, false, false, "ZALNELIX_BoxLegend_CellLight"),
        };

        /// <summary>
        /// Example for (false, true, false, true): row 0 fails on transparency, row 1 and row 2
        /// fail on isLeft, and row 3 matches, giving "ZALNELIX_BoxLegend_CellDarkRight".
        /// </summary>
        public static string GetBackgroundSkin(bool isTransparent, bool isDark, bool isLeft, bool isRight)
        {
            return mCellBackgrounds.FirstOrDefault(cellBackground =>
                {
                    if (cellBackground.IsTransparent.HasValue && cellBackground.IsTransparent != isTransparent)
                        return false;

                    if (cellBackground.IsDark.HasValue && cellBackground.IsDark != isDark)
                        return false;

                    if (cellBackground.IsLeft.HasValue && cellBackground.IsLeft != isLeft)
                        return false;

                    if (cellBackground.IsRight.HasValue && cellBackground.IsRight != isRight)
                        return false;

                    return true;
                }).SkinName;
        }
    }

    NineRect mBackground;

    public override Vector3 MinimumSize
    {
        get
        {
            return new Vector3(25, 25, 0);
        }
    }

    protected override void OnSetupView(BoxLegendCellControl model)
    {
        mBackground.Size = new IntSize((Vector2)ActualSize);
        // Placed at y minus the height, and at 80% of the cell's depth.
        mBackground.Position = new Vector3(0, -ActualSize.y, ActualSize.z * 0.8f);
    }

    /// <summary>
    /// Установить фон. isTransparent не зависит от остальных знвчений.
    /// </summary>
    /// <param name="isTransparent">Прозрачный?</param>
    /// <param name="isDark">Темный?</param>
    /// <param name="isLeft">Левый нижний угол закруглен?</param>
    /// <param name="isRight">Правый нижний угол закруглен?</param>
    public void SetBackground(bool isTransparent, bool isDark, bool isLeft, bool isRight)
    {
        if (mBackground == null)
            mBackground = NineUI.CreateImage(new IntSize((Vector2)ActualSize), null, Vector3.zero, false, gameObject);

        string skin = CellBackground.GetBackgroundSkin(isTransparent, isDark, isLeft, isRight);

        mBackground.Skin = Skinner.GetSkin(skin);
        // A transparent cell gets an empty skin name, so its background is hidden.
        mBackground.IsBackgroundVisible = !string.IsNullOrEmpty(skin);
    }
}
