/*
 * Builds one plank of the fence. Init creates its building from BuildingPrefab and a flat 3D
 * caption from the plank title. SetFigure adds either a named mesh from Meshes or a coloured 3D
 * number, then marks the plank selected; Clear removes the figure and deselects it. Update turns
 * the figure toward the camera of this object's layer. It also moves mElapsedTime toward Duration
 * while the plank is selected, or toward 0 when it is not, tinting the caption along Curve between
 * the colours SetFigure chose. Init must run before SetFigure, which reads the caption renderer.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts.Core;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class FenceFigure : MonoBehaviour
{
    /// <summary>
    /// Serializable so the list can be filled in the Inspector; Name is matched against MeshName in
    /// SetFigure.
    /// </summary>
    [System.Serializable]
    public class NamedMesh
    {
        public string Name;
        public GameObject Obj;
    }

    //Список мешей
    public List<NamedMesh> Meshes;

    public Material CaptionMaterial;
    public Color CaptionHighlightColor;
    public Color CaptionSelectColor;
    public Color CaptionUnselectColor;
    public float CaptionFontSize;
    public float CaptionFontHeight;

    public Material FontMaterial;
    public float FigureSize;
    public float FigureFontDepth;
    public float FigurePosition;

    public FenceObject BuildingPrefab;
    public float BuildingSize;

    public float Duration;
    public AnimationCurve Curve;

    public bool IsSelected;

    /// <summary>
    /// Animation clock kept between 0 and Duration; its ratio to Duration is the input to Curve.
    /// </summary>
    private float mElapsedTime;

    private FenceObject mFenceObject;

    private Transform mFigure;
    private Renderer mCaptionRenderer;

    private evvoLin.Platform.Entity.FencePlank mData;

    private Transform mCameraTransform;

    public string Id { get { return mData.ID; } }

    public void Init(evvoLin.Platform.Entity.FencePlank data)
    {
        mData = data;

        var width = 1f;
        var height = 1f;

        mFenceObject = (FenceObject)Instantiate(BuildingPrefab);
        GameObject go = mFenceObject.gameObject;
        go.SetParent(gameObject, true);
        Transform t = go.transform;
        // Layout treats the plank as one unit square, centring the building at x 0.5 and z 0.5.
        t.localPosition = new Vector3(width * 0.5f, 0f, 0.5f);
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one * height * BuildingSize;

        var options = new TextOptions3D
            {
                Alignment = TextAlignment.Center,
                Anchor = TextAnchor.UpperCenter,
                Color = Color.white,
                ExtrudeDepth = CaptionFontHeight,
                Size = CaptionFontSize
            };
        
        var captionGo = TextFactory.GetText(data.Title, Vector3.zero, Quaternion.identity, options);
        captionGo.SetParent(gameObject, true);
        mCaptionRenderer = captionGo.GetComponent<Renderer>();
        mCaptionRenderer.sharedMaterial = CaptionMaterial;
        // Reading material after setting sharedMaterial gives this renderer its own instance, so
        // colour changes touch only this caption.
        mCaptionRenderer.material.SetColor("_Color", CaptionUnselectColor);
        t = captionGo.transform;
        // Raised by the font height, set back half the font size and turned 90° about X so it lies
        // flat.
        t.localPosition = new Vector3(width * 0.5f, CaptionFontHeight, 0.5f - CaptionFontSize * 0.5f);
        t.localRotation = Quaternion.AngleAxis(90, Vector3.right);
    }

    public void SetFigure(FenceMeshFigureUnion data, bool isConnected)
    {
        if (data.UseMeshInsteadOfFigure)
        {
            // The mesh is found by name; a missing name only logs an error and leaves no figure.
            var mesh = Meshes.FirstOrDefault(m => m.Name == data.MeshName);
            if (mesh != null)
            {
                GameObject go = (GameObject)Instantiate(mesh.Obj);
                go.SetParent(gameObject, true);

                Transform t = go.transform;
                t.localPosition = new Vector3(FigurePosition, 0f, 0.5f);
                t.localScale = Vector3.one * FigureSize;

                mFigure = t;
            }
            else
            {
                Debug.LogError(data.MeshName + ": Mesh Configuration doesn't exist");
            }
        }
        else
        {
            var options = new TextOptions3D
                {
                    Alignment = TextAlignment.Center,
                    Anchor = TextAnchor.LowerCenter,
                    Color = Color.white,
                    ExtrudeDepth = FigureFontDepth,
                    Size = FigureSize
                };

            var figureGo = TextFactory.GetText(data.FigureValue.ToString(), Vector3.zero, Quaternion.identity, options);
            figureGo.SetParent(gameObject, true);
            figureGo.GetComponent<Renderer>().sharedMaterial = FontMaterial;
            // The number is coloured from the data's ARGB value on its own material instance.
            figureGo.GetComponent<Renderer>().material.SetColor("_Color", data.ColorARGB.ToColor());
            Transform t = figureGo.transform;
            t.localPosition = new Vector3(FigurePosition, 0f, 0.5f);

            mFigure = t;
        }

        // Starts the fade from the caption's current colour when already selected, otherwise from
        // the unselect colour; it fades to the highlight colour when connected, otherwise to the
        // select colour.
        mCaptionFromColor = IsSelected ? mCaptionRenderer.material.color : CaptionUnselectColor;
        mCaptionToColor = isConnected ? CaptionHighlightColor : CaptionSelectColor;

        // The colour for the current clock is applied at once; Update then carries the fade on.
        var curveValue = Curve.Evaluate(mElapsedTime / Duration);
        Color newColor = Color.Lerp(mCaptionFromColor, mCaptionToColor, curveValue);
        mCaptionRenderer.material.SetColor("_Color", newColor);

        IsSelected = true;
    }

    private Color mCaptionFromColor;
    private Color mCaptionToColor;

    public void Clear()
    {
        if (mFigure)
        {
            Destroy(mFigure.gameObject);
        }

        // Once deselected, Update runs the clock back toward 0 along the same two colours.
        IsSelected = false;
    }

    void Update()
    {
        // The figure is turned only when a camera exists for this object's layer.
        Camera cam = CameraControlScript.GetCameraByLayer(gameObject.layer);
		
        if (cam != null && mFigure != null)
        {
			var camDirection = cam.transform.forward;
			// Heading comes from the camera's forward flattened onto the ground, so every figure
			// shares the camera's yaw; pitch comes from the direction from the camera to the
			// figure.
			camDirection.y = 0;
			camDirection = camDirection.normalized;

            Vector3 dir = - (cam.transform.position - mFigure.position).normalized;
            
            var lookAngle = Quaternion.LookRotation(dir, Vector3.up).eulerAngles;
            lookAngle.y = Quaternion.LookRotation(camDirection, Vector3.up).eulerAngles.y;
            
			mFigure.rotation = Quaternion.Euler(lookAngle);
        }

        bool shouldUpdate = false;
        // Example: Duration 0.5 with 0.2 s frames gives 0.2, 0.4, then 0.5 after clamping, after
        // which updates stop.
        if (IsSelected && mElapsedTime != Duration)
        {
            mElapsedTime += Time.deltaTime;
            mElapsedTime = Mathf.Min(mElapsedTime, Duration);
            shouldUpdate = true;
        }
        else if (!IsSelected && mElapsedTime != 0)
        {
            mElapsedTime -= Time.deltaTime;
            mElapsedTime = Mathf.Max(mElapsedTime, 0);
            shouldUpdate = true;
        }

        // Nothing changes while the clock is at rest, so the material is left alone.
        if (!shouldUpdate)
        {
            return;
        }

        var curveValue = Curve.Evaluate(mElapsedTime / Duration);
        Color newColor = Color.Lerp(mCaptionFromColor, mCaptionToColor, curveValue);
        mCaptionRenderer.material.SetColor("_Color", newColor);

        // The building's selected flag is updated only on frames where the clock moves.
        if (mFenceObject)
        {
            mFenceObject.IsSelected = IsSelected;
        }
    }
}
