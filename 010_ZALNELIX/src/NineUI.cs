using System.Reflection;
using UnityEngine;

/// <summary>
/// Factory of the NineUI widgets. Each widget is a GameObject holding a mesh filter, a mesh
/// renderer, a box collider and the NineRect (or NineButton) that builds its nine-slice mesh.
/// The widget sits at its parent's origin and hangs down from its top-left corner. Skins are
/// given by name (Skinner) or as descriptors; a null name means Skinner.DefaultSkin.
/// </summary>
public static class NineUI
{
    /// <summary>
    /// Scale of the skin borders on the mesh: 1 keeps one atlas pixel per unit.
    /// </summary>
    public static readonly float BorderMultiplier = 1f;

    public static NineRect CreateRect(IntSize size, string skin, GameObject parent)
    {
        return CreateRect(size, FindSkin(skin), parent);
    }

    public static NineRect CreateRect(IntSize size, SkinDescriptor skin, GameObject parent)
    {
        return Create<NineRect>(size, skin, parent);
    }

    /// <summary>
    /// A rect placed at position (Y down from the parent's origin) that takes pointer input only
    /// when needMouse is set.
    /// </summary>
    public static NineRect CreateImage(IntSize size, string skin, Vector3 position = default(Vector3), bool needMouse = false, GameObject parent = null)
    {
        return Place(Create<NineRect>(size, FindSkin(skin), parent), position, needMouse);
    }

    public static NineButton CreateImageButton(IntSize size, string skin, Vector3 position, bool needMouse, GameObject parent)
    {
        return Place(Create<NineButton>(size, FindSkin(skin), parent), position, needMouse);
    }

    /// <summary>
    /// Null when no skin has that name.
    /// </summary>
    public static NineButton CreateButton(IntSize size, string skin, GameObject parent)
    {
        SkinDescriptor descriptor = string.IsNullOrEmpty(skin) ? Skinner.DefaultSkin : Skinner.GetSkin(skin);
        return descriptor != null ? CreateButton(size, descriptor, parent) : null;
    }

    public static NineButton CreateButton(IntSize size, SkinDescriptor skin, GameObject parent)
    {
        return Create<NineButton>(size, skin, parent);
    }

    /// <summary>
    /// A text label: a default-skin rect without background or pointer input, its text aligned
    /// in the whole rect.
    /// </summary>
    public static NineRect CreateText(IntSize size, string text, Vector3 position, HorizontalAlignment horizontal,
                                      VerticalAlignment vertical, Color color, float textSize, GameObject parent)
    {
        NineRect rect = Place(Create<NineRect>(size, Skinner.DefaultSkin, parent), position, false);
        rect.IsBackgroundVisible = false;
        rect.TextHorizontalAlignment = horizontal;
        rect.TextVerticalAlignment = vertical;
        rect.TextColor = color;
        rect.TextSize = textSize;
        rect.Text = text;
        return rect;
    }

    /// <summary>
    /// A missing skin name gets the blank default skin, so the widget still lays out.
    /// </summary>
    private static SkinDescriptor FindSkin(string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return Skinner.DefaultSkin;
        }
        SkinDescriptor skin = Skinner.GetSkin(name);
        if (skin == null)
        {
            Debug.LogWarning(string.Format("NineUI: skin '{0}' not found, the default skin is used", name));
            return Skinner.DefaultSkin;
        }
        return skin;
    }

    private static T Place<T>(T rect, Vector3 position, bool needMouse) where T : NineRect
    {
        rect.Position = position;
        rect.IsNeedMouse = needMouse;
        return rect;
    }

    /// <summary>
    /// The object is built inactive so that the NineRect's serialized references (mesh filter,
    /// renderer, collider, holder, transform) are set before its Awake, as a prefab would have
    /// them, then activated. Its Start, which builds the mesh, runs before its first frame or
    /// when called.
    /// </summary>
    private static T Create<T>(IntSize size, SkinDescriptor skin, GameObject parent) where T : NineRect
    {
        var go = new GameObject(typeof(T).Name);
        go.SetActive(false);
        if (parent != null)
        {
            go.SetParent(parent, true);
        }

        var meshFilter = go.AddComponent<MeshFilter>();
        var meshRenderer = go.AddComponent<MeshRenderer>();
        var boxCollider = go.AddComponent<BoxCollider>();
        T rect = go.AddComponent<T>();
        SetSerializedField(rect, "mMeshFilter", meshFilter);
        SetSerializedField(rect, "mRenderer", meshRenderer);
        SetSerializedField(rect, "mCollider", boxCollider);
        SetSerializedField(rect, "mHolder", go);
        SetSerializedField(rect, "mTransform", go.transform);
        go.SetActive(true);
        if (rect is NineButton)
        {
            (rect as NineButton).ListenToInput();
        }

        rect.Skin = skin;
        rect.Size = size;
        return rect;
    }

    private static void SetSerializedField(NineRect rect, string name, object value)
    {
        typeof(NineRect).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(rect, value);
    }
}
