/*
 * Manages two generations of stick objects. GetNext clones the template into a new set, and Apply
 * starts a timed swap that hides the old set and shows the new one in index order, after which the
 * old objects are destroyed. Update must be called each frame to advance the swap. Asking for a
 * stick mid-swap finishes the running swap first.
 */
using System.Collections.Generic;
using UnityEngine;

public class SticksHelper
{
	private float mAnimationTime = 1f;

	private float mDelayTime = 1f;

	private float mItemAnimationTime = 1f;

	private GameObject mStick;

	private List<GameObject> mNewSticks;

	private List<GameObject> mOldSticks;

	private bool mAnimationInProgress;

	private float mProgressTime;

	private int mProceedHideIndex;

	private int mProceedShowIndex;

	public SticksHelper(GameObject stick)
	{
		mStick = stick;
		mNewSticks = new List<GameObject>();
		mOldSticks = new List<GameObject>();
		mAnimationInProgress = false;
	}

	public GameObject GetNext()
	{
		if (mAnimationInProgress)
		{
			OnAnimationProceed(1f, 1f);
			OnAnimationEnd();
		}
		GameObject newStick = (GameObject)UnityEngine.Object.Instantiate(mStick);
		newStick.SetActive(true);
		newStick.SetParent(mStick.transform.parent.gameObject, true);
		mNewSticks.Add(newStick);
		return newStick;
	}

	public void Update(float delta)
	{
		if (mAnimationInProgress)
		{
			mProgressTime += delta;
			// Hide progress runs from time 0 and show progress from the delay, both over a window
			// of animation time minus delay minus item time. For example, timings of 1, 0.2 and
			// 0.3 give a 0.5 window, so hiding completes at 0.5 s and showing at 0.7 s.
			OnAnimationProceed(Mathf.Clamp01(mProgressTime / (mAnimationTime - mDelayTime - mItemAnimationTime)), Mathf.Clamp01((mProgressTime - mDelayTime) / (mAnimationTime - mDelayTime - mItemAnimationTime)));
			if (mProgressTime > mAnimationTime)
			{
				OnAnimationEnd();
				mAnimationInProgress = false;
			}
		}
	}

	public void Apply(float animationTime, float delayTime, float itemAnimationTime)
	{
		mAnimationTime = animationTime;
		mDelayTime = delayTime;
		mItemAnimationTime = itemAnimationTime;
		OnAnimationStart();
		// When no time window remains, as with all zeros, the swap finishes at once.
		if (mAnimationTime <= mDelayTime + mItemAnimationTime)
		{
			OnAnimationProceed(1f, 1f);
			OnAnimationEnd();
		}
	}

	private void DumpNewToOld()
	{
		RemoveOld();
		// Destroys the previous old set, and the set just shown becomes the old set for the next
		// swap.
		mOldSticks = mNewSticks;
		mNewSticks = new List<GameObject>();
	}

	private void RemoveOld()
	{
		foreach (GameObject oldStick in mOldSticks)
		{
			UnityEngine.Object.Destroy(oldStick);
		}
		mOldSticks.Clear();
	}

	private void OnAnimationStart()
	{
		if (mAnimationInProgress)
		{
			OnAnimationEnd();
		}
		mAnimationInProgress = true;
		mProgressTime = 0f;
		mProceedHideIndex = 0;
		mProceedShowIndex = 0;
	}

	private void OnAnimationProceed(float progressHide, float progressShow)
	{
		if (mOldSticks.Count > 0)
		{
			// Hides items up to (count-1)*progress+1, so the first item starts at progress 0 and
			// the last at 1; with 5 sticks at progress 0.5, indices 0 to 2 are hidden. The kept
			// index means each item is handled once per swap.
			while (mProceedHideIndex < (int)((float)(mOldSticks.Count - 1) * progressHide + 1f))
			{
				((DartsAnimatedShowHideAvailable)mOldSticks[mProceedHideIndex].GetComponents(typeof(DartsAnimatedShowHideAvailable))[0]).Hide(mItemAnimationTime);
				mProceedHideIndex++;
			}
		}
		if (mNewSticks.Count > 0)
		{
			while (mProceedShowIndex < (int)((float)(mNewSticks.Count - 1) * progressShow + 1f))
			{
				((DartsAnimatedShowHideAvailable)mNewSticks[mProceedShowIndex].GetComponents(typeof(DartsAnimatedShowHideAvailable))[0]).Show(mItemAnimationTime);
				mProceedShowIndex++;
			}
		}
	}

	private void OnAnimationEnd()
	{
		DumpNewToOld();
		mAnimationInProgress = false;
	}
}
