/*
 * Turns its object about Y to a target angle through an eased AnimatedAngle, which Awake creates
 * and Update advances each frame.
 */
using UnityEngine;

using Assets.Platform.Scripts.Animation;

public class LsdDartsSelection : MonoBehaviour
{
    AnimatedAngle mAnimatedAngle;

    public void RotateTo(float yAngle, bool useAnimation = true)
    {
        // The duration grows with the shortest angular distance, with a minimum of 0.3; for
        // example, 180 degrees gives 0.5, and 90 degrees gives 0.25, which is raised to 0.3.
        mAnimatedAngle.TargetAnimationTime = Mathf.Max(Mathf.Abs(Mathf.DeltaAngle(mAnimatedAngle.CurrentValue, yAngle)) / 360, 0.3f);
        
        if (useAnimation)
        {
            mAnimatedAngle.TargetValue = yAngle;
        }
        else
        {
            // Without animation, the angle is set directly.
            mAnimatedAngle.CurrentValue = yAngle;    
        }

    }

    #region Unity Callback

    void Awake()
    {
        mAnimatedAngle = new AnimatedAngle(() => transform.localRotation.eulerAngles.y, (f) => transform.localRotation = Quaternion.Euler(0,f,0));
        mAnimatedAngle.EasingType = EasingType.SinInOut;
    }

    void Update()
    {
        mAnimatedAngle.Update();
    }
    #endregion Unity Callback
}
