/*
 * Draws a stacked bar of up to five segments by writing each segment's amount and colour into the
 * renderer's shader material, and places one label object per segment beside it. Initialize must
 * run first, because it supplies the culture used to format figures and creates the label list.
 * Assigning a different object to Data runs ApplyData. ApplyData swaps the material, destroys the
 * old labels, zeroes the shader amounts, writes segments and labels in item order, and then blanks
 * the unused segments.
 */
using UnityEngine;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;

public class TypewriterCoolBar : MonoBehaviour
{
    public class UnUedCoolBar //POCO
    {
        public List<UnUedCoolBarItem> mItems;
    }

    public class UnUedCoolBarItem //POCO
    {
        public Color mBarColour;
        public Color mTextColour;
        public Color mFigureColour;

        public string mFigureFormat;
        public string mText;
        public string mColourKey;

        public float mValue;
    }

    private System.Globalization.CultureInfo mCulture;

    [SerializeField]
    private TypewriterCoolBarText mTextItemSample;

    [SerializeField]
    private Material mColoredMaterial;

    [SerializeField]
    private Material mTransparentMaterial;

    /// <summary>
    /// Shader property names indexed by segment; segments are written only at indices 0 to 4, while
    /// ClearBarItems zeroes every amount listed here.
    /// </summary>
    private static string[] ShaderColor =   new string[] { "_Color0", "_Color1", "_Color2", "_Color3", "_Color4", "_Color5", "_Color6" };
    private static string[] ShaderValue =   new string[] { "_Amount0", "_Amount1", "_Amount2", "_Amount3", "_Amount4", "_Amount5", "_Amount6" };

    private List<TypewriterCoolBarText> mTextItems;

    private UnUedCoolBar mData;
    public UnUedCoolBar Data
    {
        get { return mData; }
        set
        {
            // Only a new reference redraws, so editing items inside the current object and
            // assigning that same object again leaves the bar unchanged.
            if (mData != value)
            {
                mData = value;

                ApplyData();
            }
        }
    }

    public void Initialize(System.Globalization.CultureInfo culture)
    {
        mCulture = culture;
        mTextItems = new List<TypewriterCoolBarText>();
    }

    public void Deititialize()
    {

    }

    private void ApplyData()
    {
        // Null data gives 0 segments, and more than five items are capped at 5; for example, 7
        // items draw items 0 to 4 only.
        int explicit_size = mData == null ? 0 : mData.mItems.Count > 5 ? 5 : mData.mItems.Count;
        float explicit_total = 0f;
        for (int i = 0; i < explicit_size; i++)
        {
            explicit_total += Data.mItems[i].mValue;
        }

        // The material is swapped before any values are written, because assigning
        // Renderer.material replaces the instance that the later SetFloat and SetColor calls
        // reach; a total of 0 or less selects the transparent material.
        ResetBarMaterial(explicit_total > 0);

        //a bit lazy; but should make things simpler
        DestroyTextItems();

        //empty out bar
        ClearBarItems();

        UnUedCoolBarItem item;

        //data count
        for (int i = 0; i < explicit_size; i++)
        {
            item = Data.mItems[i];

            //set bar item
            SetBarItem(i,
                       item.mValue,
                       item.mBarColour);

            //add text
            AddTextItem(item.mText,
                        string.Format(mCulture, item.mFigureFormat, item.mValue),
                        item.mTextColour,
                        item.mFigureColour);
        }
        //arrange text items
        ArrangeTextItems();


        //change empty bar items colour
        for (int i = explicit_size; i < 5; i++)
        {
            SetBarItem(i, 0, Color.white);
        }

       
    }

    /// <summary>
    /// Sets the material based on whether it's meant to be shown or not
    /// This is like a workaround.  sets it to clear its not shown
    /// </summary>
    private void ResetBarMaterial(bool visible)
    {
        if (visible == true)
            GetComponent<Renderer>().material = mColoredMaterial;
        else
            GetComponent<Renderer>().material = mTransparentMaterial;
    }
    private void ClearBarItems()
    {
        foreach (string valueProperty in ShaderValue)
        {
            gameObject.GetComponent<Renderer>().material.SetFloat(valueProperty, 0);
        }
    }



    private void SetBarItem(int segment, float value, Color colour, float stripesPresentAmount = 0)
    {
        if (segment > 4)
            return;

        gameObject.GetComponent<Renderer>().material.SetFloat(ShaderValue[segment], value);

        // The colour's alpha carries the stripes amount; no call here passes that amount, so every
        // colour is written with alpha 0.
        colour.a = stripesPresentAmount;
        gameObject.GetComponent<Renderer>().material.SetColor(ShaderColor[segment], colour);
    }

    private TypewriterCoolBarText AddTextItem(string text, string figure, Color textColour, Color figureColour)
    {
        var ti = (TypewriterCoolBarText)Instantiate(mTextItemSample);
        ti.gameObject.SetParent(gameObject, true);
        ti.gameObject.SetActive(true);

        ti.TextText = text;
        ti.FigureText = figure;

        ti.TextColour = textColour;
        ti.FigureColour = figureColour;

        mTextItems.Add(ti);

        return ti;
    }

    private void DestroyTextItems()
    {
        foreach (TypewriterCoolBarText cbt in mTextItems)
        {
            Destroy(cbt.gameObject);
        }

        mTextItems.Clear();
    }

    private void ArrangeTextItems()
    {
        if (mTextItems.Count == 0)
            return;

        // Labels share the mesh height plus 10 percent, in equal slots from the top: height 2 with
        // two labels gives halfSize 1.1, step 1.1, and positions 0.55 and -0.55.
        float halfSize = gameObject.GetComponent<MeshFilter>().mesh.bounds.size.y * 0.5f * 1.1f;
        float step = halfSize * 2 / mTextItems.Count;
        for (int i = 0; i < mTextItems.Count; i++)
        {
            mTextItems[i].SetPosition(halfSize - step * (i + 0.5f));
        }
    }
}
