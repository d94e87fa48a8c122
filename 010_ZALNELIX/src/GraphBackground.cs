/*
 * Fills the chart background with alternating light and dark planes, one per interval between
 * consecutive tick positions, destroying the previous planes on each reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GraphBackground : MonoBehaviour
{
    List<GameObject> background = new List<GameObject>();

    public GameObject plane;

    public Color lightColor;
    public Color darkColor;
    private bool isNextLight;

    /// <summary>
    /// Keys are scaled by the last key, so they are expected to ascend with the last largest; N
    /// keys give N - 1 planes. For example, keys 0, 50, 100 with xAxisSize 10 give two planes 5
    /// wide, centred at x 2.5 and 7.5. The first plane is light when startFromLighted is set.
    /// </summary>
    public void ResetBackground(float yAxisSize, float xAxisSize, List<KeyValuePair<double, string>> nicks, bool startFromLighted)
    {
        foreach (GameObject element in background)
        {
            Destroy(element.gameObject);
        }
        background.Clear();

        var max = nicks[nicks.Count - 1].Key;
        if (startFromLighted)
        {
            this.isNextLight = true;
        }
        else
        {
            this.isNextLight = false;
        }
        for (var i = 0; i < nicks.Count;i++)
        {
            // The last key only closes the previous interval.
            if (i + 1 >= nicks.Count)
            {
                continue;
            }
            GameObject go = Instantiate(this.plane) as GameObject;
            go.transform.parent = this.transform;
            go.gameObject.MoveToLayer(this.transform);
            go.transform.localRotation = Quaternion.Euler(Vector3.zero);
            go.transform.localScale = new Vector3((float)(xAxisSize * ((nicks[i + 1].Key - nicks[i].Key) / max)), yAxisSize, 0.1f);
            go.transform.localPosition = new Vector3(
                (float)(xAxisSize * ((nicks[i + 1].Key + nicks[i].Key) / max / 2.0)), yAxisSize / 2f, 0.1f);

            go.GetComponent<Renderer>().material.color = this.isNextLight ? this.lightColor : this.darkColor;
            this.isNextLight = !this.isNextLight;

            go.gameObject.SetActive(true);
            background.Add(go);
        }
    }
}
