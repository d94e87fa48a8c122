/*
 * Builds a three-row text card with a segmented colour bar. The subtitle and the type title share
 * the first row position, the document name takes the second row, and the bar sits just past them.
 * The bar has one NineRect per colour with its own skin; slices are cut from the element's Bar
 * values, left to right in mColors order. With no bar data, or values that sum to zero or less,
 * only a full-width gray segment shows. Label text is filled on the first Update after setup.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class TextBarControlScript : ControlElementView<TextBarControl>
{
    /// <summary>
    /// The view height is split into this many equal rows.
    /// </summary>
    const int mRowCount = 3;

    NineRect mTextDocName;
    NineRect mTextSubtitle;
    NineRect mTextTypeTitle;
    Vector3 mBarPosition;
    IntSize mBarSize;
    Dictionary<evvoLin.Platform.Entity.Color, float> mValuesDict;
    Dictionary<evvoLin.Platform.Entity.Color, NineRect> mNineRectsDict;
    /// <summary>
    /// This order sets the left-to-right order of segments in the bar; it is reversed in place when
    /// ColorReverse is set.
    /// </summary>
    List<evvoLin.Platform.Entity.Color> mColors = new List<evvoLin.Platform.Entity.Color>() { evvoLin.Platform.Entity.Color.GREEN, evvoLin.Platform.Entity.Color.YELLOW, evvoLin.Platform.Entity.Color.ORANGE, evvoLin.Platform.Entity.Color.RED, evvoLin.Platform.Entity.Color.BLUE, evvoLin.Platform.Entity.Color.PINK, evvoLin.Platform.Entity.Color.BROWN, evvoLin.Platform.Entity.Color.GRAY };
    bool mInitialize = false;

    public string Name
    {
        get;
        set;
    }

    public float RightMargin
    {
        get;
        set;
    }

    public override Vector3 MinimumSize
    {
        get
        {
            // At this minimum height each row is 24 high.
            return new Vector3(300f, 72f, 0f);
        }
    }

    protected override void OnSetupView(TextBarControl bindingElement)
    {
        Vector3 size = ActualSize;
        Vector3 position = Vector3.zero;
        float rowHeight = size.y / mRowCount;

        // The subtitle is right-aligned and narrower by RightMargin, while the type title is
        // left-aligned and full width; both are four thirds of a row high. Example: height 72
        // gives rows of 24 and labels 32 high.
        mTextSubtitle = NineUI.CreateRect(new IntSize((int)(size.x - RightMargin), (int)(rowHeight + rowHeight / 3)), Skinner.DefaultSkin, gameObject);
        mTextSubtitle.IsBackgroundVisible = false;
        mTextSubtitle.TextHorizontalAlignment = HorizontalAlignment.Right;
        mTextSubtitle.TextVerticalAlignment = VerticalAlignment.Center;
        mTextSubtitle.TextColor = new Color(248f / 0xff, 218f / 0xff, 56f / 0xff);
        mTextSubtitle.TextSize = 8;
        mTextSubtitle.Position = position;

        mTextTypeTitle = NineUI.CreateRect(new IntSize((int)size.x, (int)(rowHeight + rowHeight / 3)), Skinner.DefaultSkin, gameObject);
        mTextTypeTitle.IsBackgroundVisible = false;
        mTextTypeTitle.TextHorizontalAlignment = HorizontalAlignment.Left;
        mTextTypeTitle.TextVerticalAlignment = VerticalAlignment.Center;
        mTextTypeTitle.TextColor = new Color(248f / 0xff, 218f / 0xff, 56f / 0xff);
        mTextTypeTitle.TextSize = 8;
        mTextTypeTitle.Position = position;
        position.y += rowHeight;

        mTextDocName = NineUI.CreateRect(new IntSize((int)(size.x - RightMargin), (int)rowHeight), Skinner.DefaultSkin, gameObject);
        mTextDocName.IsBackgroundVisible = false;
        mTextDocName.TextHorizontalAlignment = HorizontalAlignment.Left;
        mTextDocName.TextVerticalAlignment = VerticalAlignment.Center;
        mTextDocName.Position = position;
        position.y += rowHeight;

        // Container for all segments, so DisableColorBar hides the whole bar at once.
        var barBox = new GameObject();
        barBox.SetParent(gameObject, true);
        barBox.SetActive(!bindingElement.DisableColorBar);
        // The bar is a fifth of a row high, offset a fifth of a row past the start of the third
        // row. Example: row 24 gives height 4 (4.8 truncated) at y 52.8.
        mBarSize = new IntSize((int)(size.x - RightMargin), (int)(rowHeight * 0.2f));
        mBarPosition = position;
        mBarPosition.y += rowHeight * 0.2f;

        if (Element.ColorReverse)
        {
            mColors.Reverse();
        }

        // One rect is made for every colour; all are hidden below, and only colours with a
        // positive value are shown again.
        mNineRectsDict = new Dictionary<evvoLin.Platform.Entity.Color, NineRect>();
        foreach (var color in mColors)
        {
            var segmentRect = NineUI.CreateRect(mBarSize, GetSkin(color), barBox);
            segmentRect.IsNeedMouse = false;

            mNineRectsDict.Add(color, segmentRect);
        }

        if (Element.Bar != null)
        {
            // BROWN takes its value from Bar.Vinous.
            mValuesDict = new Dictionary<evvoLin.Platform.Entity.Color, float> {
              { evvoLin.Platform.Entity.Color.GREEN, Element.Bar.Green },
              { evvoLin.Platform.Entity.Color.YELLOW, Element.Bar.Yellow },
              { evvoLin.Platform.Entity.Color.ORANGE, Element.Bar.Orange },
              { evvoLin.Platform.Entity.Color.RED, Element.Bar.Red },
              { evvoLin.Platform.Entity.Color.BLUE, Element.Bar.Blue },
              { evvoLin.Platform.Entity.Color.PINK, Element.Bar.Pink },
              { evvoLin.Platform.Entity.Color.BROWN, Element.Bar.Vinous },
              { evvoLin.Platform.Entity.Color.GRAY, Element.Bar.Gray }
            };
        }

        //скрыть все
        mNineRectsDict.ForEach(x => x.Value.IsVisible = false);
        if (Element.Bar == null)
        {
            //Значение процентов пусто
            MakeFullGrayRect();
        }
        else
        {
            double sum = 0;
            //найти сумму процентов
            mValuesDict.Values.ForEach(x => sum += x);

            if (sum > 0)
            {
                //расчитать и отрисовать rect
                int pos = 0;
                // Every segment has the same Position and Size, and CropRect picks its horizontal
                // slice. Each width is the colour's share of the space not yet used, measured
                // against the sum of values not yet drawn, and pos then moves past the slice plus
                // a 1-pixel gap. Example: width 100 with green 50 and red 50 gives green
                // 100*50/100=50 and pos 51, then red (100-51)*50/50=49.
                foreach (var color in mColors)
                {
                    if (mValuesDict[color] > 0)
                    {
                        mNineRectsDict[color].IsVisible = true;
                        mNineRectsDict[color].Position = mBarPosition;
                        mNineRectsDict[color].Size = mBarSize;
                        int width = (int)((mBarSize.Width - pos) * mValuesDict[color] / sum);
                        // The 1-pixel gaps can push pos past the bar width; this clamp keeps the
                        // crop width from going negative.
                        if (width < 0) width = 0;
                        mNineRectsDict[color].CropRect = new IntRect(pos, 0, width, mBarSize.Height);

                        sum -= mValuesDict[color];
                        pos += width + 1;
                    }
                }
            }
            else
            {
                //Значение процентов 0
                MakeFullGrayRect();
            }
        }

        // Moves every direct child up by the full view height and slightly toward -z.
        foreach (Transform child in transform)
        {
            child.localPosition += new Vector3(0, ActualSize.y, -0.01f);
        }
    }

    /// <summary>
    /// Used when Bar is null or its values sum to zero or less; the gray rect then covers the whole
    /// bar.
    /// </summary>
    void MakeFullGrayRect()
    {
        mNineRectsDict[evvoLin.Platform.Entity.Color.GRAY].IsVisible = true;
        mNineRectsDict[evvoLin.Platform.Entity.Color.GRAY].Position = mBarPosition;
        mNineRectsDict[evvoLin.Platform.Entity.Color.GRAY].Size = mBarSize;
        mNineRectsDict[evvoLin.Platform.Entity.Color.GRAY].CropRect = new IntRect(0, 0, mBarSize.Width, mBarSize.Height);
    }

    string GetSkin(evvoLin.Platform.Entity.Color color)
    {
        //в скинлист на сервере коричневый цвет представлен brown, brawn, wine, wineapple
        return color != evvoLin.Platform.Entity.Color.BROWN ? $"ZALNELIX_listpost_indicator_{Enum.GetName(typeof(evvoLin.Platform.Entity.Color), color).ToLower()}" : "ZALNELIX_listpost_indicator_brown";
    }

    /// <summary>
    /// Labels are filled once, on the first frame after setup; the title's newline markers are
    /// converted first.
    /// </summary>
    void Update()
    {
        if (!mInitialize)
        {
            mTextDocName.Text = Element.Title.ReplaceNToNewLine();
            mTextSubtitle.Text = Element.Subtitle;
            mTextTypeTitle.Text = Element.TypeTitle;

            mInitialize = !mInitialize;
        }
    }
}
