/*
 * Draws a scrolling chart through the renderer's material. Each sample goes into one texel of a
 * MaxCount-by-1 texture, and the newest sample sits at the right edge. A texel stores both the
 * sample's top (from + value) and its base (from), each divided by MaxValue and split across two
 * channels for extra precision. Init must run before any other member, because it creates the
 * texture, the material reference and the lists.
 */
using System.Collections.Generic;
using UnityEngine;

public class ScreenSaverGraph : MonoBehaviour
{
    public int MaxCount
    {
        get { return mMaxCount; }
        // Resizes the texture to the new width and redraws the stored samples right-aligned.
        set
        {
            mMaxCount = value;
            mTexture.Resize(mMaxCount, 1, TextureFormat.ARGB32, false);
            UpdateTexture();
        }
    }

    public float MaxValue
    {
        get { return mMaxValue; }
        // Every stored sample is re-encoded, because the encoding divides by MaxValue.
        set
        {
            mMaxValue = value;
            for (int i = 0; i < mValues.Count; ++i)
            {
                mEncodedValues[i] = GetEncodedValue(mValues[i], mFromValues[i]);
            }
            UpdateTexture();
        }
    }

    public Color ColorUp
    {
        get { return mColorUp; }
        set
        {
            mColorUp = value;
            UpdateMaterial();
        }
    }
    public Color ColorDown
    {
        get { return mColorDown; }
        set
        {
            mColorDown = value;
            UpdateMaterial();
        }
    }

    /// <summary>
    /// The texture starts as one transparent texel until MaxCount is set. Point filtering keeps
    /// neighbouring samples from blending. The material must be assigned before ColorUp and
    /// ColorDown, because their setters write to it.
    /// </summary>
    public void Init()
    {
        mTexture = new Texture2D(1, 1, TextureFormat.ARGB32, false);
        mTexture.filterMode = FilterMode.Point;
        mTexture.wrapMode = TextureWrapMode.Clamp;
        mTexture.SetPixel(0, 0, new Color(0, 0, 0, 0));
        mTexture.Apply();
        Renderer renderer = GetComponent<Renderer>();
        mMaterial = renderer.material;
        mMaterial.SetTexture("_MainTex", mTexture);
        ColorUp = Color.white;
        ColorDown = Color.black;
        mValues = new List<float>();
        mFromValues = new List<float>();
        mEncodedValues = new List<Color>();
    }

    /// <summary>
    /// Once MaxCount samples are held, the oldest one is dropped, so the chart keeps a fixed-size
    /// window. Passing false for updateGraph lets a caller add several samples and upload the
    /// texture once.
    /// </summary>
    public void AddValue(float value, float fromValue, bool updateGraph)
    {
        if (mValues.Count == mMaxCount)
        {
            mValues.RemoveAt(0);
            mFromValues.RemoveAt(0);
            mEncodedValues.RemoveAt(0);
        }
        mValues.Add(value);
        mFromValues.Add(fromValue);
        mEncodedValues.Add(GetEncodedValue(value, fromValue));
        if (updateGraph) UpdateTexture();
    }

    /// <summary>
    /// Samples fill the rightmost texels: with MaxCount 100 and 3 samples, they go to x = 97, 98
    /// and 99.
    /// </summary>
    private void UpdateTexture()
    {
        int count = mEncodedValues.Count;
        for (int i = 0; i < count; ++i)
        {
            Color encodedValue = mEncodedValues[i];
            mTexture.SetPixel(MaxCount - count + i, 0, encodedValue);
        }
        mTexture.Apply(false);
    }

    private void UpdateMaterial()
    {
        mMaterial.SetColor("_ColorUp", ColorUp);
        mMaterial.SetColor("_ColorDown", ColorDown);
    }

    /// <summary>
    /// With MaxValue 10, value 3 and fromValue 2, the top is 0.5 and goes into r and g, and the
    /// base is 0.2 and goes into b and a.
    /// </summary>
    private Color GetEncodedValue(float value, float fromValue)
    {
        value /= MaxValue;
        fromValue /= MaxValue;
        Vector2 valueEncoded = EncodeFloatToVector2(fromValue + value);
        Vector2 fromValueEncoded = EncodeFloatToVector2(fromValue);
        Color result = new Color(valueEncoded.x, valueEncoded.y, fromValueEncoded.x, fromValueEncoded.y);
        return result;
    }

    /// <summary>
    /// Splits v so that x + y/255 equals v, with y holding the fractional part of v·255. For v =
    /// 0.5, y = 0.5 and x = 0.5 - 0.5/255 ≈ 0.49804. Clamping to 0.999 keeps v below 1, where the
    /// fraction would fall to 0.
    /// </summary>
    private Vector2 EncodeFloatToVector2(float v)
    {
        v = Mathf.Clamp(v, 0f, 0.999f);
        Vector2 sOffset = new Vector2(1.0f, 255.0f);
        float stepPart = 1.0f / 255.0f;
        Vector2 color = sOffset * v;
        color -= new Vector2((int)color.x, (int)color.y);
        color.x -= color.y * stepPart;
        return color;
    }

    /// <summary>
    /// Destroys the material instance and the texture that this component created.
    /// </summary>
    private void OnDestroy()
    {
        if (mMaterial != null) DestroyImmediate(mMaterial);
        if (mTexture != null) DestroyImmediate(mTexture);
    }

    private Texture2D mTexture;
    /// <summary>
    /// These three lists are kept index-aligned and always change together.
    /// </summary>
    private List<float> mValues;
    private List<float> mFromValues;
    private List<Color> mEncodedValues;
    private Material mMaterial;
    private int mMaxCount;
    private float mMaxValue;
    private Color mColorUp;
    private Color mColorDown;
}
