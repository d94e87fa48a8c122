/*
 * Holds the chart data types and wires the two axes together. SetData applies colors and fonts,
 * builds the Y axis and then the X axis from the size of a placeholder object, and moves both axes
 * to the placeholder's lower-left corner. The other methods pass show, hide and per-series
 * requests on to AxisX.
 */
using UnityEngine;

using System.Collections.Generic;


public class ColumnsData
{
    /// <summary>
    /// Tick values for AxisY; the last one becomes the scale top.
    /// </summary>
    public List<double> yValues;
    /// <summary>
    /// One entry per column on the X axis.
    /// </summary>
    public List<XPoint> xValues;
}

public class XPoint
{
    public string text;
    /// <summary>
    /// Values stacked in one column. Column treats each value as a running total, drawing each
    /// segment from the previous top up to its own height.
    /// </summary>
    public List<double> columnValues;
}

public class ChartGraphManager : MonoBehaviour
{
    public AxisY axisY;
    public AxisX axisX;

    /// <summary>
    /// Gap between columns as a fraction of the X axis length.
    /// </summary>
    public float columnPadding = 0.05f;
    /// <summary>
    /// Label stride passed to AxisX: the number of labels blanked after each shown one.
    /// </summary>
    public int hiddenLabels = 1;

    public Color xAxisColor;
    public Color yAxisColor;

    public int xFontSize;
    public int yFontSize;

    /// <summary>
    /// Both placeholders are hidden in Awake; the graph placeholder is only read for its position
    /// and scale.
    /// </summary>
    public GameObject fakeBackground;
    public GameObject fakeGraphPlace;

    void Awake()
    {
        fakeBackground.SetActive(false);
        fakeGraphPlace.SetActive(false);
    }

    public void SetData(ColumnsData data)
    {
        // Colors and fonts go first so the ticks and columns built next take them. AxisY goes
        // before AxisX because AxisX reads its size and maxValue.
        SetupColors();
        SetupFonts();

        axisY.SetAxisData(data.yValues, fakeGraphPlace.transform.localScale.y);
        axisX.SetAxisData(data.xValues, columnPadding, axisY, fakeGraphPlace.transform.localScale.x, hiddenLabels);

        // The placeholder's position is its centre; taking its scale as its size, subtracting half
        // of it gives the lower-left corner, which becomes the origin of both axes.
        axisX.transform.localPosition = new Vector3(
            fakeGraphPlace.transform.localPosition.x - fakeGraphPlace.transform.localScale.x / 2,
            fakeGraphPlace.transform.localPosition.y - fakeGraphPlace.transform.localScale.y / 2,
            fakeGraphPlace.transform.localPosition.z
            );

        axisY.transform.localPosition = new Vector3(
            fakeGraphPlace.transform.localPosition.x - fakeGraphPlace.transform.localScale.x / 2,
            fakeGraphPlace.transform.localPosition.y - fakeGraphPlace.transform.localScale.y / 2,
            fakeGraphPlace.transform.localPosition.z
            );

    }

    public void SetupColors()
    {
        axisY.SetColor(yAxisColor);
        axisX.SetColor(xAxisColor);
    }

    public void SetupFonts()
    {
        axisY.SetFontSize(yFontSize);
        axisX.SetFontSize(xFontSize);
    }

    public void ShowColumns(int index)
    {
        axisX.ShowColumns(index);
    }

    public void HideColumns(int index)
    {
        if (axisX.gameObject.activeSelf)
        {
            // Hiding series 1 also hides series 0.
            if (index == 1)
                axisX.HideColumns(0);

            axisX.HideColumns(index);
        }
    }

    public void ShowModule(bool isAnimated)
    {
        axisX.gameObject.SetActive(true);
        axisY.gameObject.SetActive(true);

        if (axisX.gameObject.activeSelf)
        {
            axisX.ShowAllColumns(isAnimated);
        }
    }

    /// <summary>
    /// Hiding runs only when the X axis is active; HideProcess ends by disabling both axes.
    /// </summary>
    public void HideModule(bool isAnimated)
    {
        if (axisX.gameObject.activeSelf)
        {
            axisX.HideAllColumns(isAnimated);
        }
    }

    public Vector3 GetColumnCoordinates(int columnNumber)
    {
        return axisX.GetColumnCoordinates(columnNumber);
    }
}
