using DaMap;
using evvoLin.Platform.Entity;
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Базовый класс для всех сущностей отображаемых элементы пользовательского интерфейса.
/// </summary>
/// <typeparam name="T">Тип элемента управления.</typeparam>
public class MapItemBaseControl<T> : ControlElementView<T>, IMapItem where T : Control
{
    /// <summary>
    /// Зум, с которого маркер отображается в натуральную величину.
    /// </summary>
    protected static readonly float mReferenceZoom = 13f;

    /// <summary>
    /// Отображаемый элемент, внешнее представление элемента.
    /// </summary>
    protected ILocatable mLocatable;
    /// <summary>
    /// Широта/долгота отображаемого MapItem (иконка/регион).
    /// </summary>
    protected GeoCoord mCoord;

    //
    // Summary:
    //     Возникает, когда MapItem уничтожено.
    public event MapItemDestroyedHandler MapItemDestroyed;

    //
    // Summary:
    //     Возникает, когда MapItem нажата.
    public event Action<string> ItemClicked;

    //
    // Summary:
    //     Возникает, когда MapItem нажата.
    public event Action<string> BarClicked;

    /// <summary>
    /// Позволяет получить GameObject у MapItem.
    /// </summary>
    /// <returns>Ответ на запрос.</returns>
    public virtual GameObject GetTargetGameObject()
    {
        return null;
    }

    /// <summary>
    /// Позволяет получить дополнительные GameObject, зачастую 
    /// не включённые в состав основного.
    /// </summary>
    /// <returns>Ответ на запрос.</returns>
    public virtual GameObject GetAdditionalTargetGameObject()
    {
        return null;
    }

    /// <summary>
    /// Позволяет отображать элемент в определённом месте конкретными размерами, 
    /// фиксируя его положение и направленность.
    /// </summary>
    public virtual ILocatable Locatable { get { return mLocatable; } }

    /// <summary>
    /// Вызывается при обнаружении пересечения.
    /// </summary>
    /// <param name="otherMapItem">Сравниваемый элемент.</param>
    public virtual void IntersectionFound(IMapItem otherMapItem)
    {
    }

    /// <summary>
    /// Установка состояния MapPointState.
    /// </summary>
    /// <param name="state">MapPointState.</param>
    public virtual void SetState(MapPointState state)
    {
    }

    public virtual string ID
    {
        // Assumes Parent is a MapItemControlScript. Any other parent throws InvalidCastException.
        get { return ((MapItemControlScript)Parent).Element.ID; }
    }

    /// <summary>
    /// Выполняется при добавлении элемента на карту.
    /// </summary>
    public virtual void SetupForMap()
    {
        string vGeo = GetParent<MapItemControlScript>(this).Element.Geo;

        if (string.IsNullOrEmpty(vGeo))
        {
            Debug.LogError(string.Format("Geo Coordinate not set for {0}", this.ID));
            return;
        }

        GameObject vTargetGameObject = GetTargetGameObject();
        GameObject vAdditionalTargetGameObject = GetAdditionalTargetGameObject();

        if (vTargetGameObject != null)
        {
            try
            {
                // A Geo value with fewer than two numbers or with bad numbers throws here, and the
                // error is logged below.
                double[] vCoord = (from str in vGeo.Replace(" ", string.Empty).Split(new char[] { ',' }) select double.Parse(str, System.Globalization.CultureInfo.InvariantCulture)).ToArray();
                
                this.mCoord = new GeoCoord(vCoord[0], vCoord[1]);
                IMapMarker marker = MapControlScript.Instance.Map.AddMarker(this.mCoord, vTargetGameObject);
                // ConstantWorld scaling with reference zoom 13 gives the marker its natural size
                // at zoom 13.
                marker.ScaleMode = MarkerScaleMode.ConstantWorld;
                marker.ReferenceZoom = MapItemBaseControl<T>.mReferenceZoom;
                mLocatable = marker;
                       

                InputMaster.Instance.AddPointClickEventHandler(vTargetGameObject.GetComponent<Collider>(), (cCol, aCol) => this.RaiseItemClicked());
                

                if (vAdditionalTargetGameObject != null)
                {
                    // The additional GameObject, such as a bar, raises BarClicked instead of
                    // ItemClicked.
                    InputMaster.Instance.AddPointClickEventHandler(vAdditionalTargetGameObject.GetComponent<Collider>(), (cCol, aCol) => this.RaiseBarClicked());
                }
            }
            catch (Exception vException)
            {
                Debug.LogError(string.Format("{0} Geo: `{1}`", this.ID, vGeo));
                Debug.LogException(vException);
            }
        }
    }

    protected void RaiseItemDestroyed()
    {
        if (this.MapItemDestroyed == null)
        {
            return;
        }
        this.MapItemDestroyed(this);
    }

    protected void RaiseItemClicked()
    {
        if (this.ItemClicked == null)
        {
            return;
        }
        this.ItemClicked(this.ID);
    }

    protected void RaiseBarClicked()
    {
        if (this.BarClicked == null)
        {
            return;
        }
        this.BarClicked(this.ID);
    }

    protected IMapMarker Marker
    {
        get
        {
            return this.mLocatable as IMapMarker;
        }
    }

    protected IMapPolygon Polygon
    {
        get
        {
            return this.mLocatable as IMapPolygon;
        }
    }

    /// <summary>
    /// Only markers are removed from the map. A polygon Locatable stays.
    /// </summary>
    protected void Clear()
    {
        if (this.Marker == null)
        {
            return;
        }
        MapControlScript.Instance.Map.Remove(this.Marker);
    }

    /// <summary>
    /// Уничтожение объекта.
    /// </summary>
    protected void OnDestroy()
    {
        // Telling the owner first unregisters this item before its marker is removed.
        RaiseItemDestroyed();
        Clear();
    }

    void IMapItem.Raise(evvoLin.Platform.Entity.Event e)
    {
        this.Raise(e);
    }
}
