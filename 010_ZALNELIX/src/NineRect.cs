/*
 * Draws one rectangular UI widget as a nine-slice mesh with an optional text label. The mesh is a
 * 4x4 vertex grid whose corner cells keep their texture size while the edge and centre cells
 * stretch; it is cut down when a crop rect is set. Texture coordinates come from the skin's rect
 * for the current visual state, and missing states fall back to another rect. Property setters
 * store their value and then call UpdateGeometry or UpdateTextAlign. UpdateGeometry does nothing
 * until Awake has created the mesh and Start has run. Widget coordinates have y growing downward,
 * so vertices, positions and text offsets use negated y.
 */
using System;
using System.ComponentModel;
using UnityEngine;

/// <summary>
/// This is core widget class of NineUI library. NineRect is one rectangle of widget.
/// Widget can contain wrap a few NineRects. NineRect contains skin and text of widget.
/// </summary>
public class NineRect : MonoBehaviour
{
    /// <summary>
    /// Blocks UpdateGeometry until Start has run, so the many setters that call it before then only
    /// store their values. Start sets it only after StartOverride returns.
    /// </summary>
    private bool mStartWasCalled;

    /// <summary>
    /// True while the renderer holds its own material copy, made by reading Renderer.material for a
    /// tint. That copy is destroyed when it is replaced or the widget is destroyed; the shared skin
    /// material is never destroyed.
    /// </summary>
    private bool mHasOwnMaterial;
    /// <summary>
    /// Holds 1/width and 1/height of the skin's main texture, used to turn pixel rects into UVs.
    /// For a 256-pixel-wide texture, x is 1/256, so a rect edge at pixel 64 maps to u = 0.25. The
    /// value is 1,1 when there is no texture.
    /// </summary>
    private Vector2 mCachedInverseTextureSize = new Vector2(1.0f, 1.0f);

    /// <summary>
    /// Skin setters and UV code read borders, text region and state rects from this descriptor.
    /// </summary>
    private SkinDescriptor mSkin = Skinner.DefaultSkin;

    // NOTE: size of rect has been set in int.
    private IntSize mSize = new IntSize(0, 0);

    /// <summary>
    /// The collider is enabled only when this flag and mIsVisible are both true.
    /// </summary>
    private bool mIsNeedMouse = true;
    private bool mIsEnabled = true;
    private bool mIsVisible = true;
    private bool mIsBackgroundVisible = true;
    /// <summary>
    /// Stored already intersected with the rect (0, 0, Width, Height); null means the whole mesh is
    /// drawn.
    /// </summary>
    private IntRect? mCropRect;
    /// <summary>
    /// Scales only the collider size, not the mesh. Awake sets it to one, so the collider does not
    /// collapse to zero size.
    /// </summary>
    private Vector3 mTouchScale;
    private Color mSkinColor = Color.white;

    /// <summary>
    /// These text settings are cached so UpdateText can apply them when it creates or re-creates
    /// the TextMesh.
    /// </summary>
    private string mText;
    private Font mFont;
    private FontStyle mFontStyle;
    private float mTextSize = 10;
    private Color mTextColor = Color.white;
    private VerticalAlignment mVert;
    private HorizontalAlignment mHorz;

    /// <summary>
    /// One value holds both the interaction state and the selected flag; IsEnabled and IsSelected
    /// move between the plain and Selected variants.
    /// </summary>
    protected SkinState mState = SkinState.Normal;

    public string Name { get; set; }

    /// <summary>
    /// Created in Awake and given to mMeshFilter; UpdateGeometry rewrites its vertices, UVs and
    /// triangles.
    /// </summary>
    protected Mesh mMesh;

    [SerializeField]
    protected MeshFilter mMeshFilter;
    [SerializeField]
    protected MeshRenderer mRenderer;
    [SerializeField]
    protected BoxCollider mCollider;
    /// <summary>
    /// Position moves this object, and the text object is parented to it.
    /// </summary>
    [SerializeField]
    protected GameObject mHolder;
    [SerializeField]
    protected Transform mTransform;

    /// <summary>
    /// Created and destroyed by UpdateText; it is null while the skin has no text region.
    /// </summary>
    protected GameObject mTextObject;
    protected TextMesh mTextMesh;
    protected MeshRenderer mTextRenderer;

    public SkinDescriptor Skin
    {
        get
        {
            return mSkin;
        }

        // Changing the skin replaces the material, recomputes the inverse texture size, rebuilds
        // the text object (the text region may differ) and rebuilds the mesh.
        set
        {
            mSkin = value;
            // A tinted widget owns a material copy. The copy is destroyed, the new shared material
            // is assigned, and reading .material makes a fresh copy so the tint is kept.
            if (mHasOwnMaterial)
            {
                Destroy(mRenderer.sharedMaterial);
                mRenderer.sharedMaterial = mSkin.Material;
                mRenderer.material.color = mSkinColor;
            }
            else
            {
                mRenderer.sharedMaterial = mSkin.Material;
            }
            // The texture is read only when a material exists; without one the UV scale stays 1 so
            // pixel values pass through unchanged.
            Texture texture = mSkin.Material != null ? mSkin.Material.mainTexture : null;
            if (mSkin.Material != null && texture != null)
            {
                mCachedInverseTextureSize.x = 1.0f / texture.width;
                mCachedInverseTextureSize.y = 1.0f / texture.height;
            }
            else
            {
                mCachedInverseTextureSize.x = 1.0f;
                mCachedInverseTextureSize.y = 1.0f;
            }

            UpdateText();
            UpdateGeometry();
        }
    }

    public IntSize Size
    {
        get
        {
            return mSize;
        }
        // Rebuilds geometry on every assignment, even when the size is unchanged.
        set
        {
            mSize = value;
            UpdateGeometry();
        }
    }

    public bool IsNeedMouse
    {
        get
        {
            return mIsNeedMouse;
        }
        set
        {
            if (mIsNeedMouse != value)
            {
                mIsNeedMouse = value;
                UpdateGeometry();
            }
        }
    }

    public bool IsEnabled
    {
        get
        {
            return mIsEnabled;
        }
        // Only a real change does anything. Disabling maps Normal, Hover or Pressed to the
        // matching Disabled state. Enabling always returns to Normal or SelectedNormal, never to
        // the earlier hover or pressed state.
        set
        {
            if (mIsEnabled != value)
            {
                mIsEnabled = value;
                switch (mState)
                {
                    case SkinState.Normal:
                    case SkinState.Hover:
                    case SkinState.Pressed:
                        mState = SkinState.Disabled;
                        break;
                    case SkinState.Disabled:
                        mState = SkinState.Normal;
                        break;
                    case SkinState.SelectedNormal:
                    case SkinState.SelectedHover:
                    case SkinState.SelectedPressed:
                        mState = SkinState.SelectedDisabled;
                        break;
                    case SkinState.SelectedDisabled:
                        mState = SkinState.SelectedNormal;
                        break;
                }

                UpdateGeometry();
            }
        }
    }

    public bool IsSelected
    {
        get
        {
            // Selection is not stored on its own; it is true exactly for the four Selected*
            // states.
            switch (mState)
            {
                case SkinState.SelectedDisabled:
                case SkinState.SelectedNormal:
                case SkinState.SelectedHover:
                case SkinState.SelectedPressed:
                    return true;
                default:
                    return false;
            }
        }
        // Each state maps to its paired variant. The default branches cover a state already in the
        // target group; they return before UpdateGeometry, so there is no rebuild.
        set
        {
            if (value)
            {
                switch (mState)
                {
                    case SkinState.Hover:
                        mState = SkinState.SelectedHover;
                        break;
                    case SkinState.Normal:
                        mState = SkinState.SelectedNormal;
                        break;
                    case SkinState.Pressed:
                        mState = SkinState.SelectedPressed;
                        break;
                    case SkinState.Disabled:
                        mState = SkinState.SelectedDisabled;
                        break;
                    default:
                        return;
                }
            }
            else
            {
                switch (mState)
                {
                    case SkinState.SelectedHover:
                        mState = SkinState.Hover;
                        break;
                    case SkinState.SelectedNormal:
                        mState = SkinState.Normal;
                        break;
                    case SkinState.SelectedPressed:
                        mState = SkinState.Pressed;
                        break;
                    case SkinState.SelectedDisabled:
                        mState = SkinState.Disabled;
                        break;
                    default:
                        return;
                }
            }

            UpdateGeometry();
        }
    }

    public bool IsVisible
    {
        get
        {
            return mIsVisible;
        }
        // Updates the renderer and collider directly instead of through UpdateGeometry, so it
        // takes effect even before Start. The background is drawn only when this flag and
        // IsBackgroundVisible are both true.
        set
        {
            if (mIsVisible != value)
            {
                mIsVisible = value;
                mRenderer.enabled = mIsVisible && mIsBackgroundVisible;
                mCollider.enabled = mIsNeedMouse && mIsVisible;
                if (mTextRenderer != null)
                {
                    mTextRenderer.enabled = mIsVisible;
                }
            }
        }
    }

    public bool IsBackgroundVisible
    {
        get
        {
            return mIsBackgroundVisible;
        }
        set
        {
            if (mIsBackgroundVisible != value)
            {
                mIsBackgroundVisible = value;
                mRenderer.enabled = mIsVisible && mIsBackgroundVisible;
            }
        }
    }

    /// <summary>
    /// Converts between widget coordinates (y down) and the holder's local position (y up). For
    /// example, (10, 20, 0) is stored as (10, -20, 0) and read back as (10, 20, 0).
    /// </summary>
    public Vector3 Position
    {
        get
        {
            return InvertY(mHolder.transform.localPosition);
        }
        set
        {
            mHolder.transform.localPosition = InvertY(value);
        }
    }

    public IntRect? CropRect
    {
        get
        {
            return mCropRect;
        }
        // The new value is clipped to the widget's current bounds with Intersect. If the result
        // equals the stored crop, the method returns without a rebuild. Null removes cropping and
        // always rebuilds.
        set
        {
            if (value.HasValue)
            {
                IntRect intersection = new IntRect(0, 0, mSize.Width, mSize.Height).Intersect(value.Value);
                if (mCropRect.HasValue &&
                    intersection.X == mCropRect.Value.X &&
                    intersection.Y == mCropRect.Value.Y &&
                    intersection.Width == mCropRect.Value.Width &&
                    intersection.Height == mCropRect.Value.Height)
                {
                    return;
                }

                mCropRect = intersection;
            }
            else
            {
                mCropRect = null;
            }

            UpdateGeometry();
        }
    }

    public Vector3 TouchScale
    {
        get
        {
            return mTouchScale;
        }
        set
        {
            mTouchScale = value;
            UpdateGeometry();
        }
    }

    public Color Colour
    {
        get
        {
            return mSkinColor;
        }
        // White means no tint: any owned copy is destroyed and the shared skin material comes
        // back. Any other colour makes a copy once, by reading .material, and then recolours that
        // same copy through sharedMaterial, which now refers to it.
        set
        {
            if (mSkinColor != value)
            {
                mSkinColor = value;
                if (mSkinColor != Color.white)
                {
                    if (mHasOwnMaterial)
                    {
                        mRenderer.sharedMaterial.color = mSkinColor;
                    }
                    else
                    {
                        mRenderer.material.color = mSkinColor;
                        mHasOwnMaterial = true;
                    }
                }
                else
                {
                    if (mHasOwnMaterial)
                    {
                        Destroy(mRenderer.sharedMaterial);
                    }
                    mRenderer.sharedMaterial = mSkin.Material;
                    mHasOwnMaterial = false;
                }
            }
        }
    }

    public string Text
    {
        get
        {
            return mText;
        }
        // The value is always stored, so UpdateText can apply it later. A live TextMesh is updated
        // at once, with characterSize set again first, and then re-aligned.
        set
        {
            if (mTextMesh != null)
            {
                mTextMesh.characterSize = mTextSize;
                mTextMesh.text = value;
                UpdateTextAlign();
            }
            mText = value;
        }
    }

    public Font Font
    {
        get
        {
            return mFont;
        }
        // Takes effect at once only on a live TextMesh. UpdateText uses the stored font to pick
        // the text material, so the material changes only when the text object is re-created.
        set
        {
            if (mTextMesh != null)
            {
                mTextMesh.font = value;
                UpdateTextAlign();
            }
            mFont = value;
        }
    }

    public string FontName
    {
        get
        {
            // Returns the first name in the font's name list, or null when no font is set.
            return mFont != null ? mFont.fontNames[0] : null;
        }
        set
        {
            // Loads the font from Resources under "Fonts/". If the asset is missing or is not a
            // Font, the cast yields null.
            Font = Resources.Load("Fonts/" + value) as Font;
        }
    }

    public FontStyle FontStyle
    {
        get
        {
            // Reads from the live TextMesh when one exists and from the cached value otherwise.
            return mTextMesh != null ? mTextMesh.fontStyle : mFontStyle;
        }
        set
        {
            if (mTextMesh != null)
            {
                mTextMesh.fontStyle = value;
            }
            mFontStyle = value;
        }
    }

    public float TextSize
    {
        get
        {
            return mTextSize;
        }
        set
        {
            // Assigns the text again after changing characterSize, so the mesh is rebuilt with the
            // new size.
            if (mTextMesh != null)
            {
                mTextMesh.characterSize = value;
                mTextMesh.text = mText;
            }
            mTextSize = value;
        }
    }

    public Color TextColor
    {
        get
        {
            return mTextColor;
        }
        set
        {
            // Sets the colour on the text renderer's material instance. The value is cached for
            // UpdateText when the text object is re-created.
            if (mTextRenderer != null)
            {
                mTextRenderer.material.color = value;
            }
            mTextColor = value;
        }
    }

    public object UserData { get; set; }

    /// <summary>
    /// Sets size of NineRect using its text and parent scale. Size of text must be
    /// setted manually then using this by calling method Start() which requires
    /// cyclicaly cause loop in Start() call of this.
    /// Therefore we should not set text before this call.
    /// </summary>
    /// <param name="width">use width of text</param>
    /// <param name="height">use height of text</param>
    /// <param name="parentScale">also use parent scale</param>
    public void SetSizeByContent(bool width, bool height, Vector3 parentScale)
    {
        // Without a text region there is no text object to measure, so the size stays unchanged.
        // With a region, mTextRenderer must already exist, which means Start must have run.
        if (!mSkin.TextRegion.HasValue)
        {
            return;
        }

        if (width)
        {
            // Keeps the skin's margin around its text region and swaps in the measured text width.
            // Renderer bounds are in world units, so they are divided by the parent scale.
            // Example: skin width 64, region width 40, text 120 wide under scale 2 gives 64 - 40 +
            // 60 = 84.
            mSize.Width = Mathf.RoundToInt(mSkin.Size.Width - mSkin.TextRegion.Value.Width +
                                           mTextRenderer.bounds.size.x / parentScale.x);
        }
        if (height)
        {
            mSize.Height = Mathf.RoundToInt(mSkin.Size.Height - mSkin.TextRegion.Value.Height +
                                            mTextRenderer.bounds.size.y / parentScale.y);
        }
        if (width || height)
        {
            // Assigning through the property, not just the field, is what triggers UpdateGeometry.
            Size = mSize;
        }
    }

    /// <summary>
    /// Gets of sets horizontal alignment of text.
    /// </summary>
    public HorizontalAlignment TextHorizontalAlignment
    {
        get
        {
            return mHorz;
        }

        set
        {
            mHorz = value;
            UpdateTextAlign();
        }
    }

    /// <summary>
    /// Gets of sets vertical alignment of text.
    /// </summary>
    public VerticalAlignment TextVerticalAlignment
    {
        get
        {
            return mVert;
        }

        set
        {
            mVert = value;
            UpdateTextAlign();
        }
    }

    /// <summary>
    /// Sets size of NineRect using its text. Size of text must be
    /// setted manually then using this by calling method Start() which requires
    /// cyclicaly cause loop in Start() call of this.
    /// Therefore we should not set text before this call.
    /// </summary>
    /// <param name="width">use width of text</param>
    /// <param name="height">use height of text</param>
    public void SetSizeByContent(bool width, bool height)
    {
        if (!mSkin.TextRegion.HasValue)
        {
            return;
        }

        if (width)
        {
            // Same margin rule as the scaled overload, but without a parent scale. A skin 64 wide
            // with a 40-wide region and 100-wide text gives 124.
            mSize.Width = Mathf.RoundToInt(
                mSkin.Size.Width - mSkin.TextRegion.Value.Width + mTextRenderer.bounds.size.x);
        }
        if (height)
        {
            mSize.Height = Mathf.RoundToInt(
                mSkin.Size.Height - mSkin.TextRegion.Value.Height + mTextRenderer.bounds.size.y);
        }
        if (width || height)
        {
            Size = mSize;
        }
    }

    /// <summary>
    /// Sets wrapped text if it does not fit to text's region width.
    /// </summary>
    /// <param name="text">The text to set</param>
    public void SetWrappedText(string text)
    {
        // Greedy word wrap. Each next word is tried on the current line by writing the trial
        // string into the TextMesh and measuring the renderer bounds against the effective text
        // region width. This needs the text object to exist.
        IntRect textRect = GetEffectiveTextRegion();
        string textWrapped = string.Empty;
        if (!string.IsNullOrEmpty(text))
        {
            // Splits only on single spaces, so repeated spaces produce empty words. A word wider
            // than the region is not broken; it stays on its own line.
            string[] words = text.Split(' ');
            string temp = words[0];
            for (int i = 1; i < words.Length; ++i)
            {
                mTextMesh.text = temp + ' ' + words[i];
                if (mTextRenderer.bounds.size.x <= textRect.Width)
                {
                    temp = temp + " " + words[i];
                }
                else
                {
                    // The first finished line is added without a leading newline, and later lines
                    // are joined with "\n". Example: "a b c" where "a b" fits and "a b c" does not
                    // gives "a b\nc".
                    textWrapped += string.IsNullOrEmpty(textWrapped) ? temp : "\n" + temp;
                    temp = words[i];
                }
            }

            if (string.IsNullOrEmpty(textWrapped))
            {
                textWrapped = temp;
            }
            else
            {
                textWrapped = textWrapped + '\n' + temp;
            }
        }

        // The loop leaves the last trial string in the TextMesh; this assignment replaces it with
        // the result. Null or empty input clears the text.
        Text = textWrapped;
    }

    /// <summary>
    /// Public and guarded so it can be called early, for instance before SetSizeByContent, which
    /// needs the text object. Unity's own later call then does nothing.
    /// </summary>
    public void Start()
    {
        if (!mStartWasCalled)
        {
            // Runs while mStartWasCalled is still false, so properties set by a subclass only
            // store values, and the single UpdateGeometry below builds the mesh.
            StartOverride();
            
            mStartWasCalled = true;
            UpdateGeometry();

            // A font set before Start is kept; otherwise a default font is loaded from Resources.
            if (mFont == null)
            {
                FontName = "PFDinDisplayPro-Regular";
            }
            // Creates the text object last, after the font is known, because UpdateText takes the
            // text material from mFont.
            UpdateText();
        }
    }

    protected virtual void StartOverride()
    {
    }

    /// <summary>
    /// Runs before Start, so the mesh exists by the time UpdateGeometry's null check is reached.
    /// </summary>
    private void Awake()
    {
        mMeshFilter.mesh = mMesh = new Mesh();
        mTouchScale = Vector3.one;
    }

    private void UpdateTextCrop()
    {
        if (mTextRenderer != null)
        {
            // The shader clip rect is expressed in the text object's local space, so the text
            // object's offset is subtracted from the region edges.
            Vector3 shift = mTextObject.transform.localPosition;
            IntRect rect = GetEffectiveTextRegion();
            // Packed as (left, top, right, bottom) with y negated. Example: region (10, 5, 80, 20)
            // with the text at (10, -5) gives (0, 0, 80, -20).
            Vector4 packedRect = new Vector4(rect.X - shift.x, -rect.Y - shift.y,
                                             rect.X + rect.Width - shift.x, -rect.Y - rect.Height - shift.y);
            if (mCropRect.HasValue)
            {
                // Intersects the text region with the crop. Because y is negated, the inner top
                // edge is the smaller value and the inner bottom edge is the larger one, hence Min
                // and Max swap for y.
                Vector4 crop = new Vector4(Mathf.Max(packedRect.x, mCropRect.Value.X - shift.x),
                                           Mathf.Min(packedRect.y, -mCropRect.Value.Y - shift.y),
                                           Mathf.Min(packedRect.z, mCropRect.Value.X + mCropRect.Value.Width - shift.x),
                                           Mathf.Max(packedRect.w, -mCropRect.Value.Y - mCropRect.Value.Height - shift.y));
                // "_Rect" is read by the cropped text shader assigned in UpdateText.
                mTextRenderer.material.SetVector("_Rect", crop);
            }
            else
            {
                mTextRenderer.material.SetVector("_Rect", packedRect);
            }
        }
    }

    private void OnDestroy()
    {
        // Runs before the components are destroyed, so subclass cleanup can still reach them.
        DestroyOverride();

        // Only an owned material copy is destroyed; the shared skin material is left alone.
        if (mHasOwnMaterial)
        {
            Destroy(mRenderer.sharedMaterial);
        }
        Destroy(mCollider);
        Destroy(mRenderer);
        Destroy(mMeshFilter);
        Destroy(mMesh);
        mHolder = null;
    }

    protected virtual void DestroyOverride()
    {
    }

    protected void UpdateGeometry()
    {
        // Returns before Awake has made the mesh, or if the renderer reference is missing, and
        // (below) until Start has run.
        if (mMesh == null || mRenderer == null)
        {
            return;
        }
        if (!mStartWasCalled)
        {
            return;
        }

        if (mCropRect.HasValue)
        {
            mMesh.vertices = CreateCroppedVertices();
            mMesh.uv = CreateCroppedTexcoords();
        }
        else
        {
            mMesh.vertices = CreateSimpleVertices();
            mMesh.uv = CreateSimpleTexcoords();
        }

        // The 16 vertices form 4 rows of 4, with index = row * 4 + column. Each of the 9 cells
        // takes two triangles, 54 indices in total, and the order matches both vertex builders.
        mMesh.triangles = new[]
                              {
                                  // L1
                                  0, 5, 4, 0, 1, 5, 1, 6, 5, 1, 2, 6, 2, 7, 6, 2, 3, 7,
                                  // L2
                                  4, 9, 8, 4, 5, 9, 5, 10, 9, 5, 6, 10, 6, 11, 10, 6, 7, 11,
                                  // L3
                                  8, 13, 12, 8, 9, 13, 9, 14, 13, 9, 10, 14, 10, 15, 14, 10, 11, 15
                              };
        // Bounds are recalculated because the collider size below is taken from them.
        mMesh.RecalculateBounds();
        mMesh.RecalculateNormals();
        mRenderer.enabled = mIsVisible && mIsBackgroundVisible;

        if (mTextRenderer != null)
        {
            mTextRenderer.enabled = mIsVisible;
        }

        // A cropped mesh has smaller bounds, so the collider shrinks with it. TouchScale then
        // enlarges or shrinks the hit area.
        Vector3 scaledSize = mMesh.bounds.size;
        scaledSize.Scale(mTouchScale);
        mCollider.size = scaledSize;
        mCollider.enabled = mIsNeedMouse && mIsVisible;

        if (mCropRect.HasValue)
        {
            // Centres the collider on the crop rect, or on the full rect, with y negated. A 100x40
            // widget without a crop gets the centre (50, -20, 0).
            mCollider.center = new Vector3(
                mCropRect.Value.X + mCropRect.Value.Width / 2.0f, -mCropRect.Value.Y - mCropRect.Value.Height / 2.0f, 0.0f);
        }
        else
        {
            mCollider.center = new Vector3(mSize.Width / 2.0f, -mSize.Height / 2.0f, 0.0f);
        }

        // The effective text region depends on Size, so the text is re-aligned on every rebuild.
        UpdateTextAlign();
    }

    /// <summary>
    /// Updates text of NineRect after call method Start()
    /// </summary>
    private void UpdateText()
    {
        if (mTextObject != null)
        {
            // DestroyImmediate removes the old text object at once, before the replacement is
            // created under the same holder.
            DestroyImmediate(mTextObject);
            mTextObject = null;
            mTextRenderer = null;
        }
        // A text object is made only when the skin has a text region and a holder exists.
        // Otherwise the text settings stay cached in fields only.
        if (mSkin.TextRegion.HasValue && mHolder != null)
        {
            mTextObject = new GameObject();
            mTextObject.layer = mHolder.layer;
            mTextObject.name = string.Format("{0}.TextRegion", GetType().Name);
            mTextObject.SetParent(mHolder, true);

            mTextMesh = mTextObject.AddComponent<TextMesh>();
            mTextMesh.text = mText;
            mTextMesh.font = mFont;
            mTextMesh.characterSize = mTextSize;
            mTextMesh.fontStyle = mFontStyle;
            // UpperLeft is only a starting anchor; UpdateTextAlign at the end sets the real anchor
            // and position.
            mTextMesh.anchor = TextAnchor.UpperLeft;
            mTextMesh.lineSpacing = 0.8f;
            mTextRenderer = mTextObject.GetComponent<Renderer>() as MeshRenderer;
            mTextRenderer.enabled = mIsVisible;

            if (mFont != null)
            {
                // Reading .material after the assignment works on this renderer's own instance, so
                // the shader swap and colour do not touch the font's material.
                mTextRenderer.material = mFont.material;
                mTextRenderer.material.shader = Shader.Find("NineRect/TransparentCroppedText");
                mTextRenderer.material.color = mTextColor;
            }

            UpdateTextAlign();
        }
    }

    /// <summary>
    /// Recalculates anchor and alignment of text after changes in region of text or text alignment.
    /// </summary>
    private void UpdateTextAlign()
    {
        // With no text object there is nothing to place; alignment values stay stored for the next
        // UpdateText.
        if (mTextObject == null)
        {
            return;
        }

        IntRect rect = GetEffectiveTextRegion();
        // Picks one of nine anchor points inside the effective text region and matches the
        // TextMesh anchor to it. Example: region (10, 5, 80, 20), centred both ways, puts the text
        // at (50, -15, -1). The z of -1 offsets the text from the background mesh, which lies at z
        // 0.
        switch (mVert)
        {
            case VerticalAlignment.Top:
                switch (mHorz)
                {
                    case HorizontalAlignment.Left:
                        mTextMesh.anchor = TextAnchor.UpperLeft;
                        mTextMesh.alignment = TextAlignment.Left;
                        mTextObject.transform.localPosition = new Vector3(rect.X, -rect.Y, -1.0f);
                        break;
                    case HorizontalAlignment.Right:
                        mTextMesh.anchor = TextAnchor.UpperRight;
                        mTextMesh.alignment = TextAlignment.Right;
                        mTextObject.transform.localPosition = new Vector3(rect.X + rect.Width, -rect.Y, -1.0f);
                        break;
                    case HorizontalAlignment.Center:
                        mTextMesh.anchor = TextAnchor.UpperCenter;
                        mTextMesh.alignment = TextAlignment.Center;
                        mTextObject.transform.localPosition = new Vector3(rect.X + rect.Width / 2, -rect.Y, -1.0f);
                        break;
                }
                break;
            case VerticalAlignment.Bottom:
                switch (mHorz)
                {
                    case HorizontalAlignment.Left:
                        mTextMesh.anchor = TextAnchor.LowerLeft;
                        mTextMesh.alignment = TextAlignment.Left;
                        mTextObject.transform.localPosition = new Vector3(rect.X, -rect.Y- rect.Height, -1.0f);
                        break;
                    case HorizontalAlignment.Right:
                        mTextMesh.anchor = TextAnchor.LowerRight;
                        mTextMesh.alignment = TextAlignment.Right;
                        mTextObject.transform.localPosition = new Vector3(rect.X + rect.Width, -rect.Y - rect.Height, -1.0f);
                        break;
                    case HorizontalAlignment.Center:
                        mTextMesh.anchor = TextAnchor.LowerCenter;
                        mTextMesh.alignment = TextAlignment.Center;
                        mTextObject.transform.localPosition = new Vector3(rect.X + rect.Width / 2, -rect.Y - rect.Height, -1.0f);
                        break;
                }
                break;
            case VerticalAlignment.Center:
                switch (mHorz)
                {
                    case HorizontalAlignment.Left:
                        mTextMesh.anchor = TextAnchor.MiddleLeft;
                        mTextMesh.alignment = TextAlignment.Left;
                        mTextObject.transform.localPosition = new Vector3(rect.X, -rect.Y - rect.Height / 2, -1.0f);
                        break;
                    case HorizontalAlignment.Right:
                        mTextMesh.anchor = TextAnchor.MiddleRight;
                        mTextMesh.alignment = TextAlignment.Right;
                        mTextObject.transform.localPosition = new Vector3(rect.X + rect.Width, -rect.Y - rect.Height / 2, -1.0f);
                        break;
                    case HorizontalAlignment.Center:
                        mTextMesh.anchor = TextAnchor.MiddleCenter;
                        mTextMesh.alignment = TextAlignment.Center;
                        mTextObject.transform.localPosition = new Vector3(rect.X + rect.Width / 2, -rect.Y - rect.Height / 2, -1.0f);
                        break;
                }
                break;
        }

        // The crop rect is stored relative to the text object's position, so it must be recomputed
        // after every move.
        UpdateTextCrop();
    }

    private Vector3[] CreateSimpleVertices()
    {
        // Columns are the outer left edge, the left border, the right border and the outer right
        // edge. Rows run downward as negative y. With BorderMultiplier 1, a 100x40 widget with
        // borders of 10 and 8 gives x = 0, 10, 90, 100 and y = 0, -8, -32, -40.
        float x0 = 0;
        float x1 = mSkin.Left * NineUI.BorderMultiplier;
        float x2 = mSize.Width - mSkin.Right * NineUI.BorderMultiplier;
        int x3 = mSize.Width;

        // Both of these simplify to 0 and to -Top times the multiplier; they are written relative
        // to the height.
        float y0 = mSize.Height - mSize.Height;
        float y1 = mSize.Height - mSkin.Top * NineUI.BorderMultiplier - mSize.Height;
        float y2 = mSkin.Bottom * NineUI.BorderMultiplier - mSize.Height;
        float y3 = -mSize.Height;

        return new[]
                   {
                       // L1
                       new Vector3(x0, y0, 0),
                       new Vector3(x1, y0, 0),
                       new Vector3(x2, y0, 0),
                       new Vector3(x3, y0, 0),
                       // L2
                       new Vector3(x0, y1, 0),
                       new Vector3(x1, y1, 0),
                       new Vector3(x2, y1, 0),
                       new Vector3(x3, y1, 0),
                       // L3
                       new Vector3(x0, y2, 0),
                       new Vector3(x1, y2, 0),
                       new Vector3(x2, y2, 0),
                       new Vector3(x3, y2, 0),
                       // L4
                       new Vector3(x0, y3, 0),
                       new Vector3(x1, y3, 0),
                       new Vector3(x2, y3, 0),
                       new Vector3(x3, y3, 0)
                   };
    }

    private Vector3[] CreateCroppedVertices()
    {
        // Works in y-up space measured from the bottom edge. sourceY0 is the crop's top and
        // sourceY1 its bottom, so each grid line can be clamped into the crop range before being
        // shifted down by the height.
        IntRect rect = mCropRect.Value;

        float sourceY0 = mSize.Height - rect.Y;
        float sourceY1 = mSize.Height - rect.Y - rect.Height;
        float sourceX0 = rect.X;
        float sourceX1 = rect.X + rect.Width;

        // Clamping moves grid lines outside the crop onto its edge, so those cells shrink to zero
        // area. Example: size 100, borders 10, crop x from 0 to 50 gives columns 0, 10, 50, 50.
        float x0 = Mathf.Clamp(mSkin.Left * NineUI.BorderMultiplier, sourceX0, sourceX1);
        float x1 = Mathf.Clamp(mSize.Width - mSkin.Right * NineUI.BorderMultiplier, sourceX0, sourceX1);
        float x2 = Mathf.Clamp(0, sourceX0, sourceX1);
        float x3 = Mathf.Clamp(mSize.Width, sourceX0, sourceX1);
        float y0 = Mathf.Clamp(mSize.Height - mSkin.Top * NineUI.BorderMultiplier, sourceY1, sourceY0) - mSize.Height;
        float y1 = Mathf.Clamp(mSkin.Bottom * NineUI.BorderMultiplier, sourceY1, sourceY0) - mSize.Height;
        float y2 = Mathf.Clamp(mSize.Height, sourceY1, sourceY0) - mSize.Height;
        float y3 = Mathf.Clamp(0f, sourceY1, sourceY0) - mSize.Height;

        // x2 and y2 are the outer left and top lines here, so the vertex order matches the simple
        // builder and the shared triangle list.
        return new[]
                   {
                       new Vector3(x2, y2, 0),
                       new Vector3(x0, y2, 0),
                       new Vector3(x1, y2, 0),
                       new Vector3(x3, y2, 0),

                       new Vector3(x2, y0, 0),
                       new Vector3(x0, y0, 0),
                       new Vector3(x1, y0, 0),
                       new Vector3(x3, y0, 0),

                       new Vector3(x2, y1, 0),
                       new Vector3(x0, y1, 0),
                       new Vector3(x1, y1, 0),
                       new Vector3(x3, y1, 0),

                       new Vector3(x2, y3, 0),
                       new Vector3(x0, y3, 0),
                       new Vector3(x1, y3, 0),
                       new Vector3(x3, y3, 0)
                   };
    }

    private Vector2[] CreateSimpleTexcoords()
    {
        // Texture rect for the current state in pixels with y from the top. The 1 - v flip
        // converts to UV space, whose origin is at the bottom.
        IntRect skinRect = GetSkinRect();
        float x0 = skinRect.X * mCachedInverseTextureSize.x;
        float x1 = (skinRect.X + skinRect.Width) * mCachedInverseTextureSize.x;
        float y0 = 1 - skinRect.Y * mCachedInverseTextureSize.y;
        float y1 = 1 - (skinRect.Y + skinRect.Height) * mCachedInverseTextureSize.y;

        // The inner UV lines are inset by the unscaled skin borders, so the corner cells always
        // sample the same texture pixels. Example: texture 128 wide, rect X 0, width 32, left and
        // right borders 8 gives u = 0, 0.0625, 0.1875, 0.25.
        float u0 = (skinRect.X + Skin.Left) * mCachedInverseTextureSize.x;
        float u1 = (skinRect.X + skinRect.Width - Skin.Right) * mCachedInverseTextureSize.x;
        float v0 = 1 - (skinRect.Y + Skin.Top) * mCachedInverseTextureSize.y;
        float v1 = 1 - (skinRect.Y + skinRect.Height - Skin.Bottom) * mCachedInverseTextureSize.y;

        return new[]
                   {
                       new Vector2(x0, y0),
                       new Vector2(u0, y0),
                       new Vector2(u1, y0),
                       new Vector2(x1, y0),
                       new Vector2(x0, v0),
                       new Vector2(u0, v0),
                       new Vector2(u1, v0),
                       new Vector2(x1, v0),
                       new Vector2(x0, v1),
                       new Vector2(u0, v1),
                       new Vector2(u1, v1),
                       new Vector2(x1, v1),
                       new Vector2(x0, y1),
                       new Vector2(u0, y1),
                       new Vector2(u1, y1),
                       new Vector2(x1, y1)
                   };
    }

    private Vector2[] CreateCroppedTexcoords()
    {
        IntRect cropRect = mCropRect.Value;
        if (cropRect.Width == 0 || cropRect.Height == 0) // if texture has been destroyed size is zero.
        {
            return mMesh.uv;
        }

        // UVs here are kept with v growing downward until the flip at the end, so they line up
        // with the crop's top and bottom distances.
        IntRect rect = GetSkinRect();
        float x0 = rect.X * mCachedInverseTextureSize.x;
        float x1 = (rect.X + rect.Width) * mCachedInverseTextureSize.x;
        float y0 = rect.Y * mCachedInverseTextureSize.y;
        float y1 = (rect.Y + rect.Height) * mCachedInverseTextureSize.y;

        float u0 = (rect.X + Skin.Left) * mCachedInverseTextureSize.x;
        float u1 = (rect.X + rect.Width - Skin.Right) * mCachedInverseTextureSize.x;
        float v0 = (rect.Y + Skin.Top) * mCachedInverseTextureSize.y;
        float v1 = (rect.Y + rect.Height - Skin.Bottom) * mCachedInverseTextureSize.y;

        // Distances from each widget edge to the matching crop edge, in pixels.
        float cropLeft = cropRect.X;
        float cropRight = mSize.Width - cropRect.X - cropRect.Width;
        float cropTop = cropRect.Y;
        float cropBottom = mSize.Height - cropRect.Y - cropRect.Height;

        if (Skin.Left != 0)
        {
            // Moves the outer UV edge inward in proportion to how far the crop cuts into the
            // border. Mathf.Lerp clamps t to 0..1, so a cut of 0 keeps x0 and a cut as deep as the
            // border gives u0. Each Skin.* != 0 check avoids dividing by zero.
            x0 = Mathf.Lerp(u0, x0, (Skin.Left - cropLeft) / Skin.Left);
        }
        if (Skin.Right != 0)
        {
            x1 = Mathf.Lerp(u1, x1, (Skin.Right - cropRight) / Skin.Right);
        }
        // If the right-side cut reaches into the left border cell, the inner line is placed within
        // that border. Otherwise it slides across the stretched centre. Example: width 100,
        // borders 10, cropLeft 30 gives t = 20 / 80 = 0.25 from u0 toward u1.
        if (cropRight > mSize.Width - Skin.Left)
        {
            u0 = Mathf.Lerp(x0, u0, (mSize.Width - cropRight) / Skin.Left);
        }
        else
        {
            u0 = Mathf.Lerp(u0, u1, (cropLeft - Skin.Left) / (mSize.Width - Skin.Left - Skin.Right));
        }
        if (cropLeft > mSize.Width - Skin.Right)
        {
            u1 = Mathf.Lerp(x1, u1, (mSize.Width - cropLeft) / Skin.Right);
        }
        else
        {
            // This uses the u0 already adjusted above as its far end, so the order of these steps
            // matters.
            u1 = Mathf.Lerp(u1, u0, (cropRight - Skin.Right) / (mSize.Width - cropLeft - Skin.Right));
        }
        if (Skin.Top != 0)
        {
            y0 = Mathf.Lerp(v0, y0, (Skin.Top - cropTop) / Skin.Top);
        }
        if (Skin.Bottom != 0)
        {
            y1 = Mathf.Lerp(v1, y1, (Skin.Bottom - cropBottom) / Skin.Bottom);
        }
        if (cropBottom > mSize.Height - Skin.Top)
        {
            v0 = Mathf.Lerp(y0, v0, (mSize.Height - cropBottom) / Skin.Top);
        }
        else
        {
            v0 = Mathf.Lerp(v0, v1, (cropTop - Skin.Top) / (mSize.Height - Skin.Top - Skin.Bottom));
        }
        if (cropTop > mSize.Height - Skin.Bottom)
        {
            v1 = Mathf.Lerp(y1, v1, (mSize.Height - cropTop) / Skin.Bottom);
        }
        else
        {
            v1 = Mathf.Lerp(v1, v0, (cropBottom - Skin.Bottom) / (mSize.Height - cropTop - Skin.Bottom));
        }

        // Flip to bottom-origin UV space only after all interpolation has been done in top-down
        // space.
        y0 = 1 - y0;
        y1 = 1 - y1;
        v0 = 1 - v0;
        v1 = 1 - v1;

        return new[]
                   {
                       new Vector2(x0, y0),
                       new Vector2(u0, y0),
                       new Vector2(u1, y0),
                       new Vector2(x1, y0),
                       new Vector2(x0, v0),
                       new Vector2(u0, v0),
                       new Vector2(u1, v0),
                       new Vector2(x1, v0),
                       new Vector2(x0, v1),
                       new Vector2(u0, v1),
                       new Vector2(u1, v1),
                       new Vector2(x1, v1),
                       new Vector2(x0, y1),
                       new Vector2(u0, y1),
                       new Vector2(u1, y1),
                       new Vector2(x1, y1)
                   };
    }

    private IntRect GetSkinRect()
    {
        // The rect for the current state, using the fallback chain when the skin lacks that state.
        return GetFallbackRect(mState);
    }

    private IntRect GetFallbackRect(SkinState state)
    {
        // A state the skin defines is used directly. Otherwise Disabled, Hover, Pressed and
        // SelectedNormal fall back to Normal, and the other Selected states fall back through
        // SelectedNormal. Example: with neither SelectedHover nor SelectedNormal defined,
        // SelectedHover resolves to Normal.
        if (Skin.HasState(state))
        {
            return Skin.GetStateRect(state);
        }
        switch (state)
        {
            case SkinState.Disabled:
                return Skin.GetStateRect(SkinState.Normal);
            case SkinState.Normal:
                // Every fallback ends at Normal, so a skin without a Normal rect cannot be drawn.
                throw new InvalidOperationException("Normal state must be defined in skin");
            case SkinState.Hover:
                return Skin.GetStateRect(SkinState.Normal);
            case SkinState.Pressed:
                return Skin.GetStateRect(SkinState.Normal);
            case SkinState.SelectedDisabled:
                return GetFallbackRect(SkinState.SelectedNormal);
            case SkinState.SelectedNormal:
                return Skin.GetStateRect(SkinState.Normal);
            case SkinState.SelectedHover:
                return GetFallbackRect(SkinState.SelectedNormal);
            case SkinState.SelectedPressed:
                return GetFallbackRect(SkinState.SelectedNormal);
            default:
                throw new InvalidEnumArgumentException("Unknown skin state");
        }
    }

    private IntRect GetEffectiveTextRegion()
    {
        // The text region grows with the widget by keeping the skin's margins. Example: skin
        // 64x32, region (8, 6, 48, 20), size 200x40 gives (8, 6, 184, 28). Reading
        // TextRegion.Value throws when the skin has no text region.
        return new IntRect(mSkin.TextRegion.Value.X, mSkin.TextRegion.Value.Y,
                           mSize.Width - (mSkin.Size.Width - mSkin.TextRegion.Value.Width),
                           mSize.Height - (mSkin.Size.Height - mSkin.TextRegion.Value.Height));
    }

#region Temporary helpers
    /// <summary>
    /// Negates only y. It is its own inverse, which is why Position uses it in both the getter and
    /// the setter.
    /// </summary>
    public static Vector3 InvertY(Vector3 v)
    {
        return new Vector3(v.x, -v.y, v.z);
    }
#endregion
}
