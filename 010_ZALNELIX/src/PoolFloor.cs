/*
 * Drives the animated grid floor of a pool chart and switches it between a histogram layout and a
 * group layout. Four corner bones, five grid material parameters and the left, right and top
 * scales move toward targets. SetMode picks those targets from anchor objects and from the data
 * stored by SetHistData and SetGroupYValue, and Update advances every animated value each frame.
 * The bones are shared with the scales through IHaveRangeAndBones, so scale positions come from
 * the same targets as the grid. SetHistData only stores counts, labels and ranges, and the grid
 * shows them only after the next SetMode call.
 */
using Assets.Controls.PoolControl.Scripts;
using Assets.Platform.Scripts.Animation;

using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;
using UnityEngine.UI;

public class PoolFloor : MonoBehaviour, IHaveRangeAndBones
{
    private Material mGridMaterial;
    private BoxCollider mBoxCollider;

    /// <summary>
    /// Value range exposed through IHaveRangeAndBones. It starts as 0..100, and SetMode replaces it
    /// with the histogram, extended or combined range.
    /// </summary>
    private IntRange mRange = new IntRange(0, 100);
    private PoolType mPoolType;

    /// <summary>
    /// Row count and label step for the histogram layout. SetHistData sets them and only SetMode
    /// reads them.
    /// </summary>
    private int mHistYCount;
    private int mHistYStep;

    private int mGroupYCount;
    private int mGroupYStep;

    private IntRange mHistRange;
    private IntRange mHistExtendedRange;

    /// <summary>
    /// X labels for the week histogram and for the extended histogram. Their counts set the number
    /// of grid columns in SetMode.
    /// </summary>
    private List<string> mScaleXData;
    private List<string> mScaleExtXData;

    public AnimatedVector3 BoneLT { get; set; }
    public AnimatedVector3 BoneLB { get; set; }
    public AnimatedVector3 BoneRT { get; set; }
    public AnimatedVector3 BoneRB { get; set; }

    /// <summary>
    /// Grid shader parameters. Awake wires them to GridMaterial and Update steps them.
    /// </summary>
    private AnimatedFloat OffsetX;
    private AnimatedFloat TileX;
    private AnimatedFloat TileY;
    private AnimatedFloat LineWidthX0;
    private AnimatedFloat LineWidthX1;

    public GameObject Box;
    public GameObject mBoneLT;
    public GameObject mBoneLB;
    public GameObject mBoneRT;
    public GameObject mBoneRB;

    public GameObject GroupLB;
    public GameObject GroupLT;
    public GameObject GroupRB;
    public GameObject GroupRT;

    public GameObject HistLB;
    public GameObject HistLT;
    public GameObject HistRB;
    public GameObject HistRT;

    public GameObject OutLT;
    public GameObject OutRB;

    public PoolScale LeftScale;
    public PoolScale RightScale;
    public PoolScale TopScale;

    public Pool Pool;

    public PoolType PoolType
    {
        get { return mPoolType; }
        set
        {
            mPoolType = value;
            // A shared pool snaps the bones' current values to the histogram anchors with no
            // animation. Other types leave the bones where they are.
            if (value == PoolType.Shared)
            {
                BoneLB.CurrentValue = HistLB.transform.position;
                BoneLT.CurrentValue = HistLT.transform.position;
                BoneRB.CurrentValue = HistRB.transform.position;
                BoneRT.CurrentValue = HistRT.transform.position;
            }
        }
    }

    public IntRange Range
    {
        get { return mRange; }
        set { mRange = value; }
    }

    private Material GridMaterial
    {
        get
        {
            if (mGridMaterial != null)
                return mGridMaterial;

            // Renderer.materials hands back instance copies, so the first one is cached and every
            // animated property writes to the same instance.
            return mGridMaterial = Box.GetComponent<Renderer>().materials[0];
        }
    }

    public Vector3 CurrentGridHeightVector
    {
        // Vector from the top-left bone to the bottom-left bone, which is the grid height as drawn
        // now. The Target variant gives the height at the end of the animation.
        get { return BoneLB.CurrentValue - BoneLT.CurrentValue; }
    }

    public Vector3 TargetGridHeightVector
    {
        get { return BoneLB.TargetValue - BoneLT.TargetValue; }
    }

    void Awake()
    {
        mBoxCollider = this.gameObject.AddComponent<BoxCollider>();
        // Clicking the floor's collider asks the owning Pool to change graph mode, so Pool must be
        // assigned before any click arrives.
        InputMaster.Instance.AddPointClickEventHandler(mBoxCollider, (c, handler) => Pool.ChangeGraphMode());

        BoneLT = new AnimatedVector3(() => mBoneLT.transform.position, v3 => { mBoneLT.transform.position = v3; });
        // Only LB and RT refit the collider as they move, because UpdateCollider builds its box
        // from those two opposite corners.
        BoneLB = new AnimatedVector3(() => mBoneLB.transform.position, v3 => { mBoneLB.transform.position = v3; }) { OnUpdate = UpdateCollider };
        BoneRT = new AnimatedVector3(() => mBoneRT.transform.position, v3 => { mBoneRT.transform.position = v3; }) { OnUpdate = UpdateCollider };
        BoneRB = new AnimatedVector3(() => mBoneRB.transform.position, v3 => { mBoneRB.transform.position = v3; });

        OffsetX = new AnimatedFloat(() => GridMaterial.mainTextureOffset.x, f => { GridMaterial.mainTextureOffset = new Vector2(f, GridMaterial.mainTextureOffset.y); });
        TileX = new AnimatedFloat(() => GridMaterial.GetFloat("_TileX"), f => { GridMaterial.SetFloat("_TileX", f); });
        TileY = new AnimatedFloat(() => GridMaterial.GetFloat("_TileY"), f => { GridMaterial.SetFloat("_TileY", f); });
        LineWidthX0 = new AnimatedFloat(() => GridMaterial.GetFloat("_LineXWidth0"), f => { GridMaterial.SetFloat("_LineXWidth0", f); });
        LineWidthX1 = new AnimatedFloat(() => GridMaterial.GetFloat("_LineXWidth1"), f => { GridMaterial.SetFloat("_LineXWidth1", f); });
    }

    void UpdateCollider()
    {
        Bounds bounds = new Bounds();
        // The box is built from the two corners' local positions. With LB at (0,0,0) and RT at
        // (4,2,0), the collider gets size (4,2,0) and center (2,1,0).
        bounds.SetMinMax(mBoneLB.transform.localPosition, mBoneRT.transform.localPosition);
        mBoxCollider.size = bounds.size;
        mBoxCollider.center = bounds.center;
    }

    void Update()
    {
        BoneLT.Update();
        BoneLB.Update();
        BoneRT.Update();
        BoneRB.Update();

        OffsetX.Update();
        TileX.Update();
        TileY.Update();
        LineWidthX0.Update();
        LineWidthX1.Update();
    }

    public void SetHistData(int yValuesCount, int yValuesStep, List<string> scaleXData, List<string> scaleExtXData, IntRange range, IntRange extRange)
    {
        mHistYCount = yValuesCount;
        mHistYStep = yValuesStep;
        mScaleXData = scaleXData;
        mScaleExtXData = scaleExtXData;
        mHistRange = range;
        mHistExtendedRange = extRange;
    }

    /// <summary>
    /// Unlike SetHistData, this applies the group row labels to the side scales at once, whatever
    /// mode is showing.
    /// </summary>
    public void SetGroupYValue(int yValuesCount, int yValuesStep)
    {
        mGroupYCount = yValuesCount;
        mGroupYStep = yValuesStep;
        SetScaleYValue(yValuesCount, yValuesStep);
    }

    void SetScaleYValue(int yValuesCount, int yValuesStep)
    {
        // Left labels alternate a value with a blank, which PoolScale draws as a big and a small
        // tick, and end with a fixed unit label. For example, count 3 with step 10 gives 0, blank,
        // 10, blank, 20, blank, label, which is 7 entries.
        List<string> textData = Enumerable.Range(0, yValuesCount)
                .Select(i => (i * yValuesStep).ToString())
                .SelectMany(s => new[] { s, string.Empty })
                .Concat(new[] { "чел." })
                .ToList();
        LeftScale.SetData(textData, this);

        // The right scale gets the same 2 * count + 1 entries, all blank, so its ticks line up
        // with the left ones but show only small marks.
        textData = Enumerable.Range(0, yValuesCount)
                .SelectMany(i => new[] { string.Empty, string.Empty })
                .Concat(new[] { string.Empty })
                .ToList();
        RightScale.SetData(textData, this);
    }

    void SetScaleXValue(List<string> data)
    {
        TopScale.SetData(data, this);
    }

    public void SetMode(PoolGraphMode poolGraphMode, PoolHistogramMode poolHistogramMode)
    {
        // Histogram mode moves the bones to the histogram anchors and uses the histogram row
        // count.
        if (poolGraphMode == PoolGraphMode.Histogram)
        {
            BoneLB.TargetValue = HistLB.transform.position;
            BoneLT.TargetValue = HistLT.transform.position;
            BoneRB.TargetValue = HistRB.transform.position;
            BoneRT.TargetValue = HistRT.transform.position;

            TileY.TargetValue = mHistYCount;
            TopScale.Visible = true;

            if (poolHistogramMode == PoolHistogramMode.LastWeek)
            {
                if (PoolType == PoolType.Shared)
                {
                    // For a shared week, 11 labels give (11 - 1) / 5 = 2 grid columns with 5 small
                    // subdivisions each. Otherwise they give (11 - 1) / 2 = 5 columns with 4
                    // subdivisions.
                    TileX.TargetValue = (mScaleXData.Count - 1) / 5f;
                    LineWidthX0.TargetValue = -0.05f;
                    GridMaterial.SetFloat("_SmallTileX", 5);
                }
                else
                {
                    TileX.TargetValue = (mScaleXData.Count - 1) / 2f;
                    LineWidthX0.TargetValue = 0.005f;
                    GridMaterial.SetFloat("_SmallTileX", 4);
                }

                LineWidthX1.TargetValue = 0.02f;
                SetScaleYValue(mHistYCount, mHistYStep);
                SetScaleXValue(mScaleXData);
                Range = mHistRange;
            }
            else
            {
                // In the extended histogram there is one column per gap between labels, one small
                // tile per column, and both line widths animate to zero.
                TileX.TargetValue = mScaleExtXData.Count - 1;
                GridMaterial.SetFloat("_SmallTileX", 1);
                LineWidthX0.TargetValue = 0;
                LineWidthX1.TargetValue = 0;
                SetScaleYValue(mHistYCount, mHistYStep);
                SetScaleXValue(mScaleExtXData);
                Range = mHistExtendedRange;
            }
        }
        else
        {
            // Group mode moves the bones to the group anchors only when PoolType is the enum's
            // default value. For any other type the bones keep their earlier targets.
            if (PoolType == default(PoolType))
            {
                BoneLB.TargetValue = GroupLB.transform.position;
                BoneLT.TargetValue = GroupLT.transform.position;
                BoneRB.TargetValue = GroupRB.transform.position;
                BoneRT.TargetValue = GroupRT.transform.position;
            }

            TileY.TargetValue = mGroupYCount;
            LineWidthX0.TargetValue = -0.05f;
            LineWidthX1.TargetValue = -0.02f;
            SetScaleYValue(mGroupYCount, mGroupYStep);
            // An empty list removes every line of the top scale.
            SetScaleXValue(new List<string>());
            TopScale.Visible = false;
            // The group range spans both histogram ranges, so 10..50 and 0..40 give 0..50. With no
            // extended range, the plain histogram range is used.
            Range = mHistExtendedRange == null ? mHistRange : new IntRange(Mathf.Min(mHistRange.From, mHistExtendedRange.From), Mathf.Max(mHistRange.To, mHistExtendedRange.To));
        }
    }
}
