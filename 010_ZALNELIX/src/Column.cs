/*
 * Draws one stacked bar of a chart as a pile of scaled prefab segments, with a text label and a
 * small marker beneath it. SetValues must run first: it stores the sizes, the scale maximum and
 * the data point, clears the hidden set and builds the segments. HideColumn and ShowColumn change
 * the set of hidden segment indexes, then rebuild all segments from the stored point. Each rebuild
 * destroys the previous segment objects and restarts the stack height at zero.
 */
using System.Collections.Generic;
using UnityEngine;


public class Column : MonoBehaviour
{
    public Transform columnPrefab;
    public Material[] columnMaterials;
    public TextMesh label;
    public GameObject nick;

    /// <summary>
    /// Running height of the stack built so far, in local units; each new segment starts here.
    /// </summary>
    private float topValue;
    private XPoint m_point;
    private List<Transform> columns = new List<Transform>();
    /// <summary>
    /// Indexes into the point's values that rebuilds skip; kept across rebuilds until SetValues or
    /// ShowAllColumn clears it.
    /// </summary>
    private List<int> hiddenColumns = new List<int>();

    private float m_sizeX;
    private float m_sizeY;
    private float m_maxY;

    public void SetValues(float sizeX, float sizeY, float maxY, XPoint point)
    {
        m_point = point;

        m_maxY = maxY;
        m_sizeX = sizeX;
        m_sizeY = sizeY;

        foreach (Transform column in columns)
        {
            Destroy(column.gameObject);
        }

        columns.Clear(); 
        
        topValue = 0;

        hiddenColumns.Clear();

        // A zero maximum would divide by zero in the height formula, so it becomes 1 both here and
        // in the stored copy used by later rebuilds.
        if (maxY == 0)
        {
            maxY = 1f;
            m_maxY = maxY;
        }

        label.transform.localPosition = new Vector3(sizeX / 2, -3, 0);
        label.text = point.text;
        nick.transform.localScale = new Vector3(.5f, 2, 1);
        nick.transform.localPosition = new Vector3(sizeX / 2, -0.75f, 0);

        for (int i = 0; i < point.columnValues.Count; i++)
        {
            double tempValue = point.columnValues[i];
            Transform newCol = (Instantiate(columnPrefab.gameObject) as GameObject).transform;
            newCol.parent = transform;
            newCol.transform.MoveToLayer(transform);

            newCol.rotation = columnPrefab.transform.rotation;

            // Values act as cumulative tops: a segment's height is the scaled value minus the
            // stack already built, clamped at 0. With sizeY 10, maxY 100 and values 30, 70, the
            // first segment is 3 high and the second 10*70/100 - 3 = 4, so the stack ends at 7; a
            // value below the previous top gives an empty segment.
            newCol.localScale = new Vector3(sizeX, sizeY * (float)tempValue / maxY - topValue < 0 ? 0 : sizeY * (float)tempValue / maxY - topValue, 1);
            // The segment is placed half its height above the current top, so it sits on the stack
            // when its pivot is at its centre.
            newCol.localPosition = new Vector3(sizeX / 2, topValue + newCol.localScale.y / 2, 0);
            topValue += newCol.localScale.y;
            newCol.gameObject.SetActive(true);

            columns.Add(newCol);
            // Indexes past the end of the material array reuse the first material; each segment
            // gets its own Material copy.
            if (i < columnMaterials.Length)
            {
                newCol.GetComponent<Renderer>().material = new Material(columnMaterials[i]);
            }
            else
            {
                newCol.GetComponent<Renderer>().material = new Material(columnMaterials[0]);
            }
        }
    }

    public void ShowColumn(int index)
    {
        foreach (Transform column in columns)
        {
            Destroy(column.gameObject);
        }

        columns.Clear(); 

        topValue = 0;

        // Index -1 never matches, so ShowAllColumn can call this just to rebuild.
        if(hiddenColumns.Contains(index))
        {
            hiddenColumns.Remove(index);
        }

        for (int i = 0; i < m_point.columnValues.Count; i++)
        {
            double tempValue = m_point.columnValues[i];

            // A skipped segment leaves topValue unchanged, so the next shown segment grows down to
            // reach its own cumulative top and fills the gap.
            if (hiddenColumns.Contains(i))
            {
                continue;
            }

            Transform newCol = (Instantiate(columnPrefab.gameObject) as GameObject).transform;
            newCol.parent = transform;
            newCol.transform.MoveToLayer(transform);
            newCol.rotation = columnPrefab.transform.rotation;
            newCol.localScale = new Vector3(m_sizeX, m_sizeY * (float)tempValue / m_maxY - topValue < 0 ? 0 : m_sizeY * (float)tempValue / m_maxY - topValue, 1);
            newCol.localPosition = new Vector3(m_sizeX / 2, topValue + newCol.localScale.y / 2, 0);
            topValue += newCol.localScale.y;
            newCol.gameObject.SetActive(true);

            columns.Add(newCol);
            if (i < columnMaterials.Length)
            {
                newCol.GetComponent<Renderer>().material = new Material(columnMaterials[i]);
            }
            else
            {
                newCol.GetComponent<Renderer>().material = new Material(columnMaterials[0]);
            }
        }

    }

    public void HideColumn(int index)
    {
        foreach (Transform column in columns)
        {
            Destroy(column.gameObject);
        }

        columns.Clear(); 

        topValue = 0;

        if (!hiddenColumns.Contains(index))
        {
            hiddenColumns.Add(index);
        }

        for (int i = 0; i < m_point.columnValues.Count; i++)
        {
            double tempValue = m_point.columnValues[i];

            if (hiddenColumns.Contains(i))
            {
                continue;
            }

            Transform newCol = (Instantiate(columnPrefab.gameObject) as GameObject).transform;
            newCol.parent = transform;
            newCol.transform.MoveToLayer(transform);
            newCol.rotation = columnPrefab.transform.rotation;
            newCol.localScale = new Vector3(m_sizeX, m_sizeY * (float)tempValue / m_maxY - topValue < 0 ? 0 : m_sizeY * (float)tempValue / m_maxY - topValue, 1);
            newCol.localPosition = new Vector3(m_sizeX / 2, topValue + newCol.localScale.y / 2, 0);
            topValue += newCol.localScale.y;
            newCol.gameObject.SetActive(true);

            columns.Add(newCol);
            if (i < columnMaterials.Length)
            {
                newCol.GetComponent<Renderer>().material = new Material(columnMaterials[i]);
            }
            else
            {
                newCol.GetComponent<Renderer>().material = new Material(columnMaterials[0]);
            }
        }
    }

    public void ShowAllColumn()
    {
        hiddenColumns.Clear();
        // Before SetValues has run there is no point to rebuild from.
        if (m_point != null)
        {
            ShowColumn(-1);
        }

        foreach (Transform temp in columns)
        {
            temp.gameObject.SetActive(true);
        }
    }

    public void SetColor(Color newColor)
    {
        // Only the marker and the label change colour; the segment materials keep what the last
        // rebuild gave them.
        nick.GetComponent<Renderer>().material.color = newColor;
        label.color = newColor;
    }

    public void SetFontSize(int fontSize)
    {
        label.fontSize = fontSize;
    }
}
