/*
 * Bit-flag skin states, each a distinct power of two, so several states can be combined.
 */
using System;
using UnityEngine;

[Flags]
public enum SkinState
{
    Disabled = 2,
    Normal = 4,
    Hover = 8,
    Pressed = 16,
    SelectedDisabled = 32,
    SelectedNormal = 64,
    SelectedHover = 128,
    SelectedPressed = 256

}
