using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

/// <summary>
/// Helpers the views call as extensions: scene building (parenting, layers, components), bounds
/// maths for layout and clipping (world, local and NineUI pixel spaces), and small collection,
/// string and entity conversions.
/// </summary>
public static partial class ExtensionHelpers
{
    #region Scene building

    /// <summary>
    /// Puts child under parent keeping the child's local position, rotation and scale, so values
    /// set before parenting (or a new object's identity) are taken relative to the parent. With
    /// moveToLayer the child and its subtree take the parent's layer; views added to their parent
    /// view keep their own.
    /// </summary>
    public static void SetParent(this GameObject child, GameObject parent, bool moveToLayer = true)
    {
        SetParent(child, parent != null ? parent.transform : null, moveToLayer);
    }

    public static void SetParent(this GameObject child, Transform parent, bool moveToLayer = true)
    {
        child.transform.SetParent(parent, false);
        if (moveToLayer && parent != null)
        {
            child.transform.MoveToLayer(parent.gameObject.layer);
        }
    }

    /// <summary>
    /// Sets the layer of the object and of everything below it.
    /// </summary>
    public static void MoveToLayer(this Transform root, int layer)
    {
        root.gameObject.layer = layer;
        for (int i = 0; i < root.childCount; i++)
        {
            root.GetChild(i).MoveToLayer(layer);
        }
    }

    public static void MoveToLayer(this Transform root, Transform layerOf)
    {
        root.MoveToLayer(layerOf.gameObject.layer);
    }

    public static void MoveToLayer(this Transform root, GameObject layerOf)
    {
        root.MoveToLayer(layerOf.layer);
    }

    public static void MoveToLayer(this Transform root, string layerName)
    {
        root.MoveToLayer(LayerMask.NameToLayer(layerName));
    }

    public static void MoveToLayer(this GameObject root, int layer)
    {
        root.transform.MoveToLayer(layer);
    }

    public static void MoveToLayer(this GameObject root, Transform layerOf)
    {
        root.transform.MoveToLayer(layerOf.gameObject.layer);
    }

    public static void MoveToLayer(this GameObject root, GameObject layerOf)
    {
        root.transform.MoveToLayer(layerOf.layer);
    }

    public static void MoveToLayer(this GameObject root, string layerName)
    {
        root.transform.MoveToLayer(LayerMask.NameToLayer(layerName));
    }

    public static T GetOrSetComponent<T>(this GameObject gameObject) where T : Component
    {
        T component = gameObject.GetComponent<T>();
        return component != null ? component : gameObject.AddComponent<T>();
    }

    /// <summary>
    /// The first T on the object itself or on its nearest ancestor, or null.
    /// </summary>
    public static T GetComponentInParents<T>(this Transform transform) where T : Component
    {
        for (Transform current = transform; current != null; current = current.parent)
        {
            T component = current.GetComponent<T>();
            if (component != null)
            {
                return component;
            }
        }
        return null;
    }

    #endregion

    #region Bounds

    /// <summary>
    /// World-space box around the renderers of the object and its active children; an object
    /// without renderers gives an empty box at its position.
    /// </summary>
    public static Bounds GetMeshBounds(this GameObject gameObject)
    {
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        if (renderers.Length == 0)
        {
            return new Bounds(gameObject.transform.position, Vector3.zero);
        }
        Bounds bounds = renderers[0].bounds;
        for (int i = 1; i < renderers.Length; i++)
        {
            bounds.Encapsulate(renderers[i].bounds);
        }
        return bounds;
    }

    /// <summary>
    /// World-space box around the mesh vertices themselves (tighter than the renderers' boxes
    /// for rotated meshes).
    /// </summary>
    public static Bounds GetMeshBoundsPrecisely(this GameObject gameObject)
    {
        Bounds? bounds = null;
        foreach (MeshFilter filter in gameObject.GetComponentsInChildren<MeshFilter>())
        {
            Mesh mesh = filter.sharedMesh;
            if (mesh == null)
            {
                continue;
            }
            Matrix4x4 toWorld = filter.transform.localToWorldMatrix;
            foreach (Vector3 vertex in mesh.vertices)
            {
                Vector3 point = toWorld.MultiplyPoint(vertex);
                if (bounds.HasValue)
                {
                    Bounds b = bounds.Value;
                    b.Encapsulate(point);
                    bounds = b;
                }
                else
                {
                    bounds = new Bounds(point, Vector3.zero);
                }
            }
        }
        return bounds ?? new Bounds(gameObject.transform.position, Vector3.zero);
    }

    /// <summary>
    /// Box in the object's local space around world-space bounds; null stays null.
    /// </summary>
    public static Bounds? BoundsToLocal(this GameObject gameObject, Bounds? worldBounds)
    {
        if (!worldBounds.HasValue)
        {
            return null;
        }
        return TransformCorners(worldBounds.Value, gameObject.transform.worldToLocalMatrix);
    }

    /// <summary>
    /// Bounds given in owner's local space, as a box in location's local space.
    /// </summary>
    public static Bounds? BoundsToLocal(this GameObject location, GameObject owner, Bounds ownerBounds)
    {
        return location.BoundsToLocal(owner.transform.TransformBounds(ownerBounds));
    }

    /// <summary>
    /// World-space box around bounds given in the transform's local space.
    /// </summary>
    public static Bounds TransformBounds(this Transform transform, Bounds localBounds)
    {
        return TransformCorners(localBounds, transform.localToWorldMatrix);
    }

    /// <summary>
    /// World-space crop bounds as a NineUI rectangle in the object's local space (X right, Y down
    /// from the object's origin), for NineRect.CropRect and text clipping; null stays null.
    /// </summary>
    public static IntRect? BoundsToRect(this GameObject gameObject, Bounds? worldBounds)
    {
        Bounds? local = gameObject.BoundsToLocal(worldBounds);
        if (!local.HasValue)
        {
            return null;
        }
        Vector3 min = local.Value.min;
        Vector3 max = local.Value.max;
        int left = Mathf.FloorToInt(min.x);
        int top = Mathf.FloorToInt(-max.y);
        return new IntRect(left, top, Mathf.CeilToInt(max.x) - left, Mathf.CeilToInt(-min.y) - top);
    }

    /// <summary>
    /// The common part of both boxes on the chosen axes; the other axes keep the first box. Boxes
    /// that do not overlap on an axis give zero size there.
    /// </summary>
    public static Bounds Intersect(this Bounds bounds, Bounds other, bool x = true, bool y = true, bool z = true)
    {
        Vector3 min = bounds.min;
        Vector3 max = bounds.max;
        bool[] axes = { x, y, z };
        for (int i = 0; i < 3; i++)
        {
            if (!axes[i])
            {
                continue;
            }
            min[i] = Mathf.Max(min[i], other.min[i]);
            max[i] = Mathf.Max(Mathf.Min(max[i], other.max[i]), min[i]);
        }
        var result = new Bounds();
        result.SetMinMax(min, max);
        return result;
    }

    /// <summary>
    /// Scales and moves the object so that its mesh bounds fit the given bounds of its parent's
    /// space. With keepProportions one scale (the smallest that fits every axis with extent) is
    /// used; otherwise only Stretch axes are scaled, each to fill. Each axis is then placed by its
    /// alignment: Bottom to the low side, Top to the high side, Center and Stretch to the centre.
    /// </summary>
    public static void AlignToBounds(this GameObject gameObject, Bounds bounds, bool keepProportions = true,
                                     AlignType horizontal = AlignType.Stretch, AlignType vertical = AlignType.Stretch,
                                     AlignType depth = AlignType.Stretch)
    {
        Transform transform = gameObject.transform;
        Matrix4x4 toParent = transform.parent != null ? transform.parent.worldToLocalMatrix : Matrix4x4.identity;
        Bounds current = TransformCorners(gameObject.GetMeshBounds(), toParent);
        AlignType[] alignment = { horizontal, vertical, depth };

        Vector3 factor = Vector3.one;
        float uniform = float.MaxValue;
        for (int i = 0; i < 3; i++)
        {
            if (current.size[i] <= Mathf.Epsilon)
            {
                continue;
            }
            float ratio = bounds.size[i] / current.size[i];
            uniform = Mathf.Min(uniform, ratio);
            if (!keepProportions && alignment[i] == AlignType.Stretch)
            {
                factor[i] = ratio;
            }
        }
        if (keepProportions && uniform != float.MaxValue)
        {
            factor = new Vector3(uniform, uniform, uniform);
        }

        // Scaling happens about the object's position, which is where its local origin lies.
        Vector3 position = transform.localPosition;
        transform.localScale = Vector3.Scale(transform.localScale, factor);
        Vector3 min = position + Vector3.Scale(current.min - position, factor);
        Vector3 max = position + Vector3.Scale(current.max - position, factor);

        Vector3 offset = Vector3.zero;
        for (int i = 0; i < 3; i++)
        {
            switch (alignment[i])
            {
                case AlignType.Bottom:
                    offset[i] = bounds.min[i] - min[i];
                    break;
                case AlignType.Top:
                    offset[i] = bounds.max[i] - max[i];
                    break;
                default:
                    offset[i] = bounds.center[i] - (min[i] + max[i]) * 0.5f;
                    break;
            }
        }
        transform.localPosition = position + offset;
    }

    public static void AlignToBounds(this NineRect rect, Bounds bounds, bool keepProportions = true,
                                     AlignType horizontal = AlignType.Stretch, AlignType vertical = AlignType.Stretch,
                                     AlignType depth = AlignType.Stretch)
    {
        rect.gameObject.AlignToBounds(bounds, keepProportions, horizontal, vertical, depth);
    }

    private static Bounds TransformCorners(Bounds bounds, Matrix4x4 matrix)
    {
        Vector3 min = bounds.min;
        Vector3 max = bounds.max;
        var result = new Bounds(matrix.MultiplyPoint(min), Vector3.zero);
        for (int i = 1; i < 8; i++)
        {
            result.Encapsulate(matrix.MultiplyPoint(new Vector3((i & 1) != 0 ? max.x : min.x,
                                                                (i & 2) != 0 ? max.y : min.y,
                                                                (i & 4) != 0 ? max.z : min.z)));
        }
        return result;
    }

    #endregion

    #region Collections

    public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
    {
        foreach (T item in items)
        {
            action(item);
        }
    }

    /// <summary>
    /// Calls the action with each item and its index.
    /// </summary>
    public static void ForEach<T>(this IEnumerable<T> items, Action<T, int> action)
    {
        int index = 0;
        foreach (T item in items)
        {
            action(item, index++);
        }
    }

    /// <summary>
    /// Calls the action on pairs taken in order, stopping at the end of the shorter sequence.
    /// </summary>
    public static void ZipDo<T1, T2>(this IEnumerable<T1> first, IEnumerable<T2> second, Action<T1, T2> action)
    {
        using (IEnumerator<T1> a = first.GetEnumerator())
        using (IEnumerator<T2> b = second.GetEnumerator())
        {
            while (a.MoveNext() && b.MoveNext())
            {
                action(a.Current, b.Current);
            }
        }
    }

    /// <summary>
    /// Zip whose selector also gets the pair's index.
    /// </summary>
    public static IEnumerable<TResult> Zip<T1, T2, TResult>(this IEnumerable<T1> first, IEnumerable<T2> second, Func<T1, T2, int, TResult> selector)
    {
        int index = 0;
        return first.Zip(second, (a, b) => selector(a, b, index++)).ToList();
    }

    /// <summary>
    /// Indices of the items in the order the comparison puts their (key, index) pairs; equal
    /// pairs keep their original order.
    /// </summary>
    public static IEnumerable<int> SortedIndices<T, TKey>(this IEnumerable<T> items, Func<T, TKey> key, Comparison<KeyValuePair<TKey, int>> comparison)
    {
        return items.Select((item, index) => new KeyValuePair<TKey, int>(key(item), index))
                    .OrderBy(pair => pair, Comparer<KeyValuePair<TKey, int>>.Create(comparison))
                    .Select(pair => pair.Value)
                    .ToList();
    }

    public static IEnumerable<int> FindIndices<T>(this IEnumerable<T> items, Func<T, bool> predicate)
    {
        return items.Select((item, index) => predicate(item) ? index : -1).Where(index => index >= 0).ToList();
    }

    public static List<int> FindIndicesList<T>(this IEnumerable<T> items, Func<T, bool> predicate)
    {
        return items.FindIndices(predicate).ToList();
    }

    #endregion

    #region Strings and entity values

    /// <summary>
    /// Layout texts write line breaks as the two characters backslash and n.
    /// </summary>
    public static string ReplaceNToNewLine(this string text)
    {
        return text != null ? text.Replace("\\n", "\n") : null;
    }

    public static string WithArgs(this string format, params object[] args)
    {
        return string.Format(format, args);
    }

    /// <summary>
    /// A percentage ("50" or "50%") as a fraction (0.5); text that is not a number gives 0.
    /// </summary>
    public static float PercentToOne(this string percent)
    {
        float value;
        return float.TryParse((percent ?? string.Empty).Trim().TrimEnd('%'), NumberStyles.Float, CultureInfo.InvariantCulture, out value)
            ? value * 0.01f
            : 0f;
    }

    /// <summary>
    /// Channels are 0-255.
    /// </summary>
    public static Color ToColor(this ColorARGB color)
    {
        return new Color(color.R / 255f, color.G / 255f, color.B / 255f, color.A / 255f);
    }

    /// <summary>
    /// Value of the action's first parameter with that key, or defaultValue when it has none.
    /// </summary>
    public static string GetParamValue(this EventHandlerAction action, string key, string defaultValue = null)
    {
        Param param = action.Params.FirstOrDefault(p => p.Key == key);
        return param != null ? param.Value : defaultValue;
    }

    public static HorizontalAlignment ToHorizontalAligment(this HorizontalAlign alignment)
    {
        switch (alignment)
        {
            case HorizontalAlign.Center:
                return HorizontalAlignment.Center;
            case HorizontalAlign.Right:
                return HorizontalAlignment.Right;
            default:
                return HorizontalAlignment.Left;
        }
    }

    public static VerticalAlignment ToVerticalAligment(this VerticalAlign alignment)
    {
        switch (alignment)
        {
            case VerticalAlign.Center:
                return VerticalAlignment.Center;
            case VerticalAlign.Bottom:
                return VerticalAlignment.Bottom;
            default:
                return VerticalAlignment.Top;
        }
    }

    #endregion
}
