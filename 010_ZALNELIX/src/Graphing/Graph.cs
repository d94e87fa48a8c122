/*
 * Renders one series through its renderer's material by packing values into small textures that
 * the shader reads. SetValues normalises each value and its lower bound by maxValue, and writes
 * sample pixels plus interpolated midpoints into _MainTex. It writes a per-segment mask for empty
 * values into _EmptyValuesTex. It then keeps copies of the lists so the getters can return raw
 * values and titles by index. The property setters push scale, offset, line width and colours into
 * the same material instance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Graphing
{
    public class Graph : MonoBehaviour
    {
        /// <summary>
        /// Filled lazily by GetMaterial; HighlightedMode and SetColors use it directly, so one of
        /// the GetMaterial callers must run first.
        /// </summary>
        private Material mMaterial;
        private Texture2D mTexture;
        /// <summary>
        /// Holds one pixel per segment between neighbouring values.
        /// </summary>
        private Texture2D mEmptyValuesTexture;
        public Texture2D EmptyValuesTexture
        {
            get
            {
                return mEmptyValuesTexture;
            }
        }
        public float Scale
        {
            set
            {
                GetMaterial();
                mMaterial.SetFloat("_Scale", value);
            }
        }

        public float Move
        {
            set
            {
                GetMaterial();
                mMaterial.SetFloat("_Move", value);
            }
        }

        /// <summary>
        /// True gives a thicker, softer line (width 0.02, smoothing 0.015) than false (0.008 and
        /// 0.005).
        /// </summary>
        public bool HighlightedMode
        {
            set
            {
                if (value)
                {
                    mMaterial.SetFloat("_Width", 0.02f);
                    mMaterial.SetFloat("_Smoothing", 0.015f);
                }
                else
                {
                    mMaterial.SetFloat("_Width", 0.008f);
                    mMaterial.SetFloat("_Smoothing", 0.005f);
                }
            }
        }

        public string GradientMode
        {
            set
            {
                GetMaterial();
                // Replaces every keyword on the material with the single given one.
                mMaterial.shaderKeywords = new string[]{value};
            }
        }

        private List<float> mFromValues;
        private List<float> mValues;
        private List<string> mTitles;
        private List<bool> mEmptyValues;
        private float mMaxValue;

        /// <summary>
        /// Returns the series' own height above its lower bound, floored at 0; out-of-range indices
        /// are clamped to the ends, so for example index -3 reads index 0.
        /// </summary>
        public float GetValue(int index)
        {
            if (mValues != null)
            {
                var i = Mathf.Clamp(index, 0, mValues.Count - 1);
                return Mathf.Max(0, mValues[i] - mFromValues[i]);
            }
            return 0f;
        }
        /// <summary>
        /// Returns the stored top value, without subtracting the lower bound.
        /// </summary>
        public float GetSummatedValue(int index)
        {
            if (mValues != null)
            {
                var i = Mathf.Clamp(index, 0, mValues.Count - 1);
                return mValues[i];
            }
            return 0f;
        }
        public string GetTitle(int index)
        {
            if (mTitles != null)
            {
                var i = Mathf.Clamp(index, 0, mTitles.Count - 1);
                return mTitles[i];
            }
            return "NULL";
        }

        /// <summary>
        /// Reports true when no values have been set.
        /// </summary>
        public bool GetIsEmptyValue(int index)
        {
            if (mEmptyValues != null)
            {
                var i = Mathf.Clamp(index, 0, mTitles.Count - 1);
                return mEmptyValues[i];
            }
            return true;
        }

        public Color MainColor
        {
            get
            {
                return mMaterial.GetColor("_Color");
            }
        }

        private Vector2 mSize;

        private string mKey;
        public string Key
        {
            get
            {
                return mKey;
            }
        }

        public void UpdateAspectRatio()
        {
            GetMaterial();
            // Passes the world width-to-height ratio so the shader can correct line thickness on
            // non-square scaling.
            mMaterial.SetFloat("_AspectRatio", transform.lossyScale.x / transform.lossyScale.y);
        }

        public void SetColors(Color topColor, Color downColor, Color lineColor, string colorKey = null)
        {
            // The key is only replaced when one is given, so colour-only calls keep the existing
            // key.
            if (colorKey != null)
            {
                mKey = colorKey;
            }
            mMaterial.SetColor("_Color", topColor);
            mMaterial.SetColor("_ColorDown", downColor);
            mMaterial.SetColor("_WidthColor", lineColor);
        }

        /// <summary>
        /// For n values, _MainTex gets 2n-1 pixels: even pixels hold the samples and odd pixels
        /// hold the midpoints between neighbours. Each pixel stores the normalised value in RG and
        /// the normalised lower bound in BA.
        /// </summary>
        public void SetValues(List<float> fromValues, List<float> values, List<string> titles, List<bool> emptyValues, float maxValue)
        {
            if (values != mValues || maxValue != mMaxValue || fromValues != mFromValues)
            {
                // The textures are recreated only when the value count changes; otherwise the
                // existing ones are overwritten in place.
                if (mTexture == null || mTexture.width != values.Count * 2 - 1)
                {
                    mTexture = new Texture2D(values.Count * 2 - 1, 1, TextureFormat.ARGB32, false);
                    mTexture.wrapMode = TextureWrapMode.Clamp;
                    mEmptyValuesTexture = new Texture2D(values.Count - 1, 1, TextureFormat.Alpha8, false);
                    mEmptyValuesTexture.wrapMode = TextureWrapMode.Clamp;
                    mEmptyValuesTexture.filterMode = FilterMode.Bilinear;
                }

                for (var i = 0; i < values.Count; i++)
                {
                    var s = values[i] / maxValue;
                    var e = fromValues[i] / maxValue;

                    // Values are clamped below 1 because the fractional encoding would turn
                    // exactly 1 into 0.
                    var es = EncodeFloatRG(Mathf.Clamp(s, 0, 0.999f));
                    var ee = EncodeFloatRG(Mathf.Clamp(e, 0, 0.999f));
                    var e0 = new Color(es.x, es.y , ee.x, ee.y);
                    mTexture.SetPixel(i * 2, 0, e0);
                    if (i != values.Count - 1)
                    {
                        float v = 0;
                        float from = 0;
                        // Next value empty: the midpoint repeats the current value. Current empty
                        // and next filled: it takes the next value. Both filled: it averages the
                        // two.
                        if (emptyValues[i + 1])
                        {
                            v = values[i] / maxValue;
                            from = fromValues[i] / maxValue;
                        }
                        else if (!emptyValues[i + 1] && emptyValues[i])
                        {
                            // Overwriting s and e here makes the average below equal the next
                            // value, so a segment leaving a gap starts flat at that value.
                            v = (s = values[i + 1] / maxValue);
                            from = (e = fromValues[i + 1] / maxValue);
                        }
                        else
                        {
                            v = values[i + 1] / maxValue;
                            from = fromValues[i + 1] / maxValue;
                        }
                        // For example, values 10 and 30 with maxValue 40 give s = 0.25 and v =
                        // 0.75, so the midpoint pixel encodes 0.5.
                        var value = (s + v) * 0.5f;
                        var fromvalue = (e + from) * 0.5f;

                        var vs = EncodeFloatRG(Mathf.Clamp(value, 0, 0.999f));
                        var ft = EncodeFloatRG(Mathf.Clamp(fromvalue, 0, 0.999f));
                        var e1 = new Color(vs.x, vs.y , ft.x, ft.y );

                        mTexture.SetPixel(i * 2 + 1, 0, e1);
                        // A segment starting at an empty value is fully transparent in the mask;
                        // otherwise it is opaque.
                        var col = emptyValues[i] ? new Color(0f,0f,0f,0f) : new Color(1f, 1f, 1f, 1f);
                        // The 0.75 scaling applies when the previous value (for i > 0) or the next
                        // value is filled.
                        if (i != 0 && !emptyValues[i-1] || !emptyValues[i+1])
                        {
                            col = col * 0.75f;
                        }
                        mEmptyValuesTexture.SetPixel(i, 0, col);
                    }
                }
                mTexture.Apply();
                mEmptyValuesTexture.Apply();
                GetMaterial();
                mMaterial.SetTexture("_MainTex", mTexture);
                mMaterial.SetTexture("_EmptyValuesTex", mEmptyValuesTexture);

                // The lists are copied, so later changes to the caller's lists do not alter the
                // getters.
                mFromValues = new List<float>(fromValues); 
                mValues = new List<float>(values);
                mTitles = new List<string>(titles);
                mEmptyValues = new List<bool>(emptyValues);
                mMaxValue = maxValue;
            }
        }

        /// <summary>
        /// Splits v into a coarse part in x and a fine part in y that a shader recombines as x +
        /// y/255. For v = 0.5, the fractions are (0.5, 0.5), and x becomes 0.5 - 0.5/255 ≈ 0.498,
        /// which recombines to 0.5.
        /// </summary>
        private Vector2 EncodeFloatRG( float v ) 
        {
            Vector2 kEncodeMul = new Vector2(1.0f, 255.0f);
            float kEncodeBit = 1.0f/255.0f;
            Vector2 enc = kEncodeMul * v;
            enc -= new Vector2((int)enc.x,(int)enc.y);
            enc.x -= enc.y*kEncodeBit;
            return enc;
        }

        private void GetMaterial()
        {
            if (mMaterial == null)
            {
                // Renderer.material gives this renderer its own material instance, so property
                // changes do not leak to other graphs that share the asset.
                mMaterial = GetComponent<Renderer>().material;
            }
        }
    }
}
