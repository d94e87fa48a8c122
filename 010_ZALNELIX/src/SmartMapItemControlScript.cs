/*
 * Drives one point marker on the map: a six- or four-sided mesh coloured by value ranges, a title,
 * a length figure, a proportional colour bar and a fading selection highlight. OnSetupView reads
 * the element. Colorize picks the figure text and whether the bar may show, and ColorizeByRange
 * colours the mesh from a value. ResetState hands the remembered state to SetState, which decides
 * what is visible. Command switches fact, parameter mode, reference point, highlight, tag
 * visibility, value and range bounds. Update fades the selection over AnimDuration, and Awake
 * captures the transforms that MarkerScale scales from.
 */
using UnityEngine;
using Color = UnityEngine.Color;
using evvoLin.Platform.Entity;
using System;
using System.Linq;
using System.Collections.Generic;
using Assets.Platform.Scripts.Animation;
using System.Globalization;

using DaMap;

public class SmartMapItemControlScript : MapItemBaseControl<SmartMapItemControl>
{
    /// <summary>
    /// Values start at 1, and LPUColors is indexed by value minus one, so Gray (5) reads
    /// LPUColors[4].
    /// </summary>
    public enum LpuColor
    {
        Red = 1,
        Yellow = 2,
        Green = 3,
        Crimson = 4, //темно-красный
        Gray = 5, //серый цвет метки/диаметра
        Blue = 6,
    }

    /// <summary>
    /// Entries must stay in enum order and number at least six, since SetColor(LpuColor) indexes by
    /// value minus one.
    /// </summary>
    [HideInInspector]
    public Color[] LPUColors = {
		new Color(1, 0, 0),
		new Color(1, 1, 0),
		new Color(0, 1, 0),
		new Color(0.5f, 0, 0),
		new Color(0.5f, 0.5f, 0.5f),
		new Color(1, 0, 0.2f)
	};

    private const string factCommand = "fact";

    /// <summary>
    /// SetPlankVisible reads entries 0 to 4 as the green, yellow, red, gray and crimson segments,
    /// so at least five materials are needed.
    /// </summary>
    public List<Material> ColorBarMaterials;

    public GameObject gObj;

    public GameObject gFigure;
    public GameObject gTitle;

    public GameObject gPlanka;

    /// <summary>
    /// Captured in Awake. MarkerScale always scales from these, so applying a scale twice does not
    /// compound.
    /// </summary>
    private Vector3 mTitleOriginalPosition;
    private Vector3 mFigureOriginalPosition;
    private Vector3 mSixSideOriginalScale;
    private Vector3 mFourSideOriginalScale;

    public GameObject SixSideMesh;
    public GameObject FourSideMesh;

    public GameObject Selection;
    public bool IsHighlighted;
    public float AnimDuration;
    public AnimationCurve AnimCurve;

    /// <summary>
    /// Kept between 0 and AnimDuration. Update evaluates AnimCurve at its ratio to AnimDuration to
    /// get the selection alpha.
    /// </summary>
    private float mElapsedAnimTime;

    private Renderer[] mSelectionRenderers;

    // текущее значение
    private float mPrevValue;

    private string mapFact = string.Empty;
    /// <summary>
    /// ID of the reference point whose near data Colorize reads.
    /// </summary>
    private string mapLpu = string.Empty;
    /// <summary>
    /// Split from the element's comma-separated Tag without trimming, so "a, b" yields " b".
    /// selectTag compares against these exactly.
    /// </summary>
    private string[] tag = new string[0];

    /// <summary>
    /// Set by Colorize. SetState shows the bar only when this holds and the state is Parameter.
    /// </summary>
    private bool isPlankVisible = false;

    private MapPointState currentState = MapPointState.Normal;

    //признак режима параметра
    private bool isParamEnabled = false;

    /// <summary>
    /// Depth passed to the colour bar. IntersectionFound changes it from -4.1 to -2.4.
    /// </summary>
    private float mBarZIndex = -4.1f;

    public override string ID
    {
        // Reports the parent item's ID rather than one from this control's own element.
        get { return (Parent as MapItemControlScript).Element.ID; }
    }

    /// <summary>
    /// Write-only setter. With 1.5 for a big marker, a title originally at y = -2 moves to y = -3
    /// and both meshes grow by half. Selection gets the absolute scale (1.5, 1.5, 1.5), not one
    /// relative to its original.
    /// </summary>
    private float MarkerScale
    {
        set
        {
            var s = new Vector3(value, value, value);

            SixSideMesh.transform.localScale = mSixSideOriginalScale * value;
            FourSideMesh.transform.localScale = mFourSideOriginalScale * value;
            gTitle.transform.localPosition = Vector3.Scale(mTitleOriginalPosition, s);
            gFigure.transform.localPosition = Vector3.Scale(mFigureOriginalPosition, s);
            Selection.transform.localScale = s;

            ColorBar cb = gPlanka.GetComponent<ColorBar>();
            if (cb != null)
            {
                cb.MoveBar(mBarZIndex);
            }
        }
    }

    protected override void OnSetupView(SmartMapItemControl element)
    {
        transform.localPosition = Vector3.zero;
        gTitle.GetComponent<TextMesh>().text = element.Name;
        // A fixed render queue of 3010 draws the title after materials with lower queues.
        gTitle.GetComponent<Renderer>().material.renderQueue = 3010;
        // An empty Tag keeps the current array, which is empty at first, so selectTag hides such a
        // marker for any tag.
        if (!string.IsNullOrEmpty(element.Tag))
            tag = element.Tag.Split(',');

        Colorize(element);
        // Colours from the element value and stores it. ResetState then turns the mesh gray unless
        // the state is Selected or Parameter.
        ColorizeByRange(element.Value);

        ResetState();

        MarkerScale = element.IsBigMarker ? 1.5f : 1.0f;

        mSelectionRenderers = Selection.GetComponentsInChildren<Renderer>();
        // The highlight starts at its end point (alpha 1 or 0), so setup shows it without a fade
        // and Update has nothing to animate.
        if (element.IsHighlighted)
        {
            IsHighlighted = true;
            mElapsedAnimTime = AnimDuration;
            Selection.SetActive(true);

            mSelectionRenderers.ForEach(r => r.material.SetFloat("_Alpha", 1.0f));
        }
        else
        {
            IsHighlighted = false;
            mElapsedAnimTime = 0.0f;
            Selection.SetActive(false);

            mSelectionRenderers.ForEach(r => r.material.SetFloat("_Alpha", 0.0f));
        }
    }

    private void SetLpuLengthText(string text)
    {
        gFigure.GetComponent<TextMesh>().text = text;
    }

    private void ColorizeByRange(float value)
    {
        // Gray is the fallback when no range contains the value. The first match wins, with both
        // bounds inclusive.
        Color color = LPUColors[(int)LpuColor.Gray - 1];

        var item = Element.RangeColorItem.FirstOrDefault(v => (value >= v.From) && (value <= v.To));

        if (item != null)
        {
            color = item.ColorARGB.ToColor();
        }

        SetColor(color);

        mPrevValue = value;
    }

    /// <summary>
    /// Decides only the figure text and whether the bar may show. Queue, provision and near data
    /// are checked in that order, and a later kind overwrites the text: with queue and provision
    /// data, the provision length is shown and the bar is allowed. Near data counts only when a
    /// near point matches mapLpu and has near data; otherwise the earlier result stands. With no
    /// matching fact, the text is empty.
    /// </summary>
    private void Colorize(SmartMapItemControl element)
    {
        var zoneIndex = 5;
        var textLength = string.Empty;
        isPlankVisible = false;

        if (string.IsNullOrEmpty(mapFact))
        {
            mapFact = element.MapControlState.Select(c => c.Name).FirstOrDefault();
        }
        var curMapFact = element.MapControlState.Where(c => c.Name == mapFact).FirstOrDefault();

        if (curMapFact != null)
        {
            if (curMapFact.HasQueueData)
            {
                if (!int.TryParse(curMapFact.QueueZoneIndex, out zoneIndex))
                {
                    zoneIndex = 5;
                }
                textLength = curMapFact.QueueLength;
                isPlankVisible = false;
            }

            if (curMapFact.HasDocProvisionData)
            {
                if (!int.TryParse(curMapFact.DocProvisionZoneIndex, out zoneIndex))
                {
                    zoneIndex = 5;
                }
                textLength = curMapFact.DocProvisionZoneLength;
                isPlankVisible = true;
            }

            if (curMapFact.HasNearData)
            {
                var nearData = curMapFact.MapNearPoint.FirstOrDefault(point => point.ID == mapLpu && point.HasNearData);
                if (nearData != null)
                {
                    if (!int.TryParse(nearData.NearZoneIndex, out zoneIndex))
                    {
                        zoneIndex = 5;
                    }
                    textLength = nearData.NearLength;
                    isPlankVisible = false;
                }
            }
        }

        SetLpuLengthText(textLength);
    }

    private void ResetState()
    {
        // A type other than SixSide or FourSide leaves both meshes hidden.
        SixSideMesh.SetActive(Element.Type == MapPointType.SixSide);
        FourSideMesh.SetActive(Element.Type == MapPointType.FourSide);

        // Re-applying the remembered state lets mode, value and range changes take effect.
        SetState(currentState);
    }

    private void SetColor(LpuColor color)
    {
        var c = LPUColors[(int)color - 1];
        SixSideMesh.GetComponent<Renderer>().material.color = c;
        FourSideMesh.GetComponent<Renderer>().material.color = c;
    }

    private void SetColor(ColorARGB color)
    {
        var c = color.ToColor();
        SixSideMesh.GetComponent<Renderer>().material.color = c;
        FourSideMesh.GetComponent<Renderer>().material.color = c;
    }

    private void SetColor(Color color)
    {
        SixSideMesh.GetComponent<Renderer>().material.color = color;
        FourSideMesh.GetComponent<Renderer>().material.color = color;
    }

    public override void SetState(MapPointState state)
    {
        currentState = state;

        switch (state)
        {
            case MapPointState.Selected:
                //измение цвета (занято) если isParamEnabled устанавливается в true
                var rangeColorItem = Element.RangeColorItem.ElementAtOrDefault(2);
                // In Selected, the title shows only in parameter mode and only when the value lies
                // in the third range, with From exclusive and To inclusive. For a third range of
                // 20–50, a value of 20 hides the title and 35 shows it; fewer than three ranges
                // always hide it.
                gTitle.SetActive(isParamEnabled && (rangeColorItem != null) && ((rangeColorItem.From < mPrevValue) && (rangeColorItem.To >= mPrevValue)));
                gFigure.SetActive(false);
                ColorizeByRange(mPrevValue);
                break;
            case MapPointState.Parameter:
                gTitle.SetActive(true);
                gFigure.SetActive(true);
                ColorizeByRange(mPrevValue);
                break;
            // Any other state shows the marker gray with both texts hidden, whatever the stored
            // value.
            default:
                gTitle.SetActive(false);
                gFigure.SetActive(false);
                SetColor(LpuColor.Gray);
                break;
        }

        SetPlankVisible(isPlankVisible && (state == MapPointState.Parameter));
    }

    /// <summary>
    /// Cases that reach the end pass the command to base.Command. The early returns in select,
    /// deselect and setcolorrange skip it.
    /// </summary>
    public override void Command(Command command)
    {
        switch (command.Name)
        {
            // fact
            case factCommand:
                // A missing "MapFact" param throws here. A null value makes Colorize fall back to
                // the first fact.
                mapFact = (command as EventHandlerAction).Params.FirstOrDefault(x => x.Key == "MapFact").Value;
                Colorize(Element);
                ResetState();
                break;
            // show or hide parameter
            case "level":
                // The mode only affects what Selected shows, so ResetState re-applies the current
                // state to reflect it.
                isParamEnabled = !isParamEnabled;
                ResetState();
                break;
            // show or hide parameter
            case "resetlevel":
                isParamEnabled = false;
                ResetState();
                break;
            // lpu
            case "setLpu":
                // Requires an "LpuID" param, since First throws without one. The marker is
                // recoloured at once only for the "near" and "procedurenear" facts in Parameter
                // state; otherwise the new ID is used at the next Colorize.
                mapLpu = (command as EventHandlerAction).Params.First(x => x.Key == "LpuID").Value;

                if (mapFact == "near" || mapFact == "procedurenear")
                {
                    if (currentState == MapPointState.Parameter)
                    {
                        Colorize(Element);
                        ResetState();
                    }
                }
                break;
            // lpu selection
            case "select":
                var id = (command as EventHandlerAction).Params.FirstOrDefault(x => x.Key == "LpuID");
                if (id == null || String.IsNullOrEmpty(id.Value))
                    return;

                // Suffix match: LpuID "17" matches an ID ending in "17", including one ending in
                // "117".
                if (!Element.ID.EndsWith(id.Value))
                    return;

                // Only the flag changes here; Update then fades the highlight in.
                IsHighlighted = true;
                break;
            // lpu deselection
            case "deselect":
            // "deselectall" shares this path, so it too needs an LpuID that matches this marker.
            case "deselectall":
                var id2 = (command as EventHandlerAction).Params.FirstOrDefault(x => x.Key == "LpuID");
                if (id2 == null || String.IsNullOrEmpty(id2.Value))
                    return;

                if (!Element.ID.EndsWith(id2.Value))
                    return;

                IsHighlighted = false;
                break;
            case "selectTag":
                // Requires a "Tag" param. The marker stays visible only if one of its tags equals
                // it exactly.
                string itemTag = (command as EventHandlerAction).Params.First(x => x.Key == "Tag").Value;
                Visibility = tag.Contains(itemTag);
                break;
            case "setValue":
                var v = (command as EventHandlerAction).Params.FirstOrDefault(x => x.Key == "Value");
                if (v != null)
                {
                    float f = 0f;
                    if (float.TryParse(v.Value, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                    {
                        // The colour and stored value update at once, though ResetState turns the
                        // mesh gray outside Selected and Parameter.
                        ColorizeByRange(f);
                        ResetState();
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

                    // Bounds chain from 0: "5,15" over two ranges gives 0–5 and 5–15.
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
                    ResetState();
                    break;
                }
        }

        base.Command(command);
    }

    public override bool Visibility
    {
        set
        {
            // Hides the marker root as well as passing the flag to the base.
            gObj.SetActive(value);
            base.Visibility = value;
        }
    }

    public override GameObject GetTargetGameObject()
    {
        return gObj;
    }

    public override GameObject GetAdditionalTargetGameObject()
    {
        return gTitle;
    }

    public override void IntersectionFound(IMapItem otherMapItem)
    {
        // Forces the title below the marker by making its remembered y negative. Re-applying the
        // scale below moves it and the bar at once, and repeated calls give the same result.
        mTitleOriginalPosition.y = -Mathf.Abs(mTitleOriginalPosition.y);

        mBarZIndex = -2.4f;

        MarkerScale = Element.IsBigMarker ? 1.5f : 1.0f;
    }

    /// <summary>
    /// Builds the bar from the current fact's five counts as fractions of their total, then hands
    /// it to the ColorBar at the current depth.
    /// </summary>
    private void SetPlankVisible(bool vis)
    {
        if (vis)
        {
            gPlanka.SetActive(true);
            if (string.IsNullOrEmpty(mapFact))
            {
                mapFact = Element.MapControlState.Select(c => c.Name).FirstOrDefault();
            }

            var curMapFact = Element.MapControlState.Where(c => c.Name == mapFact).FirstOrDefault();

            var colorBarData = new ColorBarData();

            colorBarData.colorMaterials = new Dictionary<int, Material>();
            colorBarData.colorValues = new Dictionary<int, float>();

            float crimson = 0f;
            float green = 0f;
            // Without bar data, gray defaults to 1, so the bar is entirely gray.
            float gray = 1f;
            float red = 0f;
            float yellow = 0f;

            if (curMapFact.Bar != null)
            {
                crimson = curMapFact.Bar.Crimson;
                green = curMapFact.Bar.Green;
                gray = curMapFact.Bar.Gray;
                red = curMapFact.Bar.Red;
                yellow = curMapFact.Bar.Yellow;
            }

            float summ = crimson + green + gray + red + yellow;

            // A zero total is divided by 1 instead, leaving every share 0. Green 3 and yellow 1
            // with the rest 0 give shares of 0.75 and 0.25.
            summ = (summ == 0f) ? 1f : summ;

            colorBarData.colorMaterials.Add(0, ColorBarMaterials[0]);
            colorBarData.colorValues.Add(0, green / summ);
            colorBarData.colorMaterials.Add(1, ColorBarMaterials[1]);
            colorBarData.colorValues.Add(1, yellow / summ);
            colorBarData.colorMaterials.Add(2, ColorBarMaterials[2]);
            colorBarData.colorValues.Add(2, red / summ);
            colorBarData.colorMaterials.Add(3, ColorBarMaterials[3]);
            colorBarData.colorValues.Add(3, gray / summ);
            colorBarData.colorMaterials.Add(4, ColorBarMaterials[4]);
            colorBarData.colorValues.Add(4, crimson / summ);
            colorBarData.barSize = new Vector2(1f, 0.2f);

            ColorBar cb = gPlanka.GetComponent<ColorBar>();
            if (cb != null)
            {
                cb.SetData(colorBarData, mBarZIndex);
            }
        }
        else
        {
            gPlanka.SetActive(false);
        }
    }

    private void Awake()
    {
        // Captured before any MarkerScale call, which scales from these values.
        mTitleOriginalPosition = gTitle.transform.localPosition;
        mFigureOriginalPosition = gFigure.transform.localPosition;

        mSixSideOriginalScale = SixSideMesh.transform.localScale;
        mFourSideOriginalScale = FourSideMesh.transform.localScale;
    }

    private void Update()
    {
        // Moves the elapsed time toward AnimDuration while highlighted and toward 0 otherwise,
        // clamped at both ends. With AnimDuration 0.5 and 0.1 s frames, a full fade takes five
        // frames. Frames with nothing to animate return early.
        bool needUpdate = false;
        if (IsHighlighted && mElapsedAnimTime != AnimDuration)
        {
            mElapsedAnimTime += Time.deltaTime;
            mElapsedAnimTime = Mathf.Min(mElapsedAnimTime, AnimDuration);
            needUpdate = true;
        }
        else if (!IsHighlighted && mElapsedAnimTime != 0.0f)
        {
            mElapsedAnimTime -= Time.deltaTime;
            mElapsedAnimTime = Mathf.Max(mElapsedAnimTime, 0.0f);
            needUpdate = true;
        }

        if (!needUpdate)
            return;

        float val = AnimCurve.Evaluate(mElapsedAnimTime / AnimDuration);
        mSelectionRenderers.ForEach(r => r.material.SetFloat("_Alpha", val));

        // Selection is switched off once fully faded out, and back on as soon as a fade-in starts.
        if (Selection.activeSelf && mElapsedAnimTime == 0.0f)
        {
            Selection.SetActive(false);
        }
        else if (!Selection.activeSelf && mElapsedAnimTime != 0.0f)
        {
            Selection.SetActive(true);
        }
    }

    private void OnDestroy()
    {
        base.OnDestroy();

        // gObj is destroyed explicitly after the base clean-up.
        Destroy(gObj);
    }
}
