/*
 * Binds an animated background element to a view whose setup step does nothing.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

public class AnimatedBackgroundControlScript : ControlElementView<AnimatedBackgroundControl>
{
    #region Methods

    protected override void OnSetupView(AnimatedBackgroundControl bindingElement)
    {
        
    }
    
    #endregion
}
