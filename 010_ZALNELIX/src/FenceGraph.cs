/*
 * Lays out a row of chart columns from graph points, spaced evenly along local X, and tracks which
 * single column is highlighted. Init creates the columns and must run before SetActive, Select or
 * Deselect, because all three use the element list it builds. Select finds a column by its date
 * tag, clears any previous highlight through Deselect and records the new index. Clicks on a
 * column go to the raiser and camera callbacks that are handed to each element.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Event = evvoLin.Platform.Entity.Event;

/// <summary>
/// Контроллер графика
/// </summary>
public class FenceGraph : MonoBehaviour
{
    public FenceGraphElement ElementPrefab;
    public float Length;

    List<FenceGraphElement> mGraphElements;

    /// <summary>
    /// -1 means no column is highlighted, and Deselect relies on this sentinel.
    /// </summary>
    int mSelectedIndex = -1;

    /// <summary>
    /// Изменение видимости графика
    /// </summary>
    /// <param name="active"></param>
    public void SetActive(bool active)
    {
        mGraphElements.ForEach(el =>
        {
            el.IsActive = active;
        });
    }

    /// <summary>
    /// Выделение колонки с датой
    /// </summary>
    /// <param name="tag"></param>
    public void Select(string tag)
    {
        bool found = false;

        int index = 0;
        foreach (FenceGraphElement el in mGraphElements)
        {
            if (el.Tag == tag)
            {
                found = true;
                break;
            }
            ++index;
        }

        // An unknown tag leaves the current selection untouched.
        if (found)
        {
            Deselect();
            mGraphElements[index].IsSelected = true;
            mSelectedIndex = index;
        }
    }

    /// <summary>
    /// Снятие выделения
    /// </summary>
    public void Deselect()
    {
        if (mSelectedIndex != -1)
        {
            mGraphElements[mSelectedIndex].IsSelected = false;
            mSelectedIndex = -1;
        }
    }

    /// <summary>
    /// Инициализация с указанием данных о графике
    /// </summary>
    /// <param name="data"></param>
    /// <param name="xAxis"></param>
    /// <param name="yAxis"></param>
    /// <param name="raiser"></param>
    /// <param name="width"></param>
    /// <param name="targetCameraToPlank"></param>
    public void Init(List<GraphPoint> data, Axis xAxis, Axis yAxis, System.Action<Event> raiser, float width, System.Action targetCameraToPlank)
    {
        mGraphElements = new List<FenceGraphElement>();

        // Column width scales with Length and shrinks as width grows. With Length 3.5 and width 1,
        // size = 0.25 / 3.5 × 3.5 × 1 = 0.25. A width of 2 gives zero.
        float size = .25f / 3.5f * Length * (2 - width);

        List<float> yValues = yAxis.AxisValue.Select(v => v.Value).ToList();
        List<string> yTitles = yAxis.AxisValue.Select(v => v.Title).ToList();

        // At most 14 points are shown, and any extra data is ignored.
        for (int index = 0; index < data.Count && index < 14; ++index)
        {
            GraphPoint el = data[index];

            // The caption is the title of the X-axis value equal to the point's first argument
            // value. That value must appear on the axis, because Title is read from the match
            // directly.
            string caption = xAxis.AxisValue.FirstOrDefault(v => v.Value == el.Argument[0].Value).Title;
            // Even indices are dark, which alternates the column shading: index 0 is dark, index 1
            // is light.
            bool isDark = (index % 2) == 0;

            FenceGraphElement element = (FenceGraphElement)Instantiate(ElementPrefab);
            element.gameObject.SetParent(gameObject);
            // Centres each column at (index + 0.5) × size. With size 0.25, index 2 sits at x =
            // 0.625.
            element.transform.localPosition = new Vector3((index + .5f) * size, 0, 0);
            // Only the first column receives Y-axis labels, and every column starts inactive.
            element.Init(el, caption, yValues, yTitles, yAxis.FromValue, yAxis.ToValue, size, raiser, false, isDark, index == 0, targetCameraToPlank);
            mGraphElements.Add(element);
        }
    }
}
