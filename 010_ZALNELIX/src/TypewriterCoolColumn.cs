/*
 * Builds one stacked bar of a chart: each legend entry becomes a child column segment whose depth
 * animates toward its value as a fraction of the axis range. Init creates the segments in mParts,
 * picks the color interval by column index and prepares hidden input and output arrows; the other
 * methods rely on that state. SetValues routes incoming values by tag either to the arrow totals
 * or to a segment's target, and SetActive collapses or restores segments by legend key. Every
 * frame Update advances the animations, orders segments by graph order and lays them end to end,
 * sizing the shadow to the total depth.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts.Animation;
using evvoLin.Platform.Entity;
using UnityEngine;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;

public class TypewriterCoolColumn : MonoBehaviour
{
    public GameObject Root;
    public Transform Shadow;

    public GameObject Background;
    public GameObject SolidColumn;
    public GameObject SolidStripedColumn;
    public GameObject GlassColumn;
    public float ColumnsSize = 1.0f;
    public float ShadowSize = 1.0f;
    public float StripeScale;

    public GameObject InputLongArrow;
    public GameObject InputShortArrow;

    public GameObject OutputLongArrow;
    public GameObject OutputShortArrow;
    public GameObject OutputArrowRoot;

    /// <summary>
    /// Axis span ToValue minus FromValue; when it is zero every normalized value becomes 0 instead
    /// of dividing by zero.
    /// </summary>
    private float mRange;

    public float ValueKey { get; private set;}
    public AxisXColorSelector Interval { get; private set;}

    /// <summary>
    /// Value holds the normalized fraction and is kept while the part is inactive so SetActive can
    /// restore it; RawValue holds the unscaled value.
    /// </summary>
    private class Part
    {
        public Transform Transform;
        public AnimatedFloat AnimValue;

        public bool isActive;

        public int Order;
        public float Value;
        public float RawValue;
    }
    private Dictionary<string, Part> mParts;

    private string mInputKey;
    private string mOutputKey;
    private GameObject mInputArrow;
    private GameObject mOutputArrow;
    private TypewriterArrowCombinedValue mInputArrowValues;
    private TypewriterArrowCombinedValue mOutputArrowValues;

    /// <summary>
    /// Sums raw, not normalized, values of active parts only, so hidden parts contribute nothing
    /// even when they hold data.
    /// </summary>
    public float GetSummatedActiveValues()
    {
        float output = 0.0f;
        foreach(KeyValuePair<string,Part> part in mParts)
        {
            if(part.Value.isActive)
            output +=  part.Value.RawValue;
        }
        return output;
    }
    public void Init(float valueKey, int index, float length, List<AxisXColorSelector> intervalData, List<TypewriterLegend> legendData, Axis axisData, string inputKey, string outputKey)
    {
        ValueKey = valueKey;
        Root.transform.localScale = new Vector3(ColumnsSize,ColumnsSize, length);
        OutputArrowRoot.transform.localPosition = new Vector3(0f, 0f, length);

        mInputKey = inputKey;
        mOutputKey = outputKey;

        mParts = new Dictionary<string, Part>(legendData.Count);
        mRange = axisData.ToValue - axisData.FromValue;

        Interval = new AxisXColorSelector();

        // Each interval covers Count consecutive columns; with counts 3 and 2, index 4 fails 4 < 3
        // and then passes 4 < 5, selecting the second interval. An index past the total keeps the
        // default selector.
        int count = 0;
        foreach (var col in intervalData)
        {
            count += col.Count;
            if (index < count)
            {
                Interval = col;
                break;
            }
        }

        // Start offset is |FromValue| over the range; an axis from -20 to 80 gives 20 / 100 = 0.2.
        float firstPartPos = mRange != 0f ? Mathf.Abs(axisData.FromValue) / mRange : 0f;
        foreach (var legend in legendData)
        {
            var first = legend.TypewriterLegendPart.First();
            string key = first.Key;
            int value = 0;

            Color firstColor = first.ColorARGB.ToColor();
            var isTransparent = firstColor.a < 1f;
            var isStriped = first.Striped;

            // Transparent legend colors keep their own color, opaque ones take the interval's main
            // column color.
            Color legendColor = (isTransparent ? first.ColorARGB : Interval.ColumnMainColor).ToColor();
            // Even indexes get the light background and odd ones the dark; the second color is the
            // same with zero alpha.
            Color bgColor1 = (index % 2 == 0 ? Interval.BGMainLightColor : Interval.BGMainDarkColor).ToColor();
            Color bgColor2 = bgColor1;
            bgColor2.a = 0f;

            Background.GetComponent<Renderer>().material.SetColor("_Color1", bgColor1);
            Background.GetComponent<Renderer>().material.SetColor("_Color0", bgColor2);

            // value is 0 here, so each segment starts with zero depth and the offset does not
            // advance; real depths arrive through SetValues.
            float col = mRange != 0? (float)value / mRange : 0f;

            // Glass prefab for transparent colors, striped prefab for opaque striped entries,
            // otherwise solid.
            GameObject column = (GameObject)Instantiate(isTransparent ? GlassColumn : isStriped ? SolidStripedColumn : SolidColumn);
            column.SetActive(true);
            column.SetParent(Root, true);
            column.GetComponent<Renderer>().material.SetColor("_Color", legendColor);

            Transform t = column.transform;
            t.localPosition = new Vector3(0f, 0f, firstPartPos + col);
            t.localScale = new Vector3(1f, 1f, col);

            UnityEngine.Material mat = t.GetComponent<Renderer>().material;

            var part = new Part
            {
                Transform = t,
                AnimValue = new AnimatedFloat(null, (f) =>
                    {
                        // Receives the eased depth; the stripe count rounds StripeScale times
                        // depth up, e.g. StripeScale 10 and f 0.25 give 3. A depth of exactly zero
                        // deactivates the column so it does not render.
                        t.localScale = new Vector3(1f, 1f, f);
                        mat.SetTextureScale("_MainTex", new Vector2(1f, Mathf.CeilToInt(StripeScale * f)));

                        if (f == 0f && column.activeSelf)
                        {
                            column.SetActive(false);
                        }
                        else if (f != 0f && !column.activeSelf)
                        {
                            column.SetActive(true);
                        }
                    })
                {
                    EasingType = EasingType.SinOut,
                },
                Order = first.GraphPointOrder,
                Value = value,
                isActive = true,
            };

            mParts.Add(key, part);

            firstPartPos += col;
        }

        // Even indexes use the long arrows, odd ones the short.
        mInputArrow = index % 2 == 0 ? InputLongArrow : InputShortArrow;
        mOutputArrow = index % 2 == 0 ? OutputLongArrow : OutputShortArrow;

        // Arrows are activated for setup because GetComponentInChildren without arguments skips
        // inactive objects, then hidden again at the end.
        mInputArrow.SetActive(true);
        mOutputArrow.SetActive(true);

        mInputArrowValues = new TypewriterArrowCombinedValue(mInputArrow);
        mOutputArrowValues = new TypewriterArrowCombinedValue(mOutputArrow);

        var selectorMainColor = Interval.ColumnMainColor.ToColor();

        mInputArrow.GetComponent<Renderer>().material.SetColor("_Color", selectorMainColor);
        mOutputArrow.GetComponent<Renderer>().material.SetColor("_Color", selectorMainColor);

        mInputArrow.GetComponentInChildren<TextMesh>().color = selectorMainColor;
        mOutputArrow.GetComponentInChildren<TextMesh>().color = selectorMainColor;

        mInputArrow.SetActive(false);
        mOutputArrow.SetActive(false);
    }

    /// <summary>
    /// Inactive parts already target zero, so only active ones get a new animation target.
    /// </summary>
    public void Clear()
    {
        foreach (var part in mParts)
        {
            part.Value.RawValue = 0;
            part.Value.Value = 0f;
            if (part.Value.isActive)
            {
                part.Value.AnimValue.TargetValue = 0f;
            }

            mInputArrow.SetActive(false);
            mOutputArrow.SetActive(false);
        }
    }

    /// <summary>
    /// Arrow totals are cleared first so each call replaces them. Values whose key is not a legend
    /// part are ignored, arrow values included; a later value for the same key overwrites an
    /// earlier one.
    /// </summary>
    public void SetValues(List<Value> values)
    {
        mInputArrowValues.ClearValues();
        mOutputArrowValues.ClearValues();

        foreach (var value in values)
        {
            if (mParts.ContainsKey(value.Key))
            {
                if (value.Tag == mInputKey)
                {
                    mInputArrowValues.AddValue(value);
                }
                else if (value.Tag == mOutputKey)
                {
                    mOutputArrowValues.AddValue(value);
                }
                else
                {
                    mParts[value.Key].RawValue = value.Value1;
                    mParts[value.Key].Value = mRange != 0f ? value.Value1/mRange :0f;
                    // Inactive parts store the value but stay collapsed until SetActive restores
                    // them.
                    if (mParts[value.Key].isActive)
                    {
                        mParts[value.Key].AnimValue.TargetValue = mRange != 0f ? value.Value1/mRange : 0f;
                    }
                }
            }
            
        }
        
    }

    /// <summary>
    /// Listed keys animate back to their stored Value, unlisted ones collapse to zero; the same
    /// keys filter the arrow totals.
    /// </summary>
    public void SetActive(List<string> keys)
    {
        foreach (var part in mParts)
        {
            if (keys.Contains(part.Key))
            {
                part.Value.isActive = true;
                part.Value.AnimValue.TargetValue = part.Value.Value;
            }
            else
            {
                part.Value.isActive = false;
                part.Value.AnimValue.TargetValue = 0f;
            }
        }

        mInputArrowValues.SetFilters(keys);
        mOutputArrowValues.SetFilters(keys);
    }

    private void Update()
    {
        // Nothing is stacked before Init or without legend parts.
        if (mParts == null || mParts.Count == 0)
            return;

        // Animations advance before layout so positions use this frame's depths.
        mParts.ForEach(arg => arg.Value.AnimValue.Update());

        float pos = 0f;
        List<Part> parts = new List<Part>();

        mParts.ForEach(arg => parts.Add(arg.Value));

        //ugly sorting algo
        Part tempPart = parts[0];
        // Sorts ascending by Order; only strictly greater orders swap, so equal orders keep
        // dictionary enumeration order.
        for (int i = 0; i < parts.Count; i++)
            for (int j = 0; j < parts.Count - 1 - i; j++)
            {
                if (parts[j].Order > parts[j + 1].Order)
                {
                    tempPart = parts[j + 1];
                    parts[j + 1] = parts[j];
                    parts[j] = tempPart;
                }
            }

        foreach (var part in parts)
        {
            // Each segment starts where the previous ended, so depths 0.2 and 0.3 give positions 0
            // and 0.2 and a shadow depth of 0.5; collapsed segments add nothing.
            part.Transform.localPosition = new Vector3(0f, 0f, pos);
            pos += part.Transform.localScale.z;
        }

        Shadow.localScale = new Vector3(ShadowSize, 1f, pos);
    }
}
