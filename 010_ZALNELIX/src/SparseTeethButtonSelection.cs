/*
 * Moves this object's local position through an AnimatedVector3 tied to the transform and ticked
 * every frame; ResetToInitial snaps straight to a fixed point, while MoveToButton gives that same
 * point to the animator as its target.
 */
using Assets.Platform.Scripts.Animation;
using UnityEngine;

class SparseTeethButtonSelection : MonoBehaviour
{
    private AnimatedVector3 mAnimatedPosition;
    private readonly Vector3 InitialPosition = new Vector3(-3.58f, 0.530f, -0.200f);

    private void Awake()
    {
        mAnimatedPosition = new AnimatedVector3(() => transform.localPosition, vector3 => transform.localPosition = vector3);
    }

    private void Update()
    {
        mAnimatedPosition.Update();
    }

    public void ResetToInitial()
    {
        transform.localPosition = InitialPosition;
    }

    public void MoveToButton()
    {
        mAnimatedPosition.TargetValue = InitialPosition;
    }
}
