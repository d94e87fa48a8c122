/*
 * Builds and drives a draggable vertical cursor over a graph area: a line, a cursor image, a
 * bottom plate with text, and one value plate per color key. Init creates these parts under a
 * child root and registers the input handlers. The graph control then pushes values through
 * SetData and position through PositionX, while dragging reports the normalized position back
 * through SetArghPositionX. Update fades the cursor with an AnimatedFloat toward 1 only while
 * mVisible is set and the root lies inside mRect. SetData and a click both raise Event through
 * Raiser, so both properties must be assigned first.
 */
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using Assets.Platform.Scripts.Animation;
using Event = evvoLin.Platform.Entity.Event;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class GraphSelectorArgh : MonoBehaviour
{
    /// <summary>
    /// Parent of every cursor part. Moving it along x moves the whole cursor.
    /// </summary>
    private Transform mRoot;
    /// <summary>
    /// Value plates and their base colors, keyed by color key. SetColor updates both, so an empty
    /// value can later return to the right color.
    /// </summary>
    private Dictionary<string, NineRect> mBacks;
    private Dictionary<string, Color> mColors;
    private NineRect mPlate;
    private NineRect mCursor;
    private Transform mLine;

    /// <summary>
    /// Value plates are scaled by mBgScale, while the bottom plate and cursor image are scaled by
    /// mScale.
    /// </summary>
    private float mBgScale = 0.6f;
    private float mScale = 0.5f;
    private float mTextSize = 13f;
    private float mBgTextSize = 10f;
    /// <summary>
    /// Plate width per character, in plate pixels, used by SetData.
    /// </summary>
    private int mCharWidth = 12;

    private const string mIsEmptyValueText = "н/д";
    private static readonly Color mIsEmptyValueColor = Color.white * 0.65f;

    /// <summary>
    /// Graph area in the parent's local space. Every x position is measured against it.
    /// </summary>
    private Rect mRect;

    private AnimatedFloat mAnimatedFloat;
    private bool mVisible = false;

    public Event Event { get; set; }
    public string ParamKey { get; set; }

    public Action<Event> Raiser { get; set; }

    private Graphing.GraphControl mControl;

    /// <summary>
    /// The value is a fraction of mRect.width. For example, 0.5 with mRect.x 10 and width 200 gives
    /// x 110.
    /// </summary>
    public float PositionX
    {
        set
        {
            Vector3 position = mRoot.localPosition;
            position.x = mRect.x + mRect.width * value;
            mRoot.localPosition = position;
        }
    }

    /// <summary>
    /// colors and colorKeys are parallel lists read by the same index. A duplicate key throws when
    /// added to mBacks.
    /// </summary>
    public void Init(List<AreaGraphControlScript.ColorSet> colors, List<string> colorKeys, bool doubleLine, Graphing.GraphControl control, Rect rect)
    {
        var root = new GameObject("root");
        root.SetParent(this.gameObject, true);
        mRoot = root.transform;

        mRect = rect;
        mControl = control;

        var backSize = new IntSize(72, 32);
        var plateSize = new IntSize(210, doubleLine ? 78 : 39);
        var cursorSize = new IntSize(65, 83);

        var boxCollider = root.AddComponent<BoxCollider>();

        // The collider is as wide as a value plate and tall enough to cover the cursor image plus
        // the graph height, so the whole column can be grabbed.
        boxCollider.size = new Vector3(72f * mBgScale, 83f * mScale + mRect.height);
        boxCollider.center = new Vector3(0f, boxCollider.size.y * 0.5f);

        var backPosition = new Vector3(-36f, 16f) * mBgScale;
        var platePosition = new Vector3(-105f, -4f) * mScale;
        var cursorPosition = new Vector3(-32.5f, 83f) * mScale;

        // Plates are spread evenly down the height, with plate i at height - delta*(i+0.5). With 2
        // colors and height 100 they sit at 75 and 25.
        float delta = mRect.height / colors.Count;

        mBacks = new Dictionary<string, NineRect>();
        mColors = new Dictionary<string, Color>();

        for (int i = 0; i < colors.Count; ++i)
        {
            var color = colors[i].LegendRectEnabledColor;
            var colorKey = colorKeys[i];

            var back = NineUI.CreateImage(backSize, "ZALNELIX_timeline_data_plate", new Vector3(), false, root);
            back.transform.localPosition = backPosition + Vector3.up * (mRect.height - delta * (i + 0.5f));
            back.Colour = color;
            back.TextHorizontalAlignment = HorizontalAlignment.Center;
            back.TextVerticalAlignment = VerticalAlignment.Center;
            back.TextSize = mBgTextSize;
            back.TextColor = colors[i].LegendValueColor;
            back.Text = colorKey;
            mBacks.Add(colorKey, back);
            mColors.Add(colorKey, color);
            back.transform.localScale = Vector3.one * mBgScale;
        }

        mPlate = NineUI.CreateImage(plateSize, "ZALNELIX_bottom_date_plate", new Vector3(), false, root);
        mPlate.transform.localPosition = platePosition;
        mPlate.TextHorizontalAlignment = HorizontalAlignment.Center;
        mPlate.TextVerticalAlignment = VerticalAlignment.Center;
        mPlate.TextSize = mTextSize;
        mPlate.Text = "00.00.0000";
        mPlate.transform.localScale = Vector3.one * mScale;

        mCursor = NineUI.CreateImage(cursorSize, "ZALNELIX_timeline_cursor_", new Vector3(), false, root);
        mCursor.transform.localPosition = cursorPosition + Vector3.up * mRect.height;
        mCursor.transform.localScale = Vector3.one * mScale;

        var goLine = GameObject.CreatePrimitive(PrimitiveType.Quad);
        goLine.SetParent(root, true);
        goLine.transform.localPosition = new Vector3(0f, mRect.height * 0.5f, 1f);
        goLine.transform.localScale = new Vector3(2f, mRect.height, 1f);
        goLine.GetComponent<Renderer>().material.shader = Shader.Find("Custom/Unlit Color");
        goLine.GetComponent<Renderer>().material.color = new Color(0.44f, 0.79f, 0.86f, 1f);
        mLine = goLine.transform;

        mRoot.localPosition = new Vector3(mRect.x, mRect.y - mRect.height, -3f);

        // The animation starts at 0, so the cursor is hidden until Update raises the target.
        // UpdateVisiblity receives each animated value.
        mAnimatedFloat = new AnimatedFloat(null, UpdateVisiblity);
        mAnimatedFloat.StartFromToAnimation(0f, 0f);
        mAnimatedFloat.TargetAnimationTime = 0.033f;

        // All three handlers are bound to the root's collider, so input is caught only over the
        // cursor column.
        InputMaster.Instance.AddPointClickEventHandler(boxCollider, OnMouseClickEvent);
        InputMaster.Instance.AddPointUpEventHandler(boxCollider, OnMouseUpEvent);
        InputMaster.Instance.AddPointDragEventHandler(boxCollider, OnMouseDragEvent);

        mVisible = false;
        root.SetActive(false);
    }

    public void SetData(Dictionary<string, string> values, Dictionary<string, bool> emptyValues, string text, string tag)
    {
        // Text equal to what is already shown means nothing changed, so no plates are updated and
        // no event is raised.
        if (mPlate.Text == text)
            return;

        foreach (var value in values)
        {
            // emptyValues must contain every key in values, and mBacks and mColors must too, or
            // the lookups throw.
            bool isEmptyValue = emptyValues[value.Key];

            string valueText = isEmptyValue ? mIsEmptyValueText : value.Value;
            Color valueColor = isEmptyValue ? mIsEmptyValueColor : mColors[value.Key];

            mBacks[value.Key].Text = valueText;
            // Width is the text length plus one character. For example, "12.5" gives 12*5 = 60. x
            // is set to minus half the scaled width so the plate stays centered on the line.
            mBacks[value.Key].Size = new IntSize(mCharWidth * (valueText.Length + 1), mBacks[value.Key].Size.Height);
            mBacks[value.Key].Colour = valueColor;
            Vector3 position = mBacks[value.Key].transform.localPosition;
            position.x = -(mCharWidth * (valueText.Length + 1)) * 0.5f * mBgScale;
            mBacks[value.Key].transform.localPosition = position;
        }

        mPlate.Text = text;
        // Setting mVisible lets Update fade the cursor in once it is inside mRect.
        mVisible = true;

        Event.Params = new List<Param>() { new Param() { Key = ParamKey, Value = tag } };
        Raiser(Event);
    }

    public void SetVisibility(string key, bool visible)
    {
        // Unknown keys are ignored here and in SetColor.
        if (mBacks.ContainsKey(key))
        {
            mBacks[key].IsVisible = visible;
        }
    }

    public void SetColor(string key, Color color)
    {
        if (mBacks.ContainsKey(key))
        {
            mBacks[key].Colour = color;
            mColors[key] = color;
        }
    }

    private void UpdateVisiblity(float f)
    {
        // Near zero the root is deactivated and the color writes are skipped.
        if (Math.Abs(f) < 0.001f)
        {
            mRoot.gameObject.SetActive(false);
            return;
        }

        mRoot.gameObject.SetActive(true);

        var color = mLine.GetComponent<Renderer>().material.color;
        color.a = f;
        mLine.GetComponent<Renderer>().material.color = color;

        color = Color.white;
        color.a = f;
        mPlate.Colour = color;
        mPlate.TextColor = color;

        mCursor.Colour = color;

        foreach (var back in mBacks)
        {
            // Each plate keeps its RGB and takes alpha f*0.8. Plate text becomes black with alpha
            // f.
            color = back.Value.Colour;
            color.a = f * 0.8f;
            back.Value.Colour = color;

            color = Color.black;
            color.a = f;
            back.Value.TextColor = color;
        }
    }

    private void Update()
    {
        if (mAnimatedFloat == null)
            return;

        //отслеживаем выход Аргха за визуальные границы нового графика
        var pos = mRoot.localPosition.x;
        // The target is 0 when the root lies outside mRect or SetData has not made the cursor
        // visible.
        if (pos < mRect.x || pos > mRect.x + mRect.width || !mVisible)
        {
            mAnimatedFloat.TargetValue = 0f;
        }
        else
        {
            mAnimatedFloat.TargetValue = 1f;
        }

        mAnimatedFloat.Update();
    }

    private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
    {
        var inputPoint = Vector3.zero;

        //костылим на мышке
        if (args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero)
        {
            var plane = new Plane(transform.TransformDirection(new Vector3(0f, 0f, -1f).normalized), mRoot.position);
            var ray = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);
            float enter;
            if (plane.Raycast(ray, out enter))
            {
                inputPoint = ray.GetPoint(enter);
            }
        }
        else
        {
            inputPoint = args.HitPoint;
        }

        // ArghDragState tells the graph control a drag is in progress until OnMouseUpEvent clears
        // it.
        if (!mControl.ArghDragState)
        {
            mControl.ArghDragState = true;
        }

        // mPrevX equal to 0 marks the start of a drag, so the first event moves nothing. A real x
        // of exactly 0 is treated the same way.
        if (mPrevX == 0f)
        {
            mPrevX = inputPoint.x;
        }

        float hitPointXDelta = inputPoint.x - mPrevX;

        var localPos = mRoot.localPosition;
        localPos.x += hitPointXDelta;
        // The clamp keeps x 0.001 inside both edges, so Update's bounds check does not hide the
        // cursor during a drag.
        localPos.x = Mathf.Clamp(localPos.x, mRect.x + 0.001f, mRect.x + mRect.width - 0.001f);
        mRoot.localPosition = localPos;

        // The graph control receives the position as a 0..1 fraction of the width, the same scale
        // PositionX takes.
        mControl.SetArghPositionX((localPos.x - mRect.x) / mRect.width);

        mPrevX = inputPoint.x;
    }

    private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        // A click hides the cursor and clears the plate text, so the next SetData call passes the
        // equality check whatever its text. It raises the event with an empty value.
        mVisible = false;

        mPlate.Text = null;

        Event.Params = new List<Param>() { new Param() { Key = ParamKey, Value = string.Empty } };
        Raiser(Event);
    }

    /// <summary>
    /// Last drag x in world units. It is reset to 0 on pointer up so the next drag starts fresh.
    /// </summary>
    private float mPrevX = 0f;
    private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
    {
        if (mControl.ArghDragState)
        {
            mPrevX = 0f;
            mControl.ArghDragState = false;
        }
    }
}
