/*
 * Draws one row of a rating chart as child objects: title text at the left, a quad bar whose width
 * is the row's value as a share of the largest value, and the value text after the bar. Init must
 * run first; it stores the row size, the column weights and the text options that SetData reuses.
 * SetData rebuilds only the texts whose data changed, then always resizes the bar.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System.Globalization;
using UnityEngine;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

[RequireComponent(typeof(BoxCollider))]
public class FlatRatingLine : MonoBehaviour
{
    private GameObject mTitle;
    private GameObject mBar;
    private GameObject mValue;

    private TitleValuePair mLineItem;
    private TextOptions2D mTextOptions;
    private Vector3 mLineSize;

    private float mLineHeaderColumnWidth;
    private float mLineBarColumnWidth;
    private float mLineValueColumnWidth;

    [SerializeField]
    private Material mBarMaterial;

    public void Init(TitleValuePair lineItem, 
        float maxValue, float fontSize, Vector3 lineSize,
        float lineHeaderColumnWidth, float lineBarColumnWidth, float lineValueColumnWidth)
    {
        mLineItem = lineItem;
        mLineSize = lineSize;
        mLineHeaderColumnWidth = lineHeaderColumnWidth;
        mLineBarColumnWidth = lineBarColumnWidth;
        mLineValueColumnWidth = lineValueColumnWidth;
        // Column widths are relative weights. With weights 2, 5 and 1 and a row 8 wide, the bar
        // column starts at x 2 and the value text at x 7.
        var totalWidthWeights = mLineHeaderColumnWidth + mLineBarColumnWidth + mLineValueColumnWidth;
        
        mTextOptions = new TextOptions2D
        {
            Color = Color.white,
            Alignment = TextAlignment.Left,
            Anchor = TextAnchor.MiddleLeft,
            Size = fontSize
        }; 
        
        //заголовок строки
        mTitle = TextFactory.GetText(lineItem.Title, Vector3.zero, Quaternion.identity, mTextOptions);
        mTitle.SetParent(gameObject);
        
        //значение строки
        var valueCursor = new Vector3((mLineHeaderColumnWidth + mLineBarColumnWidth)*mLineSize.x/totalWidthWeights, 0, 0);
        mValue = TextFactory.GetText(lineItem.Value.ToString(CultureInfo.InvariantCulture), valueCursor, Quaternion.identity, mTextOptions);
        mValue.SetParent(gameObject);

        //бар
        var barBoundsCenter = new Vector3((mLineHeaderColumnWidth + mLineBarColumnWidth/2) * mLineSize.x / totalWidthWeights, mLineSize.y/2, mLineSize.z/2);
        // Bar width is the bar column's share scaled by value/max. With the example above, a value
        // of 50 against a max of 100 gives 5 × 50/100 = 2.5.
        var barBoundsSize = new Vector3(mLineSize.x*mLineBarColumnWidth/totalWidthWeights*lineItem.Value/maxValue, mLineSize.y, mLineSize.z);
        var barBounds = new Bounds(barBoundsCenter, barBoundsSize);
        mBar = GameObject.CreatePrimitive(PrimitiveType.Quad);
        var barRenderer = mBar.GetComponent<MeshRenderer>();
        // The serialized material, when set, replaces the quad's default one.
        if (mBarMaterial != null)
            barRenderer.material = mBarMaterial;
        // Tiles the texture horizontally by twice the bar's width-to-height ratio, so it is not
        // stretched. A 2.5 × 0.5 bar gets a scale of 10.
        barRenderer.material.mainTextureScale = new Vector2(barBoundsSize.x/barBoundsSize.y*2,1);
        mBar.SetParent(gameObject);
        mBar.AlignToBounds(barBounds, false, AlignType.Stretch, AlignType.Stretch, AlignType.Center);
    }

    public void SetData(TitleValuePair lineItem, float maxValue)
    {
        // Compares against the previously shown item; a text object is destroyed and recreated
        // only when its data differs.
        if (mLineItem.Title != lineItem.Title)
        {
            Destroy(mTitle);
            mTitle = TextFactory.GetText(lineItem.Title, Vector3.zero, Quaternion.identity, mTextOptions);
            mTitle.SetParent(gameObject);
        }
        var totalWidthWeights = mLineHeaderColumnWidth + mLineBarColumnWidth + mLineValueColumnWidth;
        if (mLineItem.Value != lineItem.Value)
        {
            Destroy(mValue);
            var valueCursor = new Vector3((mLineHeaderColumnWidth + mLineBarColumnWidth) * mLineSize.x / totalWidthWeights, 0, 0);
            mValue = TextFactory.GetText(lineItem.Value.ToString(CultureInfo.InvariantCulture), valueCursor, Quaternion.identity, mTextOptions);
            mValue.SetParent(gameObject);
        }

        //бар
        var barBoundsCenter = new Vector3((mLineHeaderColumnWidth + mLineBarColumnWidth / 2) * mLineSize.x / totalWidthWeights, mLineSize.y / 2, mLineSize.z / 2);
        // The bar is resized even when this row's value is unchanged, because maxValue can change
        // when other rows change.
        var barBoundsSize = new Vector3(mLineSize.x * mLineBarColumnWidth / totalWidthWeights * lineItem.Value / maxValue, mLineSize.y, mLineSize.z);
        var barBounds = new Bounds(barBoundsCenter, barBoundsSize);
        var barRenderer = mBar.GetComponent<MeshRenderer>();
        barRenderer.material.mainTextureScale = new Vector2(barBoundsSize.x / barBoundsSize.y * 2, 1);
        mBar.SetParent(gameObject);
        mBar.AlignToBounds(barBounds, false, AlignType.Stretch, AlignType.Stretch, AlignType.Center);

        // Stored last, so the next SetData compares against the data now shown.
        mLineItem = lineItem;
    }
}
