/*
 * Serializable data for the chart: the per-column (Lpu) values, the settings of each fact and its
 * subfacts, and the collapsed flag. Nested classes model each column as a list of stacks, one per
 * fact type. Each stack holds part values keyed by subfact type, so parts match subfact settings
 * through SubfactTypeKey and stacks match fact settings through FactTypeKey.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;
using Color = UnityEngine.Color;

[Serializable]
public class RastagunData
{
    public List<LpuColumns> Lpus;
    public List<RastagunFactSetting> FactSettings;

    public bool IsCollapsed;

    [Serializable]
    public class RastagunSubfactSetting
    {
        public string SubfactTypeKey;
        public string SubfactCaption;
        public Color Colour;
        /// <summary>
        /// Visible and Renderable are two separate flags per subfact.
        /// </summary>
        public bool Visible;
        public bool Renderable;
        public Event CheckboxClick;
    }
    [Serializable]
    public class RastagunFactSetting
    {
        public List<RastagunSubfactSetting> Subfacts;
        public Axis Axle;
        public string FactTypeKey;
        public string FactCaption;
        public bool Visible;
        public Event CheckboxClick;
    }
    [Serializable]
    public class RastagunColumnPartValue
    {
        public string SubfactTypeKey;
        public string Text;
        public float Value;
    }
    [Serializable]
    public class RastagunColumnStackValue
    {
        public List<RastagunColumnPartValue> Values;
        public string Text;
        public string FactTypeKey;
    }
    [Serializable]
    public class LpuColumns
    {
        public string Caption;
        public List<RastagunColumnStackValue> Values;
        public string LpuId;
        public bool Selected;
        public bool DetailsShown;
        public Event ColumnsClick;
        public Event CaptionClick;
    }
}
