/*
 * Connects a platform element to ScreenSaverGraphControl: on setup it passes the actual size, the
 * stripe interval as the label step, the axis length as the window size and the y stripe count,
 * and then forwards colors and samples unchanged.
 */
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

public class ScreenSaverGraphControlScript : ControlElementView<evvoLin.Platform.Entity.ScreenSaverGraphControl>
{
    [SerializeField]
    private ScreenSaverGraphControl mGraphControl;

    protected override void OnSetupView(evvoLin.Platform.Entity.ScreenSaverGraphControl element)
    {
        Vector2 size = new Vector2(ActualSize.x, ActualSize.y);
        // The four-argument TimeSpan is days, hours, minutes, seconds, so a value of 15 gives a
        // 15-minute label step.
        TimeSpan step = new TimeSpan(0, 0, element.XAxisStripesIntervalInMinutes, 0);
        int maxCount = element.XAxisLengthInMinutes;
        int yAxisIntervalCount = element.YStripesCount;
        mGraphControl.Init(size, step, maxCount, yAxisIntervalCount);
    }

    public void SetColors(List<Color> colors)
    {
        mGraphControl.SetColors(colors);
    }

    public void SetValues(List<KeyValuePair<DateTime, List<float>>> values)
    {
        mGraphControl.SetValues(values);
    }

    public void AddValue(KeyValuePair<DateTime, List<float>> value)
    {
        mGraphControl.AddValue(value);
    }
}
