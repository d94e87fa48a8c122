/*
 * Concrete scroll panel bound to ScrollPanelControl, with all behavior inherited.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;

public class ScrollPanelControlScript : BaseScrollPanelControlScript<ScrollPanelControl>
{
}
