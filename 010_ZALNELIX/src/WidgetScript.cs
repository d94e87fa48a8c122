/*
 * When a widget view is set up, it raises the widget's event if one is present and has a non-empty
 * name.
 */
using UnityEngine;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;

public class WidgetScript : ElementView<Widget>
{
    protected override void OnSetupView(Widget element)
    {
        if (element != null && element.Event != null && !string.IsNullOrEmpty(element.Event.Name))
        {
            Raise(element.Event);
        }
    }
}
