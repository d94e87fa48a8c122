/*
 * Colours one district polygon and its border on the map from a display state and a zone index
 * read from the element's named state entries. OnSetupView picks the zone colour for the current
 * fact, SetState records the state pushed from outside, and the "level" command switches between
 * that recorded state and a District mode painted with the zone colour. RefreshState and SetState
 * both end in ChangeState, which does nothing until SetupForMap has resolved the polygon, so
 * Update keeps calling SetupForMap each frame until it succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using DaMap;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

/// <summary>
/// Map district
/// </summary>
public class MapDistrictControlScript : MapItemBaseControl<MapDistrictControl>
{
    /// <summary>
    /// Selected Color
    /// </summary>
    private Color SelectedColor = new Color(0f, 0f, 0f, 0.28627452f);
    /// <summary>
    /// Not selected Color
    /// </summary>
    private Color NotSelectedColor = new Color(0f, 0f, 0f, 0.5803922f);
    /// <summary>
    /// Color for deviation.
    /// By default, it's the same as color for not selected districts.
    /// </summary>
    private Color ZoneIndexColor = ZoneIndexColorMap[0];
    /// <summary>
    /// Color for selected districts boarders
    /// </summary>
    private Color SelectedBorderColor = new Color(0.4f, 0.49803922f, 0.58431375f);
    /// <summary>
    /// Color for not selected districts boarders
    /// </summary>
    private Color NotSelectedBorderColor = new Color(0.26666668f, 0.3254902f, 0.3882353f);
    
    /// <summary>
    /// Дополнительный параметр для позиции, отображаемой на карте
    /// </summary>
    private bool isParamEnabled;
    /// <summary>
    /// doc provision, queue or near
    /// </summary>
    private string mapFact = string.Empty;
    /// <summary>
    /// Границы на карте, если есть
    /// </summary>
    private IMapBorder mBorder;
    /// <summary>
    /// Отмаппленное состояние districts
    /// </summary>
    private MapPointState prevState = MapPointState.Default;
    /// <summary>
    /// Mapping color to deviation.
    /// </summary>
    private static readonly Dictionary<int,Color> ZoneIndexColorMap = new Dictionary<int, Color>
        {
            {0, new Color(0.5f, 0.5f, 0.5f, 0.5f)},
            {1, new Color(1f, 0.0f, 0.0f, 0.6f)},
            {2, new Color(1f, 1f, 0.0f, 0.6f)},
            {3, new Color(0.0f, 1f, 0.0f, 0.6f)},
            {4, new Color(0.396f, 0.0396f, 0.066666f, 0.6f)}
        };

    /// <summary>
    /// See <see cref="evvoLin.Platform.Mobile.Presentation.ElementView.OnSetupView" />
    /// </summary>
    protected override void OnSetupView(MapDistrictControl element)
    {
        // Stays "0" when the matched state has none of the three data flags, so the lookup then
        // picks the grey entry at key 0.
        var index = "0";

        if (element.MapControlState!=null)
        {
            // An empty fact means none was chosen yet through the "fact" command, so the first
            // state's name becomes the default; later calls keep the stored fact.
            if (string.IsNullOrEmpty(mapFact))
            {
                mapFact = element.MapControlState.Select(c => c.Name).FirstOrDefault();
            }

            // If no state carries the stored name, ZoneIndexColor keeps whatever value it already
            // had.
            var state = element.MapControlState.Where(c => c.Name == mapFact).FirstOrDefault();

            if (state != null)
            {
                // The three checks are not exclusive: later ones overwrite earlier ones, so near
                // beats doc provision, which beats queue. Example: queue index "1" and near index
                // "3" give "3".
                if (state.HasQueueData)
                {
                    index = state.QueueZoneIndex;
                }
                if (state.HasDocProvisionData)
                {
                    index = state.DocProvisionZoneIndex;
                }
                if (state.HasNearData)
                {
                    index = state.NearZoneIndex;
                }

                // An explicit ARGB colour replaces the table lookup and ignores the index.
                if (state.UseColorARGB)
                {
                    ZoneIndexColor = state.ColorARGB.ToColor();
                }
                else
                {
                    Color lookupResult;
                    // The index is parsed as an int; a key outside 0 to 4 fails the lookup and
                    // leaves the previous ZoneIndexColor. Example: "3" gives (0, 1, 0, 0.6).
                    if (ZoneIndexColorMap.TryGetValue(int.Parse(index), out lookupResult)) 
                        ZoneIndexColor = lookupResult;
                }
            }
        }

        // Repaints; the zone colour is visible only while the "level" toggle is on.
        RefreshState();
    }

    /// <summary>
    /// See <see cref="evvoLin.Platform.Mobile.Presentation.ElementView.Command" />
    /// </summary>
    public override void Command(Command command)
    {
        switch (command.Name)
        {
            case "level":
                // Each "level" command flips District mode, so two in a row restore the previous
                // look.
                isParamEnabled = !isParamEnabled;
                RefreshState();
                break;
            case "resetlevel":
                // Unlike "level", this always turns District mode off and returns to the last
                // state given to SetState.
                isParamEnabled = false;
                RefreshState();
                break;
            case "fact":
                // If the parameter's value is null or empty, OnSetupView falls back to the first
                // state's name.
                mapFact = command.Params.FirstOrDefault(x => x.Key == "MapFact").Value;
                // Recomputes ZoneIndexColor for the new fact before the repaint.
                OnSetupView(Element);
                RefreshState();
                break;
        }
        
        // The base handler also receives every command, including the ones handled above.
        base.Command(command);
    }

    /// <summary>
    /// See <see cref="MapItemBaseControl.SetupForMap" />
    /// </summary>
    public override void SetupForMap()
    {
        // Polygon and border are both looked up by the element's district; ChangeState needs the
        // polygon and writes to the border.
        mLocatable = MapControlScript.Instance.GetPolygon(Element.District);
        mBorder = MapControlScript.Instance.GetBorder(Element.District);

        if (Polygon != null)
        {
            // Polygon clicks are forwarded as this item's click event.
            Polygon.Clicked = p =>
                {
                    RaiseItemClicked();
                };
        }
    }

    /// <summary>
    /// Обновить состояние в соответствии с параметрами
    /// </summary>
    private void RefreshState()
    {
       // With the toggle off the last state from SetState is shown; with it on, District mode
       // overrides that state.
       if(!isParamEnabled)
       {
           ChangeState(prevState);
       }
        else
        {
            ChangeState(MapPointState.District);
        }
    }

    /// <summary>
    /// See <see cref="MapItemBaseControl.SetState" />
    /// </summary>
    public override void SetState(MapPointState state)
    {
        // Recorded even while District mode is on, so switching the toggle off later restores it,
        // and District mode can choose the border from it.
        prevState = state;

        if (!isParamEnabled) 
            ChangeState(state);
        else
            ChangeState(MapPointState.District);
    }
    
    /// <summary>
    /// Change state
    /// </summary>
    private void ChangeState(MapPointState state)
    {
        IMapPolygon colorable = Locatable as IMapPolygon;
        // Returns silently until SetupForMap has found a polygon, which is why Update retries.
        if (colorable == null) return;

        switch (state)
        {
            // District mode fills with the zone colour but keeps the border of the underlying
            // state, so a selected district stays outlined and raised.
            case MapPointState.District:
                colorable.Colour = ZoneIndexColor;
                switch (prevState)
                {
                    case MapPointState.Selected:
                        mBorder.Colour = SelectedBorderColor;
                        // ZIndex 1 draws the selected border above neighbouring borders, which use
                        // 0.
                        mBorder.ZIndex = 1;
                        break;
                    case MapPointState.NotSelected:
                        mBorder.Colour = NotSelectedBorderColor;
                        mBorder.ZIndex = 0;
                        break;
                    default:
                        mBorder.Colour = NotSelectedBorderColor;
                        mBorder.ZIndex = 0;
                        break;
                }
                break;
            case MapPointState.Selected:
                colorable.Colour = SelectedColor;
                mBorder.Colour = SelectedBorderColor;
                mBorder.ZIndex = 1;
                break;
            case MapPointState.NotSelected:
                colorable.Colour = NotSelectedColor;
                mBorder.Colour = NotSelectedBorderColor;
                mBorder.ZIndex = 0;
                break;
            // Default and any other state look the same as NotSelected.
            default:
                colorable.Colour = NotSelectedColor;
                mBorder.Colour = NotSelectedBorderColor;
                mBorder.ZIndex = 0;
                break;
        }
    }

    /// <summary>
    /// Обновляет состояние
    /// </summary>
    void Update()
    {
        // Runs every frame until the polygon is found, then applies the current state once.
        if (mLocatable == null)
        {
            SetupForMap();
            RefreshState();
        }
    }
}
