/*
 * Colours one district polygon and its border from the district's display state, and switches to a
 * value-driven "parameter" fill while that mode is toggled on by command. OnSetupView reads the
 * chosen fact's zone colour and the element value. Command updates the mode, fact, value or range
 * bounds, and each of these paths ends in RefreshState, which routes through ChangeState. Fills
 * are set on mColour's TargetValue, and Update calls mColour.Update every frame, so the polygon
 * colour is written through the animated colour built in Awake. Until a polygon is found, Update
 * keeps calling SetupForMap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Assets.Platform.Scripts.Animation;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

using DaMap;

public class SmartMapDistrictControlScript : MapItemBaseControl<SmartMapDistrictControl>
{
    /// <summary>
    /// The two fills are black overlays that differ only in alpha: 73/255 for selected and disabled
    /// districts, 148/255 for the rest.
    /// </summary>
    private Color SelectedColor = new Color(0 / 255f, 0 / 255f, 0 / 255f, 73 / 255f);
    private Color NotSelectedColor = new Color(0 / 255f, 0 / 255f, 0 / 255f, 148 / 255f);

    /// <summary>
    /// Fallback fills keyed by integer zone index. Key 0 is fully transparent, and key 4 uses the
    /// three-argument constructor, so its alpha is 1.
    /// </summary>
    private static readonly Dictionary<int, Color> ZoneIndexColorMap = new Dictionary<int, Color>
    {
        {0, new Color(0, 0, 0, 0)},
        {1, new Color(1, 0, 0, 0.6f)},
        {2, new Color(1, 1, 0, 0.6f)},
        {3, new Color(0, 1, 0, 0.8f)},
        {4, new Color(0.396f, 0.0396f, 0.066666f)},
    };

    /// <summary>
    /// Used when no range matches the value. It is reassigned only when the current fact exists and
    /// yields a colour, so a failed lookup keeps the previous colour.
    /// </summary>
    private Color ZoneIndexColor = ZoneIndexColorMap[0];

    private Color SelectedBorderColor = new Color(102 / 255f, 127 / 255f, 149 / 255f);
    private Color NotSelectedBorderColor = new Color(68 / 255f, 83 / 255f, 99 / 255f);

    // текущее значение
    private float mPrevValue;

    // отображаемый цвет
    private AnimatedHSBColor mColour;

    // значение параметра
    private bool isParamEnabled;

    // факт
    private string mapFact = string.Empty;

    /// <summary>
    /// Last state passed to SetState. RefreshState restores it when parameter mode is off, and
    /// parameter mode uses it to pick the border.
    /// </summary>
    private MapPointState prevState = MapPointState.Normal;

    /// <summary>
    /// Resolved together with the polygon in SetupForMap. ChangeState writes to it after checking
    /// only Polygon.
    /// </summary>
    private IMapBorder mBorder;

    protected override void OnSetupView(SmartMapDistrictControl element)
    {
        // Reset on each call, so a fact with no queue, provision or near data gets key 0
        // (transparent) unless it uses ColorARGB.
        var zoneIndex = "0";
        if (element.MapControlState != null)
        {
            if (string.IsNullOrEmpty(mapFact))
            {
                mapFact = element.MapControlState.Select(c => c.Name).FirstOrDefault();
            }

            var curMapFact = element.MapControlState.Where(c => c.Name == mapFact).FirstOrDefault();

            if (curMapFact != null)
            {
                // The three checks are not exclusive, and each later kind overwrites the index. A
                // fact with both queue and near data therefore uses NearZoneIndex.
                if (curMapFact.HasQueueData)
                {
                    zoneIndex = curMapFact.QueueZoneIndex;
                }

                if (curMapFact.HasDocProvisionData)
                {
                    zoneIndex = curMapFact.DocProvisionZoneIndex;
                }

                if (curMapFact.HasNearData)
                {
                    zoneIndex = curMapFact.NearZoneIndex;
                }

                if (curMapFact.UseColorARGB)
                {
                    ZoneIndexColor = curMapFact.ColorARGB.ToColor();
                }
                else
                {
                    var color = new Color();
                    // An index missing from the table leaves ZoneIndexColor unchanged. An index
                    // string that is not an integer makes int.Parse throw.
                    if (ZoneIndexColorMap.TryGetValue(int.Parse(zoneIndex), out color))
                    {
                        ZoneIndexColor = color;
                    }
                }
            }
        }

        // The element value replaces any value stored by setValue. When parameter mode is off and
        // a polygon exists, ChangeState then overwrites this range colour with a state colour.
        ColorizeByRange(element.Value);
        RefreshState();
    }

    /// <summary>
    /// Every case that completes passes the command on to base.Command. Only the empty-range return
    /// in setcolorrange skips it.
    /// </summary>
    public override void Command(Command command)
    {
        switch (command.Name)
        {
            // show or hide parameter
            case "level":
                isParamEnabled = !isParamEnabled;
                RefreshState();
                break;
            // show or hide parameter
            case "resetlevel":
                isParamEnabled = false;
                RefreshState();
                break;
            // fact
            case "fact":
                // A "MapFact" param without a value gives a null fact, which OnSetupView then
                // replaces with the first fact name; a missing "MapFact" param throws here.
                mapFact = (command as EventHandlerAction).Params.FirstOrDefault(x => x.Key == "MapFact").Value;
                // Besides recomputing the zone colour for the new fact, this resets the stored
                // value to the element's value.
                OnSetupView(Element);
                RefreshState();
                break;
            // The value must use invariant formatting: "12.5" parses, while "12,5" fails and is
            // ignored. The stored value only shows in parameter mode, since ChangeState colours by
            // range only in that state.
            case "setValue":
                var v = (command as EventHandlerAction).Params.FirstOrDefault(x => x.Key == "Value");
                if (v != null)
                {
                    float f = 0f;
                    if (float.TryParse(v.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    {
                        mPrevValue = f;
                        RefreshState();
                    }
                }
                break;
            case "setcolorrange":
                {
                    var param = (command as EventHandlerAction).Params.FirstOrDefault(x => x.Key == "ColorRange");

                    if (param == null || String.IsNullOrEmpty(param.Value))
                    {
                        return;
                    }

                    string[] numbers = param.Value.Split(',');

                    int bound;
                    // The bounds the loop below reads must all be integers; one that is not, such
                    // as "10.5" or the blank in "10,,20", leaves every range as it was.
                    if (numbers.Take(Element.RangeColorItem.Count).Any(n => !int.TryParse(n, out bound)))
                    {
                        break;
                    }

                    // Each range starts where the previous one ended. With "10,20" and three
                    // ranges, they become 0–10, 10–20, and 20 up to the third range's old To.
                    // Numbers beyond the range count are ignored.
                    int from = 0;
                    int i = 0;
                    foreach (RangeColorItem item in Element.RangeColorItem)
                    {
                        if (i < numbers.Length)
                        {
                            item.From = from;

                            int to = int.Parse(numbers[i]);
                            item.To = to;
                            from = to;

                            i++;
                        }
                        else
                        {
                            item.From = from;
                        }
                    }
                    RefreshState();
                    break;
                }
        }

        base.Command(command);
    }

    /// <summary>
    /// Looks up this district's polygon and border on the shared map. Update repeats the lookup
    /// every frame while mLocatable is still null.
    /// </summary>
    public override void SetupForMap()
    {
        mLocatable = MapControlScript.Instance.GetPolygon(Element.District);

        mBorder = MapControlScript.Instance.GetBorder(Element.District);

        if (Polygon != null)
        {
            Polygon.Clicked = (p) => RaiseItemClicked();
        }
    }

    /// <summary>
    /// Re-applies the remembered state, or the parameter look while that mode is on.
    /// </summary>
    private void RefreshState()
    {
        if (isParamEnabled == false)
        {
            ChangeState(prevState);
        }
        else
        {
            ChangeState(MapPointState.Parameter);
        }
    }

    /// <summary>
    /// Takes the first range containing the value, bounds inclusive, so a value on a shared bound
    /// matches the earlier range. No match falls back to the zone index colour.
    /// </summary>
    private void ColorizeByRange(float value)
    {
        Color color = ZoneIndexColor;

        var item = Element.RangeColorItem.FirstOrDefault(v => (value >= v.From) && (value <= v.To));

        if (item != null)
        {
            color = item.ColorARGB.ToColor();
        }

        mColour.TargetValue = color;

        // Kept so ChangeState can recolour from it when parameter mode is applied later.
        mPrevValue = value;
    }

    public override void SetState(MapPointState state)
    {
        // Recorded even in parameter mode, so turning the mode off restores this state.
        prevState = state;

        if (isParamEnabled == false)
        {
            ChangeState(state);
        }
        else
        {
            ChangeState(MapPointState.Parameter);
        }
    }

    private void ChangeState(MapPointState state)
    {
        // Nothing changes until the polygon is resolved, which is why Update calls RefreshState
        // right after SetupForMap.
        if (Polygon != null)
        {
            switch (state)
            {
                case MapPointState.Parameter:
                    // ColorizeByRange starts from ZoneIndexColor itself and replaces this target
                    // when a range matches.
                    mColour.TargetValue = ZoneIndexColor;
                    ColorizeByRange(mPrevValue);

                    // The fill shows the value, but the border still follows the remembered state:
                    // only a selected district keeps the lighter, raised border.
                    switch (prevState)
                    {
                        case MapPointState.Selected:
                            mBorder.Colour = SelectedBorderColor;
                            mBorder.ZIndex = 1;
                            break;
                        case MapPointState.Disabled:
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
                    mColour.TargetValue = SelectedColor;
                    mBorder.Colour = SelectedBorderColor;
                    mBorder.ZIndex = 1;
                    break;
                // Disabled looks the same as Selected: light fill, selected border and z-index 1.
                case MapPointState.Disabled:
                    mColour.TargetValue = SelectedColor;
                    mBorder.Colour = SelectedBorderColor;
                    mBorder.ZIndex = 1;
                    break;
                default:
                    mColour.TargetValue = NotSelectedColor;
                    mBorder.Colour = NotSelectedBorderColor;
                    mBorder.ZIndex = 0;
                    break;
            }
        }
    }

    private void Awake()
    {
        // Before a polygon exists, the getter returns SelectedColor and the setter writes nothing,
        // so mColour can run from the first frame.
        mColour = new AnimatedHSBColor(() => Polygon != null ? Polygon.Colour : SelectedColor,
           (colour) => { if (Polygon != null) Polygon.Colour = colour; });
    }

    private void Update()
    {
        if (mLocatable == null)
        {
            SetupForMap();
            RefreshState();
        }

        mColour.Update();
    }
}
