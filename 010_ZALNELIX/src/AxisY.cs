/*
 * Builds the vertical axis. SetAxisData stretches the axis line to the given height and replaces
 * all tick labels and tick marks with one pair per value, placed in proportion to the last value.
 * Color and font size are stored so ticks made later take them, and they are also pushed to
 * existing ticks. ShowLabels and HideLabels toggle the ticks while AxisX fades the axes in and
 * out.
 */
using System.Collections.Generic;
using UnityEngine;

public class AxisY : MonoBehaviour
{
    /// <summary>
    /// Top of the scale, taken from the last value. AxisX hands it to every Column as the divisor
    /// for bar heights.
    /// </summary>
    public float maxValue;
    public GameObject axis;
    public TextMesh label;
    public GameObject nick;

    private List<TextMesh> labels = new List<TextMesh>();
    private List<GameObject> nicks = new List<GameObject>();

    private Color m_color;

    private int m_fontSize;
    private float axisSize;

    public float AxisSize
    {
        get
        {
            return axisSize;
        }
    }

    public void SetAxisData(List<double> values, float _axisSize)
    {
        axisSize = _axisSize;

        // Previous ticks are destroyed and both lists cleared, so each call rebuilds from scratch.
        foreach (TextMesh temp in labels)
        {
            Destroy(temp.gameObject);
        }

        foreach (GameObject temp in nicks)
        {
            Destroy(temp.gameObject);
        }

        nicks.Clear();
        labels.Clear();

        axis.transform.localScale = new Vector3(axis.transform.localScale.x, axisSize, axis.transform.localScale.z);
        axis.transform.localPosition = new Vector3(0, axisSize / 2f, -0.2f);

        // With no values the axis still gets its new length but no ticks, and maxValue keeps its
        // previous value.
        if (values.Count == 0)
        {
            return;
        }

        // The last value is treated as the top, so the list is expected to end with its largest
        // value.
        maxValue = (float)values[values.Count-1];
        
        foreach (double y in values)
        {
            GameObject templabelGameObject = Instantiate(label.gameObject) as GameObject;
            if (templabelGameObject != null)
            {
                TextMesh templabel = templabelGameObject.GetComponent<TextMesh>();
                templabel.transform.parent = transform;
                templabel.transform.MoveToLayer(transform);
                templabel.transform.rotation = label.gameObject.transform.rotation;
                templabel.transform.localScale = Vector3.one;
                // Labels sit 6 units left of the axis at a height in proportion to the value. With
                // axisSize 50 and values 0, 25 and 100 they land at 0, 12.5 and 50.
                templabel.transform.localPosition = new Vector3(-6, axisSize * (float)y / maxValue,0);
                templabel.text = y.ToString();
                templabel.color = m_color;
                templabel.fontSize = m_fontSize;
                templabel.gameObject.SetActive(true);

                labels.Add(templabel);
            }

            GameObject tempnick = Instantiate(nick) as GameObject;
            tempnick.transform.parent = transform;
            tempnick.transform.MoveToLayer(transform);
            // The tick mark is a short bar just left of the axis line, at the same height as its
            // label.
            tempnick.transform.localScale = new Vector3(2, 0.5f, 1);
            tempnick.transform.localPosition = new Vector3(-0.75f, axisSize * (float)y / maxValue, 0);
            tempnick.GetComponent<Renderer>().material.color = m_color;
            tempnick.SetActive(true);

            nicks.Add(tempnick);

        }

    }

    public void HideLabels()
    {
        foreach (TextMesh temp in labels)
        {
            temp.gameObject.SetActive(false);
        }

        foreach (GameObject temp in nicks)
        {
            temp.SetActive(false);
        }
    }

    public void ShowLabels()
    {
        foreach (TextMesh temp in labels)
        {
            temp.gameObject.SetActive(true);
        }

        foreach (GameObject temp in nicks)
        {
            temp.SetActive(true);
        }

    }

    public void SetColor(Color newColor)
    {
        m_color = newColor;
        axis.GetComponent<Renderer>().material.color = m_color;
        foreach (TextMesh mesh in labels)
        {
            mesh.color = m_color;
        }
        foreach (GameObject go in nicks)
        {
            go.GetComponent<Renderer>().material.color = m_color;
        }
    }

    /// <summary>
    /// Font size only affects the text labels; tick marks have no text.
    /// </summary>
    public void SetFontSize(int size)
    {
        m_fontSize = size;

        foreach (TextMesh mesh in labels)
        {
            mesh.fontSize = m_fontSize;
        }
    }
}
