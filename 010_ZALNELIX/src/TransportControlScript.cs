/*
 * Shows a transport diagram of flows, points, buildings and coloured segments filled from a
 * TransportControl model, and turns clicks on its colliders into model events. Awake registers
 * OnClick with InputMaster for six colliders. Each OnSetupView then rewrites the collider-to-event
 * map, so a click always raises the events of the latest model. With RenderToTexture set, the
 * diagram is rendered once by its own camera into a texture. The live Root is then hidden and a
 * NineRect showing that texture takes its place, and a click on it raises the zoom-in events.
 * OnDestroy removes the handlers and frees the NineRect, its material and the texture.
 */
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Common;
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;

public class TransportControlScript : ControlElementView<TransportControl>
{
    /// <summary>
    /// The rendered image, its material and its NineRect are owned here and freed together by
    /// ReleaseNineRect.
    /// </summary>
    NineRect mNineRect;
    Texture2D mRenderedTexture;
    Material mNineRectMaterial;

    #region Элементы

    public GameObject FlowFromStartToResearch;
    public GameObject FlowFromStartToOtherResearch;
    public GameObject FlowFromStartToStart;
    public GameObject FlowFromOtherLpuToResearch;

    public GameObject StartPoint;
    public GameObject CourierPoint;
    public GameObject ResearchInputPoint;
    public GameObject ResearchOutputPoint;

    public GameObject OtherLpu;
    public GameObject OtherCKD;

    public GameObject Segment1;
    public GameObject Segment2;
    public GameObject Segment3;

    public GameObject SelfArrow;
    #endregion

    public Camera Camera;
    public Light CameraLight;

    public GameObject Root;

    public override Vector3 MinimumSize
    {
        get
        {
            return new Vector3(256, 256, 0);
        }
    }

    /// <summary>
    /// A null list marks a hidden flow, so a click on its collider raises nothing.
    /// </summary>
    Dictionary<UnityEngine.Collider, List<Event>> mColliderEventMap;

    #region Unity references

    private void Awake()
    {
        // The map must exist before registration, because OnClick reads it.
        mColliderEventMap = new Dictionary<UnityEngine.Collider, List<Event>>();
        // InputMaster.Instance is used here without a null check, so it must already exist when
        // Awake runs.
        RegisterColliders();
    }

    private void OnDestroy()
    {
        // During teardown InputMaster may already be gone, so handlers are removed only while it
        // still exists.
        if (InputMaster.Instance != null)
        {
            UnregisterColliders();
        }
        ReleaseNineRect();
    }

    /// <summary>
    /// Every field is nulled after it is destroyed, so repeated calls do nothing. It is called both
    /// before a new render and on destroy.
    /// </summary>
    private void ReleaseNineRect()
    {
        if (mNineRect != null)
        {
            if (InputMaster.Instance != null)
            {
                InputMaster.Instance.RemovePointClickHandler(mNineRect.GetComponent<Collider>());
            }
            Destroy(mNineRect.gameObject);
            mNineRect = null;
        }
        if (mNineRectMaterial != null)
        {
            Destroy(mNineRectMaterial);
            mNineRectMaterial = null;
        }
        if (mRenderedTexture != null)
        {
            Destroy(mRenderedTexture);
            mRenderedTexture = null;
        }
    }

    #endregion

    protected override void OnSetupView(TransportControl model)
    {
        #region Create view

        Align();

        // Selection is cleared on every setup, so selections from an earlier model do not carry
        // over.
        DeselectAllElements();

        FillFlow(model.FromStartToResearchFlow, FlowFromStartToResearch.GetComponent<TransportFlowElement>());
        FillFlow(model.FromStartToOtherResearchFlow, FlowFromStartToOtherResearch.GetComponent<TransportFlowElement>());
        FillFlow(model.FromStartToStartFlow, FlowFromStartToStart.GetComponent<TransportFlowElement>());
        FillFlow(model.FromOtherLpuToResearchFlow, FlowFromOtherLpuToResearch.GetComponent<TransportFlowElement>());

        FillPoint(model.StartPoint, StartPoint.GetComponent<TransportPointElement>());
        FillPoint(model.CourierPoint, CourierPoint.GetComponent<TransportPointElement>());
        FillPoint(model.ResearchInput, ResearchInputPoint.GetComponent<TransportPointElement>());
        FillPoint(model.ResearchOutput, ResearchOutputPoint.GetComponent<TransportPointElement>());

        OtherCKD.GetComponent<TransportBuildingElement>().Caption.Caption = model.TextOne.ReplaceNToNewLine();
        // Building clicks raise the model's event lists directly. This entry replaces any list
        // from a previous setup.
        mColliderEventMap[OtherCKD.GetComponent<TransportBuildingElement>().Collider] = model.TransportHandleOtherCkdlClick;

        OtherLpu.GetComponent<TransportBuildingElement>().Caption.Caption = model.TextTwo.ReplaceNToNewLine();
        mColliderEventMap[OtherLpu.GetComponent<TransportBuildingElement>().Collider] = model.TransportHandleOtherLpuClick;

        // Each segment gets the green share at its start and end points. For example, a start
        // point with red 30 and green 70 and a courier point with red 50 and green 50 give slices
        // of 0.7 and 0.5.
        ApplyDataOnSegment(Segment1, model.StartPoint.RedCount, model.StartPoint.GreenCount, model.CourierPoint.RedCount, model.CourierPoint.GreenCount);
        ApplyDataOnSegment(Segment2, model.CourierPoint.RedCount, model.CourierPoint.GreenCount, model.ResearchInput.RedCount, model.ResearchInput.GreenCount);
        ApplyDataOnSegment(Segment3, model.ResearchInput.RedCount, model.ResearchInput.GreenCount, model.ResearchOutput.RedCount, model.ResearchOutput.GreenCount);

        if (model.FromStartToStartFlow != null)
        {
            // The self arrow's start slice is fixed at fully green (0 red, 100 green gives 1).
            ApplyDataOnSegment(SelfArrow, 0, 100, model.FromStartToStartFlow.RedCount, model.FromStartToStartFlow.GreenCount);
        }

        if (model.RenderToTexture)
        {
            // Any earlier image, material, NineRect and its click handler are released first, so a
            // repeated setup does not leave old copies behind.
            ReleaseNineRect();

            Camera.gameObject.SetActive(true);
            CameraLight.gameObject.SetActive(true);

            Camera.aspect = ActualSize.x / ActualSize.y;

            // The control is detached and moved to layer 30, and both the camera and the light are
            // masked to that layer alone, so the render contains only this control. The previous
            // layer and parent are saved here and restored afterwards.
            int prevLayer = gameObject.layer;
            Transform prevParent = gameObject.transform.parent;

            gameObject.transform.parent = null;
            gameObject.MoveToLayer(30);

            Camera.cullingMask = 1 << 30;

            CameraLight.cullingMask = Camera.cullingMask;

            // Sizes are truncated toward zero, so a width of 300.7 gives a 300-pixel texture.
            int texHeight = (int)(ActualSize.y);
            int texWidth = (int)(ActualSize.x);

            RenderTexture rt = new RenderTexture(texWidth, texHeight, 24);
            Camera.targetTexture = rt;

            Camera.Render();

            // ReadPixels copies from the active render texture, so rt has to be made active before
            // the copy.
            RenderTexture.active = rt;

            Texture2D tex = new Texture2D(texWidth, texHeight, TextureFormat.ARGB32, false);
            mRenderedTexture = tex;
            tex.ReadPixels(new Rect(0, 0, texWidth, texHeight), 0, 0);
            // Apply uploads the copied pixels so the material can display them.
            tex.Apply();

            // The pixels now live in tex, so the temporary render target can be destroyed.
            Destroy(rt);

            // The live diagram and the render rig are hidden, and the NineRect created next is
            // what stays visible.
            Root.SetActive(false);
            Camera.gameObject.SetActive(false);
            CameraLight.gameObject.SetActive(false);

            mNineRect = CreateNineRect(texWidth, texHeight, tex, gameObject);
            mNineRect.AlignToBounds(new Bounds(ActualSize / 2, ActualSize), false, AlignType.Center, AlignType.Bottom, AlignType.Center);

            // The lambda captures this model, so a click raises the zoom-in events of the model
            // that produced the image.
            InputMaster.Instance.AddPointClickEventHandler(mNineRect.GetComponent<Collider>(), (col, args) =>
            {
                model.TransportZoomInClick.ForEach(Raise);
            });

            // The saved layer is restored before reparenting, and the layer is then set again
            // based on the restored parent.
            gameObject.MoveToLayer(prevLayer);
            gameObject.transform.parent = prevParent;
            gameObject.MoveToLayer(prevParent);
        }
        #endregion
    }

    private void Align()
    {
        Root.AlignToBounds(new Bounds(ActualSize / 2, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
    }

    private void RegisterColliders()
    {
        InputMaster.Instance.AddPointClickEventHandler(FlowFromStartToResearch.GetComponent<TransportFlowElement>().Collider, OnClick);
        InputMaster.Instance.AddPointClickEventHandler(FlowFromStartToOtherResearch.GetComponent<TransportFlowElement>().Collider, OnClick);
        InputMaster.Instance.AddPointClickEventHandler(FlowFromStartToStart.GetComponent<TransportFlowElement>().Collider, OnClick);
        InputMaster.Instance.AddPointClickEventHandler(FlowFromOtherLpuToResearch.GetComponent<TransportFlowElement>().Collider, OnClick);
        InputMaster.Instance.AddPointClickEventHandler(OtherCKD.GetComponent<TransportBuildingElement>().Collider, OnClick);
        InputMaster.Instance.AddPointClickEventHandler(OtherLpu.GetComponent<TransportBuildingElement>().Collider, OnClick);
    }

    private void UnregisterColliders()
    {
        InputMaster.Instance.RemovePointClickHandler(FlowFromStartToResearch.GetComponent<TransportFlowElement>().Collider);
        InputMaster.Instance.RemovePointClickHandler(FlowFromStartToOtherResearch.GetComponent<TransportFlowElement>().Collider);
        InputMaster.Instance.RemovePointClickHandler(FlowFromStartToStart.GetComponent<TransportFlowElement>().Collider);
        InputMaster.Instance.RemovePointClickHandler(FlowFromOtherLpuToResearch.GetComponent<TransportFlowElement>().Collider);
        InputMaster.Instance.RemovePointClickHandler(OtherCKD.GetComponent<TransportBuildingElement>().Collider);
        InputMaster.Instance.RemovePointClickHandler(OtherLpu.GetComponent<TransportBuildingElement>().Collider);
    }

    /// <summary>
    /// Every label on a point is optional, and labels that are missing are left alone.
    /// </summary>
    private void FillPoint(TransportPoint data, TransportPointElement pointElement)
    {
        if (pointElement.Caption != null)
        {
            pointElement.Caption.Caption = data.Title;
        }

        if (pointElement.GreenAbs != null)
        {
            pointElement.GreenAbs.Caption = data.GreenText;
        }

        if (pointElement.GreenPercent != null)
        {
            pointElement.GreenPercent.Caption = data.GreenPercentText;
        }

        if (pointElement.RedAbs != null)
        {
            pointElement.RedAbs.Caption = data.RedText;
        }

        if (pointElement.RedPercent != null)
        {
            pointElement.RedPercent.Caption = data.RedPercentText;
        }

        if (pointElement.LostAbs != null)
        {
            pointElement.LostAbs.Caption = data.LostText;
        }

        if (pointElement.LostPercent != null)
        {
            pointElement.LostPercent.Caption = data.LostPercentText;
        }
    }

    private void FillFlow(TransportFlow data, TransportFlowElement flowElement)
    {
        // Because && binds tighter than ||, the flow is hidden when there is no data, or when
        // Exists is specified and false. Its map entry is set to null so clicks do nothing.
        if (data == null || data.ExistsSpecified && !data.Exists)
        {
            flowElement.ChangeVisibleViaSetActiveToGameObject(false);
            mColliderEventMap[flowElement.Collider] = null;
            return;
        }

        flowElement.ChangeVisibleViaSetActiveToGameObject(true);
        // A visible flow raises only its single event when clicked.
        mColliderEventMap[flowElement.Collider] = new List<Event> { data.Event };

        if (flowElement.StartText != null)
        {
            flowElement.StartText.Caption = data.StartText;
        }

        if (flowElement.EndText != null)
        {
            flowElement.EndText.Caption = data.EndText;
        }
    }

    private void ApplyDataOnSegment(GameObject seg, float r1, float g1, float r2, float g2)
    {
        // Each slice is green divided by green plus red, and becomes 0 when both counts are 0 so
        // that 0/0 never reaches the shader. For example, red 0 and green 0 give 0, and red 25 and
        // green 75 give 0.75.
        seg.GetComponent<Renderer>().material.SetFloat("_UVSlice0", (g1 + r1) == 0 ? 0 : g1 / (g1 + r1));
        seg.GetComponent<Renderer>().material.SetFloat("_UVSlice1", (g2 + r2) == 0 ? 0 : g2 / (g2 + r2));
    }

    #region события от input manager'а

    void OnClick(UnityEngine.Collider col, InputMaster.PointerClickArgs args)
    {
        // Clicks on colliders that were never mapped are ignored.
        if (mColliderEventMap.ContainsKey(col))
        {
            RaiseLsitEvent(mColliderEventMap[col]);
        }
    }

    void RaiseLsitEvent(List<Event> evnts)
    {
        // A null list, as stored for a hidden flow, raises no events.
        if (evnts != null)
        {
            foreach (var ev in evnts)
            {
                Raise(ev);
            }
        }
    }

    #endregion события от input manager'а

    NineRect CreateNineRect(int width, int height, UnityEngine.Texture text, GameObject parent)
    {
        // There is a single Normal state covering the whole texture.
        var states = new Dictionary<SkinState, IntRect> { 
            {SkinState.Normal, new IntRect(0, 0, width, height)}
        };

        var currentMaterial = new Material(Shader.Find(Skinner.DefaultShader)) { mainTexture = text };
        // The material is kept so that ReleaseNineRect can destroy it, since it is not destroyed
        // with the NineRect.
        mNineRectMaterial = currentMaterial;

        var skinDescriptor = new SkinDescriptor(
            "Transporter",
            new IntSize(width, height),
            0,
            0,
            0,
            0,
            states,
                currentMaterial,
                null);

        NineRect rect = NineUI.CreateRect(new IntSize(width, height), skinDescriptor, parent);

        return rect;
    }

    public override void Command(Command command)
    {
        // This control's own cases run before the base handler.
        switch (command.Name)
        {
            case "select":
                var what = command.GetParamValue("ID");
                SelectElement(what);
                break;
            case "deselect":
                DeselectAllElements();
                break;
        }
        
        base.Command(command);
    }

    void SelectElement(string what)
    {
        // Buildings are matched by fixed IDs and flows by their model IDs. The earlier selection
        // is not cleared, so several elements can stay selected until "deselect" or the next
        // setup.
        if (what == "OtherCkdl")
        {
            OtherCKD.GetComponent<TransportBuildingElement>().Selected = true;
        }
        else if(what == "OtherLpu")
        {
            OtherLpu.GetComponent<TransportBuildingElement>().Selected = true;
        }
        else if (Element.FromStartToResearchFlow != null && what == Element.FromStartToResearchFlow.ID)
        {
            FlowFromStartToResearch.GetComponent<TransportFlowElement>().Selected = true;
        }
        else if (Element.FromStartToOtherResearchFlow != null && what == Element.FromStartToOtherResearchFlow.ID)
        {
            FlowFromStartToOtherResearch.GetComponent<TransportFlowElement>().Selected = true;
        }
        else if (Element.FromStartToStartFlow != null && what == Element.FromStartToStartFlow.ID)
        {
            FlowFromStartToStart.GetComponent<TransportFlowElement>().Selected = true;
        }
        else if (Element.FromOtherLpuToResearchFlow != null && what == Element.FromOtherLpuToResearchFlow.ID)
        {
            FlowFromOtherLpuToResearch.GetComponent<TransportFlowElement>().Selected = true;
        }            
    }

    void DeselectAllElements()
    {
        FlowFromStartToResearch.GetComponent<TransportFlowElement>().Selected = false;
        FlowFromStartToOtherResearch.GetComponent<TransportFlowElement>().Selected = false;
        FlowFromStartToStart.GetComponent<TransportFlowElement>().Selected = false;
        FlowFromOtherLpuToResearch.GetComponent<TransportFlowElement>().Selected = false;

        OtherLpu.GetComponent<TransportBuildingElement>().Selected = false;
        OtherCKD.GetComponent<TransportBuildingElement>().Selected = false;
    }

    protected override void ApplyCrop(Bounds? bounds)
    {
        // Cropping applies only to the rendered NineRect. Without it, nothing is cropped here.
        if (mNineRect != null)
        {
            mNineRect.CropRect = mNineRect.gameObject.BoundsToRect(bounds);
        }
    }

}
