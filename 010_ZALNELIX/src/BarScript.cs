/*
 * Feeds up to five colour bar values into the renderer's shader material as colours and cumulative
 * slice bounds. Assigning BarValues recomputes the material at once.
 */
using System.Collections.Generic;

using evvoLin.Platform.Entity;

using UnityEngine;
using Color = UnityEngine.Color;

public class BarScript : MonoBehaviour
{
    private List<ColorBarItem> mBarValues;

    public List<ColorBarItem> BarValues
    {
        get
        {
            return mBarValues;
        }
        set
        {
            mBarValues = value;
            ApplyData();
        }
    }

    private void ApplyData()
    {
        // With no data, the slices collapse to zero and one colour slot is set to a fixed colour.
        if (mBarValues == null || mBarValues.Count == 0)
        {
            GetComponent<Renderer>().material.SetVector("_UVSlice", Vector4.zero);
            GetComponent<Renderer>().material.SetColor("_Color4", new Color(1, 0, 0.5F));
            return;
        }

        var i = 0;
        // The values are running totals. For example, values 1, 2, 1 give bounds 1, 3, 4, 4, 4.
        var upperBounds = new float[5];
        var sum = 0f;

        for (; i < mBarValues.Count && i < 5; i++)
        {
            GetComponent<Renderer>().material.SetColor(string.Format("_Color{0}", i.ToString()), mBarValues[i].ColorARGB.ToColor());
            sum += mBarValues[i].Value;
            upperBounds[i] = sum;
        }

        // Unused slots repeat the total, so their slices are empty.
        for (; i < 5; i++)
            upperBounds[i] = sum;

        // Dividing by the total turns the first four bounds into fractions, here (0.25, 0.75, 1,
        // 1). A zero total takes the zero vector instead of dividing by zero.
        GetComponent<Renderer>().material.SetVector("_UVSlice", sum == 0 ? Vector4.zero :  new Vector4(upperBounds[0], upperBounds[1], upperBounds[2], upperBounds[3]) / sum);
    }
}
