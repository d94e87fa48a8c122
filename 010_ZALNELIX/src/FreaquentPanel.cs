/*
 * Unity component that shows a frequency chart: it trims each x point to its first five column
 * values, passes them to the chart manager, then builds per-series connecting line segments and an
 * optional dashed vertical marker with a label. SetColumnsData is the entry point and sets
 * canSwitch, showDashedLines and dashedLinesXpos, which drawConnectinLines and SwitchVisible read
 * afterwards. Segments are kept in a dictionary keyed by series index, so SwitchVisible can toggle
 * one series' lines together with its chart columns.
 */
using UnityEngine;

public class FreaquentPanel : MonoBehaviour
{
    public ChartGraphManager diagramm;
    public static FreaquentPanel Instance;
    public LineRenderer linePrefab;
    /// <summary>
    /// Keyed by column value index; keys 0 to n-1 come from the first point's value count, but
    /// segments are only added for keys from 1 up, so the list under key 0 stays empty.
    /// </summary>
    private System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<LineRenderer>> lines=new System.Collections.Generic.Dictionary<int,System.Collections.Generic.List<LineRenderer>>();
    private System.Collections.Generic.List<LineRenderer> dashedLines = new System.Collections.Generic.List<LineRenderer>();
    public Material[] lineMaterials;
    public Transform linesRoot;
    public GameObject greenBtn;
    public GameObject orangeBtn;
    public GameObject brownBtn;
    public GameObject blueBtn;
    bool canSwitch;

		public Material DashedLinesMaterial;
		public Transform DashedLinesRoot;
		public TextMesh DashedLinesLabel;
		float dashedLinesXpos;
		bool showDashedLines;

    void Awake()
    {
        Instance = this;
    }

    public void SetColumnsData(ColumnsData columnsData)
	{
		// Points with more than five values get a new list of the first five through GetRange;
		// shorter lists are passed on as the same list, so at most five series reach the chart and
		// the line drawing.
		ColumnsData columnslimited=new ColumnsData();
		columnslimited.yValues=columnsData.yValues;
		columnslimited.xValues=new System.Collections.Generic.List<XPoint>();
		for(int i=0;i<columnsData.xValues.Count;i++)
		{
			XPoint point=new XPoint();
			point.text=columnsData.xValues[i].text;
			if(columnsData.xValues[i].columnValues.Count>5)
			{
				point.columnValues=columnsData.xValues[i].columnValues.GetRange(0,5);
			}
			else
				point.columnValues=columnsData.xValues[i].columnValues;

			columnslimited.xValues.Add(point);
		}

        diagramm.SetData(columnslimited);
		// The series toggle buttons stay hidden and SwitchVisible ignores calls only when there
		// are no x values.
		if (columnsData.xValues.Count==0) {
			canSwitch = false;
			greenBtn.SetActive (false);
			orangeBtn.SetActive (false);
			brownBtn.SetActive (false);
			blueBtn.SetActive (false);
		} else {
			canSwitch = true;
			greenBtn.SetActive (true);
			orangeBtn.SetActive (true);
			brownBtn.SetActive (true);
			blueBtn.SetActive (true);
		}

			// Marker x, worked for 20 points with columns 13 and 14 at x 130 and 140: halfSpacing
			// is 5, so x is 130 + 5 + 2.5 + 0.5 = 138. With 1 to 14 points it sits past the last
			// column, e.g. last column at 90 gives 99.8. Above 30 points, or with none, no marker
			// is drawn.
			dashedLinesXpos=0;
			if (columnsData.xValues.Count>14 && columnsData.xValues.Count<=30) {
				showDashedLines = true;
				// halfSpacing is half the spacing between columns 13 and 14, so the marker sits 0.75
				// of a spacing past column 13 plus 0.5.
				float halfSpacing = (diagramm.GetColumnCoordinates (14).x - diagramm.GetColumnCoordinates (13).x) * 0.5f;
				dashedLinesXpos = diagramm.GetColumnCoordinates (13).x + halfSpacing + halfSpacing * 0.5f+0.5f;

			} else if (columnsData.xValues.Count>0 && columnsData.xValues.Count<=14) {
				showDashedLines = true;
			dashedLinesXpos = diagramm.GetColumnCoordinates (columnsData.xValues.Count-1).x+9.3f+0.5f;
				
			} else if(columnsData.xValues.Count==0)
			{
				showDashedLines=false;
				dashedLinesXpos=0;
			}
            else
            {
				showDashedLines=false;
				dashedLinesXpos=0;
			}
        drawConnectinLines(columnslimited.xValues);
    }
    public void ShowColumn(int index)
    {
        diagramm.ShowColumns(index);
    }
    public void HideColumn(int index)
    {
        diagramm.HideColumns(index);
    }
    void  drawConnectinLines(System.Collections.Generic.List<XPoint> points)
    {
        // Indexing lines[i] from 0 to Count-1 works because the keys were added as the contiguous
        // range 0 to n-1.
        for (int i = 0; i < lines.Count; i++)
        {
            foreach (LineRenderer l in lines[i])
            {
                Destroy(l.gameObject);
            }
        }
        lines.Clear();


        XPoint previousPoint = new XPoint();
        for(int i=0;i<points.Count;i++)
        {
            XPoint point = points[i];

            // Series lists are created once, from the first point's value count, so a later point
            // must not have more values than the first or lines[k] has no entry.
            if (lines.Count == 0)
            {
                for (int k = 0; k < point.columnValues.Count; k++)
                {
                    lines.Add(k, new System.Collections.Generic.List<LineRenderer>());
                }
            }

            // Starts at 1, so series 0 gets no lines; SwitchVisible handles it by pairing column 0
            // with series 1.
            for (int k = 1; k < point.columnValues.Count; k++)
            {
                LineRenderer newLine;
                // previousPoint starts as a new XPoint; the connector to the previous column is
                // drawn only when its columnValues is non-null, which after the first pass is the
                // prior point's list.
                if (previousPoint.columnValues != null)
                {
                    newLine = (Instantiate(linePrefab.gameObject) as GameObject).GetComponent<LineRenderer>();
                    newLine.transform.parent = linesRoot;
                    newLine.transform.MoveToLayer(linesRoot);
                    newLine.transform.rotation = linePrefab.transform.rotation;
                    newLine.transform.localScale = Vector3.one;
                    newLine.transform.localPosition = 0.5f * diagramm.axisX.ColumnSize * Vector3.right;

                    // Connector from the right edge of the previous column to the left edge of
                    // this one; height is value / maxValue * AxisSize, e.g. 50 of max 100 on a
                    // 200-unit axis gives y 100, drawn at z -1 in front of the chart.
                    newLine.SetPosition(0, new Vector3(diagramm.GetColumnCoordinates(i - 1).x + diagramm.axisX.ColumnSize * 0.5f,
                        (float)previousPoint.columnValues[k] / diagramm.axisY.maxValue * diagramm.axisY.AxisSize, -1));
                    newLine.SetPosition(1, new Vector3(diagramm.GetColumnCoordinates(i).x - diagramm.axisX.ColumnSize * 0.5f,
                        (float)point.columnValues[k] / diagramm.axisY.maxValue * diagramm.axisY.AxisSize, -1));
                    newLine.GetComponent<Renderer>().material = new Material(lineMaterials[k]);
                    lines[k].Add(newLine);
                }
                // Flat segment across this column's width at its value's height, so each series
                // reads as steps joined by connectors.
                newLine = (Instantiate(linePrefab.gameObject) as GameObject).GetComponent<LineRenderer>();
                newLine.transform.parent = linesRoot;
                newLine.transform.MoveToLayer(linesRoot);
                newLine.transform.rotation = linePrefab.transform.rotation;
                newLine.transform.localScale = Vector3.one;
                newLine.transform.localPosition = diagramm.axisX.ColumnSize * 0.5f * Vector3.right;
                newLine.SetPosition(0, new Vector3(diagramm.GetColumnCoordinates(i).x - diagramm.axisX.ColumnSize * 0.5f,
                    (float)point.columnValues[k] / diagramm.axisY.maxValue * diagramm.axisY.AxisSize, -1));
                newLine.SetPosition(1, new Vector3(diagramm.GetColumnCoordinates(i).x + diagramm.axisX.ColumnSize * 0.5f,
                    (float)point.columnValues[k] / diagramm.axisY.maxValue * diagramm.axisY.AxisSize, -1));
                newLine.GetComponent<Renderer>().material = new Material(lineMaterials[k]);
                lines[k].Add(newLine);
            }
            previousPoint = point;
        }

			for (int i = 0; i < dashedLines.Count; i++)
			{
				foreach(LineRenderer line in dashedLines)
				{
					Destroy(line.gameObject);
				}
			}
			dashedLines.Clear();
		DashedLinesLabel.gameObject.SetActive (false);
			if (showDashedLines) {
				float ypos = 90;
                DashedLinesRoot.transform.localPosition = dashedLinesXpos * Vector3.right;

				// 27 dashes, each 5 units long (local 155 to 160) with ypos stepping down by 10
				// from 90, leaving 5-unit gaps; the dashes span from about -15 up to 250 above the
				// root.
				for (int k = 0; k < 27; k++) {
					LineRenderer newLine = (Instantiate (linePrefab.gameObject) as GameObject).GetComponent<LineRenderer> ();
					newLine.transform.parent = DashedLinesRoot.transform;
                    newLine.transform.MoveToLayer(DashedLinesRoot);
					newLine.transform.rotation = linePrefab.transform.rotation;
					newLine.transform.localScale = Vector3.one;
					newLine.transform.localPosition = ypos * Vector3.up + 0.5f * Vector3.back;

					newLine.SetPosition (0, 160f*Vector3.up+Vector3.back);
					newLine.SetPosition (1, 155*Vector3.up+Vector3.back);
					newLine.GetComponent<Renderer> ().material = new Material (DashedLinesMaterial);
					dashedLines.Add (newLine);
				ypos -= 10;
				}
			
			DashedLinesLabel.transform.localPosition = 32 * Vector3.left + 14 * Vector3.down;
			DashedLinesLabel.gameObject.SetActive (true);
			DashedLinesLabel.text = "ГОРИЗОНТ ЗАПИСИ";
			DashedLinesLabel.fontSize = 72;
			DashedLinesLabel.color = Color.white;

			}
    }
    /// <summary>
    /// Does nothing before SetColumnsData has received at least one x value. index must be a key in
    /// lines, that is, below the first point's value count.
    /// </summary>
    public void SwitchVisible(int index,bool visible)
    {
		if (!canSwitch)
			return;
        if (visible)
        {
                ShowColumn(index);
                // Series 1 also toggles column 0 in the chart, since series 0 has no lines of its
                // own.
                if (index == 1)
                {
                    ShowColumn(0);
                }
            foreach(LineRenderer l in lines[index])
            {
                l.gameObject.SetActive(true);
            }
        }
        else
        {
                HideColumn(index);
                if (index == 1)
                {
                    HideColumn(0);
                }

            foreach (LineRenderer l in lines[index])
            {
                l.gameObject.SetActive(false);
            }

        }
    }
}
