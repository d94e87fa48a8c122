/*
 * Colours a renderer's material with up to five bands taken from a DartsBar. Awake maps each
 * platform Color value to a colour set in the inspector. ApplyData writes each item's mapped
 * colour into the shader slots _Color0 to _Color4 in item order, then writes the band boundaries
 * into _UVSlice as running fractions of the summed item values. Unused boundary components are set
 * to 1, and colours missing from the map come out gray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = evvoLin.Platform.Entity.Color;

public class DartsSectorController : MonoBehaviour
{
    #region editor fieds

    public UnityEngine.Color Green;
    public UnityEngine.Color Yellow;
    public UnityEngine.Color Orange;
    public UnityEngine.Color Red;
    public UnityEngine.Color White;
    public UnityEngine.Color Blue;
    public UnityEngine.Color Pink;

    #endregion

    #region private fields

    /// <summary>
    /// Built in Awake, so ApplyData must not run before Awake.
    /// </summary>
    private Dictionary<Color, UnityEngine.Color> mColorMap;

    /// <summary>
    /// Shader slot names indexed by item position; there are five, which is why ApplyData rejects
    /// more items.
    /// </summary>
    private static List<string> mNames = new List<string>()
    {
        "_Color0", "_Color1", "_Color2", "_Color3", "_Color4",
    };

    #endregion

    #region public methods

    void Awake()
    {
        mColorMap = new Dictionary<Color, UnityEngine.Color>();
        mColorMap.Add(Color.GREEN, Green);
        mColorMap.Add(Color.YELLOW, Yellow);
        mColorMap.Add(Color.ORANGE, Orange);
        mColorMap.Add(Color.RED, Red);
        mColorMap.Add(Color.WHITE, White);
        mColorMap.Add(Color.BLUE, Blue);
        mColorMap.Add(Color.PINK, Pink);
    }

    public void ApplyData(DartsBar data)
    {
        // More than five items throws before anything is written.
        if (data.ColorBarItem.Count > 5)
        {
            throw new Exception("DartsSectorController. Too many colors");
        }
        for (int iter = 0; iter < data.ColorBarItem.Count; iter ++)
        {
            GetComponent<Renderer>().material.SetVector(mNames[iter], GetColor(data.ColorBarItem[iter].Color));
        }
        // Boundaries are running sums divided by this total. For example, values 2, 3 and 5 give
        // _UVSlice (0.2, 0.5, 1, 1).
        float total = data.ColorBarItem.Select(cbi => cbi.Value).Sum();
        switch (data.ColorBarItem.Count)
        {
            // With no items, slot 0 is set to white and the whole range is one band.
            case 0:
                GetComponent<Renderer>().material.SetVector("_Color0", GetColor(Color.WHITE));
                GetComponent<Renderer>().material.SetVector("_UVSlice", new Vector4(1, 1, 1, 1));
                break;
            case 1:
                GetComponent<Renderer>().material.SetVector("_UVSlice", new Vector4(1, 1, 1, 1));
                break;
            case 2:
                GetComponent<Renderer>().material.SetVector("_UVSlice", new Vector4(data.ColorBarItem[0].Value / total, 1, 1, 1));
                break;
            case 3:
                GetComponent<Renderer>().material.SetVector("_UVSlice", new Vector4(data.ColorBarItem[0].Value / total,
                    (data.ColorBarItem[0].Value + data.ColorBarItem[1].Value) / total,
                    1, 1));
                break;
            case 4:
                GetComponent<Renderer>().material.SetVector("_UVSlice", new Vector4(data.ColorBarItem[0].Value / total,
                    (data.ColorBarItem[0].Value + data.ColorBarItem[1].Value) / total,
                    (data.ColorBarItem[0].Value + data.ColorBarItem[1].Value + data.ColorBarItem[2].Value) / total,
                    1));
                break;
            case 5:
                GetComponent<Renderer>().material.SetVector("_UVSlice", new Vector4(data.ColorBarItem[0].Value / total,
                    (data.ColorBarItem[0].Value + data.ColorBarItem[1].Value) / total,
                    (data.ColorBarItem[0].Value + data.ColorBarItem[1].Value + data.ColorBarItem[2].Value) / total,
                    (data.ColorBarItem[0].Value + data.ColorBarItem[1].Value + data.ColorBarItem[2].Value + data.ColorBarItem[3].Value) / total));
                break;
        }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Returns gray for any colour not in the map.
    /// </summary>
    private UnityEngine.Color GetColor(Color colour)
    {
        if (mColorMap.ContainsKey(colour))
        {
            return mColorMap[colour];
        }
        else
        {
            return UnityEngine.Color.gray;
        }
    }

    #endregion
}
