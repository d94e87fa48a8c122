/*
 * Lays out and animates the horizontal axis of a bar chart. SetAxisData sizes the axis line,
 * reuses or creates one Column per XPoint, spaces them with equal padding, trims extras and
 * restarts the show coroutine. ShowProcess and HideProcess fade both axis lines in or out and turn
 * the columns on or off, one at a time when animated. The two coroutines share needToShow,
 * animationDelta, mCurrentProcess and mBreakShowing; each starter checks mCurrentProcess for null
 * and each coroutine clears it when done, so a new one starts only after the last has finished or
 * been dropped. SetAxisData reads the AxisY's size and maximum, so that axis must be set first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class AxisX : MonoBehaviour
{
    const float animationTime = 1.0F;
    public GameObject axis;
    public Column columnPrefab;
    private AxisY yAxis;
    /// <summary>
    /// Width of one column in axis units, derived in SetAxisData from the axis size, padding and
    /// value count.
    /// </summary>
    private float m_colomnSize;
    /// <summary>
    /// Absolute gap before each column and after the last one: the padding fraction times the axis
    /// size.
    /// </summary>
    private float m_columnPadding;
    private float axisSize;
    private List<Column> mColumns = new List<Column>();
    /// <summary>
    /// Direction of the latest request: true after Start or ShowAllColumns, false after
    /// HideAllColumns. Each coroutine checks it once, at its start, before touching columns.
    /// </summary>
    private bool needToShow;
    /// <summary>
    /// Seconds between columns when animated. It is set to 1 / column count so a full pass lasts
    /// about a second, e.g. 4 columns give 0.25 s each.
    /// </summary>
    private float animationDelta = 1;
    /// <summary>
    /// Handle of the running show or hide coroutine; null means none is running and a new one may
    /// start.
    /// </summary>
    private volatile Coroutine mCurrentProcess;
    /// <summary>
    /// Raised by SetAxisData so a running ShowProcess stops activating columns; ShowProcess clears
    /// it when it starts and when it breaks.
    /// </summary>
    private volatile bool mBreakShowing;
    private readonly object locker = new object();
    public float ColumnSize
    {
        get
        {
            return m_colomnSize;
        }
    }

    public float ColumnPadding
    {
        get
        {
            return m_columnPadding;
        }
    }

    Color m_color;
    int m_fontSize;
    /// <summary>
    /// Label stride: after each column label that is shown, this many following labels are blanked.
    /// </summary>
    int m_hiddenLabels;

    public void SetAxisData(List<XPoint> values, float columnPadding, AxisY _yAxis, float _axisSize, int hiddenLabels)
    {
        lock (locker)
        {
            m_hiddenLabels = hiddenLabels;
            axisSize = _axisSize;
            yAxis = _yAxis;

            // Worked example: axisSize 100, padding 0.05 and 3 values give a gap of 5 and a width
            // of (100 - 5 * 4) / 3 ≈ 26.67, since there is one gap more than columns.
            m_columnPadding = columnPadding * axisSize;
            m_colomnSize = values.Count != 0 ?
                                    Math.Abs((axisSize - m_columnPadding * (values.Count + 1)) / values.Count)
                                    : 0f;

            // A zero width, which an empty list always gives, is logged with the inputs and kept
            // at zero.
            if (m_colomnSize <= 0f)
            {
                m_colomnSize = 0f;
                Debug.LogWarning("column size <=0. Force set to 0; Used parameters: " +
                    "column Padding: " + columnPadding + "\n" +
                    "X axis Size: " + axisSize + "\n" +
                    "Columns count: " + values.Count);
            }

            // The axis bar is stretched to the full length and centred at half of it, so it spans
            // local x from 0 to axisSize.
            axis.transform.localScale = new Vector3(axisSize, axis.transform.localScale.y, axis.transform.localScale.z);
            axis.transform.localPosition = new Vector3(axisSize / 2f, 0, -0.2f);

            int hiddenLabelsCount = 0;

            // Signal the running coroutine and drop its handle, so that ShowAllColumns at the end
            // can start a fresh one.
            if (mCurrentProcess != null)
            {
                mBreakShowing = true;
                mCurrentProcess = null;
            }

            for (int i = 0; i < values.Count; i++)
            {
                XPoint xPoint = values[i];
                int columnIndex = i + 1;
                // Left edge of column i: i widths plus i + 1 gaps. With the numbers above, x = 5,
                // 36.67 and 68.33.
                float posX = m_colomnSize * i + m_columnPadding * columnIndex;

                // A column whose left edge is at or past the axis end gets no layout. An existing
                // column at that index keeps its old state.
                if (posX >= axisSize)
                    continue;

                Column newColumn;

                // Columns are reused by index. After an interrupted show the reused column is
                // switched back on, because ShowProcess deactivates every column before revealing
                // them.
                if (i < mColumns.Count)
                {
                    newColumn = mColumns[i];
                    if (mBreakShowing)
                    {
                        newColumn.gameObject.SetActive(true);
                    }
                }
                else
                {
                    GameObject temp = Instantiate(columnPrefab.gameObject) as GameObject;

                    if (temp != null)
                    {
                        newColumn = temp.GetComponent<Column>();
                        mColumns.Add(newColumn);

                        // Parent the new column under this axis and put it on this axis's layer so
                        // it renders with the chart.
                        newColumn.transform.parent = transform;

                        newColumn.transform.MoveToLayer(transform);
                    }
                    else
                    {
                        Debug.LogError("AxisX SetAxisData could not instantiate column.");
                        continue;
                    }
                }

                newColumn.transform.rotation = columnPrefab.transform.rotation;
                newColumn.transform.localScale = Vector3.one;
                newColumn.transform.localPosition = new Vector3(posX, 0, -0.1f);

                XPoint xPointText;

                // The counter starts at zero, so the first label always shows. With m_hiddenLabels
                // = 1 labels show at 0, 2, 4…; with 2 they show at 0, 3, 6…. Blanked points keep
                // their values, so only the text disappears.
                if (hiddenLabelsCount == 0)
                {
                    hiddenLabelsCount = m_hiddenLabels;
                    xPointText = xPoint;
                }
                else
                {
                    xPointText = new XPoint() { text = string.Empty, columnValues = xPoint.columnValues };
                    hiddenLabelsCount--;
                }

                // Bar heights are scaled against the Y axis's length and top value, which is why
                // AxisY must be set first.
                newColumn.SetValues(m_colomnSize, yAxis.AxisSize, yAxis.maxValue, xPointText);
                newColumn.SetColor(m_color);
                newColumn.SetFontSize(m_fontSize);

            }

            // Remove and destroy trailing columns beyond the new value count, last one first.
            while (mColumns.Count  > values.Count)
            {
                Column temp = mColumns.Last();
                mColumns.Remove(temp);
                Destroy(temp.gameObject);
            }

            // A coroutine can only run on an active object. When this axis is inactive nothing
            // starts here, and Start starts a show when the object is first enabled.
            if (gameObject.activeInHierarchy)
            {
                ShowAllColumns(false);
            }
        }
    }



    /// <summary>
    /// Forward a series index to every column. Each Column rebuilds its stack without that series.
    /// </summary>
    public void HideColumns(int index)
    {
        foreach (Column column in mColumns)
        {
            column.HideColumn(index);
        }
    }

    public void ShowColumns(int index)
    {
        foreach (Column column in mColumns)
        {
            column.ShowColumn(index);
        }
    }

    /// <summary>
    /// The color is stored so that columns laid out later in SetAxisData receive it too.
    /// </summary>
    public void SetColor(Color newColor)
    {
        m_color = newColor;
        axis.GetComponent<Renderer>().material.color = m_color;
        foreach (Column column in mColumns)
        {
            column.SetColor(newColor);
        }
    }

    public void SetFontSize(int fontSize)
    {
        m_fontSize = fontSize;
        foreach (Column column in mColumns)
        {
            column.SetFontSize(fontSize);
        }
    }

    /// <summary>
    /// On first enable, run an unanimated show unless a coroutine is already running.
    /// </summary>
    void Start()
    {
        needToShow = true;
        if (mCurrentProcess == null)
        {
            mCurrentProcess = StartCoroutine(ShowProcess(false));
        }
    }

    /// <summary>
    /// If a coroutine is already running, only needToShow and animationDelta change and nothing new
    /// starts.
    /// </summary>
    public void ShowAllColumns(bool isAnimated)
    {
        needToShow = true;

        if (isAnimated)
        {
            animationDelta = 1 / (float)mColumns.Count;
        }

        if (mCurrentProcess == null)
        {
            mCurrentProcess = StartCoroutine(ShowProcess(isAnimated));
        }
    }

    public void HideAllColumns(bool isAnimated)
    {
        needToShow = false;

        if (isAnimated)
        {
            animationDelta = 1 / (float)mColumns.Count;
        }

        if (mCurrentProcess == null)
        {
            mCurrentProcess = StartCoroutine(HideProcess(isAnimated));
        }
    }

    /// <summary>
    /// Hides all columns, fades both axis lines up to full alpha, shows the Y ticks, then activates
    /// the columns in order. Unanimated, it finishes in one frame with no yields.
    /// </summary>
    IEnumerator ShowProcess(bool isAnimated)
    {
        lock (locker)
        {
            mBreakShowing = false;

            if (needToShow)
            {
                // The loops iterate over a copy, so SetAxisData adding or removing columns during
                // a yield does not break the enumeration.
                var collumns = new List<Column>(mColumns);

                collumns.ForEach((Column column) =>
                {
                    column.gameObject.SetActive(false);
                });


                // Alpha rises by 0.2 per step until it reaches 0.9. Starting from 0 that takes
                // about five steps, 0.5 s when animated. The Y axis line takes the same steps
                // without a check of its own.
                while (axis.GetComponent<Renderer>().material.color.a < 0.9) //1 - end color
                {
                    yAxis.axis.GetComponent<Renderer>().material.color = new Color(
                        yAxis.axis.GetComponent<Renderer>().material.color.r,
                        yAxis.axis.GetComponent<Renderer>().material.color.g,
                        yAxis.axis.GetComponent<Renderer>().material.color.b,
                        yAxis.axis.GetComponent<Renderer>().material.color.a + 0.2f);

                    axis.GetComponent<Renderer>().material.color = new Color(
                        axis.GetComponent<Renderer>().material.color.r,
                        axis.GetComponent<Renderer>().material.color.g,
                        axis.GetComponent<Renderer>().material.color.b,
                        axis.GetComponent<Renderer>().material.color.a + 0.2f);

                    if (isAnimated)
                    {
                        yield return new WaitForSeconds(0.1f);
                    }
                }
                // Snap both lines to exactly full alpha after the stepped fade.
                axis.GetComponent<Renderer>().material.color = new Color(
                        axis.GetComponent<Renderer>().material.color.r,
                        axis.GetComponent<Renderer>().material.color.g,
                        axis.GetComponent<Renderer>().material.color.b,
                        1);

                if (yAxis != null)
                {
                    yAxis.axis.GetComponent<Renderer>().material.color = new Color(
                        yAxis.axis.GetComponent<Renderer>().material.color.r,
                        yAxis.axis.GetComponent<Renderer>().material.color.g,
                        yAxis.axis.GetComponent<Renderer>().material.color.b,
                        1);
                    yAxis.ShowLabels();
                }

                // Columns appear first to last, pausing animationDelta between them when animated.
                // A raised mBreakShowing stops the loop and leaves the remaining columns inactive.
                foreach (Column column in collumns)
                {
                    if (mBreakShowing)
                    {
                        mBreakShowing = false;
                        break;
                    }
                    column.gameObject.SetActive(true);
                    column.ShowAllColumn();

                    if (isAnimated)
                    {
                        yield return new WaitForSeconds(animationDelta);
                    }
                }
            }

            mCurrentProcess = null;
        }
    }

    /// <summary>
    /// Deactivates the columns last to first, hides the Y ticks, fades both axis lines out, then
    /// disables both axis objects.
    /// </summary>
    IEnumerator HideProcess(bool isAnimated)
    {
        lock (locker)
        {

            if (!needToShow)
            {
                var collumns = new List<Column>(mColumns);

                int i = collumns.Count - 1;

                while (i >= 0)
                {
                    collumns[i].gameObject.SetActive(false);

                    if (isAnimated)
                    {
                        yield return new WaitForSeconds(animationDelta);
                    }

                    i--;
                }
            }

            yAxis.HideLabels();

            // Each step keeps 80% of the alpha. From 1.0 it takes 11 steps to reach about 0.086,
            // which is below 0.1, so about 1.1 s when animated.
            while (axis.GetComponent<Renderer>().material.color.a > 0.1f)
            {
                yAxis.axis.GetComponent<Renderer>().material.color = new Color(
                        yAxis.axis.GetComponent<Renderer>().material.color.r,
                        yAxis.axis.GetComponent<Renderer>().material.color.g,
                        yAxis.axis.GetComponent<Renderer>().material.color.b,
                        yAxis.axis.GetComponent<Renderer>().material.color.a - yAxis.axis.GetComponent<Renderer>().material.color.a * 0.2f);

                    axis.GetComponent<Renderer>().material.color = new Color(
                        axis.GetComponent<Renderer>().material.color.r,
                        axis.GetComponent<Renderer>().material.color.g,
                        axis.GetComponent<Renderer>().material.color.b,
                        axis.GetComponent<Renderer>().material.color.a - axis.GetComponent<Renderer>().material.color.a * 0.2f);

                if (isAnimated)
                {
                    yield return new WaitForSeconds(0.1f);
                }
            }
            // Both axis objects end inactive, so showing again needs them reactivated first, as
            // ChartGraphManager.ShowModule does.
            mCurrentProcess = null;
            gameObject.SetActive(false);
            yAxis.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Returns the column's local x set in SetAxisData (its left edge along this axis). An index
    /// outside the list makes the List indexer throw.
    /// </summary>
    public Vector3 GetColumnCoordinates(int columnNumber)
    {
        return mColumns[columnNumber].transform.localPosition;
    }
}
