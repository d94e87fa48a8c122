/*
 * Drives a clock-shaped value picker whose back-to-back coloured ranges are drawn as up to three
 * shader segments on a background material and adjusted through PoolClockArrow handles.
 * OnSetupView rebuilds the value groups from the model, binds one arrow per group, places the
 * clock in its small form and creates the tick marks and unit text. Incoming "setvalue" commands
 * and ChangeRange follow one path: set one range end, re-chain the neighbouring ranges so they
 * stay back to back, refresh the arrows and segment angles, then raise the changing event. Animate
 * switches between the small form, which takes clicks through the sphere collider, and the full
 * form, which takes them through the box collider. Update advances every animated value each
 * frame.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Controls.PoolControl.Scripts;
using Assets.Platform.Scripts.Animation;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class PoolHandleControlScript : ControlElementView<PoolHandleControl>
{
    /// <summary>
    /// Sets the clock's size relative to its available space; it is applied both to the full-size
    /// scale in OnSetupView and to the mini scale in CalculateMiniTransform.
    /// </summary>
    private float mClockSizeMulitiplier = 2.8f;
    /// <summary>
    /// Starts as Closed and only Animate changes it, so clicks merely raise zoom events and the
    /// mode flips when the matching animation comes back.
    /// </summary>
    private PoolClockMode mPoolClockMode = PoolClockMode.Closed;
    /// <summary>
    /// Animated wrappers around the _SegmentAngle0, _SegmentAngle1 and _SegmentAngle2 shader
    /// floats; only three exist, so groups past the third are not drawn.
    /// </summary>
    private AnimatedFloat mSegmentAngle0;
    private AnimatedFloat mSegmentAngle1;
    private AnimatedFloat mSegmentAngle2;
    /// <summary>
    /// Full-size transform of the opened clock, computed in OnSetupView.
    /// </summary>
    private Vector3 mOriginalPosition;
    private Vector3 mOriginalScale;
    /// <summary>
    /// Small transform used while the clock is closed, computed by CalculateMiniTransform.
    /// </summary>
    private Vector3 mMiniPosition;
    private Vector3 mMiniScale;
    private AnimatedVector3 mAnimatedPosition;
    private AnimatedVector3 mAnimatedScale;

    public GameObject ClockBackground;
    public GameObject GameObject;
    public List<PoolClockArrow> PoolClockArrows;
    public GameObject ClockMarking;
    public GameObject PoolNick;
    public GameObject UnitText;
    private Material mClockBackgroundMaterial;

    public SphereCollider SphereCollider { get; internal set; }

    public BoxCollider BoxCollider { get; internal set; }

    /// <summary>
    /// Fetched lazily through Renderer.material, which gives this renderer its own material
    /// instance, so the colours and angles set here affect only this clock.
    /// </summary>
    private Material ClockBackgroundMaterial { get { return mClockBackgroundMaterial ?? (mClockBackgroundMaterial = ClockBackground.GetComponent<Renderer>().material); } }

    public bool DragEnabled { get; set; }

    /// <summary>
    /// Holds one entry per model clock, in model order; that order defines which groups are
    /// neighbours when ranges are chained, and the order of values in events and setvalue commands.
    /// </summary>
    private readonly List<PoolValueGroup> mPoolValueGroups = new List<PoolValueGroup>();

    public override void Animate(evvoLin.Platform.Entity.Animate animate)
    {
        base.Animate(animate);
        // Each branch acts only when the clock is in the opposite mode, so repeated zoom requests
        // are ignored; the colliders are swapped so that only the form being shown accepts clicks.
        if (animate.Name == "zoomin" && mPoolClockMode == PoolClockMode.Closed)
        { //zoom in
            mPoolClockMode = PoolClockMode.Opened;
            mAnimatedPosition.TargetValue = mOriginalPosition;
            mAnimatedScale.TargetValue = mOriginalScale;
            BoxCollider.enabled = true;
            SphereCollider.enabled = false;
        }
        else if (animate.Name == "zoomout" && mPoolClockMode == PoolClockMode.Opened)
        { //zoom out
            mPoolClockMode = PoolClockMode.Closed;
            mAnimatedPosition.TargetValue = mMiniPosition;
            mAnimatedScale.TargetValue = mMiniScale;
            BoxCollider.enabled = false;
            SphereCollider.enabled = true;
        }
    }

    public override void Command(evvoLin.Platform.Entity.Command command)
    {
        if (command.Name == "setvalue")
        {
            // Expects comma-separated integers, one per group in order, such as "20,50,80";
            // int.Parse throws on any non-numeric entry. Each value goes to ChangeRange without
            // rounding, which also raises the changing event.
            var rangeString = command.GetParamValue(Element.ParamKey);
            var values = rangeString.Split(',').Select(s => int.Parse(s));
            values.ZipDo(mPoolValueGroups, (to, group) => ChangeRange(group, to, false));
        }

        base.Command(command);
    }

    protected override void OnSetupView(PoolHandleControl model)
    {
        // The mini transform must exist before the clock is placed below. If the clock is still
        // open, a zoom-out event is raised, but the mode changes only when Animate receives
        // zoomout.
        CalculateMiniTransform();
        if (mPoolClockMode == PoolClockMode.Opened)
            OnBoxClick(null, new InputMaster.PointerClickArgs());

        // For an ActualSize of 4 by 3, clockSize is 3 * 2.8 = 8.4 and the z scale is capped at 1.
        var clockSize = Math.Min(ActualSize.x, ActualSize.y) * mClockSizeMulitiplier;
        mOriginalPosition = new Vector3(-ActualSize.x / 2, ActualSize.y / 2, GameObject.transform.localPosition.z);
        mOriginalScale = new Vector3(clockSize, clockSize, Math.Min(clockSize, 1));

        // Setup always shows the small form, which matches the Closed mode.
        GameObject.transform.localScale = mMiniScale;
        GameObject.transform.localPosition = mMiniPosition;

        mPoolValueGroups.Clear();
        var i = 0;
        foreach (var clock in model.PoolClock)
        {
            // Model values are truncated to int, and the model's Step becomes the minimum range
            // width. The running index i also selects the _Color0, _Color1 and following shader
            // properties.
            var range = new IntRange((int)clock.FromValue, (int)clock.ToValue) { MinValue = (int)clock.MinValue, MaxValue = (int)clock.MaxValue, MinRange = (int)model.Step };
            mPoolValueGroups.Add(new PoolValueGroup { Color = clock.Color.ToColor(), Range = range });
            ClockBackgroundMaterial.SetColor("_Color" + i++, clock.Color.ToColor());
        }

        // All arrows are reset and hidden first; ZipDo then shows one arrow per group, so any
        // extra arrows stay hidden.
        PoolClockArrows.ForEach(clockArrow =>
                                    {
                                        clockArrow.MinValue = Element.MinValue;
                                        clockArrow.MaxValue = Element.MaxValue;
                                        clockArrow.gameObject.SetActive(false);
                                    });
        mPoolValueGroups.ZipDo(PoolClockArrows, (group, arrow) =>
                                                    {
                                                        arrow.Group = group;
                                                        arrow.gameObject.SetActive(true);
                                                        arrow.OnCurrentRangesValueChanged(group.Range);
                                                    });
        OnCurrentRangesValueChanged(mPoolValueGroups);

        CreateNicks();
        CreateUnitText();
    }

    private void CreateUnitText()
    {
        // Dividing by the lossy scale keeps the text's world size proportional to ActualSize.y
        // whatever the parent scaling.
        var textScale = ActualSize.y/UnitText.transform.lossyScale.y/80;
        var textOptions = new TextOptions3D { Size = textScale, ExtrudeDepth = textScale / 10, Alignment = TextAlignment.Center, Anchor = TextAnchor.MiddleLeft, Color = Color.white };
        var textGameObject = TextFactory.GetText(Element.Unit, Vector3.zero, Quaternion.Euler(0, 180, 0), textOptions);
        textGameObject.SetParent(UnitText, true);
    }

    private void CreateNicks()
    {
        foreach (var nick in Element.PoolNick)
        {
            var nickRoot = (GameObject)Instantiate(PoolNick);
            // Multiplies before dividing: a nick at 25 on a 0 to 100 scale gets -360 * 25 / 100 =
            // -90 degrees around Y.
            var angle = -360 * (nick.Value - Element.MinValue) / (Element.MaxValue - Element.MinValue);
            nickRoot.transform.localRotation = Quaternion.Euler(0, angle, 0);
            nickRoot.SetParent(ClockMarking, true);
            nickRoot.transform.localPosition = new Vector3(0, 0.01f, 0);

            var size = ActualSize.y / ClockMarking.transform.lossyScale.y / 66;
            var options = new TextOptions3D { Size = size, ExtrudeDepth = size / 10, Alignment = TextAlignment.Center, Anchor = TextAnchor.MiddleCenter, Color = Color.white };
            // The label's Y rotation contains -angle, which counters the rotation given to its
            // nick root.
            var text = TextFactory.GetText(nick.Title, Vector3.zero, Quaternion.Euler(270, 180 - angle, 0), options);
            text.SetParent(nickRoot.transform.FindChild("TextRoot"), true);
        }

        // Adds unlabelled ticks, one per Step: Min 0, Max 100 and Step 10 give ceil(10) = 10 ticks
        // at 0 through 90, and 100 would fall on the 0 position after a full turn.
        var list = Enumerable.Range(0, Mathf.CeilToInt((Element.MaxValue - Element.MinValue) / Element.Step)).
            Select(i => Element.MinValue + i * Element.Step).
            Select(i => new PoolNick {Title = string.Empty, Value = i});
        foreach (var nick in list)
        {
            var nickRoot = (GameObject)Instantiate(PoolNick);
            var angle = -360 * (nick.Value - Element.MinValue) / (Element.MaxValue - Element.MinValue);
            nickRoot.transform.localRotation = Quaternion.Euler(0, angle, 0);
            nickRoot.SetParent(ClockMarking, true);
            nickRoot.transform.localPosition = new Vector3(0, 0.01f, 0);
        }
    }

    private void CalculateMiniTransform()
    {
        // The parsed width, height and depth are used as fractions of ActualSize.
        float width, height, depth;
        StaticHelpers.PercentToFloat(Element.MiniTransform.Width, out width);
        StaticHelpers.PercentToFloat(Element.MiniTransform.Height, out height);
        StaticHelpers.PercentToFloat(Element.MiniTransform.Depth, out depth);

        // Keeps the clock square. With ActualSize 10 by 6, width 0.2 and height 0.5, size is
        // min(2, 3) = 2, so Left puts x at 1 and Right at 9, and the whole clock stays inside the
        // area.
        var size = Mathf.Min(width*ActualSize.x, height*ActualSize.y);
        float x;
        switch (Element.MiniTransform.HorizontalAlignment)
        {
            case HorizontalAlign.Left: x = size/2; break;
            case HorizontalAlign.Right: x = ActualSize.x - size / 2; break;
            default: x = ActualSize.x/2; break;
        }

        float y;
        switch (Element.MiniTransform.VerticalAlignment)
        {
            case VerticalAlign.Bottom: y = size/2; break;
            case VerticalAlign.Top: y = ActualSize.y - size / 2; break;
            default: y = ActualSize.y/2; break;
        }

        float z;
        switch (Element.MiniTransform.DepthAlignment)
        {
            // Depth is centred for every alignment.
            default: z = ActualSize.z / 2; break;    
        }
        // x is negated, matching the -ActualSize.x / 2 used for the full-size position.
        mMiniPosition = new Vector3(-x, y, z);
        mMiniScale = new Vector3(size, size, size) * mClockSizeMulitiplier;
    }

    /// <summary>
    /// Sets one group's upper bound, then makes each neighbour share the boundary. With groups
    /// [0,30], [30,60] and [60,90], ChangeRange(group0, 40, false) sets group0.To to 40. The
    /// forward pass then sets group1.From to 40 and group2.From to group1's To of 60, and the
    /// backward pass does nothing at index 0. When round is true, every group's From and To are
    /// first snapped to the nearest multiple of Step.
    /// </summary>
    public void ChangeRange(PoolValueGroup group, int to, bool round)
    {
        group.Range.To = to;
        if (round == true)
            mPoolValueGroups.ForEach(item =>
                                         {
                                             item.Range.To = Mathf.RoundToInt(Mathf.RoundToInt(item.Range.To / Element.Step) * Element.Step);
                                             item.Range.From = Mathf.RoundToInt(Mathf.RoundToInt(item.Range.From / Element.Step) * Element.Step);
                                         });

        // The backward pass copies each group's From into the previous group's To, and the forward
        // pass copies each To into the next group's From, so no gap or overlap remains outward
        // from the changed group.
        for (var i = mPoolValueGroups.IndexOf(group); i > 0; i--)
            mPoolValueGroups[i - 1].Range.To = mPoolValueGroups[i].Range.From;
        for (var i = mPoolValueGroups.IndexOf(group); i < mPoolValueGroups.Count - 1; i++)
            mPoolValueGroups[i + 1].Range.From = mPoolValueGroups[i].Range.To;

        // Arrows are matched to groups by reference, not by index.
        foreach (var valueGroup in mPoolValueGroups)
        {
            var arrow = PoolClockArrows.FirstOrDefault(clockArrow => clockArrow.Group == valueGroup);
            if (arrow != null)
                arrow.OnCurrentRangesValueChanged(valueGroup.Range);
        }
        
        OnCurrentRangesValueChanged(mPoolValueGroups);

        RangeChanging();
    }

    /// <summary>
    /// Raises only the first PoolHandleChanging event, if there is one. If that event has no
    /// params, one keyed by ParamKey is created; otherwise the first param's value is overwritten.
    /// The value joins each group's To with commas, such as "40,60,90", the same format that the
    /// setvalue command parses.
    /// </summary>
    private void RangeChanging()
    {
        var @event = Element.PoolHandleChanging.FirstOrDefault();
        if (@event == null) return;

        if (@event.Params == null || @event.Params.Count < 1)
            @event.Params = new List<Param>
                                {
                                    new Param
                                        {
                                            Key = Element.ParamKey
                                        }
                                };
        @event.Params[0].Value = string.Join(",", mPoolValueGroups.Select(group => group.Range.To.ToString()).ToArray());
        Raise(@event);
    }

    /// <summary>
    /// Sends the same payload as RangeChanging, but on the PoolHandleChanged event, and it is
    /// public so callers outside this class can signal a finished change.
    /// </summary>
    public void RangeChanged()
    {
        var @event = Element.PoolHandleChanged.FirstOrDefault();
        if (@event == null) return;

        if (@event.Params == null || @event.Params.Count < 1)
            @event.Params = new List<Param>
                                {
                                    new Param
                                        {
                                            Key = Element.ParamKey
                                        }
                                };
        @event.Params[0].Value = string.Join(",", mPoolValueGroups.Select(group => group.Range.To.ToString()).ToArray());

        Raise(@event);
    }

    private void Awake()
    {        
        // Each animated value reads and writes through lambdas, so Update pushes new values
        // straight into the transform or the shader property.
        mAnimatedPosition = new AnimatedVector3(() => GameObject.transform.localPosition, position => GameObject.transform.localPosition = position);
        mAnimatedScale = new AnimatedVector3(() => GameObject.transform.localScale, localScale => GameObject.transform.localScale = localScale);

        mSegmentAngle0 = new AnimatedFloat(() => ClockBackgroundMaterial.GetFloat("_SegmentAngle0"), f => ClockBackgroundMaterial.SetFloat("_SegmentAngle0", f));
        mSegmentAngle1 = new AnimatedFloat(() => ClockBackgroundMaterial.GetFloat("_SegmentAngle1"), f => ClockBackgroundMaterial.SetFloat("_SegmentAngle1", f));
        mSegmentAngle2 = new AnimatedFloat(() => ClockBackgroundMaterial.GetFloat("_SegmentAngle2"), f => ClockBackgroundMaterial.SetFloat("_SegmentAngle2", f));

        // The colliders must be found here, before Start subscribes to their clicks and before
        // Animate toggles them.
        BoxCollider = GameObject.GetComponent<BoxCollider>();
        SphereCollider = GameObject.GetComponent<SphereCollider>();
    }

    private void Start()
    {
        Subscribe();
    }

    private void Subscribe()
    {
        InputMaster.Instance.AddPointClickEventHandler(SphereCollider, OnSphereClick);
        InputMaster.Instance.AddPointClickEventHandler(BoxCollider, OnBoxClick);
    }

    private void OnSphereClick(Collider col, InputMaster.PointerClickArgs args)
    {
        // Only a closed clock reacts; the event asks for a zoom in, and the mode changes when that
        // zoom comes back through Animate.
        if (mPoolClockMode == PoolClockMode.Opened) return;
        var @event = Element.PoolHandleZoomIn.FirstOrDefault();
        if (@event != null)
            Raise(@event);
    }

    private void OnBoxClick(Collider col, InputMaster.PointerClickArgs args)
    {
        // A box click on a closed clock is logged and ignored.
        if (mPoolClockMode == PoolClockMode.Closed)
        {
            Debug.LogError("PoolHandleControlScript already closed.");
            return;
        }
        
        var @event = Element.PoolHandleZoomOut.FirstOrDefault();

        if (@event != null)
            Raise(@event);
    }

    private void OnCurrentRangesValueChanged(List<PoolValueGroup> value)
    {
        // A missing group counts as zero width, so with fewer than three groups the extra segments
        // stay empty.
        var range0 = value.ElementAtOrDefault(0);
        var r0 = range0 == null ? 0 : range0.Range.Range;
        var range1 = value.ElementAtOrDefault(1);
        var r1 = range1 == null ? 0 : range1.Range.Range;
        var range2 = value.ElementAtOrDefault(2);
        var r2 = range2 == null ? 0 : range2.Range.Range;

        // While dragging, CurrentValue is set directly so the segments follow the handle at once;
        // otherwise TargetValue is set and the AnimatedFloat moves toward it in Update. Each angle
        // is the segment's width measured against MaxValue - MinValue and scaled to 2π radians.
        if (DragEnabled)
        {
            mSegmentAngle0.CurrentValue = r0 / (Element.MaxValue - Element.MinValue) * 2 * Mathf.PI;
            mSegmentAngle1.CurrentValue = r1 / (Element.MaxValue - Element.MinValue) * 2 * Mathf.PI;
            mSegmentAngle2.CurrentValue = r2 / (Element.MaxValue - Element.MinValue) * 2 * Mathf.PI;
        }
        else
        {
            mSegmentAngle0.TargetValue = r0 / (Element.MaxValue - Element.MinValue) * 2 * Mathf.PI;
            mSegmentAngle1.TargetValue = r1 / (Element.MaxValue - Element.MinValue) * 2 * Mathf.PI;
            mSegmentAngle2.TargetValue = r2 / (Element.MaxValue - Element.MinValue) * 2 * Mathf.PI;
        }
    }

    /// <summary>
    /// Target changes made by Animate and OnCurrentRangesValueChanged take effect through these
    /// per-frame updates.
    /// </summary>
    private void Update()
    {
        mSegmentAngle0.Update();
        mSegmentAngle1.Update();
        mSegmentAngle2.Update();

        mAnimatedPosition.Update();
        mAnimatedScale.Update();
    }
}
