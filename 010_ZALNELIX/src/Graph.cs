using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Graph : GraphBase
{
    public Transform textBackPlateColor;

	#region Protected Properties    
    protected List<Transform> textAxisY;
    protected List<Transform> textAxisX;
    protected List<Transform> textLegend;
    protected List<Transform> textEndPoint;
    protected List<Transform> textBackplatePoint;
    protected Transform textMinPoint;
    protected Transform textMaxPoint;
    protected List<string> valuesLegend;
    protected Transform textBackPlatePointCur;
    protected List<int> valuesAxisXLabel;
    #endregion

    #region Private Fields
    private static Dictionary<string, int> adh;
    #endregion

    #region Public Fields
    public float thresholdAxisX = 0.23f;
    public float textLegendOffsetY = 0.1f;
    public float textLegendOffsetX = 0.5f;
    #endregion

    #region Const Fields
    #endregion

    #region Constructors
    public Graph()
        : base() {

    }
    #endregion

    #region Public Methods
    #endregion

    #region Protected Methods
    protected override void Start() {
        base.Start();
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Fills graphColor with one palette entry per series key, in the order of listKey. For a
    /// nonzero count, listKey must hold exactly count names, or ArgumentOutOfRangeException is
    /// thrown before anything changes. A fresh array is then allocated. For count 0, listKey is not
    /// read and only slot 0 of the existing array is set to blue.
    /// </summary>
    public void CreateGraphColor(List<string> listKey, int count) {
        if (count == 0) {
            this.graphColor[0] = getGraphColor("blue");
        } else {
            if (listKey.Count != count) {
                throw new System.ArgumentOutOfRangeException("listKey.Count");
            }

            this.graphColor = new GraphColor[count];

            for (var i = 0; i < count; i++) {
                this.graphColor[i] = getGraphColor(listKey[i]);
            }
        }
    }

    /// <summary>
    /// Maps one of four fixed names to a new GraphColor on each call. lineColor tints the legend
    /// text and backplateColor tints the value plates. Any other name, including a different letter
    /// case, throws ArgumentException.
    /// </summary>
    public GraphColor getGraphColor(string colorName) {
        switch (colorName) {
            case "blue":
                return new GraphColor {
                    lineColor = new Color32(184, 237, 255, 255),
                    topColor = new Color32(52, 171, 255, 160),
                    downColor = new Color32(52, 170, 254, 80),
                    backplateColor = new Color32(189, 131, 50, 255),
                };
            case "red":
                return new GraphColor {
                    lineColor = new Color32(254, 0, 0, 192),
                    topColor = new Color32(255, 0, 0, 112),
                    downColor = new Color32(253, 0, 0, 64),
                    backplateColor = new Color32(152, 0, 13, 255),
                };
            case "yellow":
                return new GraphColor {
                    lineColor = new Color32(254, 255, 0, 192),
                    topColor = new Color32(254, 255, 0, 112),
                    downColor = new Color32(253, 255, 0, 64),
                    backplateColor = new Color32(241, 201, 61, 255),
                };
            case "green":
                return new GraphColor {
                    lineColor = new Color32(0, 255, 0, 192),
                    topColor = new Color32(0, 255, 0, 112),
                    downColor = new Color32(0, 222, 0, 64),
                    backplateColor = new Color32(28, 170, 52, 255),
                };
        }
        throw new System.ArgumentException("Invalid color for create graph");
    }

    /// <summary>
    /// Stores the series names and builds the label objects for them. Each list is created only
    /// while it is still null, so later calls with a different legend keep the labels from the
    /// first call. A null or empty legend counts as zero series.
    /// </summary>
    public void SetLegend(List<string> legend) {
        this.valuesLegend = legend;

        int count = this.valuesLegend == null || this.valuesLegend.Count == 0 ? 0 : this.valuesLegend.Count;

        if (this.textEndPoint == null) {
            CreateTextEndPoint(count);
        }
        if (this.textBackplatePoint == null) {
            CreateTextBackplatePoint(count);
        }
        if (this.textLegend == null) {
            CreateTextLegend(count);
        }

        // The extreme-value labels exist only for fewer than two series, matching the branch in
        // UpdateGraph that calls UpdateMinMaxEndPoints.
        if (count < 2 && this.textMinPoint == null) {
            this.textMinPoint = CreateTextPoint();
        }
        if (count < 2 && this.textMaxPoint == null) {
            this.textMaxPoint = CreateTextPoint();
        }
    }

    /// <summary>
    /// Builds one latest-value label per series in windowLegend. With no series it still builds a
    /// single white label; with series the labels are black. Labels sit at x 40 and stack in sixths
    /// of the window height: j runs 1, 3, 5, so with height h they are centred at h/6, h/2 and
    /// 5h/6, each lowered by 4.
    /// </summary>
    private void CreateTextEndPoint(int count) {
        Color color;
        if (count == 0) {
            color = Color.white;
            ++count;
        } else {
            color = Color.black;
        }
        this.textEndPoint = new List<Transform>();

        float offset = this.windowGraph.localScale.y / 6;
        for (int i = 0, j=1; i < count; i++,j+=2) {
            Transform textEndPoint1 = Instantiate(this.textPrefab) as Transform;
            textEndPoint1.parent = this.windowLegend;
            textEndPoint1.MoveToLayer(this.windowLegend);
            textEndPoint1.localScale = new Vector3(this.fontSize, this.fontSize, this.fontSize);
            textEndPoint1.localRotation = Quaternion.identity;
            textEndPoint1.GetComponent<TextMesh>().anchor = TextAnchor.MiddleLeft;
            textEndPoint1.GetComponent<TextMesh>().color = color;
            textEndPoint1.localPosition = new Vector3(40, offset * j - 4, 0);
            this.textEndPoint.Add(textEndPoint1);
        }
    }    

    /// <summary>
    /// Gives each end-point label a coloured plate parented under it. This must run after
    /// CreateTextEndPoint, because textEndPoint[i] is indexed here. It also needs graphColor to
    /// hold at least count entries, or one entry when count is 0.
    /// </summary>
    private void CreateTextBackplatePoint(int count) {
        Vector2 scale;
        if (count == 0) {
            scale = Vector2.one;
            ++count;
        } else {
            scale = new Vector2(2.2f, 1.3f);
        }
        this.textBackplatePoint = new List<Transform>();
        float k = 0.7f;
        for (int i = 0; i < count; i++) {
            Transform textBackplatePoint1 = Instantiate(this.textBackPlate) as Transform;
            textBackplatePoint1.parent = textEndPoint[i];
            textBackplatePoint1.MoveToLayer(this.textEndPoint[i]);
            textBackplatePoint1.localScale = new Vector3(this.fontSize * scale.x, this.fontSize * scale.y, this.fontSize);
            textBackplatePoint1.localRotation = Quaternion.identity;
            textBackplatePoint1.GetComponent<Renderer>().material.color = this.graphColor[i].backplateColor;
            // The position and scale set here are local to the label; for the single-series case
            // UpdateMinMaxEndPoints later replaces them.
            textBackplatePoint1.localPosition = new Vector3(0.0f, 1, 1);
            this.textBackplatePoint.Add(textBackplatePoint1);
            k += 1.3f;
        }
    }

    /// <summary>
    /// Legend names are placed at x textLegendOffsetX on the same offset*(2i+1) rows as the
    /// end-point labels, so each name lines up with its series' value. The loop runs over
    /// valuesLegend.Count, and count only decides whether anything is built. Each name is drawn in
    /// its series' lineColor.
    /// </summary>
    public void CreateTextLegend(int count) {
        if (count > 0) {
            textLegend = new List<Transform>();
            float offset = this.windowGraph.localScale.y / 6;
            for (var i = 0; i < this.valuesLegend.Count; i++) {
                Transform textLegend1 = Instantiate(this.textPrefab) as Transform;
                textLegend1.parent = this.windowLegend;
                textLegend1.MoveToLayer(this.windowLegend);
                textLegend1.localPosition = new Vector3(textLegendOffsetX, offset * (i * 2 + 1), 0);
                textLegend1.localRotation = Quaternion.identity;
                textLegend1.name = "Legend_Text_" + this.valuesLegend[i];
                textLegend1.localScale = new Vector3(this.fontSize, this.fontSize, this.fontSize);
                TextMesh tm = textLegend1.GetComponent<TextMesh>();
                tm.text = this.valuesLegend[i].ToString();
                tm.anchor = TextAnchor.MiddleLeft;
                tm.color = this.graphColor[i].lineColor;
                textLegend.Add(textLegend1);
            }
        }
    }

    /// <summary>
    /// Dividing fontSize by the window's own scale cancels the parent's stretching. The label
    /// therefore keeps the same proportions however windowGraph is scaled on each axis.
    /// </summary>
    public Transform CreateTextPoint() {
        Transform textPoint = Instantiate(this.textPrefab) as Transform;
        textPoint.parent = this.windowGraph;
        textPoint.MoveToLayer(this.windowGraph);
        textPoint.localScale = new Vector3(this.fontSize / this.windowGraph.localScale.x, this.fontSize / this.windowGraph.localScale.y, this.fontSize / this.windowGraph.localScale.z);
        textPoint.GetComponent<TextMesh>().anchor = TextAnchor.LowerRight;
        return textPoint;
    }

    protected override void Update() {
        base.Update();
    }

    /// <summary>
    /// Without data only the base update runs. Otherwise the clicked-value label follows the data
    /// first, then both axes are rebuilt, then the end labels are refreshed: the min/max variant
    /// for fewer than two series, the per-series variant otherwise.
    /// </summary>
    protected override void UpdateGraph() {
        base.UpdateGraph();

        if(this.valuesAxisX == null || this.valuesAxisX.Count == 0) {
            return;
        }
        UpdateShowPointTriple();

        UpdateAxisY();
        UpdateAxisX();

        if (this.valuesLegend == null || this.valuesLegend.Count < 2) {
            UpdateMinMaxEndPoints();
        } else {
            UpdateEndPoints();
        }
    }

    /// <summary>
    /// Destroys and recreates one label per Y grid value on every update. Height is the value times
    /// the combined graph-root and window Y scale.
    /// </summary>
    private void UpdateAxisY() {
        Vector3 ngs = Vector3.Scale(graphRoot.localScale, windowGraph.localScale);
        if (this.textAxisY == null) {
            textAxisY = new List<Transform>();
        }
        while (textAxisY.Count != 0) {
            DestroyImmediate(this.textAxisY[0].gameObject);
            this.textAxisY.RemoveAt(0);
        }
        for (int i = 0; i < valuesAxisY.Count; i++) {
            float y = this.valuesAxisY[i] * ngs.y;

            Transform textAxis = Instantiate(textPrefab) as Transform;
            textAxis.parent = this.windowAxisY;
            textAxis.MoveToLayer(this.windowAxisY);
            textAxis.localPosition = new Vector3(0, y, 0);
            textAxis.localRotation = Quaternion.identity;
            textAxis.name = "Axis_Y_Text_" + valuesAxisY[i].ToString();
            textAxis.localScale = new Vector3(fontSize, fontSize, fontSize);
            TextMesh tm = textAxis.GetComponent<TextMesh>();
            tm.text = this.valuesAxisY[i].ToString();
            tm.anchor = TextAnchor.LowerRight;
            // Multiplying a Color by a scalar scales all four channels. Odd-indexed labels are
            // therefore dimmed to 0.67, alpha included, which alternates their shading.
            tm.color *= (1 - (i % 2) * 0.33f);
            textAxisY.Add(textAxis);
        }
    }

    /// <summary>
    /// Thins the X label indices. Walking down from the last index, it keeps every other entry,
    /// starting with the last. For example, [0..9] becomes [1,3,5,7,9], which is a gap of 2. If
    /// step is 4 the gap is still below step, so it recurses and gives [1,5,9]. Recursion stops
    /// once neighbours are at least step apart or one label remains.
    /// </summary>
    private void HideUnhideValues(int step) {
        this.valueXOffset = (this.endIndexGlobal - this.endIndexSys) % step;

        List<int> tempList = new List<int>();
        bool toShow = true;
        int max = this.valuesAxisXLabel.Count - 1;
        // Only on the first pass of a chain are the last valueXOffset indices dropped before
        // thinning. This shifts which labels survive by the remainder computed just above.
        if (firstIteration) {
            max -= valueXOffset;
            firstIteration = false;
        }
        
        for (int i = max; i >= 0; i--) {
            toShow = !toShow;
            if (toShow) {
                continue;
            }
            tempList.Add(this.valuesAxisXLabel[i]);
        }
        tempList.Reverse();
        this.valuesAxisXLabel = tempList;
        if (valuesAxisXLabel.Count > 1 && valuesAxisXLabel[1] - valuesAxisXLabel[0] < step) {
            HideUnhideValues(step);
        }
    }


    /// <summary>
    /// Reset to true by UpdateAxisX before each HideUnhideValues chain, so the offset trim happens
    /// once per rebuild.
    /// </summary>
    bool firstIteration = true;

    private void UpdateAxisX() {
        Vector3 ngs = this.graphRoot.localScale;
        Vector3 ws = this.windowGraph.localScale;

        if (this.textAxisX == null) {
            textAxisX = new List<Transform>();
        }
        while (textAxisX.Count != 0) {
            DestroyImmediate(this.textAxisX[0].gameObject);
            this.textAxisX.RemoveAt(0);
        }

        // Turns the threshold into a label spacing in data points. For example, 0.23 / 0.05 = 4.6,
        // which rounds to 5. A wide scale such as 0.5 gives 0.46, which rounds to 0 and is clamped
        // to 1.
        this.step = Mathf.RoundToInt(thresholdAxisX / ngs.x);
        if (step == 0) {
            step = 1;
        }

        this.valuesAxisXLabel = new List<int>();
        for(int i = 0; i < this.valuesAxisX.Count; ++i) {
            this.valuesAxisXLabel.Add(i);
        }
        firstIteration = true;
        this.HideUnhideValues(step);

        for (int j = 0; j < this.valuesAxisXLabel.Count; j++) {
            float x = ((this.valuesAxisXLabel[j]) * ngs.x + graphRoot.localPosition.x) * ws.x;
            // Skips labels past the visible end. Labels are also dropped below beginIndex rounded
            // down to a multiple of step: for beginIndex 7 and step 5 the cut is at 5, so index 5
            // survives even though it is before beginIndex. Labels left of the window origin are
            // skipped as well.
            if ((float)this.valuesAxisXLabel[j] - 0.1f > endIndexPrecise || this.valuesAxisXLabel[j] < beginIndex - beginIndex % step) {
                continue;
            }
            if (x < 0) {
                continue;
            }
            Transform textAxis = Instantiate(this.textPrefab) as Transform;
            textAxis.parent = this.windowAxisX;
            textAxis.MoveToLayer(this.windowAxisX);
            textAxis.localPosition = new Vector3(x, 0, 0);
            textAxis.localRotation = Quaternion.identity;
            textAxis.name = "Axis_X_Text_" + this.valuesAxisX[this.valuesAxisXLabel[j]].Key.ToString("dd.MM.yyyy");
            textAxis.localScale = new Vector3(this.fontSize, this.fontSize, this.fontSize);
            TextMesh tm = textAxis.GetComponent<TextMesh>();
            tm.text = this.valuesAxisX[this.valuesAxisXLabel[j]].Key.ToString("dd.MM.yyyy");
            tm.anchor = TextAnchor.UpperCenter;
            textAxisX.Add(textAxis);
        }
    }
    
    /// <summary>
    /// Handles the single-series display. It labels the lowest and highest first-series values
    /// strictly between beginIndex and endIndex, and shows the value at endIndex on the end label.
    /// </summary>
    private void UpdateMinMaxEndPoints() {
        var ngs = this.graphRoot.localScale;
        var ws = this.windowGraph.localScale;

        var rend = this.textEndPoint[0].GetComponent<Renderer>();
        var textBounds = rend.bounds;
        // The plate is resized from the label's rendered bounds, which are in world space. X and Y
        // both become 0.6 of the half-height (1.2 × 0.5).
        this.textBackplatePoint[0].localPosition = new Vector3(0.0f, 0.67f, 1);
        this.textBackplatePoint[0].localScale = new Vector3(textBounds.extents.y * 1.2f, textBounds.extents.y * 1.2f,
            textBounds.extents.z) * 0.5f;
        this.textBackplatePoint[0].localRotation = Quaternion.identity;
        this.textBackplatePoint[0].gameObject.layer = this.textEndPoint[0].gameObject.layer;

        float xMinValue = 0;
        float valueMin = float.MaxValue;
        float xMaxValue = 0;
        float valueMax = float.MinValue;
        float value = valuesAxisX[this.endIndex].Value[0];
        // The strict comparisons keep the first occurrence when values tie. If endIndex is at most
        // beginIndex + 1, the loop does not run and the labels show float.MaxValue and
        // float.MinValue.
        for (int i = this.beginIndex + 1; i < this.endIndex; i++) {
            float x = i * ngs.x;
            if (valueMin > valuesAxisX[i].Value[0]) {
                xMinValue = x;
                valueMin = valuesAxisX[i].Value[0];
            }
            if (valueMax < valuesAxisX[i].Value[0]) {
                xMaxValue = x;
                valueMax = valuesAxisX[i].Value[0];
            }
        }
        this.textMinPoint.localPosition = new Vector3(xMinValue + graphRoot.localPosition.x, valueMin * ngs.y, 0);
        this.textMaxPoint.localPosition = new Vector3(xMaxValue + graphRoot.localPosition.x, valueMax * ngs.y, 0);
        this.textMinPoint.GetComponent<TextMesh>().text = valueMin.ToString();
        this.textMaxPoint.GetComponent<TextMesh>().text = valueMax.ToString();
        
        // This label lives in windowLegend, so its height multiplies in the window Y scale as well
        // as the graph-root scale.
        this.textEndPoint[0].localPosition = new Vector3(20, value * ngs.y * ws.y, 0);
        this.textEndPoint[0].GetComponent<TextMesh>().text = value.ToString();
    }

    /// <summary>
    /// Shows, for each series, its value at endIndex. valuesAxisX[endIndex].Value must therefore
    /// hold at least as many entries as there are end-point labels.
    /// </summary>
    private void UpdateEndPoints() {
        float offset = this.windowGraph.localScale.y / 6;
        float yOffset = 4;

        int i=0;
        for (i = 0; i < this.textEndPoint.Count; i++) {
            if (this.valuesLegend == null) {
                this.textEndPoint[i].localPosition = new Vector3(40, offset * (i*2+1) - yOffset, 0);
            }
            this.textEndPoint[i].GetComponent<TextMesh>().text = valuesAxisX[this.endIndex].Value[i].ToString();
        }
    }

    /// <summary>
    /// Keeps an open clicked-value label on its data point as the view scrolls. Once the point
    /// leaves the open range (beginIndex, endIndex), the label text is cleared, its plate is
    /// destroyed and the selection resets to -1.
    /// </summary>
    protected virtual void UpdateShowPointTriple() {
        if (lastIndexTextClickPoint == -1) {
            return;
        }
        if (this.textClickPoint == null) {
            return;
        }
        
        if (lastIndexTextClickPoint < beginIndex + 1 || lastIndexTextClickPoint > endIndex - 1) {
            this.textClickPoint.GetComponent<TextMesh>().text = string.Empty;
            lastIndexTextClickPoint = -1;
            if (textBackPlatePointCur) {
                DestroyImmediate(this.textBackPlatePointCur.gameObject);
            }
            return;
        }

        // Places the label at the middle of its stacked band: the sum of the segments below it
        // plus half its own. For values [2,3,5] and segment 1 this gives 3 + 2 − 1.5 = 3.5,
        // halfway between 2 and 5.
        float labelHeight = this.valuesAxisX[lastIndexTextClickPoint].Value[lastIndexYTextClickPoint];
        for (int i = 0; i < lastIndexYTextClickPoint; i++) {
            labelHeight += this.valuesAxisX[lastIndexTextClickPoint].Value[i];
        }
        labelHeight -= this.valuesAxisX[lastIndexTextClickPoint].Value[lastIndexYTextClickPoint] * 0.5f;
        float labelX = ((float)lastIndexTextClickPoint) * this.graphRoot.localScale.x;
        this.textClickPoint.localPosition = new Vector3(labelX + graphRoot.localPosition.x, labelHeight * this.graphRoot.localScale.y, 0);
    }

    /// <summary>
    /// Handles a tap at a world point. The tap is mapped to a data index and a stacked segment,
    /// then the value label there is shown. Tapping the same index again hides it, whichever
    /// segment was hit.
    /// </summary>
    protected void HideNShowPointTriple(Vector3 point) {
        if (this.valuesAxisX == null || this.valuesAxisX.Count == 0) {
            return;
        }
        Vector3 pos = this.windowGraph.InverseTransformPoint(point);

        // pos.x is read as a fraction across the window. For example, beginIndexPrecise 10,
        // endIndexPrecise 30 and pos.x 0.25 give index 15.
        int index = Mathf.RoundToInt(Mathf.Lerp(beginIndexPrecise, endIndexPrecise, pos.x));
        int segmentIndex = this.valuesAxisX[index].Value.Count - 1;


        if (this.valuesAxisX[index].Value.Count > 1) {
            // Finds the first segment whose running total exceeds the tapped height. For [2,3,5]
            // and a height of 4, the running totals are 2 and then 5, so segment 1 is chosen. A
            // tap above the whole stack keeps the top segment.
            float tappedHeight = pos.y / this.graphRoot.localScale.y;
            float current = 0;
            for (int i = 0; i < this.valuesAxisX[index].Value.Count; i++) {
                current += this.valuesAxisX[index].Value[i];
                if (tappedHeight < current) {
                    segmentIndex = i;
                    break;
                }
            }
        }

        if (index == lastIndexTextClickPoint) {
            this.textClickPoint.GetComponent<TextMesh>().text = string.Empty;
            lastIndexTextClickPoint = -1;
            if (textBackPlatePointCur) {
                DestroyImmediate(this.textBackPlatePointCur.gameObject);
            }
            return;
        }


        if (this.textClickPoint == null) {
            textClickPoint = Instantiate(this.textPrefab) as Transform;
            textClickPoint.parent = this.windowGraph;
            textClickPoint.MoveToLayer(this.windowGraph);
            textClickPoint.localScale = new Vector3(this.fontSizeClickPoint / this.windowGraph.localScale.x, this.fontSizeClickPoint / this.windowGraph.localScale.y, this.fontSizeClickPoint / this.windowGraph.localScale.z);
            textClickPoint.localRotation = Quaternion.identity;
            textClickPoint.GetComponent<TextMesh>().anchor = TextAnchor.MiddleCenter;
            textClickPoint.GetComponent<TextMesh>().color = this.fontColor;
            // Raising the render queue by one draws this label after other objects that share the
            // material's original queue.
            textClickPoint.GetComponent<Renderer>().material.renderQueue = textClickPoint.GetComponent<Renderer>().material.renderQueue + 1;
        }

        float labelHeight = this.valuesAxisX[index].Value[segmentIndex];
        for (int i = 0; i < segmentIndex; i++) {
            labelHeight += this.valuesAxisX[index].Value[i];
        }
        labelHeight -= this.valuesAxisX[index].Value[segmentIndex] * 0.5f;
        float labelX = ((float) index)*this.graphRoot.localScale.x;

        textClickPoint.localPosition = new Vector3(labelX + graphRoot.localPosition.x,
            labelHeight*this.graphRoot.localScale.y, 0);
        ((TextMesh) this.textClickPoint.gameObject.GetComponent(typeof (TextMesh))).text =
            this.valuesAxisX[index].Value[segmentIndex].ToString();
        // Stores the selection so UpdateShowPointTriple can reposition it and a repeat tap can
        // toggle it off.
        lastIndexTextClickPoint = index;
        lastIndexYTextClickPoint = segmentIndex;

        if (textBackPlatePointCur) {
            DestroyImmediate(this.textBackPlatePointCur.gameObject);
        }

        var textBounds = (this.textClickPoint.gameObject.GetComponent(typeof (Renderer)) as Renderer).bounds;

        // Copies the series' existing plate so it keeps that series' colour; segmentIndex must be below
        // textBackplatePoint.Count.
        this.textBackPlatePointCur = Instantiate(this.textBackplatePoint[segmentIndex]) as Transform;
        this.textBackPlatePointCur.parent = textClickPoint;
        this.textBackPlatePointCur.MoveToLayer(textClickPoint);
        
        this.textBackPlatePointCur.localPosition = new Vector3(0.0f, 0.67f, -1);
        this.textBackPlatePointCur.localScale = new Vector3(textBounds.extents.x, textBounds.extents.y * 0.75f,
            textBounds.extents.z) * 0.5f;
        this.textBackPlatePointCur.localRotation = Quaternion.identity;
        this.textBackPlatePointCur.gameObject.layer = textClickPoint.gameObject.layer;
        
    }
    #endregion
}
