/*
 * Base class for timed show and hide animations that subclasses fill in by overriding the hooks.
 * Show or Hide first finishes any running animation at full progress. It then resets the timer,
 * calls the start hook and reports progress 0. Update advances elapsed time over the duration,
 * clamps it to 0–1 for the progress hook, and calls the end hook once elapsed reaches the
 * duration.
 */
using UnityEngine;

public class DartsAnimatedShowHideAvailable : MonoBehaviour
{
	private float mAnimationTime = 1f;

	private enum AnimationState
	{
		None,
		Showing,
		Hiding
	}

	private AnimationState mState;

	private float mProgressTime;

	void Update()
	{
		switch (mState)
		{
			case AnimationState.Hiding:
				mProgressTime += Time.deltaTime;
				// Example: with a duration of 0.5 and 0.2 elapsed, the hook receives 0.4; it
				// receives exactly 1 on the last frame.
				OnHideProceed(Mathf.Clamp01(mProgressTime / mAnimationTime));
				if (mProgressTime >= mAnimationTime) OnHideEnd();
				break;
			case AnimationState.Showing:
				mProgressTime += Time.deltaTime;
				OnShowProceed(Mathf.Clamp01(mProgressTime / mAnimationTime));
				if (mProgressTime >= mAnimationTime) OnShowEnd();
				break;
		}
	}
	
	public void Show(float duration)
	{
		// Finishing the running animation first means its end hook always fires before a new start
		// hook.
		AbortAnimation();
		mAnimationTime = duration;
		OnShowStart();
		// A zero or negative duration completes the animation inside this call, with progress 1
		// and the end hook, and avoids dividing by it in Update.
		if (mAnimationTime <= 0f) AbortAnimation();
	}

	public void Hide(float duration)
	{
		AbortAnimation();
		mAnimationTime = duration;
		OnHideStart();
		if (mAnimationTime <= 0f) AbortAnimation();
	}

	private void OnShowStart()
	{
		mProgressTime = 0f;
		mState = AnimationState.Showing;
		
		OnShowStartOverride();
		OnShowProceed(0f);
	}
	
	protected virtual void OnShowStartOverride()
	{
		
	}

	private void OnShowProceed(float proceed)
	{		
		OnShowProceedOverride(proceed);
	}
	
	protected virtual void OnShowProceedOverride(float progress)
	{
		
	}

	private void OnShowEnd()
	{
		mState = AnimationState.None;
		OnShowEndOverride();
	}
	
	protected virtual void OnShowEndOverride()
	{
		
	}	
		
	private void OnHideStart()
	{
		mProgressTime = 0f;
		mState = AnimationState.Hiding;

		OnHideStartOverride();
		OnHideProceed(0f);
	}
	
	protected virtual void OnHideStartOverride()
	{
		
	}
	
	private void OnHideProceed(float proceed)
	{
		OnHideProceedOverride(proceed);
	}
	
	protected virtual void OnHideProceedOverride(float progress)
	{
		
	}

	private void OnHideEnd()
	{
		mState = AnimationState.None;
		OnHideEndOverride();
	}

	protected virtual void OnHideEndOverride()
	{
		
	}
	
	private void AbortAnimation()
	{
		switch (mState)
		{
			case AnimationState.Showing:
				OnShowProceed(1f);
				OnShowEnd();
				break;
			case AnimationState.Hiding:
				OnHideProceed(1f);
				OnHideEnd();
				break;
		}
	}
}
