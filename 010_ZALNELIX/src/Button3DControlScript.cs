/*
 * Builds a 3D push button from a mesh, two textures and an optional caption, and raises the
 * element's event when a press ends. Pointer down moves the view by DepthDelta in z and shows the
 * pressed texture, and pointer up undoes both. A disabled element ignores input and is drawn with
 * halved colour channels. The collider, textures and mesh instance are created once and reused by
 * later setups, while the caption is rebuilt each time.
 */
using System;

using Assets.Platform.Scripts.Core;

using evvoLin.Platform.Entity;

using UnityEngine;
using Color = UnityEngine.Color;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

public class Button3DControlScript : ControlElementView<Button3DControl> {
    private BoxCollider mCollider;
    private GameObject mButtonGo;
    private Material mMaterial;
    private Texture mNormalTexture;
    private Texture mPressedTexture;
    private GameObject mCaptionGo;

    public float DepthDelta {
        get;
        set;
    }

    protected override void OnSetupView(Button3DControl model) {
        // A fully transparent ARGB value means no colour was given, so white is used.
        Color buttonColor = this.Element.ButtonColorARGB.ToColor() == Color.clear ? Color.white : this.Element.ButtonColorARGB.ToColor();
        Color captionColor = this.Element.CaptionColorARGB.ToColor() == Color.clear ? Color.white : this.Element.CaptionColorARGB.ToColor();
        // The press travel is a fifth of the button's depth.
        this.DepthDelta = this.ActualSize.z / 5f;
        // Later setups only resize the collider. The same collider is registered in Start, so
        // OnSetupView has to run before Start.
        this.mCollider = this.mCollider ?? this.gameObject.AddComponent<BoxCollider>();
        this.mCollider.size = this.ActualSize;
        this.mCollider.center = this.ActualSize / 2f;
        this.mNormalTexture = this.mNormalTexture ?? Resources.Load<Texture>(model.Normal);
        this.mPressedTexture = this.mPressedTexture ?? Resources.Load<Texture>(model.Pressed);
        this.mButtonGo = this.mButtonGo ?? UnityEngine.Object.Instantiate(Resources.Load(model.Mesh)) as GameObject;
        // Resetting the scale first makes the measured bounds independent of any earlier setup's
        // scaling.
        this.mButtonGo.transform.localScale = Vector3.one;
        Renderer buttonRenderer = this.mButtonGo.GetComponentInChildren<Renderer>();
        Vector3 size = buttonRenderer.bounds.size;
        this.mButtonGo.transform.localScale = new Vector3(this.ActualSize.x / size.x, this.ActualSize.y / size.y, this.ActualSize.z / size.z);
        this.mButtonGo.transform.localPosition = -buttonRenderer.bounds.min;
        this.mMaterial = buttonRenderer.material;
        this.mMaterial.mainTexture = this.mNormalTexture;
        // Disabled halves red, green and blue but keeps alpha.
        this.mMaterial.color = !this.Element.Disabled ? buttonColor : buttonColor * new Vector4(0.5f, 0.5f, 0.5f, 1f);
        this.mButtonGo.SetParent(this.gameObject, true);
        if (this.mCaptionGo != null)
            UnityEngine.Object.Destroy(this.mCaptionGo);
        if (string.IsNullOrEmpty(model.Caption))
            return;
        TextOptions3D options = new TextOptions3D() {
            Font = "PFDinDisplayPro-Regular",
            Size = 1f,
            Anchor = TextAnchor.MiddleCenter,
            Alignment = TextAlignment.Center,
            ExtrudeDepth = 0.05f,
            LineSpacing = 0.55f
        };
        MeshFilter textFilter = TextFactory.GetText(model.Caption, Vector3.zero, Quaternion.identity, options, false).GetComponent<MeshFilter>();
        // The caption is centred in x and y and placed at z = -0.025.
        textFilter.transform.localPosition = this.ActualSize / 2f - new Vector3(0.0f, 0.0f, this.ActualSize.z * 0.5f + 0.025f);
        // The caption height is capped at half the button; otherwise it fills 90% of the width.
        // With a 4 by 1 button and a caption mesh 2 wide, min(0.5, 1.8) gives 0.5.
        float textScale = Mathf.Min(this.ActualSize.y / 2f, this.ActualSize.x / textFilter.mesh.bounds.size.x * 0.9f);
        textFilter.transform.localScale = new Vector3(textScale, textScale, 1f);
        textFilter.GetComponent<Renderer>().material.color = !this.Element.Disabled ? captionColor : captionColor * new Vector4(0.5f, 0.5f, 0.5f, 1f);
        textFilter.gameObject.SetParent(this.gameObject, true);
        this.mCaptionGo = textFilter.gameObject;
    }

    private void Start() {
        InputMaster.Instance.AddPointUpEventHandler(this.mCollider, new InputMaster.PointUpEventHandler(this.OnMouseUpEvent));
        InputMaster.Instance.AddPointDownEventHandler(this.mCollider, new InputMaster.PointDownEventHandler(this.OnMouseDownEvent));
    }

    private void OnMouseDownEvent(Collider col, InputMaster.PointerDownArgs args) {
        if (this.Element.Disabled)
            return;
        this.transform.localPosition += new Vector3(0.0f, 0.0f, this.DepthDelta);
        this.mMaterial.mainTexture = this.mPressedTexture;
    }

    private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args) {
        if (this.Element.Disabled)
            return;
        this.transform.localPosition -= new Vector3(0.0f, 0.0f, this.DepthDelta);
        this.mMaterial.mainTexture = this.mNormalTexture;
        // With a null collider the button still resets its look, but no event is raised.
        if (col == null)
            return;
        this.Raise(this.Element.Event);
    }

    private void OnDestroy() {
        InputMaster.Instance.RemovePointUpHandler(this.mCollider);
        InputMaster.Instance.RemovePointDownHandler(this.mCollider);
    }
}
