/*
 * One colored value range, with the format used to label it.
 */
using Assets.Controls.PoolControl.Scripts;
using System;

using UnityEngine;

public class PoolValueGroup
{
    public Color Color { get; set; }
    public IntRange Range { get; set; }
    public string Format { get; set; }
}
