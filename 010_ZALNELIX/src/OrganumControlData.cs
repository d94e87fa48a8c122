/*
 * Serializable containers for chart input: each benefit carries a caption, an id, a click event
 * and current and previous values tagged with a fact-type key, and fact settings give that key a
 * colour, an axis and visibility.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;

[Serializable]
public class OrganumControlData {
  [Serializable]
  public class FactSetting {
    public string FactTypeKey;
    public ColorARGB Colour;
    public Axis Axle;
    public bool IsVisible;
  }
  [Serializable]
  public class BenefitValue {
    public float CurrentValue;
    public float PreviousValue;
    public string FactTypeKey;
  }
  [Serializable]
  public class Benefit {
    public string Caption;
    public List<BenefitValue> Values;
    public string BenefitId;
    public Event BenefitClick;
  }

  public List<Benefit> Benefits;
  public List<FactSetting> FactSettings;
}
