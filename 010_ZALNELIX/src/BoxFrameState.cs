/*
 * Three frame states, Down, Up and Back, with Down as the zero default.
 */
using UnityEngine;

public enum BoxFrameState
{
    Down,
    Up,
    Back
}
