/*
 * Draws one box as a skinned mesh whose four corner bones sit over a slice of a containing range,
 * with an optional number label above it. SetData is the entry point: it stores the height scale
 * and sets the label's target value. It then places the two top bones proportionally along the
 * container's top edge and derives the bottom bones from them along the floor's grid-height
 * vector. Each frame, Update advances every animated value and deactivates Box when neither top
 * bone's x lies inside the floor. RendererEnabled, AlignHeight and the OnFinish callbacks share
 * mCurrentBoxScale to decide renderer visibility. Awake must run before SetData or any
 * RendererEnabled change, because the animated values are created there.
 */
using System;
using Assets.Controls.PoolControl.Scripts;
using Assets.Platform.Scripts.Animation;
using UnityEngine;

public class PoolBox : MonoBehaviour, IHaveRangeAndBones
{
    public GameObject Box;
    /// <summary>
    /// Last height scale passed to SetData; AlignHeight keeps its own copy in mCurrentBoxScale.
    /// </summary>
    public float BoxScale { get; private set; }
    public GameObject Label;

    public AnimatedVector3 BoneLT { get; set; }
    public AnimatedVector3 BoneLB { get; set; }
    public AnimatedVector3 BoneRT { get; set; }
    public AnimatedVector3 BoneRB { get; set; }
    public AnimatedVector3 LabelScale { get; set; }
    public AnimatedColor BoxColor { get; set; }
    public AnimatedFloat LabelValue { get; set; }

    public PoolFloor Floor;

    public GameObject mBoneLT, mBoneLB, mBoneRT, mBoneRB;

    private GameObject mLabelText;

    private IntRange mRange;
    public IntRange Range
    {
        get { return mRange; }
        set { mRange = value; }
    }

    private IntRange mAlignRange;
    public IntRange AlignRange
    {
        // Falls back to Range when no separate alignment range was set.
        get { return mAlignRange ?? mRange; }
        set { mAlignRange = value; }
    }

    private IHaveRangeAndBones mRangeContainer;

    /// <summary>
    /// Backing value for LabelValue; the label text shows it rounded to a whole number.
    /// </summary>
    private float CurrentValue;

    private bool mRendererEnabled;
    public bool RendererEnabled
    {
        get { return mRendererEnabled; }
        set
        {
            mRendererEnabled = value;
            // With a label, hiding cuts the renderer at once, but showing waits until the label
            // scale animation finishes. Even then the renderer returns only if the box has height.
            // The callback clears itself, so it runs once.
            if (Label.activeSelf)
            {
                if (!value)
                    Box.GetComponent<SkinnedMeshRenderer>().enabled = false;

                LabelScale.TargetValue = value ? Vector3.one*0.8f : Vector3.zero;
                LabelScale.OnFinish = () =>
                    {
                        if (value)
                            Box.GetComponent<SkinnedMeshRenderer>().enabled = mCurrentBoxScale > 0;
                        LabelScale.OnFinish = null;
                    };
            }
            else
            {
                // Without a label the renderer follows the flag at once, still staying hidden
                // while the box has no height.
                Box.GetComponent<SkinnedMeshRenderer>().enabled = value && mCurrentBoxScale > 0;
            }
        }
    }

    private void Awake()
    {
        BoneLB = new AnimatedVector3(() => mBoneLB.transform.position, v3 => mBoneLB.transform.position = v3);
        BoneRT = new AnimatedVector3(() => mBoneRT.transform.position, v3 => mBoneRT.transform.position = v3);
        BoneRB = new AnimatedVector3(() => mBoneRB.transform.position, v3 => mBoneRB.transform.position = v3);
        BoneLT = new AnimatedVector3(() => mBoneLT.transform.position, v3 => mBoneLT.transform.position = v3);
        LabelScale = new AnimatedVector3(() => Label.transform.localScale, v3 => Label.transform.localScale = v3);
        // Writes the same colour to the box's _Color and _SpecColor, and to the label material
        // when the label is active.
        BoxColor = new AnimatedColor(() => Box.GetComponent<Renderer>().material.GetColor("_Color"), (color) =>
        {
            Box.GetComponent<Renderer>().material.SetColor("_Color", color);
            Box.GetComponent<Renderer>().material.SetColor("_SpecColor", color);
            if (Label.activeSelf)
                Label.GetComponent<Renderer>().material.SetColor("_Color", color);
        });
        LabelValue = new AnimatedFloat(() => CurrentValue, (f) =>
            {
                CurrentValue = f;
                FlyingText.UpdateObject(mLabelText, Mathf.RoundToInt(f).ToString());
            });

        if (Label.activeSelf)
        {
            // The text object exists only when Label is active; SetData likewise only targets
            // LabelValue in that case.
            mLabelText = FlyingText.GetObject(string.Empty, new Vector3(0f, -0.008f, 0.005f), Quaternion.Euler(300, 180, 0), 0.01f, 0.001f, TextAnchor.MiddleCenter, null, 1f);
            mLabelText.GetComponent<Renderer>().material.color = Color.black;
            mLabelText.SetParent(Label, true);
        }
        
        // Starts at zero height, so the renderer stays off until a positive scale arrives.
        mCurrentBoxScale = 0;
    }

    private void Update()
    {
        BoneLT.Update();
        BoneLB.Update();
        BoneRT.Update();
        BoneRB.Update();
        LabelScale.Update();
        BoxColor.Update();
        LabelValue.Update();


        // A box counts as on the floor if either top bone's x is strictly inside the floor's top x
        // span, with eps as margin. Example: floor 0 to 10 and bones at 10 and 12 gives neither
        // bone inside, so Box is deactivated.
        float eps = 0.0001f;
        var active = (Floor.BoneLT.CurrentValue.x + eps < BoneRT.CurrentValue.x && BoneRT.CurrentValue.x < Floor.BoneRT.CurrentValue.x - eps)
              ||
              (Floor.BoneLT.CurrentValue.x + eps < BoneLT.CurrentValue.x && BoneLT.CurrentValue.x < Floor.BoneRT.CurrentValue.x - eps);

        Box.SetActive(active);
    }

    public void SetData(int value, float boxScale, IHaveRangeAndBones rangeContainer = null, bool merge = false, bool animate = false)
    {
        BoxScale = boxScale;

        if(Label.activeSelf)
            LabelValue.TargetValue = value;

        if (rangeContainer != null)
            AlignToRangeContainer(rangeContainer, merge, animate);

        // Runs after alignment because the bottom bones are computed from the freshly set top
        // bones.
        AlignHeight(boxScale, animate);
    }

    public void SetColor(Color color)
    {
        BoxColor.TargetValue = color;
    }

    private void AlignToRangeContainer(IHaveRangeAndBones rangeContainer, bool merge, bool animate)
    {
        mRangeContainer = rangeContainer;

        float rangeWidth = rangeContainer.Range.To - rangeContainer.Range.From;
            
        // Example: container 0 to 10 and AlignRange 2 to 5 give minRatio 0.2 and maxRatio 0.5.
        var minRatio = (AlignRange.From - rangeContainer.Range.From)/rangeWidth;

        var maxRatio = (AlignRange.To - rangeContainer.Range.From)/rangeWidth;

        // Merging widens the box by 10% of its own span on each side; with the example above,
        // 0.03, giving 0.17 and 0.53. Only the animated branch applies it.
        var additional = (maxRatio - minRatio)*(merge ? 0.1f : 0.0f);

        if (animate)
        {
            BoneLT.TargetValue = rangeContainer.BoneLT.TargetValue +
                                 (rangeContainer.BoneRT.TargetValue - rangeContainer.BoneLT.TargetValue)*
                                 (minRatio - additional);

            BoneRT.TargetValue = rangeContainer.BoneLT.TargetValue +
                                 (rangeContainer.BoneRT.TargetValue - rangeContainer.BoneLT.TargetValue)*
                                 (maxRatio + additional);

            // The label goes above the midpoint of the top edge, offset by 1.05 times the
            // container's top-to-bottom vector plus the box mesh's current bounds height.
            Label.transform.position = ((BoneLT.TargetValue + BoneRT.TargetValue)/2) +
                                       (rangeContainer.BoneLB.TargetValue -
                                        rangeContainer.BoneLT.TargetValue)*1.05f +
                                       new Vector3(0, Box.GetComponent<SkinnedMeshRenderer>().bounds.size.y, 0);
        }
        else
        {
            // The immediate path snaps current values and ignores the merge widening.
            BoneLT.CurrentValue = rangeContainer.BoneLT.CurrentValue +
                                 (rangeContainer.BoneRT.CurrentValue - rangeContainer.BoneLT.CurrentValue) * (minRatio);

            BoneRT.CurrentValue = rangeContainer.BoneLT.CurrentValue +
                                 (rangeContainer.BoneRT.CurrentValue - rangeContainer.BoneLT.CurrentValue) * (maxRatio);

            Label.transform.position = ((BoneLT.CurrentValue + BoneRT.CurrentValue) / 2) +
                                       (rangeContainer.BoneLB.CurrentValue - rangeContainer.BoneLT.CurrentValue) * 1.05f +
                                       new Vector3(0, Box.GetComponent<SkinnedMeshRenderer>().bounds.size.y, 0);
        }
    }

    private float mCurrentBoxScale;

    private void AlignHeight(float boxScale, bool animate)
    {
        // Turns the renderer on when either the old or the new height is positive, so growing from
        // or shrinking to zero stays visible.
        if (RendererEnabled && (mCurrentBoxScale > 0 || boxScale > 0))
            Box.GetComponent<SkinnedMeshRenderer>().enabled = true;

        // Heights at or below 0.001 count as empty: the renderer is hidden once the bottom-left
        // bone finishes moving, unless a later call has given the box height again.
        if (boxScale <= 0.001f)
        {
            BoneLB.OnFinish = ()=>
                {
                    // Checks the height stored at finish time, so a later non-empty SetData keeps
                    // the box shown.
                    if (mCurrentBoxScale <= 0.001f)
                        Box.GetComponent<SkinnedMeshRenderer>().enabled = false; 
                    BoneLB.OnFinish = null;
                };
        }

        if (animate)
        {
            // Uses target vectors so the bottom bones aim at where the top bones and grid are
            // heading.
            var axis = Floor.TargetGridHeightVector;
            BoneLB.TargetValue = BoneLT.TargetValue + axis * boxScale;
            BoneRB.TargetValue = BoneRT.TargetValue + axis * boxScale;
        }
        else
        {
            var axis = Floor.CurrentGridHeightVector;
            BoneLB.CurrentValue = BoneLT.CurrentValue + axis * boxScale;
            BoneRB.CurrentValue = BoneRT.CurrentValue + axis * boxScale;
        }

        // Stored last because the check at the top of this method needs the previous height.
        mCurrentBoxScale = boxScale;
    }
}
