/*
 * View for a start brick control whose setup step does nothing.
 */
using UnityEngine;
using evvoLin.Platform.Entity;

//Элемент панели управления 
public class StartBrickControlScript : ControlElementView <StartBrickControl>
{
    protected override void OnSetupView (StartBrickControl bindingElement)
    {
    }
}
