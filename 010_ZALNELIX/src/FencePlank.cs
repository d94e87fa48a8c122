/*
 * Builds one fence plank under this object in Init: a bar object, a flat caption, a graph, divider
 * lines, a hidden highlight cube and a click collider. All are laid out in local space along x,
 * with the plank spanning z 0 to 1. Select and Deselect push or clear this plank's figures in the
 * figure and link controls passed in by the owner and show or hide the graph. Update animates
 * caption colour and highlight alpha toward IsSelected over Duration. A click raises the plank's
 * event and refocuses the camera through owner callbacks.
 */
using System;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class FencePlank : MonoBehaviour
{
    #region Public Properties

    public FenceGraph GraphPrefab;
    public float GraphGroundOffset;
    public FenceObject ContingentPrefab;
    public float ContingentSize;
    public Material CaptionMaterial;
    public Color CaptionSelectColor;
    public Color CaptionUnselectColor;
    public float CaptionFontSize;
    public float CaptionFontHeight;
    public float AxisXFontSize;
    public float AxisYFontSize;
    public Material LineMaterial;
    public float LineWidth;
    public Material SelectMaterial;
    public float Duration;
    public AnimationCurve Curve;
    
    /// <summary>
    /// Read by Update every frame; any change, by Select, Deselect or direct assignment, starts the
    /// fade.
    /// </summary>
    public bool IsSelected;

    public System.Collections.Generic.List<Color> BarColors;

    #endregion

    #region Private Declarations

    private evvoLin.Platform.Entity.FencePlank mData;

    private int mIndex;

    private Action<evvoLin.Platform.Entity.Event> mRaiser;
    private Action<Transform> mTargetCameraToPlank;
    private evvoLin.Platform.Entity.Event mClickEvent;

    private FenceGraph mGraph;
    private FenceFigureControl mFigureControl;
    private FenceLinkControl mLinkControl;

    /// <summary>
    /// Runs from 0 when unselected to Duration when fully selected.
    /// </summary>
    private float mElapsedTime;

    private Renderer mCaptionRenderer;
    private Renderer mSelectRenderer;

    private FenceObject mFenceObject;

    #endregion

    #region Public Properties

    public string Id
    {
        get { return mData.ID; }
    }

    public evvoLin.Platform.Entity.FencePlank Data
    {
        get { return mData; }
    }

    #endregion

    #region Public Methods

    public void Init(evvoLin.Platform.Entity.FencePlank data, int index, bool isLast, Action<evvoLin.Platform.Entity.Event> raiser, evvoLin.Platform.Entity.Event clickEvent, FenceFigureControl figureControl, FenceLinkControl linkControl, Action<Transform> targetCameraToPlank)
    {
        mData = data;
        mIndex = index;
        mRaiser = raiser;
        mClickEvent = clickEvent;
        mFigureControl = figureControl;
        mLinkControl = linkControl;
        mTargetCameraToPlank = targetCameraToPlank;

        // offset is the running length along x: 1 for the bar area, later extended past the graph;
        // the lines, highlight and collider all use its final value. With LineWidth 0.05, width is
        // 0.8.
        var offset = 1f;
        var width = 1f - 4 * LineWidth;

        mFenceObject = Instantiate(ContingentPrefab) as FenceObject;
        var containerObject = mFenceObject.gameObject;
        containerObject.SetParent(gameObject, true);
        var containerTransform = containerObject.transform;
        containerTransform.localPosition = new Vector3(offset * 0.5f, 0f, 0.5f);
        containerTransform.localRotation = Quaternion.identity;
        containerTransform.localScale = Vector3.one * ContingentSize;
        // Order handed to the bar object is green, yellow, red, crimson, gray.
        var barValues = new System.Collections.Generic.List<float>()
                            {
                                data.Bar.Green, data.Bar.Yellow, data.Bar.Red, data.Bar.Crimson, data.Bar.Gray
                            };
        mFenceObject.SetBarValues(barValues);
        var captionOptions = new TextOptions3D();
        captionOptions.Alignment = TextAlignment.Left;
        captionOptions.Anchor = TextAnchor.LowerLeft;
        captionOptions.Color = Color.white;
        captionOptions.ExtrudeDepth = CaptionFontHeight;
        captionOptions.Size = CaptionFontSize;
        var captionObject = TextFactory.GetText(data.Title, Vector3.zero, Quaternion.identity, captionOptions, false);
        captionObject.SetParent(gameObject, true);
        mCaptionRenderer = captionObject.GetComponent<Renderer>();
        mCaptionRenderer.sharedMaterial = CaptionMaterial;
        // Renderer.material makes a per-renderer copy, so colour changes affect only this caption,
        // not CaptionMaterial.
        mCaptionRenderer.material.SetColor("_Color", CaptionUnselectColor);
        var captionTransform = captionObject.transform;
        // Laid flat by the 90° turn about x; z is (1-width)/2 = 2·LineWidth, e.g. 0.1 for
        // LineWidth 0.05.
        captionTransform.localPosition = new Vector3(0, CaptionFontHeight, (1f - width) * 0.5f);
        captionTransform.localRotation = Quaternion.AngleAxis(90f, Vector3.right);

        mGraph = Instantiate(GraphPrefab) as FenceGraph;
        mGraph.gameObject.SetParent(gameObject, true);
        var graphTransform = mGraph.transform;
        // z = 1-width-LineWidth = 3·LineWidth and scale width-2·LineWidth; for LineWidth 0.05 that
        // is z 0.15 and scale 0.7.
        graphTransform.localPosition = new Vector3(1f, GraphGroundOffset, 1f - width - LineWidth);
        graphTransform.localRotation = Quaternion.identity;
        graphTransform.localScale = Vector3.one * (width - 2 * LineWidth);
        // Needs at least two axes; the callback refocuses the camera on this plank.
        mGraph.Init(data.GraphControl.GraphPoints, data.GraphControl.Axises[0],
            data.GraphControl.Axises[1], raiser, width, () =>
            {
                targetCameraToPlank(transform);
            });

        // For a graph Length of 10, offset becomes 12.9.
        offset += GraphPrefab.Length + 1.9f;

        // Divider along this plank's z 0 edge; its primitive collider is destroyed, leaving the
        // plank's BoxCollider as the click target.
        var lineObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
        lineObject.SetParent(gameObject, true);
        lineObject.GetComponent<Renderer>().sharedMaterial = LineMaterial;
        Destroy(lineObject.GetComponent<Collider>());
        var lineTransform = lineObject.transform;
        lineTransform.localPosition = new Vector3(offset * 0.5f, 0f, 0f);
        lineTransform.localRotation = Quaternion.AngleAxis(90, Vector3.right);
        lineTransform.localScale = new Vector3(offset, LineWidth, 1f);

        // Each plank draws only its near edge, so the last one also closes the far edge at z 1.
        if (isLast)
        {
            lineObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
            lineObject.SetParent(gameObject, true);
            lineObject.GetComponent<Renderer>().sharedMaterial = LineMaterial;
            Destroy(lineObject.GetComponent<Collider>());
            lineTransform = lineObject.transform;
            lineTransform.localPosition = new Vector3(offset * 0.5f, 0f, 1f);
            lineTransform.localRotation = Quaternion.AngleAxis(90, Vector3.right);
            lineTransform.localScale = new Vector3(offset, LineWidth, 1f);
        }

        var selectObject = GameObject.CreatePrimitive(PrimitiveType.Cube);
        selectObject.SetParent(gameObject, true);
        mSelectRenderer = selectObject.GetComponent<Renderer>();
        mSelectRenderer.sharedMaterial = SelectMaterial;
        // Starts fully transparent and disabled; lowering the queue on its material copy makes it
        // render before objects at the original queue.
        mSelectRenderer.material.SetFloat("_Alpha", 0f);
        mSelectRenderer.material.renderQueue--;
        mSelectRenderer.enabled = false;
        Destroy(selectObject.GetComponent<Collider>());
        var selectTransform = selectObject.transform;
        selectTransform.localPosition = new Vector3(offset * 0.5f, 0f, 0.5f);
        selectTransform.localRotation = Quaternion.AngleAxis(90, Vector3.right);
        selectTransform.localScale = new Vector3(offset, 1f - 4 * LineWidth, 1f);

        // Covers the plank's full length and depth, 0.1 thick.
        var collider = gameObject.AddComponent<BoxCollider>();
        collider.center = new Vector3(offset * 0.5f, 0f, 0.5f);
        collider.size = new Vector3(offset, 0.1f, 1f);

        InputMaster.Instance.AddPointClickEventHandler(collider, OnMouseClickEvent);
    }
    
    public void SelectItem(string tag)
    {
        mGraph.Select(tag);
    }

    /// <summary>
    /// Fills both shared controls with this plank's figures, shows the graph and refocuses the
    /// camera; Deselect undoes this by passing null.
    /// </summary>
    public void Select()
    {
        mFigureControl.SetData(mData.AvailableFigures, Id);
        mLinkControl.SetData(mData.AvailableFigures, mIndex);
        mGraph.SetActive(true);
        IsSelected = true;
        mTargetCameraToPlank(transform);
    }

    public void DeselectItem()
    {
        mGraph.Deselect();
    }

    public void Deselect()
    {
        mGraph.SetActive(false);
        mGraph.Deselect();
        mLinkControl.SetData(null, mIndex);
        mFigureControl.SetData(null, Id);
        IsSelected = false;
    }

    #endregion

    #region Private Methods

    /// <summary>
    /// Raises the event but leaves IsSelected unchanged.
    /// </summary>
    private void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
    {
        mRaiser(mClickEvent);
        mTargetCameraToPlank(transform);
    }

    private void Update()
    {
        bool changed = false;

        // Steps toward the target state and clamps it. With Duration 0.5 and frames of 0.2 it goes
        // 0.2, 0.4, 0.5, then changed stays false and material writes stop.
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
        if (!changed)
            return;

        var value = Curve.Evaluate(mElapsedTime / Duration);

        var color = Color.Lerp(CaptionUnselectColor, CaptionSelectColor, value);
        mCaptionRenderer.material.SetColor("_Color", color);

        mSelectRenderer.material.SetFloat("_Alpha", value);

        // The highlight renders only while the curve value is non-zero.
        if (value == 0f && mSelectRenderer.enabled)
        {
            mSelectRenderer.enabled = false;
        }
        else if (value != 0f && !mSelectRenderer.enabled)
        {
            mSelectRenderer.enabled = true;
        }

        // Unity's object test also skips a destroyed bar object.
        if (mFenceObject)
            mFenceObject.IsSelected = IsSelected;
    }

    #endregion
}
