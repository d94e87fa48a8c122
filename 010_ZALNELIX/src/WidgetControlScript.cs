/*
 * A view for WidgetControl elements that adds nothing to ControlElementView.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;

public class WidgetControlScript : ControlElementView<WidgetControl>
{
}
