/*
 * Builds the legend panel from the bound element's items. Each item gets a text label and an image
 * named by its Type, stacked vertically in a fixed 170×300 layout that is then scaled to the
 * control's actual size.
 */
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;

public class PondLegendControlScript : ControlElementView<PondLegendControl>
{
    #region Константы

    private const int SmallTextSize = 7;

    #endregion

    #region Сслыки на UI элементы

    private GameObject mMyContentRoot;
    private List<NineRect> mTextItems;
    private List<NineRect> mImageItems;

    #endregion

    #region Инициализация и отображение

    /// <summary>
    /// Конфигурирует основные свойства панели выводящей легенду
    /// </summary>
    protected override void OnSetupView(PondLegendControl bindingElement)
    {
        // Setup can run more than once, so the previous root is destroyed first to keep old labels
        // and images from being stacked twice.
        if (mMyContentRoot != null)
            Destroy(mMyContentRoot);
        
        mMyContentRoot = new GameObject();
        mMyContentRoot.SetParent(gameObject);

        mTextItems = new List<NineRect>();
        mImageItems = new List<NineRect>();

        // i is the row index: rows are 53 units apart and rows after the first get an extra
        // offset, so item 0's text sits at y 40 and item 1's at 40+53+15=108.
        int i = 0;
        // A literal backslash-n sequence in a title becomes a real line break, and each Level step
        // indents the label by 20.
        foreach (PondLegendItem element in bindingElement.PondLegendItem)
        {
            //создание легенды                    
            var textItem = NineUI.CreateText(
                new IntSize(120, 80),
                element.Title.Replace(@"\n", "\n"),
                new Vector3(15 + element.Level * 20, 40 + i * 53 + (i > 0 ? 15 : 0) , -0.2f),
                HorizontalAlignment.Left,
                VerticalAlignment.Top,
                Color.white,
                SmallTextSize,
                mMyContentRoot);
            mTextItems.Add(textItem);

            // The first image is 80 tall and raised by 13 (y 12), while later ones are 35 tall at
            // 25+53i+30, e.g. 108 for i=1.
            var imageItem = NineUI.CreateImage(
                new IntSize(35, i == 0 ? 80 : 35),
                element.Type,
                new Vector3(125, 25 + i * 53 + (i > 0 ? 30 : -13), -0.1f),
                false,
                mMyContentRoot);
            mImageItems.Add(imageItem);

            i++;
        }

        // The root is moved to the top edge and scaled from the 170×300 layout space to
        // ActualSize.
        mMyContentRoot.transform.localPosition = new Vector3(0, ActualSize.y, 0);
        mMyContentRoot.transform.localScale = GetXYScaleRatio(new Vector3(170, 300, 1), ActualSize);
    }

    #endregion
}
