/*
 * Draws a table-shaped legend of box cells with a marker point below it, and moves the marker
 * along x when a named move command arrives. Measure and arrange derive one cell side from the
 * available size. Each size and offset follows from that side times a scale that shrinks the table
 * near either edge. The marker position is kept as a fraction of the width, and the cells centre
 * on it but stay inside the control. The last move value is replayed on every setup.
 */
using System;
using System.Globalization;
using System.Linq;

using Assets.Platform.Scripts.Core;

using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;

using UnityEngine;

public class BoxLegendControlScript : ControlElementView<BoxLegendControl> {
    private string mOldMoveParamValue;
    private float mBaseCellSide;
    private float mScaleThreshold = 0.1f;
    private float mPointHeightMultiplier = 0.5f;
    private float mLastRowHeightMultiplier = 1.2f;
    private float mPointXPosition01 = 0.5f;
    /// <summary>
    /// Set true in OnBeforeChildren and false in OnSetupView; while it is true, changing the marker
    /// position does not invalidate the children.
    /// </summary>
    private bool mNeverSetup = false;
    private NineRect mBackground;
    private NineRect mHighlight;
    private NineRect mPoint;

    private float PointXPosition01 {
        get {
            return this.mPointXPosition01;
        }
        set {
            this.mPointXPosition01 = value;
            if (!this.mNeverSetup)
                this.InvalidateChildren();
        }
    }

    private float CellSide {
        get {
            return this.mBaseCellSide * this.Scale;
        }
    }

    private float TotalCellWidth {
        get {
            return this.Element.ColumnCount * this.CellSide;
        }
    }

    private float TotalCellHeight {
        get {
            return this.LastRowHeight + this.CellSide * (this.Element.RowCount - 1);
        }
    }

    private float LastRowHeight {
        get {
            return this.CellSide * this.mLastRowHeightMultiplier;
        }
    }

    private Vector3 TotalCellSize {
        get {
            return new Vector3(this.TotalCellWidth, this.TotalCellHeight, this.ActualSize.z);
        }
    }

    private Vector3 PointSize {
        get {
            return new Vector3(this.CellSide, this.CellSide, this.ActualSize.z) * 0.5f;
        }
    }

    /// <summary>
    /// X centres the table on the marker, clamped inside the control: width 400, position 0.5 and
    /// table width 399.6 give 200 - 199.8 = 0.2, which lies within [0, 0.4]. Y lifts the table
    /// above the marker, whose height is PointSize.y.
    /// </summary>
    private Vector3 Offset {
        get {
            return new Vector3(Mathf.Clamp(this.ActualSize.x * this.PointXPosition01 - this.TotalCellWidth * 0.5f, 0.0f, this.ActualSize.x - this.TotalCellWidth), this.PointSize.y, 0.0f);
        }
    }

    /// <summary>
    /// Shrinks the cells linearly within mScaleThreshold of either edge: with 0.1, a position of
    /// 0.05 gives 0.5 and 0.97 gives 0.3, while anything from 0.1 to 0.9 gives 1. The clamp keeps
    /// the result between 0.001 and 0.999.
    /// </summary>
    private float Scale {
        get {
            float scale = this.mPointXPosition01 < this.mScaleThreshold ? this.mPointXPosition01 / this.mScaleThreshold : (this.mPointXPosition01 > 1f - this.mScaleThreshold ? (1f - this.mPointXPosition01) / this.mScaleThreshold : 1f);
            return Mathf.Clamp(scale, 0.001f, 0.999f);
        }
    }

    protected override void OnBeforeChildren() {
        this.mNeverSetup = true;
    }

    public override bool Visibility {
        set {
            base.Visibility = value;
        }
    }

    protected override void OnSetupView(BoxLegendControl model) {
        this.mNeverSetup = false;
        // The images are sized at 100 units per cell plus 80 extra in height; they are created
        // once, and later setups only resize them.
        IntSize tableSize = new IntSize(model.ColumnCount * 100, model.RowCount * 100 + 80);
        if (this.mBackground == null) {
            this.mBackground = NineUI.CreateImage(tableSize, "ZALNELIX_BALANCE_table_back", Vector3.zero, false, this.gameObject);
        }
        else
            this.mBackground.Size = tableSize;
        if (this.mHighlight == null) {
            this.mHighlight = NineUI.CreateImage(tableSize, "ZALNELIX_BoxLegend_Overlay", Vector3.zero, false, this.gameObject);
        }
        else
            this.mHighlight.Size = tableSize;
        if (this.mPoint == null) {
            IntSize size = new IntSize((Vector2)(this.PointSize * 100f));
            this.mPoint = NineUI.CreateImage(size, "ZALNELIX_BALANCE_table_point", Vector3.zero, false, this.gameObject);
        }
        else
            this.mPoint.Size = new IntSize((Vector2)(this.PointSize * 100f));
        this.ArrangeObjects();
        this.ProceedMoveCommand(this.mOldMoveParamValue);
    }

    private void ClearChildren() {
        int childCount = this.transform.childCount;
        while (childCount > 0)
            UnityEngine.Object.Destroy(this.transform.GetChild(--childCount).gameObject);
    }

    protected override void ArrangeOverride(Vector3 size) {
        this.CalculateSize(this.Element.ColumnCount, this.Element.RowCount, size);
        this.Children.ForEach<IElementView>(new Action<IElementView>(this.ArrangeChild));
        this.ArrangeObjects();
    }

    private void CalculateSize(int columnCount, int rowCount, Vector3 baseSize) {
        // Picks the largest square cell that fits both ways; the height budget is the full rows,
        // the taller last row and half a cell for the marker. With 4 columns, 3 rows and a size of
        // 400 by 370: 400 / 4 = 100 and 370 / 3.7 = 100.
        this.mBaseCellSide = Mathf.Min(baseSize.x / columnCount, baseSize.y / (rowCount - 1 + this.mLastRowHeightMultiplier + this.mPointHeightMultiplier));
    }

    private void ArrangeObjects() {
        // Arrange can run before the first setup has created the images, so nothing is placed
        // until then.
        if (this.mBackground == null)
            return;
        this.mBackground.AlignToBounds(new Bounds(this.Offset + this.TotalCellSize * 0.5f, this.TotalCellSize), false, AlignType.Stretch, AlignType.Stretch, AlignType.Top);
        this.mHighlight.AlignToBounds(new Bounds(this.Offset + this.TotalCellSize * 0.5f, this.TotalCellSize), false, AlignType.Stretch, AlignType.Stretch, AlignType.Bottom);
        this.mPoint.AlignToBounds(new Bounds(new Vector3(this.ActualSize.x * this.PointXPosition01, this.PointSize.y * 0.5f, this.ActualSize.z * 0.5f), this.PointSize), false, AlignType.Stretch, AlignType.Stretch, AlignType.Center);
    }

    protected override void MeasureOverride(Vector3 availableSize) {
        this.CalculateSize(this.Element.ColumnCount, this.Element.RowCount, availableSize);
        foreach (ElementView child in this.Children) {
            BoxLegendCellControlScript legendCellControlScript = child as BoxLegendCellControlScript;
            // Only legend cells are measured, and the last row is given the taller height.
            if (legendCellControlScript != null)
                child.Measure(new Vector3(this.CellSide, legendCellControlScript.Element.Row == this.Element.RowCount - 1 ? this.LastRowHeight : this.CellSide, this.ActualSize.z));
        }
    }

    private void ArrangeChild(IElementView child) {
        BoxLegendCellControlScript boxLegendCellControlScript = child as BoxLegendCellControlScript;
        if (boxLegendCellControlScript == null)
            return;
        // Row 0 sits at the top: the top row's lower edge is one cell below the table height, and
        // each row steps down one cell. With three rows, the last row starts 0.2 cells above the
        // table base.
        float x = boxLegendCellControlScript.Element.Column * this.CellSide;
        float rowOffset = boxLegendCellControlScript.Element.Row * this.CellSide;
        float top = this.TotalCellSize.y - this.CellSide;
        Vector3 position = this.Offset + new Vector3(x, top - rowOffset, 0.0f);
        Vector3 size = new Vector3(this.CellSide, this.CellSide, this.ActualSize.z);
        bool isLastRow = boxLegendCellControlScript.Element.Row == this.Element.RowCount - 1;
        // Parity counts from the bottom, so the last row is always odd; with three rows, rows 0
        // and 2 are odd and row 1 is even.
        bool isOddRow = (this.Element.RowCount - boxLegendCellControlScript.Element.Row) % 2 == 1;
        // The cell skins round their bottom corners, so the rounding goes to the lowest row with a
        // background, the one above the transparent last row.
        bool isLeftCorner = boxLegendCellControlScript.Element.Column == 0 && boxLegendCellControlScript.Element.Row == this.Element.RowCount - 2;
        bool isRightCorner = boxLegendCellControlScript.Element.Column == this.Element.ColumnCount - 1 && boxLegendCellControlScript.Element.Row == this.Element.RowCount - 2;
        boxLegendCellControlScript.SetBackground(isLastRow, isOddRow, isLeftCorner, isRightCorner);
        boxLegendCellControlScript.Arrange(position, size);
    }

    public override void Command(Command command) {
        base.Command(command);
        // The base handling runs for every command first; only the element's move command moves
        // the marker.
        if (!(command.Name == this.Element.MoveCommandName))
            return;
        this.ProceedMoveCommand(command.GetParamValue(this.Element.MoveParamKey));
    }

    private void ProceedMoveCommand(string paramValue) {
        // The raw value is stored before it is checked, so a null or unparseable value is also
        // what the next setup replays.
        this.mOldMoveParamValue = paramValue;
        if (paramValue == null)
            return;
        float result;
        if (!float.TryParse(paramValue, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
            return;
        // The parameter is read as a world x coordinate, moved into local space and divided by the
        // width to give the fraction; the result is not clamped to 0..1.
        this.PointXPosition01 = this.transform.InverseTransformPoint(new Vector3(result, 0.0f, 0.0f)).x / this.ActualSize.x;
        // An infinite ratio is replaced with a fixed fallback position.
        if (!float.IsInfinity(this.mPointXPosition01))
            return;
        this.PointXPosition01 = 0.8972f;
    }
}
