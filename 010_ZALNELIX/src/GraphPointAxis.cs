/*
 * Places X-axis labels in local units, where 0 is the first point and 1 is the last. Day labels go
 * every step points. Month labels are centered over runs of consecutive points with the same month
 * title, each with a background quad spanning the run. Init only adds children, so a second call
 * adds a second set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

public class GraphPointAxis : MonoBehaviour
{
    /// <summary>
    /// Fraction of the point count between day labels.
    /// </summary>
    public float Threshold;
    public float FontSize;
    public Color DayColor;
    public Color MonthColor;
    public Material BackMaterial;

    public void Init(List<GraphPoint> points)
    {
        // For example, 30 points with Threshold 0.1 give step 3. A step that rounds to 0 is raised
        // to 1 so the loop advances.
        int step = Mathf.RoundToInt(points.Count * Threshold);
        if (step == 0)
        {
            step = 1;
        }

        TextOptions2D to = new TextOptions2D();
        to.Alignment = TextAlignment.Center;
        to.Anchor = TextAnchor.UpperCenter;
        to.Color = DayColor;
        to.Size = FontSize * 10f;
        to.LineSpacing = 0.67f;

        // Half a step is skipped at both ends. With step 3 the offset rounds to 2, so 30 points
        // get labels at 2, 5, … 26.
        for (int i = Mathf.RoundToInt(step * 0.5f); i < points.Count - Mathf.RoundToInt(step * 0.5f); i += step )
        {
            var argument = points[i].Argument.FirstOrDefault(v => v.Key == "day");
            if (argument == null)
                continue;

            var text = TextFactory.GetText(argument.Title, Vector3.zero, Quaternion.identity, to, false);
            text.transform.parent = transform;
            text.MoveToLayer(transform);

            // Max(1, …) prevents division by zero when there is a single point.
            Vector3 pos = new Vector3((float)i / (Mathf.Max(1,points.Count -1 )), 0, 0);
            text.transform.localPosition = pos;
        }

        to.Anchor = TextAnchor.LowerCenter;
        to.Color = MonthColor;

        // xMin..xMax is the index range of the current month run. xMax grows by one for each point
        // that continues the run.
        int xMax = 0;
        int xMin = 0;
        string monthName = string.Empty;
        for (int i = 0; i < points.Count; ++i )
        {
            var argument = points[i].Argument.FirstOrDefault(v => v.Key == "month");
            if (argument == null)
                continue;

            if (monthName == string.Empty)
            {
                monthName = argument.Title;
            }

            // A run closes on a month change or at the last point, and the last point stretches
            // xMax to the end.
            if (monthName != argument.Title || i == points.Count - 1)
            {
                if (i == points.Count - 1)
                {
                    xMax = points.Count - 1;
                }

                var text = TextFactory.GetText(monthName, Vector3.zero, Quaternion.identity, to, false);
                text.transform.parent = transform;
                text.MoveToLayer(transform);

                // The label sits at the run's midpoint. For example, a run 0..10 out of 31 points
                // gives x = 5/30.
                Vector3 pos = new Vector3((xMax + xMin) * 0.5f / (points.Count - 1), 0, 0);
                text.transform.localPosition = pos;

                var go = GameObject.CreatePrimitive(PrimitiveType.Quad);
                go.SetParent(gameObject, true);
                pos.y += FontSize * 0.5f;
                pos.z = 0.05f;
                go.transform.localPosition = pos;
                // Quad width is the run length in normalized units minus 0.01, which leaves a gap
                // between adjacent months.
                go.transform.localScale = new Vector3((float)(xMax - xMin) / (points.Count - 1) - 0.01f, FontSize, 1f);
                go.GetComponent<Renderer>().sharedMaterial = this.BackMaterial;

                // The next run starts at this run's end index, so neighboring runs share a
                // boundary point.
                xMin = xMax;
                monthName = argument.Title;
            }
            else
            {
                xMax++;
            }
        }
    }
}
