/*
 * Drives a 3D grid panel of column boxes through three pieces of state: the frame orientation
 * (CurrentState), the legend flags (LegendState) and which half of the day's data is shown
 * (DataState). Start registers pointer handlers on each button's collider and OnDestroy removes
 * them. Each handler changes one of the three states, and the LegendState and DataState setters
 * push the new selection into mBoxCollection, recolor the matching buttons and refresh.
 * Orientation changes shift the line and hour-label collections by GraphHeight and start iTween
 * rotations. The public Scale methods run position, scale and rotation tweens in parallel, and the
 * position tween's oncomplete callback raises ScaledToInitial or ScaledToBase.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Client;
using evvoLin.Platform.Mobile.Presentation;
using Color = UnityEngine.Color;


/// <summary>
/// Supplies the scale, date and hour labels, work-time flag and filtered data that the BoxGrid
/// overrides read, so the base grid follows the selection made with this frame's buttons.
/// </summary>
public class BoxFrameGrid : BoxGrid {
    public delegate void ScaledToInitialHandler(BoxFrameGrid sender);

    /// <summary>
    /// Raised from onScaledToInitial when the position tween of ScaleToInitial ends, after the
    /// frame has been forced to Up and to 180 degrees about Y.
    /// </summary>
    public event ScaledToInitialHandler ScaledToInitial;

    public delegate void ScaledToBaseHandler(BoxFrameGrid sender);

    /// <summary>
    /// Raised from onScaledToBase when the position tween of ScaleToBase ends.
    /// </summary>
    public event ScaledToBaseHandler ScaledToBase;

    public GameObject Plain;

    /// <summary>
    /// Duration passed to every tween this class starts. Because position, scale and rotation
    /// tweens share it, they end together, so the position tween's oncomplete can stand for all
    /// three.
    /// </summary>
    public float AnimationTime = 0.5f;

    /// <summary>
    /// Euler angles in degrees for the four orientations. Each is turned into a quaternion, and
    /// only that quaternion's y and z components become a tween target. RotationBase is the target
    /// of ScaleToBase and ScaleToInitial.
    /// </summary>
    private Vector3 RotationDown = new Vector3(300.0f, 180.0f, 0.0f);

    private Vector3 RotationUp = new Vector3(270.0f, 180.0f, 0.0f);

    private Vector3 RotationBack = new Vector3(105.0f, 180.0f, 0.0f);

    private Vector3 RotationBase = new Vector3(285.0f, 180.0f, 0.0f);

    /// <summary>
    /// Only the CurrentState setter writes these two fields, and it copies the old current value
    /// into mPreviousState first. ShowColumns reads the previous value to return to Up or Down
    /// after the Back view.
    /// </summary>
    private BoxFrameState mCurrentState;

    private BoxFrameState mPreviousState;

    /// <summary>
    /// Bit flags, tested with masks in the LegendState setter and ShowWorkTime. The start value has
    /// only the WorkTime bit set.
    /// </summary>
    private ColumnsLegendState mLegendState = ColumnsLegendState.WorkTime;

    /// <summary>
    /// MorningData selects entries with Type 1 in CurrentData. Every other value selects Type 0.
    /// </summary>
    private ColumnsDataState mDataState = ColumnsDataState.MorningData;

    /// <summary>
    /// Pose that ScaleToInitial tweens back to. Start captures it, and each ScaleFromSlider call
    /// overwrites it with the pose held just before that call's tweens start.
    /// </summary>
    private Vector3 mInitialPosition;

    private Vector3 mInitialScale;

    public GameObject ButtonDown;

    public GameObject ButtonUp;

    public GameObject ButtonEndDay;

    public GameObject ButtonStartDay;

    public GameObject ButtonTable;

    public GameObject ButtonTableBack;

    public GameObject ButtonWorkTime;

    public GameObject ButtonFirstTimeBusy;

    public GameObject ButtonSecondTimeBusy;

    /// <summary>
    /// These two materials are swapped onto button renderers to mark pressed or normal. The
    /// work-time and busy-time buttons are tinted gray or white instead.
    /// </summary>
    public Material ButtonNormalStateMaterial;

    public Material ButtonPressedStateMaterial;

    public BoxFrameState CurrentState {
        get {
            return this.mCurrentState;
        }
        // The copy happens on every assignment, even of an equal value. For example, Down then
        // Back leaves previous at Down, but a second Back would make previous Back too.
        // ShowGraphCollection therefore returns early when already Back.
        set {
            this.mPreviousState = this.mCurrentState;
            this.mCurrentState = value;
        }
    }

    public ColumnsDataState DataState {
        get {
            return this.mDataState;
        }

        // mDataState is stored before SetData because CurrentData reads DataState to choose the
        // Type. The Start Day and End Day materials are set here, so any assignment keeps them in
        // step with the data.
        set {
            this.mDataState = value;

            if (value == ColumnsDataState.MorningData) {
                this.ButtonStartDay.gameObject.GetComponent<Renderer>().material = this.ButtonPressedStateMaterial;
                this.ButtonEndDay.gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;
            } else {
                this.ButtonStartDay.gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;
                this.ButtonEndDay.gameObject.GetComponent<Renderer>().material = this.ButtonPressedStateMaterial;
            }

            // SetData receives a freshly filtered list, and Refresh then redraws the collection
            // with it.
            this.mBoxCollection.SetData(this.CurrentData);
            this.mBoxCollection.Refresh();
        }
    }

    public ColumnsLegendState LegendState {
        get {
            return this.mLegendState;
        }
        // Applies each flag group in turn and refreshes once at the end. The Up bit picks
        // RotateGraphUp or RotateGraphDown, and both return at once when the frame is already in
        // that orientation, so an assignment with an unchanged Up bit does not shift the lines
        // again.
        set {
            this.mLegendState = value;

            if ((value & ColumnsLegendState.Up) != 0) {
                this.RotateGraphUp();
            } else {
                this.RotateGraphDown();
            }

            // FirstTime is tested before SecondTime, so it wins if both bits are set. For example,
            // Up|SecondTime gives a base rotation of -45, a gray second button and a white first
            // button. With neither bit set, the rotation is 0 and both buttons are white.
            if ((value & ColumnsLegendState.FirstTime) != 0) {
                this.mBoxCollection.BaseRotation = 45.0f;
                this.ButtonFirstTimeBusy.GetComponent<Renderer>().material.color = Color.gray;
                this.ButtonSecondTimeBusy.GetComponent<Renderer>().material.color = Color.white;
            } else if ((value & ColumnsLegendState.SecondTime) != 0) {
                this.mBoxCollection.BaseRotation = -45.0f;
                this.ButtonFirstTimeBusy.GetComponent<Renderer>().material.color = Color.white;
                this.ButtonSecondTimeBusy.GetComponent<Renderer>().material.color = Color.gray;
            } else {
                this.mBoxCollection.BaseRotation = 0.0f;
                this.ButtonFirstTimeBusy.GetComponent<Renderer>().material.color = Color.white;
                this.ButtonSecondTimeBusy.GetComponent<Renderer>().material.color = Color.white;
            }

            // A set WorkTime bit shows work time with a white button. A cleared bit hides it and
            // tints the button gray.
            if ((value & ColumnsLegendState.WorkTime) != 0) {
                this.mBoxCollection.ShowWorkTime = true;
                this.ButtonWorkTime.gameObject.GetComponent<Renderer>().material.color = Color.white;
            } else {
                this.mBoxCollection.ShowWorkTime = false;
                this.ButtonWorkTime.gameObject.GetComponent<Renderer>().material.color = Color.gray;
            }

            this.mBoxCollection.Refresh();
        }
    }

    protected override float BaseScale {
        get {
            return 1.0f;
        }
    }

    /// <summary>
    /// One label per filtered entry, in CurrentData order, so dates stay aligned with the columns
    /// of the selected half of the day.
    /// </summary>
    protected override List<string> DateLabels {
        get {
            return this.CurrentData.Select(data => data.Date).ToList();
        }
    }

    /// <summary>
    /// Each value from ColumnsData.GetAxisYIntervals becomes its string form, one label per
    /// interval.
    /// </summary>
    protected override List<string> HourLabels {
        get {
            return this.ColumnsData.GetAxisYIntervals()
                .Select(hour => hour.ToString()).ToList();
        }
    }

    /// <summary>
    /// Reads the WorkTime bit of mLegendState directly, so it matches what the last LegendState
    /// assignment sent to the box collection.
    /// </summary>
    protected override bool ShowWorkTime {
        get {
            return (this.mLegendState & ColumnsLegendState.WorkTime) != 0;
        }
    }

    /// <summary>
    /// Builds a new list on every read: entries of Type 1 for MorningData, otherwise Type 0. If no
    /// entry matches, the list is empty, and DateLabels is empty too.
    /// </summary>
    protected override List<DishGraphValue> CurrentData {
        get {
            var type = this.DataState == ColumnsDataState.MorningData ? 1 : 0;
            return this.ColumnsData.DishGraphValue
                .Where(x => x.Type == type).ToList();
        }
    }

    /// <summary>
    /// Each button must carry a Collider, because handlers are keyed by collider. Both table
    /// buttons also get down and up handlers that swap in the pressed and normal materials. The
    /// local pose is captured after registration as the first target for ScaleToInitial.
    /// </summary>
    protected new void Start() {
        InputMaster.Instance.AddPointClickEventHandler(this.ButtonDown.GetComponent<Collider>(), this.OnButtonDownClick);
        InputMaster.Instance.AddPointClickEventHandler(this.ButtonUp.GetComponent<Collider>(), this.OnButtonUpClick);
        InputMaster.Instance.AddPointClickEventHandler(this.ButtonStartDay.GetComponent<Collider>(), this.OnButtonStartDayClick);
        InputMaster.Instance.AddPointClickEventHandler(this.ButtonEndDay.GetComponent<Collider>(), this.OnButtonEndDayClick);
        InputMaster.Instance.AddPointClickEventHandler(this.ButtonTable.GetComponent<Collider>(), this.OnButtonTableClick);
        InputMaster.Instance.AddPointClickEventHandler(this.ButtonTableBack.GetComponent<Collider>(), this.OnButtonTableBackClick);
        InputMaster.Instance.AddPointDownEventHandler(this.ButtonTable.GetComponent<Collider>(), this.OnButtonDown);
        InputMaster.Instance.AddPointDownEventHandler(this.ButtonTableBack.GetComponent<Collider>(), this.OnButtonDown);
        InputMaster.Instance.AddPointUpEventHandler(this.ButtonTable.GetComponent<Collider>(), this.OnButtonTableUp);
        InputMaster.Instance.AddPointUpEventHandler(this.ButtonTableBack.GetComponent<Collider>(), this.OnButtonTableBackUp);
        InputMaster.Instance.AddPointClickEventHandler(this.ButtonWorkTime.GetComponent<Collider>(), this.OnButtonWorkTimeClick);
        InputMaster.Instance.AddPointClickEventHandler(this.ButtonFirstTimeBusy.GetComponent<Collider>(), this.OnFirstTimeClick);
        InputMaster.Instance.AddPointClickEventHandler(this.ButtonSecondTimeBusy.GetComponent<Collider>(), this.OnSecondTimeClick);

        this.mInitialPosition = this.gameObject.transform.localPosition;
        this.mInitialScale = this.gameObject.transform.localScale;
    }

    /// <summary>
    /// Removes handlers by the same colliders and event kinds that Start used, one removal per
    /// registration.
    /// </summary>
    protected void OnDestroy() {
        InputMaster.Instance.RemovePointClickHandler(this.ButtonDown.GetComponent<Collider>());
        InputMaster.Instance.RemovePointClickHandler(this.ButtonUp.GetComponent<Collider>());
        InputMaster.Instance.RemovePointClickHandler(this.ButtonStartDay.GetComponent<Collider>());
        InputMaster.Instance.RemovePointClickHandler(this.ButtonEndDay.GetComponent<Collider>());
        InputMaster.Instance.RemovePointClickHandler(this.ButtonTable.GetComponent<Collider>());
        InputMaster.Instance.RemovePointClickHandler(this.ButtonTableBack.GetComponent<Collider>());
        InputMaster.Instance.RemovePointDownHandler(this.ButtonTable.GetComponent<Collider>());
        InputMaster.Instance.RemovePointDownHandler(this.ButtonTableBack.GetComponent<Collider>());
        // These two lines remove the pointer-up handlers.
        InputMaster.Instance.RemovePointUpHandler(this.ButtonTable.GetComponent<Collider>());
        InputMaster.Instance.RemovePointUpHandler(this.ButtonTableBack.GetComponent<Collider>());
        InputMaster.Instance.RemovePointClickHandler(this.ButtonWorkTime.GetComponent<Collider>());
        InputMaster.Instance.RemovePointClickHandler(this.ButtonFirstTimeBusy.GetComponent<Collider>());
        InputMaster.Instance.RemovePointClickHandler(this.ButtonSecondTimeBusy.GetComponent<Collider>());
    }

    /// <summary>
    /// Restores the normal material on release. The collider argument is not used; ButtonTable is
    /// always the target.
    /// </summary>
    private void OnButtonTableUp(Collider col, InputMaster.PointerUpArgs args) {
        this.ButtonTable.GetComponent<Collider>().gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;
    }

    private void OnButtonTableBackUp(Collider col, InputMaster.PointerUpArgs args) {
        this.ButtonTableBack.GetComponent<Collider>().gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;
    }

    /// <summary>
    /// Shared pointer-down handler for both table buttons. The col argument picks which renderer
    /// gets the pressed material, and a null collider is ignored.
    /// </summary>
    private void OnButtonDown(Collider col, InputMaster.PointerDownArgs args) {
        if (col != null) {
            col.gameObject.GetComponent<Renderer>().material = this.ButtonPressedStateMaterial;
        }
    }

    /// <summary>
    /// Looks up the text mesh by the child path Header/HeaderText under this transform and shows
    /// ColumnsData.Name there.
    /// </summary>
    protected override void createHeaderText() {
        var headerText = this.transform.FindChild("Header").FindChild("HeaderText").gameObject;
        var textMesh = headerText.GetComponent<TextMesh>();
        textMesh.text = ColumnsData.Name;
    }

    /// <summary>
    /// Acts only from Up, so repeated calls cannot stack offsets. The shift of -GraphHeight here
    /// pairs with +GraphHeight in RotateGraphUp, so Up, Down and back to Up leaves the collections
    /// where they started.
    /// </summary>
    private void RotateGraphDown() {
        if (this.CurrentState != BoxFrameState.Up) {
            return;
        }

        this.ButtonDown.gameObject.GetComponent<Renderer>().material = this.ButtonPressedStateMaterial;
        this.ButtonUp.gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;

        this.CurrentState = BoxFrameState.Down;
        this.mHorizontalLineCollection.gameObject.transform.localPosition += new Vector3(0.0f, -GraphHeight, 0.0f);
        this.mHorizontalDarkLineCollection.gameObject.transform.localPosition += new Vector3(0.0f, -GraphHeight, 0.0f);
        this.mHourCollection.gameObject.transform.localPosition += new Vector3(0.0f, -GraphHeight, 0.0f);
        // BottomAligned is set before GraphOffset is copied into the box collection and before the
        // horizontal lines and hour labels are rebuilt.
        this.BottomAligned = true;
        this.mBoxCollection.GraphOffset = this.GraphOffset;
        this.rotateDown();
        this.createHorizontalLines();
        this.createHourLabelCollection();
    }

    /// <summary>
    /// Mirror of RotateGraphDown: it acts only from Down, raises the lines and labels by
    /// GraphHeight and clears BottomAligned before the rebuild.
    /// </summary>
    private void RotateGraphUp() {
        if (this.CurrentState != BoxFrameState.Down) {
            return;
        }

        this.ButtonDown.gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;
        this.ButtonUp.gameObject.GetComponent<Renderer>().material = this.ButtonPressedStateMaterial;

        this.CurrentState = BoxFrameState.Up;
        this.mHorizontalLineCollection.gameObject.transform.localPosition += new Vector3(0.0f, GraphHeight, 0.0f);
        this.mHorizontalDarkLineCollection.gameObject.transform.localPosition += new Vector3(0.0f, GraphHeight, 0.0f);
        this.mHourCollection.gameObject.transform.localPosition += new Vector3(0.0f, GraphHeight, 0.0f);
        this.BottomAligned = false;
        this.mBoxCollection.GraphOffset = this.GraphOffset;
        this.rotateUp();
        this.createHorizontalLines();
        this.createHourLabelCollection();
    }

    /// <summary>
    /// RotateGraphDown runs first. Clearing the Up bit then calls the LegendState setter, whose own
    /// RotateGraphDown call returns early because the state is already Down. The setter still
    /// reapplies the busy-time and work-time flags and refreshes.
    /// </summary>
    private void OnButtonDownClick(Collider col, InputMaster.PointerClickArgs pointerClickArgs) {
        this.RotateGraphDown();

        this.LegendState &= ~ColumnsLegendState.Up;

        this.ButtonDown.gameObject.GetComponent<Renderer>().material = this.ButtonPressedStateMaterial;
        this.ButtonUp.gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;
    }

    /// <summary>
    /// Same sequence as the down click. The setter's RotateGraphUp call returns early, and setting
    /// the Up bit keeps LegendState consistent with the orientation.
    /// </summary>
    private void OnButtonUpClick(Collider col, InputMaster.PointerClickArgs pointerClickArgs) {
        this.RotateGraphUp();

        this.LegendState |= ColumnsLegendState.Up;

        this.ButtonDown.gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;
        this.ButtonUp.gameObject.GetComponent<Renderer>().material = this.ButtonPressedStateMaterial;
    }

    private void OnButtonWorkTimeClick(Collider col, InputMaster.PointerClickArgs pointerClickArgs) {
        // XOR flips only the WorkTime bit, and the setter then shows or hides work time and
        // refreshes.
        this.LegendState ^= ColumnsLegendState.WorkTime;

        this.ButtonWorkTime.gameObject.GetComponent<Renderer>().material.color = (this.mLegendState & ColumnsLegendState.WorkTime) == 0 ? Color.gray : Color.white;
    }

    /// <summary>
    /// Toggles FirstTime and always clears SecondTime, so at most one busy-time bit stays set. For
    /// example, SecondTime|WorkTime becomes FirstTime|WorkTime, and a second click leaves WorkTime
    /// alone.
    /// </summary>
    private void OnFirstTimeClick(Collider col, InputMaster.PointerClickArgs pointerClickArgs) {
        var state = this.LegendState;
        state ^= ColumnsLegendState.FirstTime;
        state &= ~ColumnsLegendState.SecondTime;
        this.LegendState = state;
    }

    /// <summary>
    /// Toggles SecondTime and clears FirstTime, the mirror of OnFirstTimeClick.
    /// </summary>
    private void OnSecondTimeClick(Collider col, InputMaster.PointerClickArgs pointerClickArgs) {
        var state = this.LegendState;
        state ^= ColumnsLegendState.SecondTime;
        state &= ~ColumnsLegendState.FirstTime;
        this.LegendState = state;
    }

    /// <summary>
    /// The DataState setter refilters to Type 1 entries and reloads the box collection. The two
    /// materials set here are the same ones the setter applies.
    /// </summary>
    private void OnButtonStartDayClick(Collider col, InputMaster.PointerClickArgs pointerClickArgs) {
        this.DataState = ColumnsDataState.MorningData;

        this.ButtonStartDay.gameObject.GetComponent<Renderer>().material = this.ButtonPressedStateMaterial;
        this.ButtonEndDay.gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;
    }

    /// <summary>
    /// The setter refilters to Type 0 entries, and the material swap matches what the setter
    /// applies for EveningData.
    /// </summary>
    private void OnButtonEndDayClick(Collider col, InputMaster.PointerClickArgs pointerClickArgs) {
        this.DataState = ColumnsDataState.EveningData;

        this.ButtonStartDay.gameObject.GetComponent<Renderer>().material = this.ButtonNormalStateMaterial;
        this.ButtonEndDay.gameObject.GetComponent<Renderer>().material = this.ButtonPressedStateMaterial;
    }

    /// <summary>
    /// Turns the frame to the Back orientation. ShowGraphCollection ignores the click if the frame
    /// is already Back.
    /// </summary>
    private void OnButtonTableClick(Collider col, InputMaster.PointerClickArgs pointerClickArgs) {
        this.ShowGraphCollection();
    }

    /// <summary>
    /// Returns to whichever of Up or Down was active before the Back view, as stored in
    /// mPreviousState.
    /// </summary>
    private void OnButtonTableBackClick(Collider col, InputMaster.PointerClickArgs pointerClickArgs) {
        this.ShowColumns();
    }

    /// <summary>
    /// Tweens from the y and z components of the current rotation quaternion to those of
    /// RotationBack, with x held at 0. Each step is delivered by name to updateRotate.
    /// </summary>
    private void rotateBack() {
        var args = new System.Collections.Hashtable();

        var rotation = Quaternion.Euler(this.RotationBack);
        var baseRotation = new Vector3(0.0f, this.transform.rotation.y, this.transform.rotation.z);
        var targetRotation = new Vector3(0.0f, rotation.y, rotation.z);

        args.Add("from", baseRotation);
        args.Add("to", targetRotation);
        args.Add("time", this.AnimationTime);
        args.Add("easetype", iTween.EaseType.easeInOutSine);
        args.Add("onupdate", "updateRotate");

        iTween.ValueTo(this.gameObject, args);
    }

    private void rotateUp() {
        var args = new System.Collections.Hashtable();

        var rotation = Quaternion.Euler(this.RotationUp);
        var baseRotation = new Vector3(0.0f, this.transform.rotation.y, this.transform.rotation.z);
        var targetRotation = new Vector3(0.0f, rotation.y, rotation.z);

        args.Add("from", baseRotation);
        args.Add("to", targetRotation);
        args.Add("time", this.AnimationTime);
        args.Add("easetype", iTween.EaseType.easeInOutSine);
        args.Add("onupdate", "updateRotate");

        iTween.ValueTo(this.gameObject, args);
    }

    private void rotateDown() {
        var args = new System.Collections.Hashtable();

        var rotation = Quaternion.Euler(this.RotationDown);
        var baseRotation = new Vector3(0.0f, this.transform.rotation.y, this.transform.rotation.z);
        var targetRotation = new Vector3(0.0f, rotation.y, rotation.z);

        args.Add("from", baseRotation);
        args.Add("to", targetRotation);
        args.Add("time", this.AnimationTime);
        args.Add("easetype", iTween.EaseType.easeInOutSine);
        args.Add("onupdate", "updateRotate");

        iTween.ValueTo(this.gameObject, args);
    }

    /// <summary>
    /// Starts three parallel tweens: position from the given basePos rather than the current
    /// position, scale from the current scale, and rotation toward the orientation matching
    /// CurrentState. No oncomplete is set, so no event is raised when they end.
    /// </summary>
    public void ScaleFromBase(Vector3 basePos, Vector3 targetPos, Vector3 targetScale) {
        // ////////////////////////////////
        // position
        // /////////////////////////////////////
        var posArgs = new System.Collections.Hashtable();

        posArgs.Add("from", basePos);
        posArgs.Add("to", targetPos);
        posArgs.Add("time", this.AnimationTime);
        posArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        posArgs.Add("onupdate", "boxFramePositionUpdate");

        iTween.ValueTo(this.gameObject, posArgs);

        // /////////////////////////////////////
        // scale
        // ///////////////////////////////
        var scaleArgs = new System.Collections.Hashtable();

        scaleArgs.Add("from", this.gameObject.transform.localScale);
        scaleArgs.Add("to", targetScale);
        scaleArgs.Add("time", this.AnimationTime);
        scaleArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        scaleArgs.Add("onupdate", "boxFrameScaleUpdate");

        iTween.ValueTo(this.gameObject, scaleArgs);

        // /////////////////////////////////
        // rotation
        // //////////////////////////////////
        Vector3 rot = this.RotationDown;

        // Down and any value not listed keep the default RotationDown. Up and Back select their
        // own angles.
        switch (this.CurrentState) {
            case BoxFrameState.Down:
                break;
            case BoxFrameState.Up:
                rot = this.RotationUp;
                break;
            case BoxFrameState.Back:
                rot = this.RotationBack;
                break;
        }

        var rotArgs = new System.Collections.Hashtable();

        var rotation = Quaternion.Euler(rot);
        var baseRotation = new Vector3(0.0f, this.transform.rotation.y, this.transform.rotation.z);
        var targetRotation = new Vector3(0.0f, rotation.y, rotation.z);

        rotArgs.Add("from", baseRotation);
        rotArgs.Add("to", targetRotation);
        rotArgs.Add("time", this.AnimationTime);
        rotArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        rotArgs.Add("onupdate", "updateRotate");

        iTween.ValueTo(this.gameObject, rotArgs);
    }

    /// <summary>
    /// Tweens from the current pose to basePos, targetScale and RotationBase. Only the position
    /// tween has an oncomplete, so onScaledToBase fires when it ends and stops the other two, which
    /// share the same duration.
    /// </summary>
    public void ScaleToBase(Vector3 basePos, Vector3 targetScale) {
        var posArgs = new System.Collections.Hashtable();

        posArgs.Add("from", this.gameObject.transform.localPosition);
        posArgs.Add("to", basePos);
        posArgs.Add("time", this.AnimationTime);
        posArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        posArgs.Add("onupdate", "boxFramePositionUpdate");
        posArgs.Add("oncomplete", "onScaledToBase");

        iTween.ValueTo(this.gameObject, posArgs);

        var scaleArgs = new System.Collections.Hashtable();

        scaleArgs.Add("from", this.gameObject.transform.localScale);
        scaleArgs.Add("to", targetScale);
        scaleArgs.Add("time", this.AnimationTime);
        scaleArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        scaleArgs.Add("onupdate", "boxFrameScaleUpdate");

        iTween.ValueTo(this.gameObject, scaleArgs);

        var rotArgs = new System.Collections.Hashtable();

        var rotation = Quaternion.Euler(this.RotationBase);
        var baseRotation = new Vector3(0.0f, this.transform.rotation.y, this.transform.rotation.z);
        var targetRotation = new Vector3(0.0f, rotation.y, rotation.z);

        rotArgs.Add("from", baseRotation);
        rotArgs.Add("to", targetRotation);
        rotArgs.Add("time", this.AnimationTime);
        rotArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        rotArgs.Add("onupdate", "updateRotate");

        iTween.ValueTo(this.gameObject, rotArgs);
    }

    /// <summary>
    /// Stores the current pose before any tween moves it, so a later ScaleToInitial returns here.
    /// Without this call, ScaleToInitial uses the pose captured in Start.
    /// </summary>
    public void ScaleFromSlider(Vector3 targetScale) {
        this.mInitialPosition = this.gameObject.transform.localPosition;
        this.mInitialScale = this.gameObject.transform.localScale;

        //////////////////////////////////
        // position
        ///////////////////////////////////////
        var posArgs = new System.Collections.Hashtable();

        posArgs.Add("from", this.gameObject.transform.localPosition);
        // Fixed target in the parent's local space, whatever the previous position was.
        posArgs.Add("to", new Vector3(0.0f, 0.9f, -3.0f));       
        posArgs.Add("time", this.AnimationTime);
        posArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        posArgs.Add("onupdate", "boxFramePositionUpdate");

        iTween.ValueTo(this.gameObject, posArgs);

        ///////////////////////////////////////
        // scale
        /////////////////////////////////
        var scaleArgs = new System.Collections.Hashtable();

        scaleArgs.Add("from", this.gameObject.transform.localScale);
        scaleArgs.Add("to", targetScale);
        scaleArgs.Add("time", this.AnimationTime);
        scaleArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        scaleArgs.Add("onupdate", "boxFrameScaleUpdate");

        iTween.ValueTo(this.gameObject, scaleArgs);

        ///////////////////////////////////
        // rotation
        ////////////////////////////////////
      
        Vector3 rot = this.RotationDown;
        // Same orientation choice as in ScaleFromBase: the frame keeps its Up, Down or Back look
        // while it moves.
        switch (this.CurrentState) {
            case BoxFrameState.Down:
                break;
            case BoxFrameState.Up:
                rot = this.RotationUp;
                break;
            case BoxFrameState.Back:
                rot = this.RotationBack;
                break;
        }

        var rotArgs = new System.Collections.Hashtable();

        var rotation = Quaternion.Euler(rot);
        var baseRotation = new Vector3(0.0f, this.transform.rotation.y, this.transform.rotation.z);
        var targetRotation = new Vector3(0.0f, rotation.y, rotation.z);

        rotArgs.Add("from", baseRotation);
        rotArgs.Add("to", targetRotation);
        rotArgs.Add("time", this.AnimationTime);
        rotArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        rotArgs.Add("onupdate", "updateRotate");

        iTween.ValueTo(this.gameObject, rotArgs);

        
    }

    /// <summary>
    /// Tweens back to the pose stored by Start or the last ScaleFromSlider, with rotation heading
    /// to RotationBase. The position tween's completion raises ScaledToInitial through
    /// onScaledToInitial.
    /// </summary>
    public void ScaleToInitial() {
       
        var posArgs = new System.Collections.Hashtable();

        posArgs.Add("from", this.gameObject.transform.localPosition);
        posArgs.Add("to", this.mInitialPosition);
        posArgs.Add("time", this.AnimationTime);
        posArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        posArgs.Add("onupdate", "boxFramePositionUpdate");
        posArgs.Add("oncomplete", "onScaledToInitial");

        iTween.ValueTo(this.gameObject, posArgs);

        var scaleArgs = new System.Collections.Hashtable();

        scaleArgs.Add("from", this.gameObject.transform.localScale);
        scaleArgs.Add("to", this.mInitialScale);
        scaleArgs.Add("time", this.AnimationTime);
        scaleArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        scaleArgs.Add("onupdate", "boxFrameScaleUpdate");

        iTween.ValueTo(this.gameObject, scaleArgs);

        var rotArgs = new System.Collections.Hashtable();

        var rotation = Quaternion.Euler(this.RotationBase);
        var baseRotation = new Vector3(0.0f, this.transform.rotation.y, this.transform.rotation.z);
        var targetRotation = new Vector3(0.0f, rotation.y, rotation.z);

        rotArgs.Add("from", baseRotation);
        rotArgs.Add("to", targetRotation);
        rotArgs.Add("time", this.AnimationTime);
        rotArgs.Add("easetype", iTween.EaseType.easeInOutSine);
        rotArgs.Add("onupdate", "updateRotate");

        iTween.ValueTo(this.gameObject, rotArgs);
    }

    /// <summary>
    /// Deactivates the button object only. Its handlers stay registered until OnDestroy.
    /// </summary>
    public void HideTableButton() {
        this.ButtonTable.SetActive(false);
    }

    /// <summary>
    /// Acts only when the previous state was Down or Up. Because the assignment moves Back into
    /// mPreviousState, a second call does nothing. For example, Up, then Back, then ShowColumns
    /// gives Up with previous Back.
    /// </summary>
    public void ShowColumns() {
        if (this.mPreviousState == BoxFrameState.Down) {
            this.CurrentState = BoxFrameState.Down;
            this.rotateDown();
        } else if (this.mPreviousState == BoxFrameState.Up) {
            this.CurrentState = BoxFrameState.Up;
            this.rotateUp();
        }
    }

    /// <summary>
    /// The early return keeps mPreviousState at the orientation held before the first Back, which
    /// ShowColumns needs.
    /// </summary>
    public void ShowGraphCollection() {
        if (this.CurrentState == BoxFrameState.Back) {
            return;
        }

        this.CurrentState = BoxFrameState.Back;

        this.rotateBack();
    }

    /// <summary>
    /// Called by name from the rotation tweens. It writes the tweened y and z into the rotation
    /// quaternion and sets x and w to 0 before assigning it.
    /// </summary>
    private void updateRotate(Vector3 value) {
        Quaternion quaternion = this.transform.rotation;
        quaternion.x = 0.0f;
        quaternion.y = value.y;
        quaternion.z = value.z;
        quaternion.w = 0.0f;
        this.transform.rotation = quaternion;
    }

    /// <summary>
    /// Called by name from the position tweens. Values are in local space, like the from and to
    /// points.
    /// </summary>
    private void boxFramePositionUpdate(Vector3 value) {
        this.gameObject.transform.localPosition = value;
    }

    private void boxFrameScaleUpdate(Vector3 value) {
        this.gameObject.transform.localScale = value;
    }

    /// <summary>
    /// iTween.Stop ends every tween on this object, including the scale and rotation ones started
    /// with the position tween. The state is then forced to Up, which moves the old state into
    /// mPreviousState, and the local rotation is reset before listeners are told.
    /// </summary>
    private void onScaledToInitial() {
        iTween.Stop(this.gameObject);
        this.CurrentState = BoxFrameState.Up;
        this.transform.localRotation = Quaternion.Euler(0.0f, 180f, 0.0f);
        this.ScaledToInitial(this);
    }

    /// <summary>
    /// Stops the remaining scale and rotation tweens started by ScaleToBase before raising
    /// ScaledToBase.
    /// </summary>
    private void onScaledToBase() {
        iTween.Stop(this.gameObject);
        this.ScaledToBase(this);
    }

    private float GetRotationAmount(float from, float to) {
        float angleToRad = Mathf.PI / 180.0f;

        if (from < 90.0f) {
            from = 180.0f - from;
        }

        Vector3 first = new Vector3(Mathf.Cos(from * angleToRad), 0.0f, Mathf.Sin(from * angleToRad));
        Vector3 second = new Vector3(Mathf.Cos(to * angleToRad), 0.0f, Mathf.Sin(to * angleToRad));

        Vector3 perp = Vector3.Cross(second, first).normalized;
        float res = Mathf.Acos(Vector3.Dot(first, second)) * Mathf.Rad2Deg * perp.y;

        return res;
    }
}
