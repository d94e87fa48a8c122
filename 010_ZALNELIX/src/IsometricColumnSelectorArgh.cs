/*
 * Draggable vertical marker over the chart: one colored plate per legend key stacked along its
 * height, a bottom title plate, a cursor and a line, all under one root moved sideways within
 * mRect. Init builds it hidden; SetData fills plates, marks it visible and raises the event with
 * the point tag. Update fades the root in only while visible and inside the rect. Dragging sets
 * the owner's drag flag and reports a 0..1 fraction to SetArghPositionX; a click hides it and
 * raises an empty value.
 */
using System;
using System.Collections.Generic;
using Assets.Platform.Scripts.Animation;
using UnityEngine;
using evvoLin.Platform.Entity;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;

public class IsometricColumnSelectorArgh : MonoBehaviour
{
    /// <summary>
    /// Value plates use mBgScale, the title plate and cursor mScale; mCharWidth sizes value plates
    /// per character.
    /// </summary>
    private float mBgScale = 0.6f;
    private float mScale = 0.5f;
    private float mTextSize = 13;
    private float mBgTextSize = 10;
    private int   mCharWidth = 12;

    private Transform mRoot = null;
    /// <summary>
    /// Keyed by legend key; SetData looks keys up here, so an unknown key throws.
    /// </summary>
    private Dictionary<string, NineRect> mBacks = null;
    private NineRect mPlate = null;
    private NineRect mCursor = null;
    private Transform mLine = null;

    /// <summary>
    /// Area in the owner's local space: x and width bound the movement, y is the top edge, height
    /// the marker length.
    /// </summary>
    private Rect mRect;

    private Assets.Platform.Scripts.Animation.AnimatedFloat mAnimatedFloat = null;
    private bool mVisible = false;

    public evvoLin.Platform.Entity.Event Event { get; set; }

    public string ParamKey { get; set; }

    public Action<evvoLin.Platform.Entity.Event> Raiser { get; set; }

    IsometricColumnControlScript mControl = null;
    float mPrevX = 0;

    /// <summary>
    /// Value is a fraction of rect width, 0 at the left and 1 at the right; outside values make
    /// Update fade the marker out.
    /// </summary>
    public float PositionX
    {
        set
        {
            Vector3 pos = mRoot.localPosition;
            pos.x = mRect.x + mRect.width * value;
            mRoot.localPosition = pos;
        }
    }

    float mTag = 0;

    /// <summary>
    /// colors and colorKeys pair by index, so colorKeys needs at least as many entries as colors.
    /// </summary>
    public void Init(System.Collections.Generic.List<Color> colors, System.Collections.Generic.List<string> colorKeys, bool doubleLine, IsometricColumnControlScript control, Rect rect)
    {
        GameObject root = new GameObject("root");
        root.SetParent(gameObject);
        mRoot = root.transform;

        mRect = rect;
        mControl = control;

        IntSize bgSize = new IntSize(72, 32);

        IntSize plateSize = new IntSize(210, doubleLine ? 78 : 39);

        IntSize cursorSize = new IntSize(65, 83);

        BoxCollider collider = root.AddComponent<BoxCollider>();
        // Covers plate width and cursor plus the full rect height, with its bottom at the root, so
        // the marker can be grabbed anywhere along it.
        collider.size = new Vector3(72 * mBgScale, 83 * mScale + mRect.height);
        collider.center = new Vector3(0, collider.size.y * 0.5f);

        Vector3 backPos = new Vector3(-36, 16) * mBgScale;
        Vector3 platePos = new Vector3(-105, -4) * mScale;
        Vector3 cursorPos = new Vector3(-32.5f, 83) * mScale;

        // Plate i is centered at height - (i + 0.5) * step, first key on top; height 90 with 3
        // colors gives 75, 45 and 15.
        float bgStep = mRect.height / colors.Count;

        mBacks = new Dictionary<string, NineRect>();
        for (int i = 0; i < colors.Count; i++)
        {
            Color color = colors[i];
            string key = colorKeys[i];
            // Multiplying darkens all channels including alpha, so alpha is restored to 1.
            color *= 0.8f;
            color.a = 1;

            var back = NineUI.CreateImage(bgSize, "ZALNELIX_timeline_data_plate", Vector3.zero, false, root);
            back.transform.localPosition = backPos + Vector3.up * (mRect.height - (bgStep * (i + 0.5f)));
            back.Colour = color;
            back.TextHorizontalAlignment = HorizontalAlignment.Center;
            back.TextVerticalAlignment = VerticalAlignment.Center;
            back.TextSize = mBgTextSize;
            back.TextColor = Color.black;
            back.Text = key;

            mBacks.Add(key, back);

            back.transform.localScale = Vector3.one * mBgScale;
        }

        mPlate = NineUI.CreateImage(plateSize, "ZALNELIX_bottom_date_plate", Vector3.zero, false, root);
        mPlate.transform.localPosition = platePos;
        mPlate.TextHorizontalAlignment = HorizontalAlignment.Center;
        mPlate.TextVerticalAlignment = VerticalAlignment.Center;
        mPlate.TextSize = mTextSize;
        mPlate.Text = "00.00.0000";
        mPlate.transform.localScale = Vector3.one * mScale;

        mCursor = NineUI.CreateImage(cursorSize, "ZALNELIX_timeline_cursor_", Vector3.zero, false, root);
        mCursor.transform.localPosition = cursorPos + Vector3.up * mRect.height;
        mCursor.transform.localScale = Vector3.one * mScale;

        GameObject lineGo = GameObject.CreatePrimitive(PrimitiveType.Quad);
        lineGo.SetParent(root);
        lineGo.transform.localPosition = new Vector3(0, mRect.height * 0.5f, 1);
        lineGo.transform.localScale = new Vector3(2, mRect.height, 1);
        lineGo.GetComponent<MeshRenderer>().material.shader = Shader.Find("Custom/Unlit Color");
        lineGo.GetComponent<MeshRenderer>().material.color = new Color(0.44f, 0.79f, 0.86f, 1);
        mLine = lineGo.transform;

        mRoot.localPosition = new Vector3(mRect.x, mRect.y - mRect.height, -4);
        
        // Callback drives the fade; starting at 0 means the marker begins hidden.
        mAnimatedFloat = new AnimatedFloat(null, (value) => { UpdateVisiblity(value); });
        mAnimatedFloat.StartFromToAnimation(0, 0);
        mAnimatedFloat.TargetAnimationTime = 0.033f;
        InputMaster.Instance.AddPointClickEventHandler(collider, new InputMaster.PointClickEventHandler(OnMouseClickEvent));
        InputMaster.Instance.AddPointUpEventHandler(collider, new InputMaster.PointUpEventHandler(OnMouseUpEvent));
        InputMaster.Instance.AddPointDragEventHandler(collider, new InputMaster.PointDragEventHandler(OnMouseDragEvent));

        mVisible = false;
        root.SetActive(false);
    }

    public void SetData(Dictionary<string, string> values, string text, string tag)
    {
        // An empty title hides the bottom plate.
        mPlate.gameObject.SetActive(!string.IsNullOrEmpty(text));

        foreach (var item in values)
        {
            var back = mBacks[item.Key];
            back.Text = item.Value;

            // Width is (length + 1) * mCharWidth and the plate is recentered; "123" gives 48 wide
            // and x -48 * 0.5 * 0.6 = -14.4.
            back.Size = new IntSize(mCharWidth * (item.Value.Length + 1), back.Size.Height);

            var pos = back.transform.localPosition;
            pos.x =  -(mCharWidth * (item.Value.Length + 1)) * 0.5f * mBgScale;
            back.transform.localPosition = pos;
        }

        mPlate.Text = text;
        mVisible = true;
        Event.Params = new List<Param> { new Param { Key = ParamKey, Value = tag } };
        Raiser(Event);
    }

    void UpdateVisiblity(float value)
    {
        // Near-zero deactivates the root entirely; otherwise every part takes the alpha, plates at
        // 0.8 of it.
        if (Math.Abs(value) < 0.001f)
        {
            mRoot.gameObject.SetActive(false);
            return;
        }

        mRoot.gameObject.SetActive(true);

        Color color = mLine.GetComponent<MeshRenderer>().material.color;
        color.a = value;
        mLine.GetComponent<MeshRenderer>().material.color = color;

        color = Color.white;
        color.a = value;
        mPlate.Colour = color;
        mPlate.TextColor = color;
        mCursor.Colour = color;

        foreach (var item in mBacks)
        {
            color = item.Value.Colour;
            color.a = value * 0.8f;
            item.Value.Colour = color;

            color = Color.black;
            color.a = value;
            item.Value.TextColor = color;
        }
    }

    void Update()
    {
        if (mAnimatedFloat == null)
            return;

        float x = mRoot.localPosition.x;

        // Target 1 only while visible and the root lies within the horizontal bounds of mRect.
        if (x < mRect.x || x > mRect.x + mRect.width || !mVisible)
        {
            mAnimatedFloat.TargetValue = 0;
        }
        else mAnimatedFloat.TargetValue = 1;

        mAnimatedFloat.Update();

    }

    private void OnMouseDragEvent(UnityEngine.Collider col, InputMaster.PointerDragArgs args)
    {
        Vector3 point = Vector3.zero;

        // A hit point without a delta is replaced by casting the screen ray onto a plane through
        // the root facing -z; if that misses, point stays zero.
        if (args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero)
        {
            Plane plane = new Plane(this.transform.TransformDirection(new Vector3(0, 0, -1).normalized), mRoot.position);

            Ray clickRay = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);

            float distance = 0;
            if (plane.Raycast(clickRay, out distance))
            {
                point = clickRay.GetPoint(distance);
            }
        }
        else point = args.HitPoint;

        if (!mControl.ArghDragState)
            mControl.ArghDragState = true;

        // Zero marks the first event of a drag, which only seeds mPrevX.
        if (mPrevX == 0)
            mPrevX = point.x;

        float delta = point.x - mPrevX;

        Vector3 pos = mRoot.localPosition;
        pos.x += delta;
        // Kept 0.001 inside both edges so Update never treats a dragged marker as outside and
        // fades it.
        pos.x = Mathf.Clamp(pos.x, mRect.x + 0.001f, mRect.x + mRect.width - 0.001f);
        mRoot.localPosition = pos;

        mControl.SetArghPositionX((pos.x - mRect.x) / mRect.width);

        mPrevX = point.x;
    }

    private void OnMouseClickEvent(UnityEngine.Collider col, InputMaster.PointerClickArgs args)
    {
        // Clears visibility and the title, and raises the event with an empty value.
        mVisible = false;
        mPlate.Text = null;

        Event.Params = new List<Param> { new Param { Key = ParamKey, Value = string.Empty } };
        Raiser(Event);
    }

    private void OnMouseUpEvent(UnityEngine.Collider col, InputMaster.PointerUpArgs args)
    {
        // Only ends a drag this marker started, leaving the flag untouched otherwise.
        if (mControl.ArghDragState)
        {
            mPrevX = 0;
            mControl.ArghDragState = false;
        }
    }
}
