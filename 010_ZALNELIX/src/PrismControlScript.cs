/*
 * Displays a prism marker whose shape, colours, text, glow and highlight come from the element's
 * state descriptions. OnSetupView activates the prism object that matches the element's PrismType
 * and applies the current state. Both SetState overloads store their input in a ComplexState and
 * apply it again. A chosen description can switch the prism to range colouring, after which
 * SetValue and SetRanges recolour it from the range that contains the current value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

/// <summary>
/// Inspector pairing of a prism type with the object that renders it.
/// </summary>
[Serializable]
public class PrismTypeObject
{
    public PrismType PrismType;
    public GameObject PrismObject;
}

public class PrismControlScript : ControlElementView<PrismControl>, IMapPlacerChild
{
    [SerializeField]
    protected GameObject Root;
    [SerializeField]
    protected GameObject Text;
    [SerializeField]
    protected GameObject Glow;
    [SerializeField]
    protected GameObject Highlight;
    [SerializeField]
    protected List<PrismTypeObject> PrismTypeObjects;

    private GameObject Prism;
    private ComplexState mState;
    private float mValue;
    private bool mUseRange;

    private void Awake()
    {
        mState = new ComplexState();
    }

    protected override void OnSetupView(PrismControl element)
    {
        PrismTypeObjects.ForEach(pair => pair.PrismObject.SetActive(false));
        // First throws if no entry has the element's PrismType; all other prism objects stay
        // hidden.
        Prism = PrismTypeObjects.First(pair => pair.PrismType == element.PrismType).PrismObject;
        Prism.SetActive(true);
        mValue = element.Value;
        ApplyState(mState);
    }

    protected override void ArrangeOverride(Vector3 size)
    {
        base.ArrangeOverride(size);
        // The highlight is switched on only while Root is fitted to the bounds and is then put
        // back as it was, so the fit does not depend on whether the highlight is showing.
        var isHighlightEnabled = Highlight.activeSelf;
        Highlight.SetActive(true);
        Root.AlignToBounds(new Bounds(ActualSize / 2, ActualSize), keepProportions: true, horizontal:AlignType.Center, vertical: AlignType.Bottom, depth: AlignType.Center);
        Highlight.SetActive(isHighlightEnabled);
    }

    public void SetState(MapPointState state)
    {
        mState.MPState = state;
        ApplyState(mState);
    }

    public void SetState(string[] state)
    {
        mState.SState = state;
        ApplyState(mState);
    }

    public void SetRanges(List<RangeColorItem> ranges)
    {
        Element.RangeColorItems = ranges;
        if (mUseRange)            
            RefreshRangeColors();
    }

    public void SetValue(float value)
    {
        mValue = value;
        if (mUseRange)
            RefreshRangeColors();
    }

    private void ApplyState(ComplexState state)
    {
        var parameters = GetSuitableState(state);
        ApplyParameters(parameters);
    }

    /// <summary>
    /// String states take priority: the first description whose StateSecondary appears in SState
    /// wins. Only if none matches is the map point state compared, and only against descriptions
    /// with StateSpecified. Returns null when nothing matches or there are no descriptions.
    /// </summary>
    private PrismControlStateDescription GetSuitableState(ComplexState state)
    {
        PrismControlStateDescription result = null;
        if (Element.StateDescription != null)
        {
            result = Element.StateDescription.FirstOrDefault(sd => state.SState != null && state.SState.Contains(sd.StateSecondary));
            if (result == null)
                result = Element.StateDescription.FirstOrDefault(sd => sd.StateSpecified && sd.State == state.MPState);
        }

        return result;
    }

    private void ApplyParameters(PrismControlStateDescription param)
    {
        // Each property falls back to DefaultDescription when there is no matching description, or
        // when that description leaves the property unset or empty.
        mUseRange = param != null && param.UseRangeColorsSpecified ? param.UseRangeColors : Element.DefaultDescription.UseRangeColors;

        if (mUseRange)
            RefreshRangeColors();
        else
        {
            SetColors(param != null && param.MainColor.Count > 0 ? param.MainColor[0] : Element.DefaultDescription.MainColor.FirstOrDefault(),
                      param != null && param.SecondaryColor.Count > 0 ? param.SecondaryColor[0] : Element.DefaultDescription.SecondaryColor.FirstOrDefault());
            Text.GetComponent<TextMesh>().color = GetSafeColor(param != null && param.TextColor.Count > 0 ? param.TextColor[0] : Element.DefaultDescription.TextColor.FirstOrDefault());
        }
        // The text is set in both modes, while the explicit colours are skipped under range
        // colouring.
        Text.GetComponent<TextMesh>().text = param != null && param.Text != null ? param.Text : Element.DefaultDescription.Text;

        Glow.SetActive(param != null && param.GlowEnabledSpecified ? param.GlowEnabled : Element.DefaultDescription.GlowEnabled);
        Glow.GetComponent<Renderer>().materials[0].color = GetSafeColor(param != null && param.GlowColor.Count > 0 ? param.GlowColor[0] : Element.DefaultDescription.GlowColor.FirstOrDefault());

        Highlight.SetActive(param != null && param.HighlightEnabledSpecified ? param.HighlightEnabled : Element.DefaultDescription.HighlightEnabled);
        Highlight.GetComponent<Renderer>().materials[0].color = GetSafeColor(param != null && param.HighlightColor.Count > 0 ? param.HighlightColor[0] : Element.DefaultDescription.HighlightColor.FirstOrDefault());
    }

    private void RefreshRangeColors()
    {
        if (Element.RangeColorItems != null && Element.RangeColorItems.Count > 0)
        {
            // Bounds are inclusive and the first match wins: with ranges 0 to 10 and 10 to 20, a
            // value of 10 uses the first. If nothing matches, the previous colours remain.
            var rangeItem = Element.RangeColorItems.FirstOrDefault(v => mValue >= v.From && mValue <= v.To);
            if (rangeItem != null)
            {
                SetColors(rangeItem.ColorARGB);
                Text.GetComponent<TextMesh>().color = GetSafeColor(rangeItem.TextColorARGB);
            }
        }
    }

    /// <summary>
    /// With two or more materials, slot 0 takes the secondary colour and slot 1 the main colour.
    /// Without a secondary colour, as in range mode, both slots get the main colour.
    /// </summary>
    private void SetColors(ColorARGB mainColor, ColorARGB secondaryColor = null)
    {
        if (Prism != null)
        {
            if (Prism.GetComponent<Renderer>().materials.Length > 1)
            {
                Prism.GetComponent<Renderer>().materials[0].color = secondaryColor != null ? GetSafeColor(secondaryColor) : GetSafeColor(mainColor);
                Prism.GetComponent<Renderer>().materials[1].color = GetSafeColor(mainColor);
            }
            else
                Prism.GetComponent<Renderer>().materials[0].color = GetSafeColor(mainColor);
        }
    }

    private Color GetSafeColor(ColorARGB color)
    {
        // A missing colour becomes cyan.
        return color != null ? color.ToColor() : new Color(0, 1, 1);
    }

    public void SetArrangeMethod(MapArrangeMethod arrangeMethod) {}

    /// <summary>
    /// Holds both kinds of state. CurrentType records which setter ran last, and setting SState to
    /// null makes the map point state current again.
    /// </summary>
    private class ComplexState
    {
        public ComplexState() { }

        public StateType CurrentType { get; private set; }
        private MapPointState mMPState;
        public MapPointState MPState
        {
            get { return mMPState; }
            set
            {
                mMPState = value;
                CurrentType = StateType.MapPointState;
            }
        }
        private string[] mSState;
        public string[] SState
        {
            get { return mSState; }
            set
            {
                mSState = value;
                if (mSState != null)
                    CurrentType = StateType.Strings;
                else
                    CurrentType = StateType.MapPointState;
            }
        }

        public enum StateType
        {
            MapPointState,
            Strings,
        }
    }
}
