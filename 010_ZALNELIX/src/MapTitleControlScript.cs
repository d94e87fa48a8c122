/*
 * Shows or hides a map title according to a state picked by string tags or by a map point state,
 * and optionally by a numeric value that falls into configured ranges. SetState stores the new
 * state in ComplexState and reapplies it. GetSuitableState picks a matching description, and
 * ApplyParameters either switches to range-driven visibility or sets visibility directly. Anything
 * a description leaves unspecified falls back to the element's default description.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MapTitleControlScript : BaseTextControlScript<MapTitleControl>, IMapPlacerChild, IMapPlacerMovable
{
  private class ComplexState
  {
    public enum StateType
    {
      MapPointState,
      Strings
    }

    public StateType CurrentType { get; private set; }

    private MapPointState mMPState;
    private string[] mSState;

    public MapPointState MPState
    {
      get { return mMPState; }
      set
      {
        mMPState = value;
        CurrentType = StateType.MapPointState;
      }
    }

    public string[] SState
    {
      get { return mSState; }
      set
      {
        mSState = value;
        // Clearing the string state with null hands control back to the MapPointState.
        if (mSState != null)
          CurrentType = StateType.Strings;
        else CurrentType = StateType.MapPointState;
      }
    }
  }

  private ComplexState mState;

  private void Awake()
  {
    // OnSetupView applies this state, so it has to exist before setup.
    mState = new ComplexState();
  }

  private float mValue;
  private bool mUseRange;

  protected override void OnSetupView(MapTitleControl bindingElement)
  {
    base.OnSetupView(bindingElement);

    mValue = Element.Value;

    ApplyState(mState);
  }

  protected override GameObject GetText(MapTitleControl bindingElement, TextOptions textOptions)
  {
    // Rotated 90 degrees about X so the text lies flat.
    return TextFactory.GetText(bindingElement.Text, Vector3.zero, Quaternion.Euler(90f, 0f, 0f), textOptions);
  }

  public void SetRanges(List<RangeBooleanItem> ranges)
  {
    Element.RangeVisibleItems = ranges;

    // The ranges and the value only take effect while the current state enables range visibility.
    if (mUseRange)
      RefreshRangeVisibility();
  }

  public void SetValue(float value)
  {
    mValue = value;

    if (mUseRange)
      RefreshRangeVisibility();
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

  private void ApplyState(ComplexState state)
  {
    ApplyParameters(GetSuitableState(state));
  }

  private MapTitleControlStateDescription GetSuitableState(ComplexState state)
  {
    MapTitleControlStateDescription result = null;
    if (Element.StateDescription != null)
    {
      result =
        Element.
          StateDescription.
            FirstOrDefault(sd => state.SState != null && state.SState.Contains(sd.StateSecondary));

      if (result == null)
      {
        result =
          Element.
          StateDescription.
            FirstOrDefault(sd => sd.StateSpecified && sd.State == state.MPState);
      }
    }
    return result;
  }

  private void ApplyParameters(MapTitleControlStateDescription param)
  {
    mUseRange = (param != null && param.UseRangeVisibleSpecified) ? param.UseRangeVisible : Element.DefaultDescription.UseRangeVisible;

    if (mUseRange)
    {
      RefreshRangeVisibility();
    }
    else
    {
      gameObject.SetActive((param != null && param.VisibleSpecified) ? param.Visible : Element.DefaultDescription.Visible);
    }
  }

  private void RefreshRangeVisibility()
  {
    if (Element.RangeVisibleItems != null && Element.RangeVisibleItems.Count > 0)
    {
      // Bounds are inclusive and the first matching range wins, so with 0–10 visible and 10–20
      // hidden a value of 10 shows the title; if no range matches, visibility stays as it was.
      RangeBooleanItem ri = Element.RangeVisibleItems.FirstOrDefault(v => mValue >= v.From && mValue <= v.To);
      if (ri != null)
      {
        gameObject.SetActive(ri.Value);
      }
    }
  }

  public void SetArrangeMethod(MapArrangeMethod arrangeMethod)
  {

  }
}
