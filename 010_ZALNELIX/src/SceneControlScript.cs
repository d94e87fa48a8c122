/*
 * Configures a scene view from a SceneControl model. It sets background visibility, collider, grid
 * colour and tiling, restricts the light to this object's layer and sizes every child camera as a
 * fraction of the placeholder. Clicks on empty space or on the background's first child collider
 * raise the element's Event. These handlers are registered in Start and removed in OnDestroy.
 * After children are built, the whole hierarchy moves to the element's named layer, or layer 0
 * when none is given. Instance refers to the most recently awakened script.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using Transform = UnityEngine.Transform;

public class SceneControlScript : ControlElementView<SceneControl>
{
    public static SceneControlScript Instance;

    public GameObject mBackgroundGameObject;
    public GameObject mBackgroundCell;

    public GameObject mBackgroundFade;
    public GameObject mLight;

    public Collider mBackgroundCollider;

    protected override void ArrangeOverride(Vector3 size)
    {
        // The scene is placed 2000 units down before the base arrangement runs.
        transform.localPosition = new Vector3(0, -2000, 0);
        base.ArrangeOverride(size);
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        InputMaster.Instance.AddPointClickEmptyColliderEventHandler(onEmptyAreaClick);
        InputMaster.Instance.AddPointClickEventHandler(mBackgroundGameObject.transform.GetChild(0).GetComponent<Collider>(),
                                                       onEmptyAreaClick);
    }

    protected override void OnSetupView(SceneControl elemennt)
    {
        base.OnSetupView(elemennt);

        mBackgroundGameObject.SetActive(elemennt.BackgroundVisible);
        mBackgroundCollider.enabled = !Element.IsColliderHidden;
        mBackgroundCell.GetComponent<Renderer>().material.color = elemennt.MainBGColour.ToColor();
        // Parsed with the current culture, unlike the invariant parsing in SceneNodeControlScript.
        // A step of "4" repeats the grid texture 4 times on each axis, and a non-numeric value
        // throws.
        mBackgroundCell.GetComponent<Renderer>().material.mainTextureScale = Vector2.one * float.Parse(elemennt.BackgroundGridStep);

        // The light only affects objects on this object's layer.
        mLight.GetComponent<Light>().cullingMask = 1 << gameObject.layer;

        // The light is only switched off here, never back on.
        if (!elemennt.HasLight)
            mLight.SetActive(elemennt.HasLight);

        var cams = transform.GetComponentsInChildren<Camera>();
        var phSize = ((ElementView)SceneScript.Instance.PlaceHolder).ActualSize;

        foreach (var camera in cams)
        {
            // Wide-screen scenes force the viewport bottom to 0.2. With ActualSize 960x540 and a
            // placeholder of 1920x1080, each camera gets width 0.5 and height 0.5 + 0.01 = 0.51.
            float y = elemennt.IsWideScreen ? 0.2f : camera.rect.y;

            camera.rect = new Rect(camera.rect.x, y, ActualSize.x/phSize.x, ActualSize.y/phSize.y + 0.01f);
        }
    }

    protected override void OnAfterChildren()
    {
        if (!string.IsNullOrEmpty(Element.Layer))
        {
            SetLayerRecursively(gameObject, LayerMask.NameToLayer(Element.Layer));
        }
        else
        {
            SetLayerRecursively(gameObject, 0);
        }
    }

    /// <summary>
    /// Sets the layer on the object and, depth first, on every descendant.
    /// </summary>
    public static void SetLayerRecursively(GameObject obj, int layer)
    {
        obj.layer = layer;
        foreach (Transform child in obj.transform)
        {
            SetLayerRecursively(child.gameObject, layer);
        }
    }

    void OnDestroy()
    {
        InputMaster.Instance.RemovePointClickEmptyColliderEventHandler(onEmptyAreaClick);
        // The collider handler is removed only when the background object still exists.
        if (mBackgroundGameObject != null && mBackgroundGameObject.transform != null && mBackgroundGameObject.transform.GetChild(0) != null)
            InputMaster.Instance.RemovePointClickHandler(mBackgroundGameObject.transform.GetChild(0).GetComponent<Collider>());
        // Unloads assets left unreferenced once the scene is destroyed.
        Resources.UnloadUnusedAssets();
    }

    void onEmptyAreaClick(Collider col, InputMaster.PointerClickArgs args)
    {
        if (Element.Event != null)
        {
            Raise(Element.Event);
        }
    }
}
