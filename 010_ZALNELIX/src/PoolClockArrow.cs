/*
 * Turns a value range into the angle of a clock hand and lets the user drag the hand to change
 * that range. OnCurrentRangesValueChanged maps the range's upper bound onto 0–360 degrees and
 * animates the hand there. Pointer handlers registered in Start work in sequence: a press freezes
 * external updates, a drag rotates the hand and pushes rounded values to SettingsClock, and a
 * release commits the final value. OriginalRotation is the shared state, holding the last angle in
 * value space, and it is read back when converting to a value.
 */
using Assets.Controls.PoolControl.Scripts;
using Assets.Platform.Scripts.Animation;
using UnityEngine;

public class PoolClockArrow : MonoBehaviour
{
    public PoolValueGroup Group;
    public float MaxValue { private get; set; }
    public float MinValue { private get; set; }
    public BoxCollider Collider;
    public GameObject Arrow;
    public GameObject ArrowSelection;
    private float OriginalRotation;

    public PoolHandleControlScript SettingsClock;

    private IntRange mRange;
   
    private AnimatedVector3 mRotation;
    private bool mIgnoreControl;

    private Camera ClockCamera;
    void Awake()
    {
        mRotation = new AnimatedVector3(() => transform.localRotation.eulerAngles, v3 => transform.localRotation = Quaternion.Euler(v3));
    }

    void Start()
    {
        Arrow.GetComponent<Renderer>().materials[0].SetColor("_Color", Group.Color);
        Arrow.GetComponent<Renderer>().materials[0].SetColor("_SpecColor", Group.Color);

        InputMaster.Instance.AddPointDownEventHandler(Collider, OnPointDown);
        InputMaster.Instance.AddPointUpEventHandler(Collider, OnPointUp);
        InputMaster.Instance.AddPointDragEventHandler(Collider, OnPointDrag);

        ClockCamera = GameObject.Find("Main Camera").gameObject.GetComponent<Camera>();

    }

    // Update is called once per frame
    private void Update()
    {
        mRotation.Update();
    }

    public void OnCurrentRangesValueChanged(IntRange value)
    {
        mRange = value;

        // While the hand is held, the new range is still stored for the drag limits, but the hand
        // is not moved.
        if (mIgnoreControl)
            return;
        
        var prevRotation = OriginalRotation;

        // The angle grows with the upper bound. With MinValue 0 and MaxValue 120, To = 30 gives 90
        // degrees and a z rotation of 180 − 90 = 90, while To = 90 gives 270 and wraps from −90 to
        // 270.
        OriginalRotation = mRange.To/(MaxValue - MinValue)*360;

        var angle = 180 - OriginalRotation;
        if (angle < 0)
            angle = 360 + angle;
        var clampedValue = Mathf.Clamp(angle, 0, 359.9f);

        if (SettingsClock.DragEnabled)
        {
            // During a drag the hand is set immediately rather than animated.
            mRotation.CurrentValue = new Vector3(0, 0, clampedValue);
        }
        else if (clampedValue == 0 && prevRotation > 180)
        {
            // When the hand lands on 0 coming from the upper half, it animates to 360 instead,
            // continuing forward rather than sweeping back through 180.
            mRotation.TargetValue = new Vector3(0, 0, 360);
        }
        else
        {
            mRotation.TargetValue = new Vector3(0, 0, clampedValue);
        }
    }

    void OnPointDown(Collider col, InputMaster.PointerDownArgs args)
    {
        ArrowSelection.SetActive(true);
        mIgnoreControl = true;
        SettingsClock.DragEnabled = true;
    }

    void OnPointUp(Collider col, InputMaster.PointerUpArgs args)
    {
        ArrowSelection.SetActive(false);
        mIgnoreControl = false;
        SettingsClock.DragEnabled = false;
        // Release converts the angle back to a value, so 90 degrees over a span of 120 gives 30.
        SettingsClock.ChangeRange(Group, Mathf.RoundToInt(OriginalRotation/360*(MaxValue-MinValue)), true);
        SettingsClock.RangeChanged();
    }

    void OnPointDrag(Collider col, InputMaster.PointerDragArgs args)
    {
        var centerPosition = ClockCamera.WorldToScreenPoint(transform.position);
        var rotateVector = args.ScreenPosition - centerPosition;
        // Drag limits come from the range's minimum plus its minimum width, and from its maximum,
        // in the same degree scale.
        var minRotation = (mRange.MinValue + mRange.MinRange)/(MaxValue - MinValue)*360;
        var maxRotation = (mRange.MaxValue)/(MaxValue - MinValue)*360;

        var rotatedAngle = Quaternion.LookRotation(Vector3.back, rotateVector).eulerAngles.z;

        var angleToRotate = Mathf.Clamp(rotatedAngle, minRotation, maxRotation);

        var clampedValue = Mathf.Clamp(angleToRotate,
            0, 359.9f);

        var angle = 180 - clampedValue;
        if (angle < 0)
            angle = 360 + angle;

        // A jump of more than 45 degrees from the last angle in one event is ignored, so crossing
        // the 0/360 seam cannot make the hand leap across the dial.
        if (Mathf.Abs(OriginalRotation - clampedValue) > 45)
            return;

        OriginalRotation = clampedValue;

        // Any running animation is stopped first so it cannot overwrite the pointer's angle.
        mRotation.FinishAnimation();

        mRotation.CurrentValue = new Vector3(0, 0, angle);

        SettingsClock.ChangeRange(Group, Mathf.RoundToInt(clampedValue / 360 * (MaxValue - MinValue)), false);
    }
}
