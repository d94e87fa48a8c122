using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

/// <summary>
/// Ranked bar list: the top LineItemsMaxCount items by value, each bar scaled against the largest
/// value.
/// </summary>
public class FlatRatingControlScript : ControlElementView<FlatRatingControl>
{
    private GameObject mTitle;

    private readonly List<FlatRatingLine> mRatingLines = new List<FlatRatingLine>();
    private List<TitleValuePair> mLines = new List<TitleValuePair>();

    protected override void OnSetupView(FlatRatingControl element)
    {
        base.OnSetupView(element);

        var cursor = Vector3.zero;

        //общая высота. свойства шрифта выражаются в относительных единицах
        var rowsHeight = element.CaptionFontSize + element.LineItemsMaxCount*element.LineFontSize;
        //относительная высота заголовка
        var captionHeightFactor = element.CaptionFontSize/rowsHeight;
        //относительная высота одной строки
        var lineHeightFactor = element.LineFontSize/rowsHeight;
        //реальная высота заголовка
        var captionHeight = captionHeightFactor*ActualSize.y;
        //реальная высота строки
        var lineHeight = lineHeightFactor*ActualSize.y;
        //размер строки
        var lineSize = new Vector3(ActualSize.x, lineHeight, ActualSize.z);

        //определяем максимальное значение, чтобы определить доли остальных значений
        var maxValue = element.LineItems.Max(item => item.Value);
        mLines = element.LineItems.ToList();

        cursor.y += captionHeight/2f;
        //создаем заголовок
        var titleTextOptions = new TextOptions2D
        {
            Color = Color.white,
            Alignment = TextAlignment.Left,
            Anchor = TextAnchor.MiddleLeft,
            Size = element.CaptionFontSize
        };
        mTitle = TextFactory.GetText(element.Caption, cursor, Quaternion.identity, titleTextOptions);
        mTitle.SetParent(gameObject);

        // Moves from the caption's centre to the first row's centre.
        cursor.y += captionHeight/2f + lineHeight/2f;
        foreach (var item in element.LineItems
            .OrderByDescending(item => item.Value)
            .Take(element.LineItemsMaxCount))
        {
            var line = new GameObject("Line");
            line.SetParent(gameObject);
            line.transform.localPosition = cursor;
            var flatRatingLine = line.AddComponent<FlatRatingLine>();
            flatRatingLine.Init(item,
                maxValue, element.LineFontSize, lineSize,
                element.LineHeaderColumnWidth, element.LineBarColumnWidth, element.LineValueColumnWidth);
            mRatingLines.Add(flatRatingLine);
            cursor.y += lineHeight;
        }
    }

    /// <summary>
    /// Pairs existing rows with values sorted descending; ZipDo presumably stops at the shorter
    /// list, so added entries beyond the built row count are not shown.
    /// </summary>
    private void RefreshLines()
    {

        var maxValue = mLines.Max(item => item.Value);
        mRatingLines.ZipDo(mLines.OrderByDescending(item => item.Value), (line, pair) => line.SetData(pair, maxValue));
    }

    public void ClearLines()
    {
        // Destroy is passed each row's GameObject, so the rows with their text and bars are removed.
        mRatingLines.ForEach(l => Destroy(l.gameObject));
        mRatingLines.Clear();
    }

    public void AddLine(TitleValuePair line)
    {
        // Lines match by Id; a known Id replaces its entry rather than adding a row. The stored
        // entry is not changed in place, since a row holds it to compare the next data against.
        var existLine = mLines.FirstOrDefault(l => l.Id == line.Id);
        if (existLine != null)
        {
            mLines[mLines.IndexOf(existLine)] = line;
        }
        else mLines.Add(line);
        RefreshLines();
    }
}
