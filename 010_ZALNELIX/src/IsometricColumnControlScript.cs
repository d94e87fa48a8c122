/*
 * Builds and drives a sideways-scrollable isometric column chart inside a control view.
 * OnSetupView lays out a unit-sized graph root and spawns one 3D column per point whose total is
 * positive. It then adds x labels on every other argument, y labels, a legend and a selector.
 * Dragging on the grid collider moves a target offset held within [-mMaxMove, 0]; each frame
 * Update eases mCurrentMove toward it, shifts columns and x labels, hides labels outside the grid
 * and refreshes legend digits. Clicks, selector drags and the "select" and "setslider" commands
 * all become a point index.
 */
using System;
using System.Linq;
using Assets.Platform.Scripts.Animation;
using UnityEngine;
using evvoLin.Platform.Entity;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;

public class IsometricColumnControlScript : ControlElementView<IsometricColumnControl> 
{
    #region Critical fields

    /// <summary>
    /// Grid helper built in OnSetupView; its transform (mGridT) owns the collider that receives
    /// pointer events, and its local space bounds the visible label range in UpdateHideCrop.
    /// </summary>
    private GridICC mGrid = null;
    private LegendICC mLegend = null;

    private Transform mGridT = null;
    /// <summary>
    /// Last drag x in graph-root local space; 0 means no drag is in progress, and OnMouseUpEvent
    /// resets it to that.
    /// </summary>
    private float mPrevX = 0f;
    /// <summary>
    /// Scroll offset in graph-root units, where the graph width is 1; kept in [-mMaxMove, 0], and
    /// mCurrentMove eases toward it every frame.
    /// </summary>
    private float mTargetMove = 0f;
    private float mCurrentMove = 0f;
    /// <summary>
    /// Number of column cells spanning the graph width; whole-valued but stored as float so
    /// divisions by it stay fractional.
    /// </summary>
    private float mVisibleCount = 0;
    /// <summary>
    /// Width of one cell in graph units, 1 / mVisibleCount.
    /// </summary>
    private float mCeilSizeLocal = 0;
    /// <summary>
    /// Farthest leftward scroll; for example 20 points with 8 visible gives (1/8) * 12 = 1.5, and
    /// it is 0 when all points fit.
    /// </summary>
    private float mMaxMove = 0;

    private int mFullCount = 0;
    #endregion

    #region Local and service fields

    private NineRect mImageBack = null;

    private Transform mAxisXT = null;
    private Transform mGraphRootT = null;
    private Transform mColumnsT = null;

    /// <summary>
    /// Holds only columns actually built (points with a positive total), so its Count can be
    /// smaller than the number of points.
    /// </summary>
    private System.Collections.Generic.List<IsoColumn> mIsoColumns = new System.Collections.Generic.List<IsoColumn>();
    /// <summary>
    /// X-axis labels whose renderers UpdateHideCrop toggles as the chart scrolls.
    /// </summary>
    private System.Collections.Generic.List<Transform> mXAxises = new System.Collections.Generic.List<Transform>();
    private System.Collections.Generic.List<Color> mLegendColors = null;
    /// <summary>
    /// Replaced in OnSetupView by the legend's own list; UpdateLegend indexes it by legend
    /// position.
    /// </summary>
    private System.Collections.Generic.List<TextMesh> mLegendBoxDigits = new System.Collections.Generic.List<TextMesh>();

    /// <summary>
    /// Point index last written to the legend; -1 forces the first refresh.
    /// </summary>
    private int mPreviousColumn = -1;
    /// <summary>
    /// Point the selector currently shows; Update keeps the selector over it while scrolling, and
    /// -1 places the selector left of its rect.
    /// </summary>
    private int mPointIndex = -1;

    private IsometricColumnSelectorArgh mArgh = null;

    /// <summary>
    /// Set by the selector while it is being dragged; while true this script stops positioning the
    /// selector so the pointer keeps control.
    /// </summary>
    public bool ArghDragState { get; set; }

    #endregion

    #region Public methods

    /// <summary>
    /// x is the selector position as a fraction of its rect width; removing the scroll offset and
    /// scaling by visible cells picks the cell under it. Example: x 0.3, offset -0.5, 8 visible
    /// gives (0.8 * 8) - 0.5 = 5.9, rounded to point 6.
    /// </summary>
    public void SetArghPositionX(float x)
    {
        int index = Mathf.RoundToInt( (x - mCurrentMove) * mVisibleCount - 0.5f );
        ShowTitleOfPoint(index);
    }

    /// <summary>
    /// Creates the selector child on the first call; mLegendColors must already be set, as
    /// OnSetupView does before calling this.
    /// </summary>
    public void SetSelector(System.Collections.Generic.List<string> colorKeys, string paramKey, evvoLin.Platform.Entity.Event ev, Action<evvoLin.Platform.Entity.Event> raiser)
    {
        if (mArgh == null)
        {
            GameObject selector = new GameObject("Selector");
            selector.SetParent(gameObject);
            mArgh = selector.AddComponent<IsometricColumnSelectorArgh>();
        }

        var colors = new System.Collections.Generic.List<Color>(mLegendColors);

        // Repeats the margin layout of OnSetupView so the selector rect coincides with the graph
        // area.
        float aspect = (ActualSize.y * 1.3f) / ActualSize.x;

        Vector4 patches = new Vector4(0.1f, aspect, 0.2f, 0.05f);
        Vector2 selectorSize = new Vector2(ActualSize.x * (1 - (patches.y + patches.w)), //X size 
                                         ActualSize.y * (1 - (patches.x + patches.z))); //ширина по y
        // Rect x is the left margin and y the top of the graph (bottom margin plus graph height);
        // the selector places its root at y minus height.
        mArgh.Init(colors, colorKeys, false, this, new Rect( patches.w * ActualSize.x, patches.z * ActualSize.y + selectorSize.y, selectorSize.x, selectorSize.y));
        mArgh.Event = ev;
        mArgh.ParamKey = paramKey;
        mArgh.Raiser = raiser;
    }

    /// <summary>
    /// Gathers each value's key and title of point x for the selector; a duplicate key makes
    /// Dictionary.Add throw. SetData raises the slider event, so every call emits the point's tag.
    /// </summary>
    public void ShowTitleOfPoint(int x)
    {
        string argTitle = Element.GraphPoints[x].Argument[0].Title;
        System.Collections.Generic.Dictionary<string, string> data = new System.Collections.Generic.Dictionary<string, string>();

        string tag = Element.GraphPoints[x].Argument[0].Tag;
        foreach (var item in Element.GraphPoints[x].Value)
        {
            data.Add(item.Key, item.Title);
        }

        mArgh.SetData(data, argTitle, tag);

        // Skipped during a selector drag; in any case Update recomputes the position on the next
        // frame from mPointIndex.
        if (!ArghDragState)
            mArgh.PositionX = ((x + 0.5f) / (float)(mIsoColumns.Count - 1)) + mCurrentMove * mCeilSizeLocal;

        mPointIndex = x;
    }
    #endregion

    #region Callbacks
    /// <summary>
    /// The hit point is converted to graph-root local space so the delta is in the same units as
    /// the scroll offset; the clamp stops content at the first and last point.
    /// </summary>
    private void OnMouseDragEvent(UnityEngine.Collider col, InputMaster.PointerDragArgs args)
    {
        Vector3 point = args.HitPoint;
        point = mGraphRootT.InverseTransformPoint(point);

        // The first event after a pointer-up only seeds mPrevX, so it produces a zero delta.
        if (mPrevX == 0)
            mPrevX = point.x;

        float delta = 0;
        delta = point.x - mPrevX;

        mTargetMove += delta;
        mTargetMove = Mathf.Clamp(mTargetMove, -mMaxMove, 0);
        mPrevX = point.x;
    }

    private void OnMouseUpEvent(UnityEngine.Collider col, InputMaster.PointerUpArgs args)
    {
        mPrevX = 0;
    }

    private void OnMouseClickEvent(UnityEngine.Collider col, InputMaster.PointerClickArgs args)
    {
        // Adding 0.5 shifts the centered local range -0.5..0.5 to 0..1, then the same cell formula
        // as SetArghPositionX picks the point.
        Vector3 point = mGraphRootT.InverseTransformPoint(args.HitPoint);
        point += Vector3.one * 0.5f;

        int index = Mathf.RoundToInt(((point.x - mCurrentMove) * mVisibleCount - 0.5f));
        ShowTitleOfPoint(index);
    }

    #endregion

    #region Private methods
    private void ColumnsNormalize(ref float fullValue, ref float leftValue, ref float rightValue, float maxValue)
    {
        float border = maxValue * 0.15f;

        fullValue = Mathf.Clamp(fullValue, 0, maxValue);
        if (fullValue != 0)
            fullValue = Mathf.Clamp(fullValue, border * 2, maxValue);

        if (leftValue != 0 && leftValue < fullValue)
            leftValue = Mathf.Clamp(leftValue, border, fullValue - border);
        else leftValue = Mathf.Clamp(leftValue, 0, fullValue);

        if (rightValue != 0 && rightValue < fullValue)
            rightValue = Mathf.Clamp(rightValue, border, fullValue - border);
        else rightValue = Mathf.Clamp(rightValue, 0, fullValue);
    }

    private void UpdateMoving()
    {
        // Frame-based easing: at 60 fps each frame closes about a sixth of the remaining gap.
        mCurrentMove = Mathf.Lerp(mCurrentMove, mTargetMove, Time.deltaTime * 10f);

        // Grid gets the negated offset, while columns and x labels share the same x so they move
        // together.
        mGrid.Moving(-mCurrentMove);

        Vector3 pos = mColumnsT.localPosition;
        pos.x = mCurrentMove;
        mColumnsT.localPosition = pos;
        mAxisXT.localPosition = pos;
    }

    /// <summary>
    /// Label stays rendered only while its position, in grid local space, lies strictly between
    /// -0.5 and 0.5.
    /// </summary>
    private void UpdateHideCrop()
    {
        foreach (var item in mXAxises)
        {
            Vector3 locPos = mGridT.InverseTransformPoint(item.position);
            item.GetComponent<Renderer>().enabled = locPos.x > -0.5f && locPos.x < 0.5f;
        }
    }

    /// <summary>
    /// Picks the point near the right edge of the window: visible cells plus cells scrolled, minus
    /// 0.35, floored. Example: 8 visible, offset -1.5, cell 0.125 gives 8 + 12 - 0.35 = 19.65,
    /// point 19; with no scroll 7.65 gives point 7.
    /// </summary>
    private void UpdateLegend()
    {
        int id = Mathf.FloorToInt(mVisibleCount + Mathf.Abs(mCurrentMove) / mCeilSizeLocal - 0.35f);
        id = Mathf.Clamp(id, 0, mFullCount - 1);

        if (id != mPreviousColumn)
        {
            mPreviousColumn = id;
            for (int i = 0; i < Element.Legends.Count; i++)
            {
                // Assumes legend entries, value entries and digit meshes correspond one-to-one by
                // index.
                mLegendBoxDigits[i].text = Element.GraphPoints[id].Value[i].Title;
            }
        }
    }

    /// <summary>
    /// Square root, which enlarges small ratios (0.25 becomes 0.5) while keeping 0 and 1 unchanged.
    /// </summary>
    private float Lens(float value)
    {
        float degree = 2;
        return Mathf.Pow(value, 1 / degree);
    }

    private void PlaceToSelectedValue(int value)
    {
        // value counts from 1. The view scrolls so that point value ends at the right edge; the
        // clamp keeps the offset inside [-mMaxMove, 0]. When all points fit, mMaxMove is 0, and
        // the divisor of at least 1 keeps the offset 0 when visible equals full.
        mTargetMove = -(Mathf.Clamp(value - mVisibleCount, 0, mFullCount - mVisibleCount) * Mathf.Abs(mMaxMove) / Mathf.Max(mFullCount - mVisibleCount, 1));

        // Snaps the current offset to the target, skipping easing, and runs Update at once so
        // layout matches immediately.
        mCurrentMove = mTargetMove;
        Update();
    }
    #endregion

    #region Life cycle

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
        // mGridT comes from OnSetupView, so setup must run before Start for these registrations to
        // find the collider.
        InputMaster.Instance.AddPointDragEventHandler(mGridT.GetComponent<Collider>(), new InputMaster.PointDragEventHandler(OnMouseDragEvent));
        InputMaster.Instance.AddPointUpEventHandler(mGridT.GetComponent<Collider>(), new InputMaster.PointUpEventHandler(OnMouseUpEvent));
        InputMaster.Instance.AddPointClickEventHandler(mGridT.GetComponent<Collider>(), new InputMaster.PointClickEventHandler(OnMouseClickEvent));

    }

    void OnDestroy()
    {
        InputMaster.Instance.RemovePointDragHandler(new InputMaster.PointDragEventHandler(OnMouseDragEvent));
        InputMaster.Instance.RemovePointUpHandler(new InputMaster.PointUpEventHandler(OnMouseUpEvent));
        InputMaster.Instance.RemovePointClickHandler(new InputMaster.PointClickEventHandler(OnMouseClickEvent));
    }

    // Update is called once per frame
    void Update()
    {
        // Hiding and legend use the previous frame's offset; movement advances it afterwards.
        UpdateHideCrop();
        UpdateLegend();
        UpdateMoving();

        // Selector x is the center of the chosen cell plus the offset, as a fraction of graph
        // width; example: index 5, 8 visible, offset -0.5 gives 5.5 / 8 - 0.5 = 0.1875.
        if (mArgh != null && !ArghDragState)
            mArgh.PositionX = (mPointIndex + 0.5f) / mVisibleCount + mCurrentMove;
    }

    /// <summary>
    /// Builds the whole chart hierarchy; order matters, since materials read the graph root matrix,
    /// the grid needs mVisibleCount, and SetSelector needs mLegendColors.
    /// </summary>
    protected override void OnSetupView(IsometricColumnControl element)
    {
        base.OnSetupView(element);

        GameObject graphicsRoot = new GameObject("IsometricColumnControl");
        Transform graphicsRootT = graphicsRoot.transform;
        graphicsRootT.parent = transform;
        graphicsRootT.MoveToLayer(transform);
        graphicsRootT.localPosition = Vector3.zero;
        graphicsRootT.localScale = Vector3.one;
        graphicsRootT.localRotation = Quaternion.identity;

        // Index 0 colors the solid body and indices 1 and 2 the two side materials, so at least
        // three colors are needed.
        mLegendColors = IsoColors.LegendColorsToIsometricApproved(element.Legends);

        float aspect = (ActualSize.y * 1.3f) / ActualSize.x;

        // Margins as fractions of size: right scales with height over width. Example: 400 by 200
        // gives right 0.65, graph 400 * 0.3 = 120 wide and 200 * 0.7 = 140 high.
        Vector4 patches = new Vector4(0.1f, aspect, 0.2f, 0.05f); //top right bottom left
        Vector2 graphSize = new Vector2(ActualSize.x * (1 - (patches.y + patches.w)), //X size 
                                         ActualSize.y * (1 - (patches.x + patches.z))); //ширина по y

        var graphRootTr = new GameObject("Graph_root").transform;
        graphRootTr.parent = graphicsRootT;
        graphRootTr.MoveToLayer(graphicsRootT);
        // Root sits at the center of the graph area and is scaled to its size, so every child
        // works in unit coordinates from -0.5 to 0.5.
        graphRootTr.localPosition = new Vector3(graphSize.x * 0.5f, graphSize.y * 0.5f, 0) + new Vector3(patches.w * ActualSize.x, patches.z * ActualSize.y, 0);
        graphRootTr.localScale = new Vector3(graphSize.x, graphSize.y, 1);
        graphRootTr.localRotation = Quaternion.identity;
        mGraphRootT = graphRootTr;

        mVisibleCount = element.Count;
        // Raises the visible count to the number of cells 0.7 graph-heights wide, so cells never
        // exceed that width; in the example above floor(120 / 98) = 1 and element.Count wins.
        mVisibleCount = Mathf.Max(mVisibleCount, Mathf.FloorToInt(graphSize.x / (graphSize.y * 0.7f)));
        mCeilSizeLocal = 1 / mVisibleCount;
        Vector2 ceilSize = new Vector2(graphSize.x * mCeilSizeLocal, graphSize.y);

        int pointsCount = mFullCount = element.GraphPoints.Count;

        // Cells beyond the window times cell width; zero when every point fits.
        mMaxMove = (float)(1.0 / mVisibleCount) * Mathf.Clamp((float)pointsCount - mVisibleCount, 0, pointsCount);

        GameObject gridGo = (GameObject)Instantiate(Resources.Load<GameObject>("iccGrid"));
        mGrid = new GridICC(gridGo, graphRootTr, graphSize, mVisibleCount, element.Axises[1].Count);
        mGridT = mGrid.gridTransform;

        Transform columnsTr = new GameObject("Columns").transform;
        columnsTr.parent = graphRootTr;
        columnsTr.MoveToLayer(graphRootTr);
        columnsTr.localPosition = Vector3.zero;
        columnsTr.localRotation = Quaternion.identity;
        columnsTr.localScale = Vector3.one;
        mColumnsT = columnsTr;

        // Material copies, so color changes leave the loaded assets untouched; the two side copies
        // carry different colors.
        Material solidMaterial = (Material)Instantiate(Resources.Load<Material>("Models/Materials/IsoColumnSolid"));
        Material leftDownSideMaterial = (Material)Instantiate(Resources.Load<Material>("Models/Materials/IsoColumnSide"));
        Material rightUpSideMaterial = (Material)Instantiate(Resources.Load<Material>("Models/Materials/IsoColumnSide"));
        solidMaterial.color = mLegendColors[0];
        leftDownSideMaterial.color = mLegendColors[1];
        rightUpSideMaterial.color = mLegendColors[2];

        // The graph root's world-to-local matrix is captured once here and not refreshed later.
        solidMaterial.SetMatrix("_WorldToLocalMatrix", mGraphRootT.worldToLocalMatrix);
        leftDownSideMaterial.SetMatrix("_WorldToLocalMatrix", mGraphRootT.worldToLocalMatrix);
        rightUpSideMaterial.SetMatrix("_WorldToLocalMatrix", mGraphRootT.worldToLocalMatrix);

        Vector2 factorSize = new Vector2(ceilSize.x * 0.5f, ceilSize.y) * 3f;

        // First column sits half a cell in from the left edge; every point advances one cell even
        // without a column, keeping columns aligned with point indices.
        Vector3 columnPosition = new Vector3(-0.5f + (1 / mVisibleCount * 0.5f), -0.5f, -3f);
        Vector3 columnOffset = new Vector3(1f / mVisibleCount, 0, 0);
        float maxAxis = element.Axises[1].ToValue;
        // With a non-positive axis maximum no columns are built, avoiding division by it.
        if (maxAxis > 0)
            foreach (var item in element.GraphPoints)
            {
                float full = item.Value[0].Value1;
                float left = item.Value[1].Value1;
                float right = item.Value[2].Value1;

                // Skipping non-positive totals also keeps left / full and right / full from
                // dividing by zero.
                if (full > 0)
                {
                    factorSize.y = ceilSize.y * 3 * full / maxAxis;

                    IsoColumn iso = (IsoColumn)Instantiate(Resources.Load<IsoColumn>("IsoColumnBody"));

                    iso.transform.parent = columnsTr;
                    iso.transform.MoveToLayer(columnsTr);
                    iso.transform.localPosition = columnPosition;
                    iso.SolidMtl = solidMaterial;
                    iso.LeftDownMtl = leftDownSideMaterial;
                    iso.RightUpMtl = rightUpSideMaterial;

                    // Height is the total as a fraction of the axis maximum, side shares go
                    // through Lens, width is 0.35 of a cell.
                    iso.Construct(full / maxAxis, Lens(left / full), Lens(right / full), mCeilSizeLocal * 0.35f);

                    iso.transform.localPosition += new Vector3(0, 0.05f, 0);
                    iso.transform.localScale = Vector3.Scale(iso.transform.localScale, new Vector3(1f, 0.9f, 1f));

                    mIsoColumns.Add(iso);
                }

                columnPosition += columnOffset;
            }

        Transform xAxisesRoot = new GameObject("x axises").transform;
        xAxisesRoot.parent = graphRootTr;
        xAxisesRoot.MoveToLayer(graphRootTr);
        xAxisesRoot.localPosition = Vector3.zero;
        xAxisesRoot.localRotation = Quaternion.identity;
        xAxisesRoot.localScale = Vector3.one;
        mAxisXT = xAxisesRoot;

        // Labels sit at cell centers just below the graph bottom.
        Vector3 axisPosX = new Vector3(-0.5f + (1 / mVisibleCount * 0.5f), -0.52f, -1f);
        Vector3 axisOffset = new Vector3(1f / mVisibleCount, 0, 0);

        // Toggled each step, so only arguments 0, 2, 4 and so on get labels while the position
        // advances for every argument.
        bool change = true;

        AxisXICC axisX = new AxisXICC();
        GameObject axisEtalon = axisX.axisTransform.gameObject;
        // Net scale factor is ceilSize.x / 60, so label size follows cell width.
        axisEtalon.transform.localScale *= ceilSize.y / 120 * (ceilSize.x * 2 / ceilSize.y);
        for (int i = 0; i < element.Axises[0].AxisValue.Count; i++)
        {
            if (change)
            {
                string title = element.Axises[0].AxisValue[i].Title;

                GameObject axisX_Go = (GameObject)Instantiate(axisEtalon);
                axisX_Go.GetComponent<TextMesh>().text = title;

                axisX_Go.transform.parent = xAxisesRoot;
                axisX_Go.transform.MoveToLayer(xAxisesRoot);
                axisX_Go.transform.localPosition = axisPosX;
                mXAxises.Add(axisX_Go.transform);               
            }

            axisPosX += axisOffset;
            change = !change;                       
            
        }

        // Template is destroyed only after all clones have been made.
        Destroy(axisEtalon);

        Transform axisYReset = new GameObject("y axises").transform;
        axisYReset.parent = graphRootTr;
        axisYReset.MoveToLayer(graphRootTr);
        axisYReset.localPosition = Vector3.zero;
        axisYReset.localRotation = Quaternion.identity;
        axisYReset.localScale = Vector3.one;

        AxisYICC axisY = new AxisYICC(element.Axises[1].Title);
        GameObject axisYetalonGo = axisY.axisTransform.gameObject;
        axisYetalonGo.transform.parent = axisYReset;
        axisYetalonGo.transform.MoveToLayer(axisYReset);
        // Template stays at the top-left just outside the graph and shows the axis title.
        axisYetalonGo.transform.localPosition = new Vector3(-0.5f - patches.w * 0.3f, 0.5f, 0);
        int count = element.Axises[1].Count;
        // Label i sits (count - i) / count below the top; with count 4, label 3 is at 0.25 and
        // label 0 at the bottom, -0.5.
        for (int i = count - 1; i >= 0; i--)
        {
            GameObject axisY_Go = (GameObject)Instantiate(axisYetalonGo);
            axisY_Go.GetComponent<TextMesh>().text = element.Axises[1].AxisValue[i].Title;

            axisY_Go.transform.parent = axisYReset;
            axisY_Go.transform.MoveToLayer(axisYReset);
            axisY_Go.transform.localScale = axisYetalonGo.transform.localScale;
            axisY_Go.transform.localPosition = axisYetalonGo.transform.localPosition;
            axisY_Go.transform.localPosition -= new Vector3(0, 1.0f / count, 0) * (count - i);
        }

        //LEGEND HERE
        mLegend = new LegendICC(element, ActualSize, patches, mLegendColors);
        // UpdateLegend now writes into the legend's own text meshes.
        mLegendBoxDigits = mLegend.legendBoxDigits;

        Transform legendTransform = mLegend.legendTransform;
        legendTransform.parent = graphRootTr;
        legendTransform.MoveToLayer(graphRootTr);
        // Legend sits right of the graph, offset by half its own width.
        legendTransform.localPosition = new Vector3(0.5f + legendTransform.localScale.x * 0.5f, 0, 0);

        // Skip is a one-based point number, as PlaceToSelectedValue expects.
        PlaceToSelectedValue(element.Skip);

        // The selector gets legend keys, the first slider event and Raise for emitting it.
        SetSelector(element.Legends.Select(arg => arg.Key ).ToList(), //only keys of legend
                    element.SliderParamKey,
                    element.SliderValueChanged[0],
                    Raise);
    }
    #endregion

    /// <summary>
    /// Both commands compare the parameter with each point's first argument tag and act on the
    /// first match only; "select" passes a one-based index, and with no match nothing happens.
    /// </summary>
    public override void Command(Command command)
    {
        base.Command(command);

        switch (command.Name)
        {
            case "select":
                {
                    var selectedValue = CommandExtention.GetParamValue(command, Element.SelectParamKey);
                    for (int i = 0; i < Element.GraphPoints.Count; i++)
                        if (selectedValue == Element.GraphPoints[i].Argument[0].Tag)
                        {
                            PlaceToSelectedValue(i + 1);
                            break;
                        }
                }
                break;
            case "setslider":
                {
                    var selectedValue = CommandExtention.GetParamValue(command, Element.SliderParamKey);
                    for (int i = 0; i < Element.GraphPoints.Count; i++)
                        if (selectedValue == Element.GraphPoints[i].Argument[0].Tag)
                        {
                            ShowTitleOfPoint(i);
                            break;
                        }
                }
                break;
        }
    }
}
