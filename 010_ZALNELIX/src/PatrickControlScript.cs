/*
 * Acts as the view for a PatrickControl element and owns three helpers: lines, house labels and
 * the sectored background. Setting Angle wraps it into 0 to 360, turns Pivot and passes the value
 * to all three helpers. Setup sizes the pivot, then builds splines, labels and one sector per axis
 * from the element. Pointer drags on registered colliders change Angle. Each Update carries on
 * half of the last frame's turn while no pointer is held. The select and deselect commands change
 * the chosen spline and recolour the labels and background to match.
 */
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class PatrickControlScript : ControlElementView<PatrickControl>
{
    #region Unity editor settings

    public GameObject Pivot;
    public GameObject HouseSample;
    public GameObject FiguresTemplate;
    public GameObject PlateMesh;
    public Mesh Profile;
    public GameObject SplinesContainer;
    public GameObject CylinderSample;
    public Collider BackgroundCollider;
    public GameObject BackgroundColourRing;

    #endregion

    private float mAngle;
    private PatrickLineMaster mLines;
    private PatrickHouses mHouses;
    private PatrickBackground mBackground;

    /// <summary>
    /// Angle as seen at the previous Update, used to measure each frame's turn.
    /// </summary>
    private float mRotationPreviousAngle;
    /// <summary>
    /// True from pointer down to pointer up on any registered collider; it stops inertia while a
    /// user holds the chart.
    /// </summary>
    private bool mRotationManualLock;

    public float UnitsScale { get; private set; }
    public float ZeroOffset { get; private set; }
    public float Angle
    {
        get { return mAngle; }
        set
        {
            // Wrapped into the range 0 to 360, e.g. -30 becomes 330 and 725 becomes 5.
            mAngle = Trim360(value);
            Pivot.transform.localEulerAngles = new Vector3(0, mAngle, 0);

            // The helpers are created in Awake, so Angle can only be assigned after Awake has run.
            mLines.RelativeAngle = mAngle;
            mHouses.RelativeAngle = mAngle;
            mBackground.RelativeAngle = mAngle;
        }
    }

    #region Unity messages

    private void Awake()
    {
        ZeroOffset = 0.0548f;
        // Works out to (0.4748 - 0.0548) / 100 = 0.0042 per unit.
        UnitsScale = (0.4748f - ZeroOffset) / 100f;

        mLines = new PatrickLineMaster(gameObject, this);
        mHouses = new PatrickHouses(gameObject, HouseSample);
        mBackground = new PatrickBackground(gameObject, this);

        // A click on the background raises the element's event, and the same collider also accepts
        // drag rotation.
        InputMaster.Instance.AddPointClickEventHandler(BackgroundCollider, OnClick);

        RegisterColliderForRotation(BackgroundCollider);
    }

    private void Update()
    {
        InertiaRotationCheck();
    }

    private void OnDestroy()
    {
        mLines.Shutdown();
        mHouses.Shutdown();
        mBackground.Shutdown();

        // Guarded against a null Instance here, as UnregisterColliderForRotation is too.
        if(InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointClickHandler(BackgroundCollider);
        }

        UnregisterColliderForRotation(BackgroundCollider);
    }

    #endregion

    #region ControlElementView

    protected override void OnSetupView(PatrickControl element)
    {
        // The pivot is sized first, then splines, labels and one background sector per axis are
        // built, and point collisions are resolved last.
        ArrangeMe();
        mLines.RecreateAllSplines(Element.PatrickSpline);
        mHouses.SetLpus(Element.PatrickAxis.Select(e => e.Title).ToList());
        mBackground.SectorCount = Element.PatrickAxis.Count;
        TryPointsColisionsResolve();

        foreach (Transform item in transform)
        {
            item.MoveToLayer(transform);
        }
    }

    public override void Command(Command command)
    {
        base.Command(command);

        if (command.Name == "select")
        {
            // The select command reads the spline key from its parameters; deselect passes null to
            // clear the choice.
            SelectSplineViaKey(command.GetParamValue(Element.SelectSplineKey, null));
        }

        if (command.Name == "deselect")
        {
            SelectSplineViaKey(null);
        }
    }

    #endregion

    #region Methods

    public void RegisterColliderForRotation(Collider col)
    {
        InputMaster.Instance.AddPointDownEventHandler(col, OnPointerDown);
        InputMaster.Instance.AddPointDragEventHandler(col, OnDrag);
        InputMaster.Instance.AddPointUpEventHandler(col, OnPointerUp);
    }

    public void UnregisterColliderForRotation(Collider col)
    {
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointDownHandler(col);
            InputMaster.Instance.RemovePointDragHandler(col);
            InputMaster.Instance.RemovePointUpHandler(col);
        }
    }

    public void OnPointerDown(Collider col, InputMaster.PointerDownArgs args)
    {
        mRotationManualLock = true;
    }

    public void OnPointerUp(Collider col, InputMaster.PointerUpArgs args)
    {
        mRotationManualLock = false;
    }

    public void OnDrag(Collider col, InputMaster.PointerDragArgs args)
    {
        // Half a degree per pixel of horizontal movement, with the sign flipped on the lower half
        // of the screen: 10 pixels give +5 degrees on the upper half and -5 on the lower.
        if (args.ScreenPosition.y > Screen.height * .5f)
            Angle += .5f * args.ScreenPositionDelta.x;
        else
            Angle -= .5f * args.ScreenPositionDelta.x;
    }

    #endregion

    #region Internal

    private void SelectSplineViaKey(string key)
    {
        mLines.SelectedSplineKey = key;
        TryPointsColisionsResolve();

        // The selected spline's colour, or null for the default colours, is sent to both the
        // labels and the background.
        mHouses.SetColour(mLines.SelectedSpline != null ? mLines.SelectedSpline.Colour : (Color?)null);
        mBackground.SetColour(mLines.SelectedSpline != null ? mLines.SelectedSpline.Colour : (Color?)null);
    }

    private void ArrangeMe()
    {
        // The largest diameter that fits: a size of (3.34, 0.5, 5) gives 2, 5 and about 2.99, so
        // the diameter is 2. The pivot is centred in x and z and raised by half of 0.1 times the
        // diameter.
        var diameter1 = ActualSize.x / 1.67f;
        var diameter2 = ActualSize.y / 0.1f;
        var diameter3 = ActualSize.z / 1.67f;

        var diameter = System.Math.Min(diameter1, System.Math.Min(diameter2, diameter3));
        Pivot.transform.localScale = new Vector3(diameter, diameter, diameter);
        Pivot.transform.localPosition = new Vector3(ActualSize.x * .5f, .1f * diameter * .5f, ActualSize.z * .5f);
    }

    private float Trim360(float value)
    {
        // These loops add or remove whole turns until the value lies in the range 0 to 360, upper
        // end excluded.
        while (value < 0f) { value += 360f; }
        while (value >= 360f) { value -= 360f; }

        return value;
    }

    private void OnClick(Collider col, InputMaster.PointerClickArgs args)
    {
        Raise(Element.Event);
    }

    #endregion

    private void TryPointsColisionsResolve()
    {
        mLines.TryPointsColisionsResolve();
    }

    private void InertiaRotationCheck()
    {
        // Wrapping past 360 to 0 gives a delta near -360, and wrapping below 0 to 360 one near
        // +360; taking 360 off or on recovers the small step either way.
        var delta = Angle - mRotationPreviousAngle;
        if (delta < -180)
        {
            delta += 360f;
        }
        else if (delta > 180)
        {
            delta -= 360f;
        }

        // Dividing by deltaTime here and multiplying by it again below gives a net step of half
        // the last delta.
        var deltaSpeed = delta / Time.deltaTime;

        // This is recorded before the inertia step, so the next frame measures that step and
        // halves it again: a 10 degree drag frame adds 5, then 2.5, and so on, about 10 degrees in
        // all.
        mRotationPreviousAngle = Angle;

        if (!mRotationManualLock)
        {
            Angle += deltaSpeed * Time.deltaTime * .5f;
        }
    }

}
