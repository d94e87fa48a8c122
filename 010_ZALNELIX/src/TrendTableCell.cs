/*
 * A Unity component for one cell of a trend column. It holds two rects, one for the icon and text
 * and one for a selection glow, and it scales itself so the icon skin's height fits one row. It
 * places itself by row index and styles the icon and text from a TrendCell. It also exports itself
 * as an XML Cell node through the static GenerateNode, which the column also uses for its header.
 * The owning column must call Initialize before SetData, because SetData and every property here
 * use the rects that Initialize creates.
 */
using System;
using System.Xml.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;


[ExecuteInEditMode]
[AddComponentMenu("")]
public class TrendTableCell : MonoBehaviour {

    private TrendTableCommonColumn mParent;
    private TrendTableControlScript.TrendTableSizes mSizes;

    private TrendCell mData;

    private NineRect mTriangle;
    private NineRect mSelector;

    private int mRowIndex;

    private Color mBGColour;


    public bool Selected {
        get { return mSelector.IsVisible; }
        set { mSelector.IsVisible = value; }
    }

    public string Text {
        get { return mTriangle.Text; }
        set { mTriangle.Text = value; }
    }

    public int RowIndex {
        get { return mRowIndex; }
        // Moving a cell to another row only changes its local y, so the column can re-sort rows
        // without rebuilding cells. For example, row height 30 and index 3 give y = -90.
        set { 
            mRowIndex = value;
            SetPosition(mSizes.AreaRowHeight * mRowIndex);
        }
    }

    /// <summary>
    /// One-based, so that exported cell rows start at 1 and row 0 is left for the column header
    /// that GenerateNode writes in TrendTableCommonColumn.GetNodes.
    /// </summary>
    public int CorrectedeRowIndex {
        get { return RowIndex + 1; }
    }

    public int CorrectedColumnIndex {
        get { return mParent.CorrectedColumnIndex; }
    }

    public string RowId {
        get { return mData == null ? null : mData.RowID; }
    }


    /// <summary>
    /// The order matters: mSizes must be set before CorrectScale, and CorrectScale must run before
    /// GetCorrectedWidth, which divides by the scale it sets. RowIndex is assigned after the rects
    /// exist, and Selected = false hides the glow until the column selects this row.
    /// </summary>
    public void Initialize(int rowIndex, TrendTableControlScript.TrendTableSizes sizes, TrendTableCommonColumn parent) {
        mParent = parent;
        mSizes = sizes;

        var originalHeight = Skinner.GetSkin("ZALNELIX_triangle_red_for_column").Size.Height;
        CorrectScale(originalHeight);

        var intWidth = GetCorrectedWidth();
        mTriangle = NineUI.CreateRect(new IntSize(intWidth, originalHeight), "ZALNELIX_triangle_red_for_column", gameObject);
        mTriangle.TextVerticalAlignment = VerticalAlignment.Center;
        mTriangle.TextSize = 12f;

        mSelector = NineUI.CreateRect(new IntSize(intWidth, originalHeight), "ZALNELIX_QS_cell_glow", gameObject);
        mSelector.IsNeedMouse = false;

        RowIndex = rowIndex;

        Selected = false;
    }

    public void SetData(TrendCell data) {
        mData = data;

        if (mData == null) {
            mTriangle.Text = string.Empty;
            mTriangle.IsBackgroundVisible = false;
            mBGColour = Color.white;
            return;
        }

        // Tick types centre the skin horizontally and resize the rect to it. Triangle types sit at
        // 15% of the width. Raising renderQueue by one draws the icon after other objects in its
        // material's queue. Enum values not listed here skip the switch but still get their
        // colours and text below.
        switch (mData.CellType) {
            case TrendCellType.NormalGood:
                mTriangle.Skin = Skinner.GetSkin("ZALNELIX_tick_green_for_table");
                mTriangle.gameObject.GetComponent<Renderer>().material.renderQueue++;
                // For example, a corrected width of 200 and a skin 40 wide give x = (int)(160 *
                // 0.5) = 80.
                mTriangle.Position = new Vector3((int)((GetCorrectedWidth() - mTriangle.Skin.Size.Width) * 0.5), 5f, -2f);
                mTriangle.Size = mTriangle.Skin.Size;
                mTriangle.IsBackgroundVisible = true;
                break;
            case TrendCellType.NormalBad:
                mTriangle.Skin = Skinner.GetSkin("ZALNELIX_tick_red_for_table");
                mTriangle.gameObject.GetComponent<Renderer>().material.renderQueue++;
                mTriangle.Position = new Vector3((int)((GetCorrectedWidth() - mTriangle.Skin.Size.Width) * 0.5), 5f, -2f);
                mTriangle.Size = mTriangle.Skin.Size;
                mTriangle.IsBackgroundVisible = true;
                break;
            case TrendCellType.IncreaseGood:
                mTriangle.Skin = Skinner.GetSkin("ZALNELIX_triangle_green_for_column");
                mTriangle.gameObject.GetComponent<Renderer>().material.renderQueue += 1;
                // For example, a corrected width of 200 gives x = (int)(200 * 0.15) = 30.
                mTriangle.Position = new Vector3((int)(GetCorrectedWidth() * 0.15), 5f, -2f);
                mTriangle.IsBackgroundVisible = true;
                break;
            case TrendCellType.DecreaseBad:
                mTriangle.Skin = Skinner.GetSkin("ZALNELIX_triangle_red_for_column");
                mTriangle.gameObject.GetComponent<Renderer>().material.renderQueue += 1;
                mTriangle.Position = new Vector3((int)(GetCorrectedWidth() * 0.15), 5f, -2f);
                mTriangle.IsBackgroundVisible = true;
                break;
            case TrendCellType.IncreaseBad:
                mTriangle.Skin = Skinner.GetSkin("ZALNELIX_triangle_red_for_column_flip");
                mTriangle.gameObject.GetComponent<Renderer>().material.renderQueue += 1;
                mTriangle.Position = new Vector3((int)(GetCorrectedWidth() * 0.15), 5f, -2f);
                mTriangle.IsBackgroundVisible = true;
                break;
            case TrendCellType.DecreaseGood:
                mTriangle.Skin = Skinner.GetSkin("ZALNELIX_triangle_green_for_column_flip");
                mTriangle.gameObject.GetComponent<Renderer>().material.renderQueue += 1;
                mTriangle.Position = new Vector3((int)(GetCorrectedWidth() * 0.15), 5f, -2f);
                mTriangle.IsBackgroundVisible = true;
                break;
            // None keeps a triangle skin but hides the background, so only the text shows.
            case TrendCellType.None:
                mTriangle.Skin = Skinner.GetSkin("ZALNELIX_triangle_red_for_column");
                mTriangle.gameObject.GetComponent<Renderer>().material.renderQueue++;
                mTriangle.Position = new Vector3((int)(GetCorrectedWidth() * 0.15), 5f, -2f);
                mTriangle.IsBackgroundVisible = false;
                break;
            case TrendCellType.OnlyText:
                mTriangle.Skin = Skinner.DefaultSkin;
                mTriangle.TextHorizontalAlignment = HorizontalAlignment.Center;
                mTriangle.IsBackgroundVisible = false;
                break;
        }

        // The on-screen text colour comes from TextColorARGB, while export uses PrintTextColorARGB
        // in GetNode. mBGColour is kept only for export.
        mTriangle.TextColor = mData.TextColorARGB.ToColor();
        mBGColour = mData.PrintColorARGB.ToColor();
        Text = mData.Value;
    }

    
    private void CorrectScale(int targetHeight) {
        // A uniform scale that maps the skin's native height onto one row height.
        var xScale = mSizes.AreaRowHeight / targetHeight;
        gameObject.transform.localScale = new Vector3(xScale, xScale, xScale);
    }

    private int GetCorrectedWidth() {
        // Converts the column width into this object's scaled local units. For example, a width of
        // 100 at scale 0.5 gives (int)(100 / 0.5) = 200.
        return (int)(mSizes.AreaColumnWidth / gameObject.transform.localScale.x);
    }

    private void SetPosition(float yposition) {
        gameObject.transform.localPosition = new Vector3(0, -yposition, 0);
    }

    public void Suicide() {
        Destroy(gameObject);
    }

    /// <summary>
    /// Turns the bounds that TrendTableSmartBounds reports for each rect into that rect's CropRect.
    /// The top edge is -max.y, which fits the negative y at which rows are placed.
    /// </summary>
    public void Crop(TrendTableSmartBounds bounds) {
        var bds = bounds.GetBounds(mTriangle.gameObject);
        mTriangle.CropRect = new IntRect((int)bds.min.x, -(int)bds.max.y, (int)(bds.max.x - bds.min.x), (int)(bds.max.y - bds.min.y));

        var bds2 = bounds.GetBounds(mSelector.gameObject);
        mSelector.CropRect = new IntRect((int)bds2.min.x, -(int)bds2.max.y, (int)(bds2.max.x - bds2.min.x), (int)(bds2.max.y - bds2.min.y));
    }

    public XElement GetNode() {
        if (mData == null) {
            // With no data, the null foreground becomes black in GenerateNode, and mBGColour is
            // the white set by SetData(null).
            return GenerateNode(CorrectedeRowIndex, CorrectedColumnIndex, Text, 1, 1, null, mBGColour);
        }
        return GenerateNode(CorrectedeRowIndex, CorrectedColumnIndex, Text, 1, 1, mData.PrintTextColorARGB.ToColor(), mBGColour, VerticalAlignment.Center, HorizontalAlignment.Center, mData.CellType);
    }

    #region Static

    /// <summary>
    /// Null arguments fall back to black text, a white background and empty text. Line breaks are
    /// turned into a literal backslash-n, so each attribute value stays on one line.
    /// </summary>
    public static XElement GenerateNode(int row, int column, string text, int rowSpan = 1, int columnSpan = 1, Color? foreground = null, Color? background = null, VerticalAlignment verticalAligment = VerticalAlignment.Center, HorizontalAlignment horizontalAligment = HorizontalAlignment.Center, TrendCellType arrowDirection = TrendCellType.None) {
        if (foreground == null) foreground = Color.black;
        if (background == null) background = Color.white;
        if (text == null) text = string.Empty;

        text = text.Replace("\n", "\\n");

        // Tick types are exported as text: a check mark is prefixed, and the direction is changed
        // to OnlyText. For example, "5" becomes "✓ 5", and empty text becomes just the mark.
        if (arrowDirection == TrendCellType.NormalGood || arrowDirection == TrendCellType.NormalBad) {
            text = string.IsNullOrEmpty(text) ? "\u2713" : string.Format("\u2713 {0}", text);
            arrowDirection = TrendCellType.OnlyText;
        }

        return new XElement("Cell"
	    , new XAttribute("Row", row.ToString())
	    , new XAttribute("Column", column.ToString())
	    , new XAttribute("RowSpan", rowSpan.ToString())
	    , new XAttribute("ColumnSpan", columnSpan.ToString())
	    , new XAttribute("Text", text)
	    , new XAttribute("ArrowDirection", arrowDirection.ToString())
        , new XAttribute("VerticalAlignment", verticalAligment.ToString())
	    , new XAttribute("HorizontalAlignment", horizontalAligment.ToString())
	    , new XAttribute("TextColour", string.Format("{0},{1},{2}",
            ((int)(foreground.Value.r * 255f)).ToString(), ((int)(foreground.Value.g * 255f)).ToString(), ((int)(foreground.Value.b * 255f)).ToString()))
	    , new XAttribute("BackgroundColour", string.Format("{0},{1},{2}",
            ((int)(background.Value.r * 255f)).ToString(), ((int)(background.Value.g * 255f)).ToString(), ((int)(background.Value.b * 255f)).ToString()))
	    );
    }

    private static TrendDirection ConvertCellTypeToDirection(TrendCellType direction) {
        switch (direction) {
            case TrendCellType.IncreaseGood:
                return TrendDirection.Left;
            case TrendCellType.DecreaseBad:
                return TrendDirection.Right;
            default:
                return TrendDirection.None;
        }
    }



    #endregion
}
