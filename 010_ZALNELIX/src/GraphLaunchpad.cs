/*
 * Builds a time-series graph with day-of-month labels along the X axis, month captions between
 * month boundaries, and a value plus a day-count word above one selected point. UpdateGraph
 * rebuilds the axis labels from valuesAxisX over the visible range beginIndex..endIndex. Each
 * frame, Update refreshes the selection marker and then the description text, which copies the
 * marker's position. The selection lives in lastIndexTextClickPoint, where -1 means nothing is
 * selected, and SetCurrentIndex writes it.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GraphLaunchpad : GraphBase
{
    /// <summary>
    /// Minimum spacing between day labels in graph-local units, divided by the graph's X scale to
    /// get how many data points to step between labels.
    /// </summary>
    public float thresholdAxisX = 0.067f;
    public float thresholdAxisXMonth = 0.23f;

    public Transform textBackPlateMonth;

    /// <summary>
    /// Added to the month back plate's scale, on top of half the text bounds extents.
    /// </summary>
    public Vector3 textBackPlateMonthOversize = Vector3.zero;

    public Transform dayPointPrefab;

    protected List<Transform> textAxisX;
    protected List<Transform> textMonth;

    protected Transform textDescClickPoint;

    protected Transform dayPoint;

    /// <summary>
    /// Selects the data index shown by the click-point texts; pass -1 to hide them on the next
    /// Update.
    /// </summary>
    public void SetCurrentIndex(int index)
    {
        this.lastIndexTextClickPoint = index;
    }

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();

        // UpdateIndexPoint must run first because it creates textClickPoint, whose position
        // UpdateDescShowPoint copies.
        if (valuesAxisX != null) { UpdateIndexPoint(); UpdateDescShowPoint(); }
    }

    protected override void UpdateGraph()
    {
        base.UpdateGraph();

        if (valuesAxisX != null && valuesAxisX.Count > 0)
        {
            this.UpdateAxisX();
        }
    }

    private void UpdateAxisX()
    {
        if (valuesAxisX.Count == 0) return;
        Vector3 scaleGraph = this.graphRoot.localScale;
        Vector3 scaleWindow = this.windowGraph.localScale;

        if (textAxisX == null)
        {
            textAxisX = new List<Transform>();
        }
        // Destroys the labels from the previous rebuild, always taking the front element until the
        // list is empty.
        while (textAxisX.Count != 0)
        {
            GameObject.DestroyImmediate(textAxisX[0].gameObject);
            textAxisX.RemoveAt(0);
        }

        if (textMonth == null)
        {
            textMonth = new List<Transform>();
        }
        while(textMonth.Count != 0)
        {
            GameObject.DestroyImmediate(textMonth[0].gameObject);
            textMonth.RemoveAt(0);
        }

        // For example, with a graph X scale of 0.02, 0.067 / 0.02 = 3.35 rounds to 3, so every
        // third point gets a label. The result is forced up to 1 when rounding gives 0.
        int countSkip = Mathf.RoundToInt(this.thresholdAxisX / scaleGraph.x);
        if (countSkip == 0) { countSkip = 1; }

        int mod = 0;
        // Shifting the start back by beginIndex % countSkip keeps labels on multiples of
        // countSkip, so they stay on the same points while scrolling. With beginIndex 10 and step
        // 3, labels start at 9.
        mod = this.beginIndex % countSkip;

        float lastMonth = 0.0f;

        // Month of the first labelled point, clamped into the visible range so the lookup stays in
        // bounds when the aligned start falls before beginIndex.
        DateTime predMonth = valuesAxisX[Mathf.Clamp(this.beginIndex - mod, this.beginIndex, this.endIndex)].Key;

        for (int i = this.beginIndex - mod; i < this.endIndex; i += countSkip)
        {
            // Converts the point index to the axis window's space by scaling by the graph's X
            // scale, adding the graph offset, then applying the window scale. Labels that land
            // left of zero are skipped.
            float x = (i * scaleGraph.x + this.graphRoot.localPosition.x) * scaleWindow.x;            
            if (x < 0) continue;

            Transform newText = Instantiate(textPrefab) as Transform;
            newText.parent = this.windowAxisX;
            newText.MoveToLayer(this.windowAxisX);
            newText.gameObject.layer = this.windowAxisX.gameObject.layer;

            newText.localPosition = new Vector3(x, 0.0f, 0.0f);
            newText.localRotation = Quaternion.identity;
            newText.name = "Axis_X_Text_" + valuesAxisX[i].Key.ToString("dd");
            newText.localScale = new Vector3(fontSize, fontSize, fontSize);
            var textMesh = newText.GetComponent<TextMesh>();
            textMesh.text = valuesAxisX[i].Key.ToString("dd");
            textMesh.anchor = TextAnchor.UpperCenter;

            // Sizes and places the back plate from the rendered text bounds, so it follows the
            // actual length of the text.
            Bounds bounds = textMesh.GetComponent<Renderer>().bounds;
            var bg = Instantiate(textBackPlate) as Transform;
            bg.parent = newText;
            bg.MoveToLayer(newText);
            bg.position = bounds.center + Vector3.Scale(textBackPlateOffset, newText.lossyScale);
            bg.localScale = new Vector3(bounds.extents.x, bounds.extents.y, bounds.extents.z) * 0.5f + textBackPlateOversize;
            bg.localRotation = Quaternion.identity;
            bg.gameObject.layer = newText.gameObject.layer;

            this.textAxisX.Add(newText);
            // A month caption is emitted when the month changes, or at the last label slot so the
            // final month also gets one.
            if (valuesAxisX[i].Key.Month != predMonth.Month || i >= (endIndex - countSkip))
            {
                // Centres the caption between the previous month boundary and the current label.
                // lastMonth starts at 0, so the first caption sits halfway between the left edge
                // and the first boundary.
                x = (lastMonth + newText.localPosition.x) * 0.5f;
                Transform newTextMonth = Instantiate(textPrefab) as Transform;
                newTextMonth.parent = this.windowAxisX;
                newTextMonth.MoveToLayer(this.windowAxisX);
                newTextMonth.gameObject.layer = this.windowAxisX.gameObject.layer;

                newTextMonth.localPosition = new Vector3(x, 0.0f, 0.0f);
                newTextMonth.localRotation = Quaternion.identity;
                newTextMonth.name = "Month_Text_" + predMonth.ToString("MMMM");
                newTextMonth.localScale = new Vector3(fontSize, fontSize, fontSize);
                var monthTextMesh = newTextMonth.GetComponent<TextMesh>();
                // The caption names the month that just ended, predMonth, not the month of the
                // current point.
                monthTextMesh.text = this.IntToStringMonth(predMonth.Month);
                monthTextMesh.anchor = TextAnchor.LowerCenter;
                monthTextMesh.color = this.fontColor;

                bounds = monthTextMesh.GetComponent<Renderer>().bounds;
                bg = Instantiate(textBackPlateMonth) as Transform;
                bg.parent = newTextMonth;
                bg.MoveToLayer(newTextMonth);
                bg.position = bounds.center + Vector3.Scale(textBackPlateOffset, newTextMonth.lossyScale);
                bg.localScale = new Vector3(bounds.extents.x, bounds.extents.y, bounds.extents.z) * 0.5f + textBackPlateMonthOversize;
                bg.localRotation = Quaternion.identity;
                bg.gameObject.layer = newTextMonth.gameObject.layer;

                this.textMonth.Add(newTextMonth);

                // Records this boundary as the start of the next month span and moves predMonth on
                // to the new month.
                lastMonth = newText.localPosition.x;
                predMonth = valuesAxisX[i].Key;
            }
        }
    }

    private void UpdateIndexPoint()
    {
        if (this.lastIndexTextClickPoint == -1)
        {
            if (textClickPoint != null) { textClickPoint.GetComponent<TextMesh>().text = string.Empty; }
            return;
        }
        // Clamping keeps the index inside the visible range before it is used to read valuesAxisX.
        int saveIndex = Mathf.Clamp(this.lastIndexTextClickPoint, this.beginIndex, this.endIndex);

        if (textClickPoint == null)
        {
            textClickPoint = Instantiate(textPrefab) as Transform;
            textClickPoint.parent = this.windowGraph;
            textClickPoint.MoveToLayer(this.windowGraph);
            textClickPoint.gameObject.layer = this.windowGraph.gameObject.layer;

            // Dividing by the window scale cancels the parent's scale, so the text's final size is
            // fontSizeClickPoint regardless of the window's zoom.
            textClickPoint.localScale = new Vector3(fontSizeClickPoint / windowGraph.localScale.x, 
                                                    fontSizeClickPoint / windowGraph.localScale.y, 
                                                    fontSizeClickPoint / windowGraph.localScale.z);
            textClickPoint.localRotation = Quaternion.identity;
            textClickPoint.GetComponent<TextMesh>().anchor = TextAnchor.LowerCenter;
            textClickPoint.GetComponent<TextMesh>().color = this.fontColor;
        }

        if (saveIndex < this.beginIndex || saveIndex > this.endIndex)
        {
            textClickPoint.GetComponent<TextMesh>().text = string.Empty;
            return;
        }
        textClickPoint.GetComponent<TextMesh>().text = valuesAxisX[saveIndex].Value[0].ToString();

        // Places the text over the point using the same index-to-X mapping as the axis labels and
        // the first value scaled by the graph's Y scale.
        float val = valuesAxisX[saveIndex].Value[0];
        float x = saveIndex * graphRoot.localScale.x;
        textClickPoint.localPosition = new Vector3(x + graphRoot.localPosition.x, val * graphRoot.localScale.y, 0.0f);
    }

    private void UpdateDescShowPoint()
    {
        if (textDescClickPoint == null)
        {
            textDescClickPoint = Instantiate(textPrefab) as Transform;
            textDescClickPoint.parent = this.windowGraph;
            textDescClickPoint.MoveToLayer(this.windowGraph);
            textDescClickPoint.gameObject.layer = this.windowGraph.gameObject.layer;

            textDescClickPoint.localScale = new Vector3(fontSize / windowGraph.localScale.x,
                                                        fontSize / windowGraph.localScale.y,
                                                        fontSize / windowGraph.localScale.z);
            textDescClickPoint.localRotation = Quaternion.identity;
            textDescClickPoint.GetComponent<TextMesh>().anchor = TextAnchor.UpperCenter;
            textDescClickPoint.GetComponent<TextMesh>().text = string.Empty;
            textDescClickPoint.GetComponent<TextMesh>().color = this.fontColor;

            // The day marker is created only together with the description text. It starts at zero
            // scale, which hides it until a point is selected.
            if (dayPoint == null)
            {
                this.dayPoint = Instantiate(this.dayPointPrefab) as Transform;
                this.dayPoint.parent = this.textDescClickPoint;
                this.dayPoint.localPosition = Vector3.zero;
                this.dayPoint.localScale = Vector3.zero;
            }
            
        }
        if (lastIndexTextClickPoint == -1)
        {
            textDescClickPoint.GetComponent<TextMesh>().text = string.Empty;
            this.dayPoint.localScale = Vector3.zero;
            return;
        }
        int saveIndex = Mathf.Clamp(this.lastIndexTextClickPoint, this.beginIndex, this.endIndex);

        if (saveIndex < this.beginIndex || saveIndex > this.endIndex)
        {
            textDescClickPoint.GetComponent<TextMesh>().text = string.Empty;
            this.dayPoint.localScale = Vector3.zero;
            return;
        }
        // The word is written only while the text is empty, so it is set once per selection. It is
        // cleared only by the -1 or out-of-range paths.
        if (textDescClickPoint.GetComponent<TextMesh>().text == string.Empty) 
        { 
            textDescClickPoint.GetComponent<TextMesh>().text = this.IntToStringDay((int)valuesAxisX[saveIndex].Value[0]);
            this.dayPoint.localScale = Vector3.one;
        }

        // Follows the value text; this relies on UpdateIndexPoint having created textClickPoint
        // earlier in the same frame.
        textDescClickPoint.localPosition = textClickPoint.localPosition;
    }

    /// <summary>
    /// Maps month numbers 1 to 12 to Russian month names, and any other number to the text "null".
    /// </summary>
    private string IntToStringMonth(int i)
    {
        switch(i)
        {
            case 1: return "Январь";
            case 2: return "Февраль";
            case 3: return "Март";
            case 4: return "Апрель";
            case 5: return "Май";
            case 6: return "Июнь";
            case 7: return "Июль";
            case 8: return "Август";
            case 9: return "Сентябрь";
            case 10: return "Окт.";
            case 11: return "Ноябрь";
            case 12: return "Декабрь";
            default: return "null";
        }
    }

    /// <summary>
    /// Chooses one of three Russian word forms for the number from its last digit. A last digit of
    /// 1, except 11, gives the first form, and 2 to 4, except 12 to 14, gives the second. For
    /// example, 21 gives the first form and 13 gives the third. Only the exact values 11 to 14 are
    /// excluded, so 111 still gives the first form.
    /// </summary>
    private string IntToStringDay(int i)
    {
        int x = i % 10;
        switch(x)
        {
            case 1: 
                if (i != 11) return "день";
                else return "дней";
            case 2:
            case 3:
            case 4:
                if (i != 12 && i != 13 && i != 14) return "дня";
                else return "дней";
            default: return "дней";
        }
    }
}
