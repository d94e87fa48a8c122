/*
 * Configures a Unity camera from a bound CameraControl element and keeps a static registry of one
 * camera per layer. OnSetupView applies the projection, clear, depth and culling settings on every
 * call. Its orbit settings, input registration and click collider are applied only until the first
 * Update sets mInitialized. That first Update also applies the frustum once. Command changes blur,
 * or copies a named orientation preset into the maxCamera fields. OnDestroy removes the handler,
 * the input camera and the registry entry.
 */
using System.Globalization;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using System.Collections.Generic;
using Command = evvoLin.Platform.Entity.Command;

/// <summary>
/// Custom camera script, attached to every CanmeraControl
/// based on maxCamera script
/// </summary>

public class CameraControlScript : ControlElementView<CameraControl>
{
    private Camera mCamera = null;
    private bool mblur;
    private bool mInitialized = false;
    /// <summary>
    /// Shared by all instances and indexed by Unity layer (0–31). Each camera writes its layer's
    /// slot in OnSetupView, so a later camera on the same layer replaces an earlier one.
    /// </summary>
    private static readonly Camera[] mCameraByLayerArray = new Camera[32];
    /// <summary>
    /// Last applied PresetID, so sending the same preset again does nothing. It starts empty.
    /// </summary>
    private string mAppliedPresetId = string.Empty;


    public bool Blur
    {
        get { return mblur; }
        set
        {
            mblur = value;
            // The setter requires a FastBlur component on the same GameObject.
            GetComponent<FastBlur>().SwitchBlur(value);
        }
    }

    #region Camera proxy

    public DisplayMode TransparencySortMode
    {
        // Both casts map by underlying integer value, so DisplayMode members must line up with
        // Unity's TransparencySortMode values.
        get {return (DisplayMode)mCamera.transparencySortMode;}
        set { mCamera.transparencySortMode = (UnityEngine.TransparencySortMode)value; }
    }

    public float Depth
    {
        get { return mCamera.depth; }
        set { mCamera.depth = value; }
    }
    #endregion


    public override void Command(Command command)
    {
        base.Command(command);

        // The base handler still runs for commands that have no params.
        if (command.Params == null)
        {
            return;
        }

        switch (command.Name)
        {
            case "set":
            {
                var blurParam = command.Params.FirstOrDefault(c => c.Key == "Blur");
                if (blurParam != null)
                {
                    bool b = false;
                    // A missing or unparsable value leaves b false, so for example "yes" turns
                    // blur off.
                    bool.TryParse(blurParam.Value, out b);
                    Blur = b;
                }
                
            }break;
            case "applypreset":
            {
                var presetParam = command.Params.FirstOrDefault(c => c.Key == "PresetID");
                if (presetParam != null && mAppliedPresetId != presetParam.Value)
                {
                    CameraOrientationPreset preset = Element.CameraOrientationPresets.FirstOrDefault(c => c.PresetID == presetParam.Value);
                    // An unknown PresetID exits without recording it, so the same ID can be
                    // retried later.
                    if (preset == null)
                        return;


                    maxCamera camScript = GetComponent<maxCamera>();

                    if (preset.Distance != null)
                    {
                        // Invariant culture makes "2.5" parse the same in every locale. On a parse
                        // failure TryParse writes 0 into the field, while a null preset value
                        // leaves the field unchanged.
                        float.TryParse(preset.Distance, NumberStyles.Number, CultureInfo.InvariantCulture, out camScript.distance);
                    }

                    if (preset.TargetOffsetX != null)
                    {
                        float.TryParse(preset.TargetOffsetX, NumberStyles.Number, CultureInfo.InvariantCulture, out camScript.targetOffset.x);
                    }

                    if (preset.TargetOffsetY != null)
                    {
                        float.TryParse(preset.TargetOffsetY, NumberStyles.Number, CultureInfo.InvariantCulture, out camScript.targetOffset.y);
                    }

                    if (preset.TargetOffsetZ != null)
                    {
                        float.TryParse(preset.TargetOffsetZ, NumberStyles.Number, CultureInfo.InvariantCulture, out camScript.targetOffset.z);
                    }

                    if (preset.XDeg != null)
                    {
                        float.TryParse(preset.XDeg, NumberStyles.Number, CultureInfo.InvariantCulture, out camScript.xDeg);
                    }

                    if (preset.YDeg != null)
                    {
                        float.TryParse(preset.YDeg, NumberStyles.Number, CultureInfo.InvariantCulture, out camScript.yDeg);
                    }

                    // The ID is recorded only after a matching preset has been found and applied.
                    mAppliedPresetId = preset.PresetID;

                }
            }break;
        }
    }

    protected override void OnSetupView(CameraControl bindingElement)
    {
        var m = GetComponent<maxCamera>();

        #region destroy default target



        // A placeholder target created by maxCamera is destroyed, and the camera then orbits its
        // parent transform.
        if (m.target != null)
        {
            if (m.target.name.Equals(maxCamera.DefaultTargetName))
            {
                Destroy(m.target.gameObject);
            }
        }
        m.target = transform.parent;
        #endregion

        if (!mCamera)
        {
            mCamera = GetComponent<Camera>();
        }
        mCamera.fieldOfView = Element.Fov;

        mCamera.clearFlags = bindingElement.ClearDepthOnly
                                 ? CameraClearFlags.Depth
                                 : CameraClearFlags.SolidColor;
        TransparencySortMode = Element.TransparencySortMode;
        // Renders only this object's own layer; for example, layer 9 gives the mask 512.
        mCamera.cullingMask = 1 << gameObject.layer;
        mCameraByLayerArray[gameObject.layer] = mCamera;

        Depth = Element.ZOrder;


        if (Element.Projection == DisplayMode.Orthographic)
        {
            mCamera.orthographic = true;
            mCamera.orthographicSize = Element.OrthographicCameraSize;
        }

        if (Element.UseCustomFarClipPlane)
        {
            mCamera.farClipPlane = Element.FarClipPlane;
        }


        // After the first Update, later setups stop here and reapply only the properties above.
        if (mInitialized)
        {
            return;
        }



        InputMaster.Instance.AddCamera(mCamera);

        m.targetOffset = new Vector3(Element.TargetOffsetX, Element.TargetOffsetY, Element.TargetOffsetZ);
        m.maxDistance = Element.MaxDistance;
        m.minDistance = Element.MinDistance;
        m.panSpeed = Element.PanSpeed;
        m.xDeg = Element.XDeg;
        m.xMaxLimit = Element.XMaxLimit;
        m.xMinLimit = Element.XMinLimit;
        m.xSpeed = Element.XSpeed;
        m.xDeg = Element.XDeg;
        m.yDeg = Element.YDeg;
        m.yMaxLimit = Element.YMaxLimit;
        m.yMinLimit = Element.YMinLimit;
        m.ySpeed = Element.YSpeed;
        m.zoomDampening = Element.ZoomDampening;
        m.zoomRate = Element.ZoomRate;
        // Distance is written after Init(), so Element.Distance is the final value whatever Init
        // does.
        m.Init();
        m.distance = Element.Distance;
        m.isStatic = true;

        GetComponent<FastBlur>().SwitchBlur(Element.Blur);



        BoxCollider c = GetComponent<BoxCollider>();
        // Builds a thin box collider whose corners lie on the far clip sphere. With fov 60, aspect
        // 1 and far 1000: tanFov≈0.577, dist = 1000/√1.667 ≈ 774.6, and height = width ≈ 894.4.
        float tanFov = Mathf.Tan(((mCamera.fieldOfView * 0.5f) * Mathf.Deg2Rad));
        float tanHFov = tanFov * mCamera.aspect;
        float dist = mCamera.farClipPlane / Mathf.Sqrt(1f + tanFov * tanFov + tanHFov * tanHFov);
        float height = tanFov * 2f * dist;
        float width = height * mCamera.aspect;
        c.size = new Vector3(width, height, 0.0001f);
        c.center = new Vector3(0, 0, dist);

        // Removing first leaves a single click handler on the collider if one was already
        // registered.
        InputMaster.Instance.RemovePointClickHandler(c);
        InputMaster.Instance.AddPointClickEventHandler(c, onEmptyAreaClick);

    }

    public static Camera GetCameraByLayer(int layer)
    {
        // Out-of-range layers return null, and an in-range slot with no camera is also null.
        return (layer > -1 && layer < mCameraByLayerArray.Length) ? mCameraByLayerArray[layer] : null;
    }

    public static IEnumerable<Camera> GetCameras()
    {
        // Returns the whole 32-slot array, including null entries for unused layers.
        return mCameraByLayerArray;
    }

    private void onEmptyAreaClick(Collider col, InputMaster.PointerClickArgs args)
    {
        // Any click on the far-plane collider raises the element's event, if it has one.
        if (Element.Event != null)
        {
            Raise(Element.Event);
        }
    }

    private void Update()
    {
        // Runs on the first frame only. The same flag ends the one-time part of OnSetupView.
        if (!mInitialized)
        {	
            mInitialized = true;
            UpdateFrustum();
	    }
    }

    private void OnDestroy()
    {
        InputMaster.Instance.RemovePointClickHandler(GetComponent<BoxCollider>());
        InputMaster.Instance.RemoveCamera(GetComponent<Camera>());
        // Frees this layer's slot in the shared registry.
        mCameraByLayerArray[gameObject.layer] = null;
    }

    private static Matrix4x4 PerspectiveOffCenter(float left, float right, float top, float bottom, float near, float far)
    {
        // Off-center perspective matrix in the glFrustum layout, with left, right, top and bottom
        // measured at the near plane. For left = -1 and right = 1, c = 0, which gives a symmetric
        // frustum horizontally.
        float x = (2.0f * near) / (right - left);
        float y = (2.0f * near) / (top - bottom);
        float c = (right + left) / (right - left);
        float d = (top + bottom) / (top - bottom);
        float a = -(far + near) / (far - near);
        float b = -(2.0f * far * near) / (far - near);
        float e = -1.0f;
        var m = new Matrix4x4();
        m[0, 0] = x;
        m[0, 1] = 0;
        m[0, 2] = c;
        m[0, 3] = 0;
        m[1, 0] = 0;
        m[1, 1] = y;
        m[1, 2] = d;
        m[1, 3] = 0;
        m[2, 0] = 0;
        m[2, 1] = 0;
        m[2, 2] = a;
        m[2, 3] = b;
        m[3, 0] = 0;
        m[3, 1] = 0;
        m[3, 2] = e;
        m[3, 3] = 0;
        return m;
    }

    private void UpdateCullingMask(string value)
    {
        if (string.IsNullOrEmpty(value))
        {
            mCamera.cullingMask = 1 << gameObject.layer;
        }
        else
        {
            // Names must be separated by exactly ", ". Each name becomes a layer bit through
            // NameToLayer.
            string[] list = System.Text.RegularExpressions.Regex.Split(value, ", ");
            LayerMask mask = new LayerMask();
            foreach (string item in list)
            {
                mask |= 1 << LayerMask.NameToLayer(item);
            }
            mCamera.cullingMask = mask;
        }
    }
    private void UpdateFrustum()
    {
        // Without a custom frustum, Unity's FOV-based projection is restored.
        if (Element.UseCustomFrustum)
        {
            mCamera.projectionMatrix = PerspectiveOffCenter(Element.FrustumLeft, Element.FrustumRight,
                Element.FrustumTop, Element.FrustumBottom, mCamera.nearClipPlane, mCamera.farClipPlane);
        }
        else
        {
            mCamera.ResetProjectionMatrix();
        }
    }
}
