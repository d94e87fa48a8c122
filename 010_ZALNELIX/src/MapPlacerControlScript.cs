/*
 * Places a map marker at a coordinate parsed from the element's Geo string and lays out the child
 * views around it. OnSetupView adds the marker to the shared map and hooks clicks: body children
 * raise ItemClicked and movable (bar) children raise BarClicked, both with the element ID.
 * ArrangeOverride centres the body children, then stacks the movable children below the body, or
 * above it once IntersectionFound has flagged this placer, which also sets the neighbour placer's
 * children to Bottom. Command sends colour ranges, values and states to the first prism and title
 * children before the base handler runs, and OnDestroy unhooks the same colliders and takes the
 * marker off the map.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Platform.Scripts.Core;
using DaMap;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using UnityEngine;
using Command = evvoLin.Platform.Entity.Command;

/// <summary>
/// Элемент карты, маркер, указывающий на точку.
/// </summary>
public class MapPlacerControlScript : ControlElementView<MapPlacerControl>, IMapItem
{
    #region Fields

    /// <summary>
    /// Эталонный масштаб карты.
    /// </summary>
    protected static readonly float mReferenceZoom = 13f;
    /// <summary>
    /// Built from the first two numbers of Element.Geo; left at its default when Geo is missing or
    /// fails to parse.
    /// </summary>
    private GeoCoord mCoord;
    /// <summary>
    /// Marker returned by AddMarker; stays null if setup stopped before it was created, which makes
    /// OnDestroy skip removing it.
    /// </summary>
    private IMapMarker mLocatable;
    /// <summary>
    /// Set by IntersectionFound and never cleared in this class; when true, ArrangeOverride stacks
    /// movable children above the body instead of below.
    /// </summary>
    private bool mMoveChildrenUp;
    /// <summary>
    /// Last size passed to ArrangeOverride, kept so IntersectionFound can re-run the layout without
    /// a size from its caller.
    /// </summary>
    private Vector3 mActualSize;

    #endregion

    #region Events

    /// <summary>
    /// Событие: плейсер был уничтожен. (Нужно удаление плейсера из очереди.)
    /// </summary>
    public event MapItemDestroyedHandler MapItemDestroyed;

    /// <summary>
    /// Событие: клик по тулу.
    /// </summary>
    public event Action<string> ItemClicked;

    /// <summary>
    /// Событие: клик по полоске.
    /// </summary>
    public event Action<string> BarClicked;

    #endregion

    #region Properties

    /// <summary>
    /// Указатель на карте.
    /// </summary>
    public ILocatable Locatable
    {
        // Exposes the marker as ILocatable; null until OnSetupView has added it to the map.
        get { return mLocatable; }
    }

    /// <summary>
    /// Идентификатор, используемый для открепления плейсера при смежности.
    /// </summary>
    public string ID
    {
        get { return Element.ID; }
    }

    #endregion

    #region Methods

    protected override void OnSetupView(MapPlacerControl element)
    {
        // координаты
        string geo = Element.Geo;
        // Without Geo no marker is added and no click handlers are registered, so the placer does
        // not appear on the map.
        if (string.IsNullOrEmpty(geo))
        {
            Debug.LogError(string.Format("Geo Coordinate not set for {0}", Element.ID));
            return;
        }
        try
        {
            // Spaces are stripped before splitting and parsing uses the invariant culture, so
            // decimals need a dot: "1.5, 2.25" becomes 1.5 and 2.25. Values past the second are
            // parsed but not used.
            double[] coordComponents = (from str in geo.Replace(" ", string.Empty).Split(',')
                                        select double.Parse(str, CultureInfo.InvariantCulture)).ToArray();
            // A Geo with only one number, or a part that is not a number, throws here or above and
            // is logged by the catch below; no marker is added then.
            mCoord = new GeoCoord(coordComponents[0], coordComponents[1]);

            // указатель
            IMapMarker marker = MapControlScript.Instance.Map.AddMarker(mCoord, gameObject);
            marker.ScaleMode = MarkerScaleMode.ConstantWorld;
            marker.ReferenceZoom = mReferenceZoom;
            mLocatable = marker;

            // сигналы от туловища
            foreach (ElementView childView in Children.Where(c => !(c is IMapPlacerMovable)).Cast<ElementView>().Where(e => e.GetComponentInChildren<Collider>()))
            {
                InputMaster.Instance.AddPointClickEventHandler(childView.GetComponentInChildren<Collider>(), (c, a) => { RaiseItemClicked(); });
            }

            // сигналы от полоски
            foreach (ElementView childView in Children.OfType<IMapPlacerMovable>().Cast<ElementView>().Where(e => e.GetComponent<Collider>()))
            {
                // Movable children count only when the Collider is on their own GameObject, not on
                // a descendant, and a click on them raises BarClicked instead of ItemClicked.
                InputMaster.Instance.AddPointClickEventHandler(childView.GetComponent<Collider>(), (c, a) => { RaiseBarClicked(); });
            }
        }
        catch (Exception e)
        {
            // Logs the ID and the raw Geo string before the exception, so a bad coordinate can be
            // traced to its element.
            Debug.LogError(string.Format("{0} Geo: `{1}`", Element.ID, geo));
            Debug.LogException(e);
        }
    }

    /// <summary>
    /// Вызывает событие уничтожения плейсера.
    /// </summary>
    protected void RaiseItemDestroyed()
    {
        // Called from OnDestroy after the click handlers are removed and before the marker leaves
        // the map.
        if (MapItemDestroyed != null)
            MapItemDestroyed(this);
    }

    /// <summary>
    /// Вызывает событие клика по плейсеру.
    /// </summary>
    protected void RaiseItemClicked()
    {
        // Subscribers to both click events receive the element ID, not the view.
        if (ItemClicked != null)
            ItemClicked(this.ID);
    }

    /// <summary>
    /// Вызывает событие клика по полоске.
    /// </summary>
    protected void RaiseBarClicked()
    {
        if (BarClicked != null)
            BarClicked(this.ID);
    }

    /// <summary>
    /// Получить основной контейнер элемента карты.
    /// </summary>
    /// <returns>Основной контейнер элемента карты.</returns>
    public GameObject GetTargetGameObject()
    {
        // This is the same GameObject that OnSetupView passes to AddMarker.
        return gameObject;
    }

    /// <summary>
    /// Обработка пересечения с элементом карты.
    /// </summary>
    /// <param name="otherMapItem">Элемент карты, с которым есть пересечение.</param>
    public void IntersectionFound(IMapItem otherMapItem)
    {
        // Only this placer moves its bars up; the other item, if it is also a placer, keeps its
        // own flag and has its children set to Bottom.
        mMoveChildrenUp = true;
        this.SetArrangeMethod(MapArrangeMethod.Top);

        if (otherMapItem is MapPlacerControlScript)
        {
            (otherMapItem as MapPlacerControlScript).SetArrangeMethod(MapArrangeMethod.Bottom);
        }

        // Re-runs the layout with the stored size so the bars move above the body at once; the
        // other placer is not re-arranged here.
        ArrangeOverride(this.mActualSize);
    }

    /// <summary>
    /// Установка стэйта плейсера.
    /// </summary>
    /// <param name="state">состояние.</param>
    public void SetState(MapPointState state)
    {
        // Each IMapPlacerChild decides its own visibility from the state.
        foreach (var stateChild in Children.OfType<IMapPlacerChild>())
        {
            stateChild.SetState(state);
        }
        // Layout runs again because ArrangeOverride skips inactive children, so a state that hides
        // or shows a child changes the stacking.
        ArrangeOverride(ActualSize);
    }

    /// <summary>
    /// Выравнивание элементов плейсера.
    /// </summary>
    /// <param name="arrangeMethod">положение, в котором выравнивается элемент при смежности.</param>
    public void SetArrangeMethod(MapArrangeMethod arrangeMethod)
    {
        // Only IMapPlacerChild children are told; the ring, round bar and sectored ring marker
        // views ignore the call.
        foreach (var mapPlacerChild in Children.OfType<IMapPlacerChild>())
        {
            mapPlacerChild.SetArrangeMethod(arrangeMethod);
        }
    }

    /// <summary>
    /// Доп. инициализация вью. Используется для инициализации во вью данных, биндинг которых должен быть произведен после общей инициализации.
    /// </summary>
    public void SetupForMap()
    {
    }

    /// <summary>
    /// Получить дополнительный контейнер элемента карты.
    /// </summary>
    /// <returns>Дополнительный контейнер элемента карты.</returns>
    public GameObject GetAdditionalTargetGameObject()
    {
        // Placers have no additional container, so callers receive null.
        return null;
    }

    /// <summary>
    /// Explicit interface member that forwards IMapItem.Raise to the view's inherited Raise.
    /// </summary>
    void IMapItem.Raise(evvoLin.Platform.Entity.Event e)
    {
        Raise(e);
    }

    #region Layout

    protected override Vector3 ResolveSize(Vector3 baseSize)
    {
        // The element's Width, Height and Depth replace whatever base size the caller passes.
        return new Vector3(Element.Width, Element.Height, Element.Depth);
    }

    protected override void ArrangeOverride(Vector3 size)
    {
        // Inactive body children are left out unless LockMovableChildrenPosition is set, in which
        // case every body child is placed.
        var children = Children.Where(c => !(c is IMapPlacerMovable)).Cast<ElementView>().Where(c => c.gameObject.activeInHierarchy || Element.LockMovableChildrenPosition).ToList();
        foreach (var child in children)
        {
            var s = child.ActualSize;
            // Each body child is centred on the placer's origin in x and z and sits at y 0.
            child.Arrange(new Vector3(-s.x / 2, 0, -s.z / 2), s);
        }
        // Mesh bounds of the placed body children are merged into one box, whose corners are then
        // taken into local space for the stacking below.
        var bounds = children.Select(c => c.gameObject.GetMeshBoundsPrecisely()).ToList();
        var composedChildrenBounds = StaticHelpers.EncapsulateBounds(bounds);

        var bodyBoundsMin = transform.InverseTransformPoint(composedChildrenBounds.min); // min
        var bodyBoundsMax = transform.InverseTransformPoint(composedChildrenBounds.max); // max

        float middle = 0;
        // Movable children follow the same active/lock rule, except a title child is always
        // included.
        var childrenMov = Children.Where(c => c is IMapPlacerMovable).Cast<ElementView>().Where(c => c.gameObject.activeInHierarchy || Element.LockMovableChildrenPosition || c is MapTitleControlScript).ToList();
        // Reversing keeps the same z order in both directions: with A (depth 1) before B (depth
        // 2), the downward stack puts A at min-1 and B at min-3; the upward one, reversed, puts B
        // at max and A at max+2, so A stays above B.
        if (mMoveChildrenUp)
            childrenMov.Reverse();
        foreach (var child in childrenMov)
        {
            var s = child.ActualSize;
            var xx = -s.x / 2;
            // middle is the depth already taken by earlier movable children, so each one starts
            // where the previous one ended.
            var yy = mMoveChildrenUp ? bodyBoundsMax.z + middle : bodyBoundsMin.z - middle - s.z;
            child.Arrange(new Vector3(xx, 0, yy), s);
            middle += s.z;
        }

        mActualSize = size;
    }

    public override void Command(Command command)
    {
        // Only the first prism and the first title child receive command results.
        var prism = (PrismControlScript)Children.FirstOrDefault(arg => arg is PrismControlScript);
        var title = (MapTitleControlScript)Children.FirstOrDefault(arg => arg is MapTitleControlScript);

        switch (command.Name)
        {
            case "setcolorrange":
            {
                var param = command.Params.FirstOrDefault(x => x.Key == "ColorRange");
                // A prism and a non-empty ColorRange are required; without a prism the title is
                // not updated either.
                if (prism == null || param == null || string.IsNullOrEmpty(param.Value)) break;
                var subStrs = param.Value.Split(',');
                int bound;
                // The bounds the loops below read must all be integers; one that is not, such as
                // "10.5" or the blank in "10,,20", leaves every range as it was.
                if (subStrs.Take(Math.Max(prism.Element.RangeColorItems.Count, title != null ? title.Element.RangeVisibleItems.Count : 0)).Any(s => !int.TryParse(s, out bound))) break;
                // The list is copied, but the range objects are shared, so prism.Element's items
                // are changed before SetRanges is called.
                var newRanges = new List<RangeColorItem>(prism.Element.RangeColorItems);

                // Each range starts where the previous one ended, the first at 0: with three
                // ranges and "10,20" they become 0–10, 10–20, and 20 up to the third range's old
                // end. Numbers past the range count are ignored.
                float from = 0;
                var rangeStrIndex = 0;

                foreach (var newRange in newRanges)
                {
                    if (rangeStrIndex >= subStrs.Length)
                    {
                        newRange.From = from;
                        continue;
                    }

                    newRange.From = from;

                    var ceil = int.Parse(subStrs[rangeStrIndex]);
                    newRange.To = ceil;
                    from = ceil;
                    rangeStrIndex++;
                }
                prism.SetRanges(newRanges);

                if (title != null)
                {
                    // The visible ranges are filled the same way from the same numbers, with from
                    // reset to 0.
                    var newVisibleRanges = new List<RangeBooleanItem>(title.Element.RangeVisibleItems);

                    from = 0;
                    rangeStrIndex = 0;

                    foreach (var newRange in newVisibleRanges)
                    {
                        if (rangeStrIndex >= subStrs.Length)
                        {
                            newRange.From = from;
                            continue;
                        }

                        newRange.From = from;

                        var ceil = int.Parse(subStrs[rangeStrIndex]);
                        newRange.To = ceil;
                        from = ceil;
                        rangeStrIndex++;
                    }
                    title.SetRanges(newVisibleRanges);
                }
                break;
            }
            case "setvalue":
            {
                var param = command.Params.FirstOrDefault(x => x.Key == "Value");
                float paramFloat;
                // NumberStyles.Number with the invariant culture accepts a sign, a dot decimal and
                // comma group separators; a missing prism or an unparsable value skips both the
                // prism and the title.
                if (prism == null || param == null || !float.TryParse(param.Value, NumberStyles.Number, CultureInfo.InvariantCulture, out paramFloat)) break;
                prism.SetValue(paramFloat);
                if (title != null)
                    title.SetValue(paramFloat);
                break;
            }
            case "setstate":
            {
                var param = command.Params.FirstOrDefault(x => x.Key == "State");
                // A missing State param changes nothing; a State with a null value passes a null
                // array to both children.
                if (param == null) break;
                string[] subs = null;
                if (param.Value != null)
                    subs = param.Value.Split(',');
                if (prism != null) prism.SetState(subs);
                if (title != null) title.SetState(subs);
                break;
            }
        }
        // The base handler runs for every command, whether handled above or not.
        base.Command(command);
    }

    private void OnDestroy()
    {
        // Same filters as OnSetupView, so each collider registered there is removed from
        // InputMaster.
        foreach (ElementView childView in Children.Where(c => !(c is IMapPlacerMovable)).Cast<ElementView>().Where(e => e.GetComponentInChildren<Collider>()))
        {
            InputMaster.Instance.RemovePointClickHandler(childView.GetComponentInChildren<Collider>());
        }
        foreach (ElementView childView in Children.OfType<IMapPlacerMovable>().Cast<ElementView>().Where(e => e.GetComponent<Collider>()))
        {
            InputMaster.Instance.RemovePointClickHandler(childView.GetComponent<Collider>());
        }
        RaiseItemDestroyed();
        // The map may already be gone, and mLocatable is null when setup stopped before adding the
        // marker.
        if (MapControlScript.Instance.Map != null && mLocatable != null)
            MapControlScript.Instance.Map.Remove(mLocatable);
    }
    #endregion

    #endregion
}
