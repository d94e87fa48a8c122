/*
 * Spreads text changes over a list of figures so that they start one after another. The animation
 * window is the total time minus one figure's own time, so the last figure starts early enough to
 * finish within the total. Each step hands figures their texts in index order until the count
 * reached for the current progress. Figures past the end of the text list get null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class DartsOuterTextMaster
{
    #region public constructors

    public DartsOuterTextMaster(List<DartsFigure> figures)
    {
        mFigures = figures;
    }

    #endregion

    #region public methods

    /// <summary>
    /// Applies every text at once, using the figure time stored by the last ChangeTexts call, which
    /// is zero before that call.
    /// </summary>
    public void SetTexts(List<string> texts)
    {
        mTexts = texts;
        OnAnimationStart();
        OnAnimationProceed(1);
        OnAnimationEnd();
    }

    public void ChangeTexts(List<string> texts, float totalAnimationTime, float figureAnimationTime)
    {
        mTexts = texts;
        // For example, total 2 and figure 0.5 give a 1.5 second stagger; a figure time longer than
        // the total gives zero and an instant change.
        mAnimationTime = totalAnimationTime - figureAnimationTime;
        if (mAnimationTime < 0) mAnimationTime = 0;
        mFigureAnimationTime = figureAnimationTime;
        if (mAnimationTime > 0)
        {
            OnAnimationStart();   
        }
        else
        {
            OnAnimationStart();   
            OnAnimationProceed(1);
            OnAnimationEnd();
        }
    }

    public void Update(float deltaTime)
    {
        if (mAnimationInProgress)
        {
            mProgressTime += Time.deltaTime;
            OnAnimationProceed(Mathf.Clamp01(mProgressTime / mAnimationTime));
            if (mProgressTime > mAnimationTime)
            {
                OnAnimationEnd();
            }
        }
    }

    #endregion

    #region private fields

    private List<DartsFigure> mFigures;
    private List<string> mTexts;

    private float mProgressTime;
    private float mAnimationTime;
    private float mFigureAnimationTime;

    private bool mAnimationInProgress;

    private int mProceedIndex;

    #endregion

    #region private methods

    private void OnAnimationStart()
    {
        mAnimationInProgress = true;
        mProgressTime = 0;
        mProceedIndex = 0;
    }

    private void OnAnimationProceed(float progress)
    {
        // The target count is (int)((count - 1) * progress + 1). With 5 figures this is 1 at
        // progress 0, 3 at 0.5 and 5 at 1, so the first figure starts immediately. A figure whose
        // text is unchanged does not animate.
        while (mProceedIndex < (int)((mFigures.Count - 1) * progress + 1))
        {
            mFigures[mProceedIndex].ChangeText((mProceedIndex < mTexts.Count) ? mTexts[mProceedIndex] : null, mFigureAnimationTime);
            mProceedIndex++;
        }
    }

    private void OnAnimationEnd()
    {
        mAnimationInProgress = false;
    }

    #endregion
}
