/*
 * Builds and lays out a tree of Unity scene views that mirror model elements. Init binds a view to
 * an element, reads margin and relative size from a Control's transform and loads a style prefab;
 * Add and Delete attach children or tear down their subtree. Layout runs in two passes: Measure
 * resolves each view's size and recurses through MeasureOverride, then Arrange positions it from
 * margins and alignment, recurses through ArrangeOverride and finally calls the setup or update
 * hook. Subclasses change behaviour through the virtual hooks, and the generic subclass exposes
 * the element as a typed property.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using UnityEngine;
using Event = evvoLin.Platform.Entity.Event;
using Transform = evvoLin.Platform.Entity.Transform;

/// <summary>
/// Базовый класс для представления элементов на сцене
/// </summary>
public class ElementView : MonoBehaviour, IElementView
{

    /// <summary>
    /// Model element bound by the latest Init call; for a Control it supplies transform, style,
    /// visibility and the static flag.
    /// </summary>
    private IElement mElement;

    /// <summary>
    /// Margin as parsed from the Control's transform, before Measure resolves it against the
    /// available size into ActualMargin.
    /// </summary>
    private Thickness mMargin;

    /// <summary>
    /// Per-axis multiplier that ResolveSize applies to the available size, clamped to zero or more;
    /// non-Control elements use one on every axis.
    /// </summary>
    private Vector3 mRelativeSize;

    /// <summary>
    /// Number of Init calls; Arrange runs OnSetupView while it is 1 and OnUpdateView once the view
    /// has been re-initialised.
    /// </summary>
    private int mInitCount = 0;

    /// <summary>
    /// Children are expected to be ElementView instances, because Add, CropBounds, DestroySubtree
    /// and the layout overrides all cast them to that type.
    /// </summary>
    private List<IElementView> mChildren;

    protected Bounds? mCropBounds;

    /// <summary>
    /// Name of the last style requested, so repeated Init calls with the same style skip reloading
    /// the prefab.
    /// </summary>
    private string mCurrentFullStylename;

    public ElementView()
    {
        // Both margins start at zero, so a view that is measured before Init still gets a valid
        // FullSize.
        mMargin = new Thickness(0f, 0f, 0f, 0f);
        ActualMargin = new Thickness(0f, 0f, 0f, 0f);
        mChildren = new List<IElementView>();
    }

    //Memo: хак для обхода неинварианта C# - List<ElementView> не List<IElementView>
    IElementView IElementView.Parent
    {
        get
        {
            return Parent;
        }
    }

    public ElementView Parent { get; private set; }

    public virtual IEnumerable<IElementView> Children
    {
        get
        {
            return mChildren;
        }
    }

    public virtual bool Visibility
    {
        set
        {
            gameObject.SetActive(value);
        }
    }

    public IElement Element
    {
        get
        {
            return mElement;
        }
    }

    /// <summary>
    /// Size used for this view's own layout and for its children; it can exceed the resolved size
    /// when the view is scaled down to fit MinimumSize.
    /// </summary>
    public Vector3 ActualSize { get; private set; }

    /// <summary>
    /// Resolved size plus left/right and top/bottom margins; Arrange aligns this whole box inside
    /// the available space.
    /// </summary>
    public Vector3 FullSize { get; private set; }

    public Thickness ActualMargin { get; private set; }

    /// <summary>
    /// Минимальные размеры
    /// </summary>
    public virtual Vector3 MinimumSize
    {
        get
        {
            return Vector3.zero;
        }
    }

    /// <summary>
    /// Получает трансформ текущего элемента или null
    /// </summary>
    public Transform ControlTransform
    {
        get
        {
            return Element is Control ? ((Control)Element).Transform : null;
        }
    }

    public Bounds? CropBounds
    {
        get
        {
            return mCropBounds;
        }
        set
        {
            // The stored value is applied to this view first and then passed to every descendant,
            // so one assignment crops the whole subtree.
            mCropBounds = value;
            ApplyCrop(mCropBounds);

            foreach (ElementView child in Children)
            {
                child.CropBounds = value;
            }
        }
    }

    //Ссылка на корневой объект эффекта
    public GameObject StyleRoot { get; private set; }

    public void Init(IElement element)
    {
        // Counted before anything else so that a later Arrange can tell a first setup from a
        // re-initialisation.
        mInitCount++;

        mElement = element;

        var control = element as Control;

        if (control != null)
        {
            mMargin = Thickness.Parse(control.Transform.Margin);
            // Width, height and depth become relative factors, negatives clamped to zero; for
            // example width 0.5 on a base width of 800 resolves to 400.
            mRelativeSize = new Vector3(Mathf.Max(Thickness.GetVal(control.Transform.Width), 0), Mathf.Max(Thickness.GetVal(control.Transform.Height), 0),Mathf.Max(Thickness.GetVal(control.Transform.Depth),0));

            // Only Control elements carry a style name, so only they load a style prefab.
            ApplyStyle(control);
        }
        else
        {
            mMargin = new Thickness(0f, 0f, 0f, 0f);
            mRelativeSize = Vector3.one;
        }

        // Runs after the element, margin and style are in place, so subclasses can already read
        // them before any children are added.
        OnBeforeChildren();
    }

    public void Add(IElementView child)
    {
        mChildren.Add(child);
        var childView = child as ElementView;
        // Reparents the child's GameObject under this view's transform and then records the
        // logical parent, so the scene hierarchy and the Parent chain stay in step.
        childView.gameObject.SetParent(transform, false);
        childView.Parent = this;
    }

    public void Delete(IElementView child)
    {
        // Removed from the list before teardown, so layout passes no longer reach the child even
        // when it is only cached.
        mChildren.Remove(child);
        DestroySubtree(child as ElementView);
    }


    public void Config()
    {
        // Counterpart of OnBeforeChildren; it takes effect once the caller has finished adding
        // children.
        OnAfterChildren();
    }

    public void InvalidateChildren()
    {
        // Re-lays out the children inside this view's current ActualSize without measuring this
        // view again, so its own size and scale stay unchanged.
        MeasureOverride(ActualSize);
        ArrangeOverride(ActualSize);
    }

    public void Raise(Event e)
    {
        if (e != null)
        {
            // Null events are skipped; the rest are forwarded to the scene with this view as the
            // source.
            SceneScript.Instance.Raise(this, e);
        }
    }

    public void RaiseList(List<Event> le)
    {
        if (le != null)
        {
            foreach (var c in le)
            {
                Raise(c);
            }
        }
    }

    /// <summary>
    /// Измерить View
    /// </summary>
    /// <param name="baseSize">Доступный размер</param>
    public void Measure(Vector3 baseSize)
    {
        // Example: base (800,600,0) with relative (0.5,0.25,1) resolves to (400,150,0) for a
        // Control.
        var size = ResolveSize(baseSize);

        var min = MinimumSize;

        var smaller = size.x < min.x || size.y < min.y || size.z < min.z;

        if (smaller)
        {
            // Per-axis ratio of the resolved size to the minimum; the smallest ratio becomes one
            // uniform scale for all axes.
            var persentRelative = new Vector3(size.x / min.x, size.y / min.y, size.z / min.z);
            var persent = Mathf.Min(persentRelative.x, persentRelative.y, persentRelative.z);

            // Example: size (50,100,10) with minimum (100,100,10) gives ratios (0.5,1,1), so
            // ActualSize becomes (100,200,20) at scale 0.5, which keeps the rendered footprint at
            // (50,100,10) while the content is laid out at least at its minimum size.
            ActualSize = size / persent;

            var newScale = new Vector3(persent, persent, persent);


            // The scale is written only when it changes, so a layout pass that leaves it the same
            // does not touch the transform.
            if (transform.localScale != newScale)
            {
                transform.localScale = newScale;
            }
        }
        else
        {
            ActualSize = size;

            if (transform.localScale != Vector3.one)
            {
                transform.localScale = Vector3.one;
            }
        }

        // Margins are resolved against the available size by Thickness.Scale, and FullSize adds
        // them to the unscaled resolved size, not to ActualSize.
        ActualMargin = Thickness.Scale(mMargin, baseSize);
        FullSize = size + new Vector3(ActualMargin.Left + ActualMargin.Right, ActualMargin.Top + ActualMargin.Bottom, 0f);

        // Children are measured inside ActualSize, so under a scale-down they see the enlarged
        // size, not the resolved size.
        MeasureOverride(ActualSize);
    }

    /// <summary>
    /// Разместить View
    /// </summary>
    /// <param name="position">Позиция</param>
    /// <param name="availableSize">Доступный размер</param>
    public void Arrange(Vector3 position, Vector3 availableSize)
    {
        // Aligns FullSize, margins included, within the given space; the margin's left and bottom
        // are then added so the content sits inside its margin box.
        var alignment = ComputeAlignmentOffset(availableSize, FullSize, ControlTransform);

        transform.localPosition = new Vector3(ActualMargin.Left, ActualMargin.Bottom, 0f) + position + alignment;

        // A failure in the children's layout is logged and does not stop visibility or the setup
        // hooks for this view.
        try
        {
            ArrangeOverride(ActualSize);
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "\nStack:\n" + ex.StackTrace);
        }


        if (Element is Control)
        {
            // Visibility comes from the Control on every arrange pass and is set after the
            // children are laid out.
            Visibility = (Element as Control).Visible;
        }

        try
        {
            // The first Init leads to OnSetupView; any later Init makes the next Arrange call
            // OnUpdateView instead.
            if (mInitCount > 1)
            {
                OnUpdateView();
            }
            else
            {
                OnSetupView();
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "\nStack:\n" + ex.StackTrace);
        }
    }

    /// <summary>
    /// Uniform scale that fits currentSize into targetSize on x and y; example: current (200,100),
    /// target (100,100) gives 0.5 on all three axes. Z is ignored.
    /// </summary>
    public static Vector3 GetXYScaleRatio(Vector3 currentSize, Vector3 targetSize)
    {
        var ratio = Math.Min(targetSize.x / currentSize.x, targetSize.y / currentSize.y);
        return new Vector3(ratio, ratio, ratio);
    }

    public static ElementView GetRootView(ElementView child)
    {
        var res = child;
        // Follows Parent links until one is null, so the result is the topmost attached view, or
        // the argument itself when it has no parent.
        while (res.Parent != null)
        {
            res = res.Parent;
        }

        return res;
    }

    public static T GetParent<T>(ElementView child) where T : ElementView
    {
        var res = child;

        while (res != null)
        {
            // The search starts at the parent, so the child itself never matches; it returns null
            // when no ancestor is a T.
            res = res.Parent;
            if (res is T)
            {
                return (T)res;
            }
        }

        return null;
    }

    protected virtual void MeasureOverride(Vector3 availableSize)
    {
        foreach (ElementView child in mChildren)
        {
            child.Measure(availableSize);
        }
    }

    protected virtual void ArrangeOverride(Vector3 size)
    {
        foreach (ElementView child in mChildren)
        {
            // Every child is placed at the local origin with this view's ActualSize as its space,
            // so alignment and margins alone decide where it ends up.
            child.Arrange(Vector3.zero, ActualSize);
        }
    }

    /// <summary>
    /// Возвращает итоговый размер объекта исходя из базового размера и размера объекта по умолчанию
    /// </summary>
    /// <param name="baseSize">Доступный размер</param>
    /// <returns>Результирующий размер</returns>
    protected virtual Vector3 ResolveSize(Vector3 baseSize)
    {
        // Only Control elements scale the available size; others take it whole.
        if (ControlTransform != null)
        {
            return Vector3.Scale(baseSize, mRelativeSize);
        }

        return baseSize;
    }

    /// <summary>
    /// Функция вызывается перед добавлением дочерних объектов
    /// </summary>
    protected virtual void OnBeforeChildren()
    {
    }

    /// <summary>
    /// Функция вызывается после добавления дочерних объектов
    /// </summary>
    protected virtual void OnAfterChildren()
    {
    }

    /// <summary>
    /// Функция вызывается по завершению инициализации View
    /// </summary>
    protected virtual void OnSetupView()
    {
    }

    /// <summary>
    /// Функция вызывается по завершению перерасчета разметки View при обновлении
    /// </summary>
    protected virtual void OnUpdateView()
    {
        // Views with no separate update logic run their setup again after each re-layout that
        // follows a re-initialisation.
        OnSetupView();
    }

    protected virtual void OnStyleChanged()
    {
    }

    protected virtual void ApplyCrop(Bounds? bounds)
    {

    }

    /// <summary>
    /// Рассчитывает смещение размещения объекта в доступном размере исходя из его размеров и выравнивания
    /// </summary>
    /// <param name="availableSize">Доступный размер</param>
    /// <param name="inkSize">Размер объекта</param>
    /// <param name="transform">Выравнивание</param>
    /// <returns></returns>
    private Vector3 ComputeAlignmentOffset(Vector3 availableSize, Vector3 inkSize, Transform transform)
    {
        var res = new Vector3();

        // Without a transform the view aligns left, top and back.
        var halign = transform != null ? transform.HorizontalAlignment : HorizontalAlign.Left;
        var valign = transform != null ? transform.VerticalAlignment : VerticalAlign.Top;
        var dalign = transform != null ? transform.DepthAlignment : DepthAlign.Back;

        res.x = halign == HorizontalAlign.Center ? (availableSize.x - inkSize.x) * 0.5f : (halign != HorizontalAlign.Right ? 0f : availableSize.x - inkSize.x);
        // Y grows upward, so Top puts the box at the far end of the available height (available
        // minus box) and Bottom puts it at 0.
        res.y = valign == VerticalAlign.Center ? (availableSize.y - inkSize.y) * 0.5f : (valign != VerticalAlign.Bottom ? availableSize.y - inkSize.y : 0f);
        // Depth mirrors that: Back puts the box at available depth minus box depth, any other
        // value except Center puts it at 0.
        res.z = dalign == DepthAlign.Center ? (availableSize.z - inkSize.z) * 0.5f : (dalign != DepthAlign.Back ? 0f : availableSize.z - inkSize.z);

        return res;
    }

    /// <summary>
    /// Применяет стиль к элементу из ресурсов
    /// </summary>
    /// <param name="control">Элемент схемы</param>
    private void ApplyStyle(Control control)
    {
        // The name is the control's type name and its style, or "Default" when the style is empty;
        // a control of type Button with no style looks for "Styles/Button_Default".
        var fullStyleName = string.Format("{0}_{1}", control.GetType().Name.ToString(), string.IsNullOrEmpty(control.Style) ? "Default" : control.Style);

        if (mCurrentFullStylename == fullStyleName)
        {
            // With an unchanged style name the method returns before OnStyleChanged, so subclasses
            // are notified only when the name changes.
            return;
        }

        mCurrentFullStylename = fullStyleName;

        // A different style replaces the old prefab instance; it is destroyed before the new one
        // is loaded.
        if (StyleRoot != null && StyleRoot.name != fullStyleName)
        {
            Destroy(StyleRoot);
            StyleRoot = null;
        }

        if (!string.IsNullOrEmpty(fullStyleName))
        {
            var res = Resources.Load(string.Format("Styles/{0}", fullStyleName));

            if (res != null)
            {
                StyleRoot = Instantiate(res) as GameObject;
                StyleRoot.name = fullStyleName;
                StyleRoot.SetParent(gameObject, true);

                var script = StyleRoot.GetComponents<MonoBehaviour>().FirstOrDefault(e => e is IControlScriptStyle) as IControlScriptStyle;

                // A prefab without an IControlScriptStyle component is logged as an error but
                // stays instantiated as StyleRoot.
                if (script == null)
                {
                    Debug.LogError(string.Format("'{0}' is not valid style", fullStyleName));
                }

            }
            else if (!string.IsNullOrEmpty(control.Style))
            {
                Debug.LogWarning(string.Format("Style '{0}' does not exists", fullStyleName));
            }
        }

        OnStyleChanged();
    }

    /// <summary>
    /// Удаляет иерархию объекта со сцены
    /// </summary>
    /// <param name="root">Корневое представление</param>
    private static void DestroySubtree(ElementView root)
    {
        var staticElement = root.Element as Control;
        var isStatic = staticElement != null && staticElement.Static;

        // Depth-first, so descendants are cached or destroyed before their parent; a static node's
        // non-static children are still destroyed.
        foreach (ElementView child in root.mChildren)
        {
            DestroySubtree(child);
        }

        root.mChildren.Clear();

        if (isStatic)
        {
            // Static controls are hidden and moved under the scene's cache object instead of being
            // destroyed; non-static ones are unregistered from the scene before their GameObject
            // is destroyed.
            root.gameObject.transform.SetParent(SceneScript.Instance.Cache.transform, false);
            root.Visibility = false;
        }
        else
        {
            SceneScript.Instance.RemoveElement(root);
            Destroy(root.gameObject);
        }
    }
}

/// <summary>
/// Базовый класс для представления элементов на сцене с привязкой типа и поддержкой стилей
/// </summary>
/// <typeparam name="TBindingElement">Тип элемента модели</typeparam>
public abstract class ElementView<TBindingElement> : ElementView where TBindingElement : IElement
{
    protected ElementView()
    {

    }

    /// <summary>
    /// Элемент
    /// </summary>
    public new TBindingElement Element
    {
        get
        {
            return (TBindingElement)base.Element;
        }
    }

    /// <summary>
    /// Функция вызывается по завершению инициализации View
    /// </summary>
    protected sealed override void OnSetupView()
    {
        // Sealed so that first setup and every update (OnUpdateView calls OnSetupView) reach the
        // typed overload.
        OnSetupView(Element);
    }

    /// <summary>
    /// Функция вызывается по завершению инициализации View
    /// </summary>
    protected virtual void OnSetupView(TBindingElement element)
    {
    }
}
