/*
 * Draws a stacked multi-series time graph with labelled axes inside a margin-inset area of a given
 * size. Init sets up that area and the empty lists, and it must run before SetValues or AddValue.
 * Each added pair holds a timestamp and one value per series. Pairs sit in a sliding window of at
 * most maxCount, and each series is drawn by its own ScreenSaverGraph, created when first needed.
 * After an addition the y axis can be rescaled to the largest stacked total in the window, and the
 * x axis labels timestamps spaced at least one step apart.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class ScreenSaverGraphControl : MonoBehaviour
{
    [SerializeField]
    private Color mFontColor = Color.white;
    [SerializeField]
    private Vector4 mMargins;
    [SerializeField]
    private float mFontSize;
    [SerializeField]
    private ScreenSaverGraph mGraphPrefab;

    /// <summary>
    /// Makes Init run once; later calls return without changing the size, step or window length.
    /// </summary>
    private bool mInitialized = false;

    private Rect mRect;
    private Vector2 mSize;
    private TimeSpan mStep;
    private int mMaxCount;
    private int mYAxisIntervalCount;

    /// <summary>
    /// Window of timestamped series values, oldest first, capped at mMaxCount.
    /// </summary>
    private List<KeyValuePair<DateTime, List<float>>> mValues;
    private List<ScreenSaverGraph> mGraphs;
    private List<GameObject> mYAxisTexts;
    private List<GameObject> mXAxisTexts;
    
    /// <summary>
    /// Top tick of the last y axis; it is the MaxValue of every graph, and new graphs take it too.
    /// </summary>
    private float mMaxValue;
    /// <summary>
    /// Reference time for the x labels. It starts at DateTime's default and moves forward only to
    /// an evicted timestamp that is at least one step past it.
    /// </summary>
    private DateTime mStartDateTime;

    public void Init(Vector2 size, TimeSpan step, int maxCount, int yAxisIntrevalCount)
    {
        if (mInitialized)
        {
            return;
        }

        // mMargins x and y offset the origin, and z and w trim the far sides. For example, size
        // 100×50 with margins (0.1, 0.2, 0.1, 0) gives a rect at (10, 10) of 80×40.
        float x = size.x * mMargins.x;
        float y = size.y * mMargins.y;
        float width = size.x * (1f - mMargins.x - mMargins.z);
        float height = size.y * (1f - mMargins.y - mMargins.w);

        mRect = new Rect(x, y, width, height);
        mSize = size;
        mStep = step;
        mMaxCount = maxCount;
        mYAxisIntervalCount = yAxisIntrevalCount;

        mValues = new List<KeyValuePair<DateTime, List<float>>>();
        mGraphs = new List<ScreenSaverGraph>();
        mYAxisTexts = new List<GameObject>();
        mXAxisTexts = new List<GameObject>();

        mInitialized = true;
    }

    public void SetColors(List<Color> colors)
    {
        // Extra colors or extra graphs are ignored. Graphs appear only as AddValue meets new
        // series, so colors set before any values have no effect.
        int count = Mathf.Min(colors.Count, mGraphs.Count);

        for (var i = 0; i < count; i++)
        {
            mGraphs[i].ColorUp = colors[i];
            // ColorDown is the same color scaled to 80%, alpha included.
            mGraphs[i].ColorDown = colors[i] * 0.8f;
        }
    }

    /// <summary>
    /// Expects Init to have run. Every pair goes through AddValue with the axis refreshes
    /// suppressed and the graphs redrawn only with the last pair; both axes are rebuilt once at the
    /// end.
    /// </summary>
    public void SetValues(List<KeyValuePair<DateTime, List<float>>> values)
    {
        for (int i = 0; i < values.Count; i++)
        {
            KeyValuePair<DateTime, List<float>> pair = values[i];
            AddValue(pair, false, false, i == values.Count - 1);
        }

        UpdateYAxis();
        UpdateXAxis();
    }

    public void AddValue(KeyValuePair<DateTime, List<float>> pair, bool updateYAxis = true, bool updateXAxis = true, bool updateGraphs = true)
    {
        // When the window is full, the oldest pair is evicted first, so Count never exceeds
        // mMaxCount.
        if (mValues.Count == mMaxCount)
        {
            if (mValues[0].Key - mStartDateTime >= mStep)
            {
                mStartDateTime = mValues[0].Key;
            }

            mValues.RemoveAt(0);
        }

        mValues.Add(pair);

        List<float> values = pair.Value;

        // A graph is created for each series index not yet seen. Graphs are not removed when later
        // pairs carry fewer series.
        while (mGraphs.Count < values.Count)
        {
            ScreenSaverGraph graph = Instantiate(mGraphPrefab);
            graph.gameObject.SetParent(gameObject);
            graph.transform.localPosition = new Vector3(mRect.x + mRect.width * 0.5f, mRect.y + mRect.height * 0.5f);
            graph.transform.localScale = new Vector3(mRect.width, mRect.height, 1f);
            graph.Init();
            graph.MaxCount = mMaxCount;
            graph.MaxValue = mMaxValue;
            mGraphs.Add(graph);
        }

        float height = 0f;

        // Series are stacked: each graph gets its value plus the sum of the series below it as the
        // base height. Series missing from a pair with fewer series than existing graphs count as
        // zero.
        for (int i = 0; i < mGraphs.Count; i++)
        {
            float value = i < values.Count ? values[i] : 0f;
            mGraphs[i].AddValue(value, height, updateGraphs);
            height += value;
        }

        if (updateYAxis)
        {
            UpdateYAxis();
        }

        if (updateXAxis)
        {
            UpdateXAxis();
        }
    }

    /// <summary>
    /// Sums each pair's series into a stacked total and passes the largest total to
    /// YAxisCalculator, with the minimum and maximum interval counts both fixed to
    /// mYAxisIntervalCount.
    /// </summary>
    private void UpdateYAxis()
    {
        float maxValue = 0f;

        for (int i = 0; i < mValues.Count; i++)
        {
            var pair = mValues[i];
            List<float> values = pair.Value;
            float value = 0f;
            
            for (int j = 0; j < values.Count; j++)
            {
                value += values[j];
            }

            maxValue = Mathf.Max(maxValue, value);   
        }

        // An all-zero or empty window uses 1, so the calculator still gives ticks.
        if (maxValue == 0f)
        {
            maxValue = 1f;
        }

        YAxisCalculatorParameters yAxisCalculatorParameters = new YAxisCalculatorParameters();
        yAxisCalculatorParameters.MaxValue = maxValue;
        yAxisCalculatorParameters.MinIntervalCount = mYAxisIntervalCount;
        yAxisCalculatorParameters.MaxIntervalCount = mYAxisIntervalCount;
        List<double> yAxisValues = YAxisCalculator.EnumerateValuesFromData(yAxisCalculatorParameters).ToList();

        // The last tick value becomes the scale shared by all graphs.
        maxValue = (float) yAxisValues[yAxisValues.Count - 1];

        // When the top tick is unchanged, the labels and graph scales are left as they are.
        if (mMaxValue == maxValue)
        {
            return;
        }

        mMaxValue = maxValue;

        mGraphs.ForEach(arg => arg.MaxValue = mMaxValue);

        TextOptions2D textOptions = new TextOptions2D();
        textOptions.Alignment = TextAlignment.Right;
        textOptions.Anchor = TextAnchor.MiddleRight;
        textOptions.Color = mFontColor;
        textOptions.Size = mFontSize * mSize.y;
        textOptions.LineSpacing = 0.67f;

        while (mYAxisTexts.Count > 0)
        {
            Destroy(mYAxisTexts[0]);
            mYAxisTexts.RemoveAt(0);
        }

        for (int i = 0; i < yAxisValues.Count; i++)
        {
            GameObject text = TextFactory.GetText(yAxisValues[i].ToString(CultureInfo.InvariantCulture), Vector3.zero,
                Quaternion.identity, textOptions);
            text.SetParent(gameObject);
            // Labels are spaced evenly from the bottom to the top of the rect; with 5 ticks, tick
            // 2 sits at half height.
            text.transform.localPosition = new Vector3(mRect.x, mRect.y + mRect.height * i / (yAxisValues.Count - 1f));

            Color col = mFontColor;
            // Every other label is dimmed to 67% brightness while keeping the font's alpha.
            col *= (i % 2 == 0 ? 1f : 0.67f);
            col.a = mFontColor.a;
            text.GetComponent<TextMesh>().color = col;

            mYAxisTexts.Add(text);
        }
    }

    private void UpdateXAxis()
    {
        if (mValues.Count == 0)
        {
            return;
        }

        TextOptions2D textOptions = new TextOptions2D();
        textOptions.Alignment = TextAlignment.Center;
        textOptions.Anchor = TextAnchor.UpperCenter;
        textOptions.Color = mFontColor;
        textOptions.Size = mFontSize * mSize.y;
        textOptions.LineSpacing = 0.67f;

        List<string> strings = new List<string>();
        List<int> indices = new List<int>();
        // Labels are chosen greedily: a timestamp is labelled only if it is at least mStep after
        // the last labelled one, starting from mStartDateTime. For example, with a 10-minute step
        // and values every 4 minutes from 12:00, the labels are 12:00, 12:12 and 12:24.
        DateTime dateTime = mStartDateTime;

        for (int i = 0; i < mValues.Count; i++)
        {
            DateTime time = mValues[i].Key;

            if (time - dateTime < mStep)
            {
                continue;
            }

            int hours = mValues[i].Key.Hour;
            int minutes = mValues[i].Key.Minute;
            // Hours are unpadded and minutes have two digits, as in 9:05.
            string text = hours + ":" + minutes.ToString("00");
            strings.Add(text);
            indices.Add(i);
            dateTime = time;
        }

        // Text objects are reused. Only the shortfall is created or the excess destroyed, and
        // every position and string is rewritten below.
        while (mXAxisTexts.Count < strings.Count)
        {
            GameObject text = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, textOptions);
            text.SetParent(gameObject);
            mXAxisTexts.Add(text);
        }

        while (mXAxisTexts.Count > strings.Count)
        {
            Destroy(mXAxisTexts[0]);
            mXAxisTexts.RemoveAt(0);
        }

        for (int i = 0; i < strings.Count; i++)
        {
            // Values fill the window from the right, so a point's slot is its index offset by the
            // empty slots, centred by +0.5. For example, with mMaxCount 10 and 4 values, index 0
            // sits at (6 + 0.5) / 10 = 0.65 of the width.
            mXAxisTexts[i].transform.localPosition = new Vector3(mRect.x + mRect.width * ((mMaxCount - mValues.Count + indices[i] + 0.5f) / mMaxCount), mRect.y);
            mXAxisTexts[i].GetComponent<TextMesh>().text = strings[i];
        }
    }
}
