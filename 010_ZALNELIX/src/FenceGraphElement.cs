/*
 * Builds and animates a single chart column. Init sizes the column and caption to the given size,
 * picks a background from the dark and weekend flags, draws horizontal grid lines (with Y-axis
 * labels on the first column), passes up to two stacked values to the column shader and sizes a
 * shadow to their sum. Update then eases two independent timers toward Duration or zero.
 * IsSelected drives the caption colour and the selection overlay, IsActive drives the column
 * colour, and both are shaped by Curve. A click on any child collider raises the point's event and
 * then targets the camera.
 */
using UnityEngine;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using Event = evvoLin.Platform.Entity.Event;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

/// <summary>
/// Элемент графика
/// </summary>
public class FenceGraphElement : MonoBehaviour
{
    public Transform ShadowTransform;
    public Transform ColumnTransform;
    public Transform CaptionTransform;
    public float Padding;

    /// <summary>
    /// Needs at least three entries: 0 for a dark weekday, 1 for a light weekday, 2 for a weekend.
    /// Init activates one of them.
    /// </summary>
    public GameObject[] BackgroundObjects;
    /// <summary>
    /// Index 0 is used for dark columns and index 1 for light ones.
    /// </summary>
    public Material[] CaptionMaterials;

    public Renderer ColumnRenderer;
    public Color ColumnActiveColor;
    public Color ColumnDisactiveColor;

    public GameObject CaptionRoot;
    public float CaptionSize;
    public string CaptionFont;
    public Color CaptionSelectColor;
    public Color CaptionUnselectColor;

    public Renderer SelectionRenderer;

    public GameObject LineRoot;
    public float LineWidth;
    public Material LineMaterial;

    public float Duration;
    public AnimationCurve Curve;

    /// <summary>
    /// Set from outside, for example by FenceGraph.Select and Deselect, and Update animates toward
    /// it.
    /// </summary>
    public bool IsSelected;
    public bool IsActive;

    GraphPoint mData;
    System.Action<Event> mRaiser;
    System.Action mTargetCameraToPlank;
    Event mClickEvent;

    TextMesh mCaption;

    /// <summary>
    /// Selection and active timers, each kept between 0 and Duration by Update.
    /// </summary>
    float mElapsedTime;
    float mElapsedActiveTime;

    /// <summary>
    /// Дата колонки графика
    /// </summary>
    public string Tag
    {
        // Reads the first argument's tag, so the data needs at least one argument.
        // FenceGraph.Select matches against this value.
        get { return mData.Argument[0].Tag; }
    }

    /// <summary>
    /// Инициализация с указанием данных
    /// </summary>
    /// <param name="data"></param>
    /// <param name="caption"></param>
    /// <param name="yValues"></param>
    /// <param name="yTitles"></param>
    /// <param name="from"></param>
    /// <param name="to"></param>
    /// <param name="size"></param>
    /// <param name="raiser"></param>
    /// <param name="isActive"></param>
    /// <param name="isDark"></param>
    /// <param name="isFirst"></param>
    /// <param name="targetCameraToPlank"></param>
    public void Init(GraphPoint data, string caption, List<float> yValues, List<string> yTitles, float from, float to, float size, System.Action<Event> raiser, bool isActive, bool isDark, bool isFirst, System.Action targetCameraToPlank)
    {
        mData = data;
        mRaiser = raiser;
        mTargetCameraToPlank = targetCameraToPlank;
        mClickEvent = data.Event;

        IsActive = isActive;

        // Depth is shortened by Padding × size and shifted forward by the same amount. With
        // Padding 0.2 and size 0.25, the depth is 0.95 and starts at z = 0.05.
        ColumnTransform.localScale = new Vector3(size, size, 1 - Padding * size);
        ColumnTransform.localPosition = new Vector3(0f, 0f, Padding * size);

        CaptionTransform.localScale = new Vector3(size, size, size);
        CaptionTransform.localPosition = new Vector3(0f, 0f, Padding * size);

        TextOptions2D opts = new TextOptions2D();
        opts.Alignment = TextAlignment.Center;
        opts.Anchor = TextAnchor.MiddleCenter;
        opts.Color = CaptionUnselectColor;
        opts.Font = CaptionFont;
        opts.Size = CaptionSize;
        opts.LineSpacing = .67f;

        // Weekend points always take background 2, whatever isDark says.
        if (isDark && !data.IsWeekEnd)
        {
            BackgroundObjects[0].SetActive(true);
        }
        else if (!isDark && !data.IsWeekEnd)
        {
            BackgroundObjects[1].SetActive(true);
        }
        else
        {
            BackgroundObjects[2].SetActive(true);
        }

        // Only dark columns get a text caption. Light ones keep mCaption null, and Update checks
        // for that before recolouring.
        if (isDark)
        {
            CaptionTransform.GetComponent<Renderer>().material = CaptionMaterials[0];
            GameObject textObj = TextFactory.GetText(caption, Vector3.zero, Quaternion.identity, opts);
            textObj.SetParent(CaptionRoot);
            mCaption = textObj.GetComponent<TextMesh>();
        }
        else
        {
            CaptionTransform.GetComponent<Renderer>().material = CaptionMaterials[1];
        }

        // Grid lines are drawn only on weekdays and labels only on the first column, so a weekend
        // first column still gets labels without lines.
        if (!data.IsWeekEnd || isFirst)
        {
            TextOptions2D valueOpts = new TextOptions2D();
            valueOpts.Alignment = TextAlignment.Right;
            valueOpts.Anchor = TextAnchor.MiddleRight;
            valueOpts.Color = CaptionUnselectColor;
            valueOpts.Size = CaptionSize * .5f;
            valueOpts.LineSpacing = .67f;

            // Tracks the yTitles entry that matches value1, so it also advances past skipped
            // values.
            int valueIndex = 0;
            foreach (float value1 in yValues)
            {
                // Values at 0 and at the top of the axis get neither a line nor a label.
                if (value1 == 0 || value1 == to)
                {
                    ++valueIndex;
                    continue;
                }

                // Maps the value into the 0..1 range of the axis, and that fraction is the line's
                // local height. With from 0 and to 100, a value of 25 gives 0.25. The range
                // requires to to differ from from.
                float posValue = (value1 - from) / (to - from);

                if (!data.IsWeekEnd)
                {
                    GameObject lineObj = GameObject.CreatePrimitive(PrimitiveType.Quad);
                    lineObj.MoveToLayer(LineRoot.layer);
                    lineObj.GetComponent<Renderer>().sharedMaterial = LineMaterial;
                    // Reading .material gives this line its own material copy, so raising its
                    // render queue by one affects only this line.
                    lineObj.GetComponent<Renderer>().material.renderQueue += 1;
                    Destroy(lineObj.GetComponent<Collider>());

                    Transform lineTransform = lineObj.transform;
                    lineTransform.parent = LineRoot.transform;
                    lineTransform.localPosition = new Vector3(0f, posValue, 0f);
                    lineTransform.localRotation = Quaternion.identity;
                    // Line thickness is LineWidth divided by the number of Y values, so more ticks
                    // give thinner lines.
                    lineTransform.localScale = new Vector3(1f, LineWidth / yValues.Count, 1f);
                }

                if (isFirst)
                { 
                    GameObject valueObj = TextFactory.GetText(yTitles[valueIndex], Vector3.zero, Quaternion.identity, valueOpts);
                    valueObj.MoveToLayer(LineRoot.layer);

                    Transform valueTransform = valueObj.transform;
                    valueTransform.parent = LineRoot.transform;
                    valueTransform.localPosition = new Vector3(-0.5f, posValue, 0f);
                    valueTransform.localRotation = Quaternion.identity;
                    // The label reuses the column's scale with X and Z swapped.
                    valueTransform.localScale = new Vector3(ColumnTransform.localScale.z, ColumnTransform.localScale.y, ColumnTransform.localScale.x);
                    ++valueIndex;
                }
            }

        }

        // Only the first two values are used, feeding _Value0 and _Value1 on the column shader,
        // and amountAll sums just those two.
        int barIndex = 0;
        float amountAll = 0f;
        foreach (Value value in mData.Value)
        {
            float pos = (value.Value1 - from) / (to - from);

            ColumnRenderer.material.SetFloat("_Value" + barIndex, pos);

            amountAll += value.Value1;

            if (barIndex == 1)
            {
                break;
            }

            ++barIndex;
        }

        // The shadow's Y scale is the normalised sum and its Z offset is half of it. A sum at 0.6
        // of the axis gives a scale of 0.6 and z = 0.3.
        float posValueAll = (amountAll - from) / (to - from);

        ShadowTransform.localPosition = new Vector3(0f, ShadowTransform.localPosition.y, posValueAll * .5f);
        ShadowTransform.localScale = new Vector3(1f, posValueAll, 1f);

        ColumnRenderer.material.color = isActive ? ColumnActiveColor : ColumnDisactiveColor;
        // Starting the active timer at its end point keeps Update from fading in a column that
        // begins active.
        mElapsedActiveTime = isActive ? Duration : 0f;

        // A column whose total is zero hides both the bar and the shadow.
        if (amountAll == 0f)
        {
            ColumnRenderer.enabled = false;
            ShadowTransform.gameObject.SetActive(false);
        }

        // The selection overlay starts invisible and disabled, and Update enables it once the
        // selection timer leaves zero.
        SelectionRenderer.material.SetFloat("_Alpha", 0f);
        SelectionRenderer.enabled = false;

        // Every child collider found at this point is registered with the same click handler.
        Collider[] cols = GetComponentsInChildren<Collider>();
        cols.ForEach(coll =>
        {
            InputMaster.Instance.AddPointClickEventHandler(coll, OnMouseClickEvent);
        });
    }

    /// <summary>
    /// Raises the point's event first and then moves the camera. Both callbacks come from Init and
    /// must be set.
    /// </summary>
    void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        mRaiser(mClickEvent);
        mTargetCameraToPlank();
    }

    void Update()
    {
        // Skips all material work on frames where neither timer moved.
        bool changed = false;

        // Counts up to Duration while selected and back down to 0 otherwise, clamped at both ends.
        // The active timer below works the same way.
        if (IsSelected && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            changed = true;
        }
        else if (!IsSelected && mElapsedTime != 0f)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0f);
            changed = true;
        }

        if (IsActive && mElapsedActiveTime != Duration)
        {
            mElapsedActiveTime += Time.deltaTime;
            mElapsedActiveTime = Mathf.Min(mElapsedActiveTime, Duration);
            changed = true;
        }
        else if (!IsActive && mElapsedActiveTime != 0f)
        {
            mElapsedActiveTime -= Time.deltaTime;
            mElapsedActiveTime = Mathf.Max(mElapsedActiveTime, 0f);
            changed = true;
        }

        if (!changed)
        {
            return;
        }

        // Dividing by Duration turns each timer into 0..1 progress for Curve, so Duration must be
        // non-zero.
        float value = Curve.Evaluate(mElapsedTime / Duration);
        float valueActive = Curve.Evaluate(mElapsedActiveTime / Duration);

        if (mCaption != null)
        {
            Color color = Color.Lerp(CaptionUnselectColor, CaptionSelectColor, value);
            mCaption.color = color;
        }

        Color colorActive = Color.Lerp(ColumnDisactiveColor, ColumnActiveColor, valueActive);
        ColumnRenderer.material.color = colorActive;

        SelectionRenderer.material.SetFloat("_Alpha", value);
        // The renderer is toggled only at the edges: it is disabled once the timer is back at
        // exactly 0 and enabled as soon as the timer leaves 0.
        if (SelectionRenderer.enabled == true && mElapsedTime == 0)
        {
            SelectionRenderer.enabled = false;
        }
        else if (SelectionRenderer.enabled == false && mElapsedTime != 0)
        { 
            SelectionRenderer.enabled = true;
        }
    }
}
