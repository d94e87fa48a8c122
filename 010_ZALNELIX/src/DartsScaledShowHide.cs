/*
 * Shows and hides by scaling two nested anchors. On show, the outer anchor is at unit scale and
 * the inner one grows from zero to one with progress. On hide, the inner one stays at one while
 * the outer one shrinks to zero. The end hooks leave whatever scale the last progress step set.
 */
using UnityEngine;

public class DartsScaledShowHide : DartsAnimatedShowHideAvailable
{
    #region near editor fields

    [SerializeField]
    private GameObject mInnerAnchor;

    [SerializeField]
    private GameObject mOuterAnchor;

    #endregion

    #region overridings

    protected override void OnShowStartOverride()
    {
        mInnerAnchor.transform.localScale = Vector3.zero;
        mOuterAnchor.transform.localScale = Vector3.one;
    }

    protected override void OnShowProceedOverride(float progress)
    {
        mInnerAnchor.transform.localScale = Vector3.one * progress;
    }

    protected override void OnShowEndOverride()
    {
        
    }

    protected override void OnHideStartOverride()
    {
        mInnerAnchor.transform.localScale = Vector3.one;
        mOuterAnchor.transform.localScale = Vector3.one;
    }

    protected override void OnHideProceedOverride(float progress)
    {
        mOuterAnchor.transform.localScale = Vector3.one * (1 - progress);
    }

    protected override void OnHideEndOverride()
    {
        
    }

    #endregion
}
