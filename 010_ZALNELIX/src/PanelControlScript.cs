/*
 * Binds a PanelControl model to the base control view, with no behaviour of its own.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

public class PanelControlScript : ControlElementView<PanelControl>
{
}
