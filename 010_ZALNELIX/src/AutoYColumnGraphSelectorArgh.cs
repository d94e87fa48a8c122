/*
 * Draws a draggable vertical cursor over a graph area, made of a line, a cursor image, a bottom
 * text plate and one coloured value plate per series, all under a child root object. The graph
 * feeds values through SetData, and each change of text raises Event with the point tag under
 * ParamKey; a click raises it with an empty value instead. Update fades the cursor in or out
 * through mAnimatedFloat, depending on mVisible and on whether the root lies inside mRect. Drags
 * move the root horizontally within mRect and report the normalized position back to the graph
 * control.
 */
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine.UI;
using UnityEngine;
using Assets.Platform.Scripts.Animation;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class AutoYColumnGraphSelectorArgh : MonoBehaviour
{
    /// <summary>
    /// Text and plate colour used in place of a value for points flagged empty.
    /// </summary>
    private const string mIsEmptyValueText = "н/д";
    private static readonly Color mIsEmptyValueColor = Color.white * 0.65f;

    /// <summary>
    /// Child that holds every visual. It is deactivated when hidden, while this component, on the
    /// parent, keeps receiving Update.
    /// </summary>
    private Transform mRoot;
    private Dictionary<string, NineRect> mBacks;
    private Dictionary<string, Color> mColors;
    private NineRect mPlate;
    private NineRect mCursor;
    private Transform mLine;
    /// <summary>
    /// Graph area in local units. The root starts at (x, y - height) and its x moves only within
    /// x..x + width.
    /// </summary>
    private Rect mRect;

    private AnimatedFloat mAnimatedFloat;

    private bool mVisible;

    public evvoLin.Platform.Entity.Event Event { get; set; }
    public string ParamKey { get; set; }
    public Action<evvoLin.Platform.Entity.Event> Raiser { get; set; }

    /// <summary>
    /// Maps a 0..1 fraction onto the rect's width; for example, x 10, width 200 and value 0.25 give
    /// local x 60.
    /// </summary>
    public float PositionX
    {
        set
        {
            var position = mRoot.localPosition;
            position.x = mRect.x + mRect.width * value;
            mRoot.localPosition = position;
        }
    }

    private Graphing.AutoYColumnGraphControl mControl;
    private float mBgScale = 0.6f;
    private float mScale = 0.5f;
    private float mTextSize = 13f;
    private float mBgTextSize = 10f;

    /// <summary>
    /// Per-character width used to size value plates in SetData.
    /// </summary>
    private int mCharWidth = 12;

    public void Init(List<Color> colors, List<string> colorKeys, bool doubleLine, Graphing.AutoYColumnGraphControl control, Rect rect)
    {
        var rootGameObject = new GameObject("root");
        rootGameObject.SetParent(gameObject);
        mRoot = rootGameObject.transform;
        mRect = rect;

        mControl = control;
        IntSize plateSize = new IntSize(72, 32);
        // The bottom plate is 78 units high when doubleLine is set, otherwise 39.
        IntSize bottomPlateSize = new IntSize(210, doubleLine ? 42 + 36 : 42 - 3);
        IntSize cursorSize = new IntSize(65, 83);


        // Бокс для перехвата событий
        var boxCollider = rootGameObject.AddComponent<BoxCollider>();
        // The collider is 43.2 wide (72 × 0.6) and spans the rect height plus the scaled cursor
        // height of 41.5. Centring it at half its height makes it extend upward from the root.
        boxCollider.size = new Vector3(plateSize.Width * mBgScale, cursorSize.Height * mScale + mRect.height);
        boxCollider.center = new Vector3(0f, boxCollider.size.y * 0.5f);

        Vector3 backPositionOffset = new Vector3(-plateSize.Width * 0.5f, plateSize.Height * 0.5f) * mBgScale;
        Vector3 bottomPositionOffset = new Vector3(-bottomPlateSize.Width * 0.5f, -4f) * mScale;
        Vector3 cursorPositionOffset = new Vector3(-cursorSize.Width * 0.5f, cursorSize.Height) * mScale;


        // Plates split the rect height into equal bands counted from the top. Height 100 with two
        // colours puts plate 0 at 75 and plate 1 at 25, before the half-size offset.
        float dist = mRect.height / colors.Count;
        mBacks = new Dictionary<string, NineRect>();
        mColors = new Dictionary<string, Color>();

        for (int i = 0; i < colors.Count; i++)
        {
            Color c = colors[i];
            string key = colorKeys[i];
            // Darkens the colour to 80% but forces full opacity, because UpdateVisiblity sets
            // alpha itself later.
            c *= 0.8f;
            c.a = 1f;
            var back = NineUI.CreateImage(plateSize, "ZALNELIX_timeline_data_plate", parent: rootGameObject);
            back.transform.localPosition = backPositionOffset + Vector3.up * (mRect.height - dist * (i + 0.5f));
            back.Colour = c;
            back.TextHorizontalAlignment = HorizontalAlignment.Center;
            back.TextVerticalAlignment = VerticalAlignment.Center;
            back.TextSize = mBgTextSize;
            back.TextColor = Color.black;
            back.Text = key;
            // Add throws if colorKeys repeats a key. The same keys index both mBacks and mColors.
            mBacks.Add(key, back);
            mColors.Add(key, c);
            back.transform.localScale = Vector3.one * mBgScale;
        }

        mPlate = NineUI.CreateImage(bottomPlateSize, "ZALNELIX_bottom_date_plate", parent: rootGameObject);
        mPlate.transform.localPosition = bottomPositionOffset;
        mPlate.TextHorizontalAlignment = HorizontalAlignment.Center;
        mPlate.TextVerticalAlignment = VerticalAlignment.Center;
        mPlate.TextSize = mTextSize;
        mPlate.Text = "00.00.0000";
        mPlate.transform.localScale = Vector3.one * mScale;

        mCursor = NineUI.CreateImage(cursorSize, "ZALNELIX_timeline_cursor_", parent: rootGameObject);
        mCursor.transform.localPosition = cursorPositionOffset + Vector3.up * mRect.height;
        mCursor.transform.localScale = Vector3.one * mScale;

        var line = GameObject.CreatePrimitive(PrimitiveType.Quad);
        line.SetParent(rootGameObject);
        line.transform.localPosition = new Vector3(0f, mRect.height * 0.5f, 1f);
        line.transform.localScale = new Vector3(2f, mRect.height, 1f);
        line.GetComponent<Renderer>().material.shader = Shader.Find("Custom/Unlit Color");
        line.GetComponent<Renderer>().material.color = new Color(0.44f, 0.79f, 0.86f, 1f);
        mLine = line.transform;

        mRoot.localPosition = new Vector3(mRect.x, mRect.y - mRect.height, -3f);
        // Drives a 0..1 opacity into UpdateVisiblity. Starting at 0 keeps the cursor hidden until
        // Update sets the target to 1.
        mAnimatedFloat = new AnimatedFloat(null, UpdateVisiblity);
        mAnimatedFloat.StartFromToAnimation(0, 0);
        mAnimatedFloat.TargetAnimationTime = 0.033f;

        InputMaster.Instance.AddPointClickEventHandler(boxCollider, OnMouseClickEvent);
        InputMaster.Instance.AddPointUpEventHandler(boxCollider, OnMouseUpEvent);
        InputMaster.Instance.AddPointDragEventHandler(boxCollider, OnMouseDragEvent);
        mVisible = false;
        rootGameObject.SetActive(false);
    }

    public void SetData(Dictionary<string, string> values, Dictionary<string, bool> emptyValues, string text, string tag)
    {
        // Skips repeated calls for the same text, so the event is raised once per change.
        // OnMouseClickEvent clears the text, so the same point can report again afterwards.
        if (mPlate.Text == text) return;
        foreach (var value in values)
        {
            // emptyValues, mColors and mBacks must hold every key in values, or the indexer throws
            // KeyNotFoundException.
            bool isEmptyValue = emptyValues[value.Key];
            string valueText = isEmptyValue ? mIsEmptyValueText : value.Value;
            Color color = isEmptyValue ? mIsEmptyValueColor : mColors[value.Key];

            var back = mBacks[value.Key];
            back.Text = valueText;
            // Plate width follows text length: "125" gives 12 × 4 = 48. The x set below, -48 × 0.5
            // × 0.6 = -14.4, centres the scaled plate on the line.
            back.Size = new IntSize(mCharWidth * (valueText.Length + 1), back.Size.Height);
            back.Colour = color;
            var pos = back.transform.localPosition;
            pos.x = -(mCharWidth * (valueText.Length + 1)) * 0.5f * mBgScale;
            back.transform.localPosition = pos;
        }

        mPlate.Text = text;
        mVisible = true;
        Event.Params = new List<Param>()
        {
            new Param {Key = ParamKey, Value = tag},
        };
        Raiser(Event);
    }

    public void SetVisibility(string key, bool visible)
    {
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
        // Near zero the root is disabled, so the hidden parts neither render nor take input
        // through the collider.
        if (Math.Abs(f) < 0.001f)
        {
            mRoot.gameObject.SetActive(false);
            return;
        }
        mRoot.gameObject.SetActive(true);

        Color c = mLine.GetComponent<Renderer>().material.color;
        c.a = f;
        mLine.GetComponent<Renderer>().material.color = c;

        c = Color.white;
        c.a = f;
        mPlate.Colour = c;
        mPlate.TextColor = c;
        mCursor.Colour = c;

        foreach (var back in mBacks)
        {
            c = back.Value.Colour;
            // Value plates keep their hue but reach at most 80% alpha, and their text stays black.
            c.a = f * 0.8f;
            back.Value.Colour = c;
            c = Color.black;
            c.a = f;
            back.Value.TextColor = c;
        }
    }

    private void Update()
    {
        if (mAnimatedFloat == null) return;

        var posX = mRoot.localPosition.x;

        // The cursor is shown only after SetData and while the root lies horizontally within the
        // rect.
        if (posX >= mRect.x && posX <= mRect.x + mRect.width && mVisible)
        {
            mAnimatedFloat.TargetValue = 1;
        }
        else
        {
            mAnimatedFloat.TargetValue = 0;
        }
        mAnimatedFloat.Update();
    }

    private float mPrevX;

    private void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
    {
        var hitPoint = Vector3.zero;

        // Для управления при переключении режимов графика
        if (args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero)
        {
            // When the event carries no movement, the hit is recomputed by casting the pointer ray
            // onto a plane through the root facing this object's -Z. If the ray misses, hitPoint
            // stays zero.
            var plane = new Plane(transform.TransformDirection(new Vector3(0, 0, -1).normalized), mRoot.position);
            var ray = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);
            var distance = 0f;
            if (plane.Raycast(ray, out distance))
            {
                hitPoint = ray.GetPoint(distance);
            }
        }
        else
        {
            hitPoint = args.HitPoint;
        }
        if (!mControl.ArghDragState)
        {
            mControl.ArghDragState = true;
        }
        // An mPrevX of 0 means there is no previous sample, so the first drag event after
        // pointer-up gives zero delta instead of a jump.
        if (mPrevX == 0)
        {
            mPrevX = hitPoint.x;
        }
        var delta = hitPoint.x - mPrevX;
        var position = mRoot.localPosition;
        position.x += delta;
        // Clamping 0.001 inside the edges keeps the fraction strictly between 0 and 1 and keeps
        // Update's in-rect test true. For example, x 0, width 200 and position 250 become 199.999.
        position.x = Mathf.Clamp(position.x, mRect.x + 0.001f, mRect.x + mRect.width - 0.001f);
        mRoot.localPosition = position;
        mControl.SetArghPositionX((position.x - mRect.x) / mRect.width);
        mPrevX = hitPoint.x;
    }

    private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        mVisible = false;
        // Clearing the text lets the next SetData for the same point pass its equality check.
        mPlate.Text = null;
        Event.Params = new List<Param>()
        {
           new Param { Key = ParamKey, Value = string.Empty},
        };
        Raiser(Event);
    }

    private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
    {
        if (mControl.ArghDragState)
        {
            // Resets the drag baseline, so the next drag measures from its own first hit.
            mPrevX = 0;
            mControl.ArghDragState = false;
        }
    }
}
