/*
 * Shows the high-loaded entries of a 12-entry set as 30° arcs and plays a staggered change. Arcs
 * from the previous set start hiding one after another, and the new arcs start showing after a
 * delay. When the total time passes, the old arcs are destroyed and the new list becomes the old
 * one. Initialize must be called first to create both lists.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using System.Collections.Generic;

public class DartsBoundSegmentMaster : MonoBehaviour
{
	[SerializeField]
	private GameObject mBoundSector;

	private List<GameObject> mNewSectors;
	private List<GameObject> mOldSectors;

	private float mAnimationTime;
	private float mDelayTime;
	private float mItemAnimationTime;

	private bool mAnimationInProgress;

	private float mProgressTime;

	private int mProceedHideIndex;
	private int mProceedShowIndex;

	public void Initialize()
	{
		mAnimationInProgress = false;
		
		mNewSectors = new List<GameObject>();
		mOldSectors = new List<GameObject>();
	}

	void Update()
	{
		if (mAnimationInProgress)
		{
			mProgressTime += Time.deltaTime;

			// The spread window is total minus delay minus item time. The last show therefore
			// starts at total minus item time and has a full item time to finish before
			// OnAnimationEnd.
			OnAnimationProceed(Mathf.Clamp01(mProgressTime / (mAnimationTime - mDelayTime - mItemAnimationTime)),
				Mathf.Clamp01((mProgressTime - mDelayTime) / (mAnimationTime - mDelayTime - mItemAnimationTime)));

			if (mProgressTime > mAnimationTime)
			{
				OnAnimationEnd();
			}
		}
	}

	public void ApplyData(List<DartsSector> data, float animationTime, float delayTime, float itemAnimationTime)
	{
		// Exactly 12 entries are required, one per 30° slice of the full circle.
		if (data.Count != 12)
			throw new System.Exception("DartsDoctorsContainer. Incomplete data");

		float gap = 0f;

		// A running change is ended first, which destroys the current old arcs and turns the
		// previous new arcs into the old ones to hide.
		if (mAnimationInProgress) OnAnimationEnd();

		for (int idx = 0; idx < 12; idx++)
		{
			if (data[idx].HighLoaded)
				CreateSector(idx * 30f + gap * 0.5f, 30f - gap );
		}

		mAnimationTime = animationTime;
		mDelayTime = delayTime;
		mItemAnimationTime = itemAnimationTime;

		OnAnimationStart();

		// When there is no time left to spread the starts, every show and hide is started at once
		// and the change ends in this same call.
		if (mAnimationTime <= mDelayTime + mItemAnimationTime)
		{
			OnAnimationProceed(1,1);
			OnAnimationEnd();
		}
	}

	private void CreateSector(float offset, float angle)
	{
		GameObject go = (GameObject)Instantiate(mBoundSector);
		go.SetParent(mBoundSector.transform.parent.gameObject, true);
		go.SetActive(true);
		DartsBoundSegment arc = go.GetComponent<DartsBoundSegment>();
		
		arc.Initialize(offset, angle);
		
		mNewSectors.Add(go);
	}

	private void OnAnimationStart()
	{
		if (mAnimationInProgress) OnAnimationEnd();
		mAnimationInProgress = true;
		mProgressTime = 0f;

		mProceedHideIndex = 0;
		mProceedShowIndex = 0;
	}

	private void OnAnimationProceed(float progressHide, float progressShow)
	{
		if (mOldSectors.Count > 0)
		{
			// The count started is floor((n - 1) * p + 1), so the first item starts at p = 0 and
			// the last at p = 1; with 4 items and p = 0.5, two have started.
			while (mProceedHideIndex < (int) ((mOldSectors.Count - 1) * progressHide + 1))
			{
				mOldSectors[mProceedHideIndex].GetComponent<DartsBoundSegment>().Hide(mItemAnimationTime);
				++mProceedHideIndex;
			}
		}
		
		if (mNewSectors.Count > 0)
		{
			while (mProceedShowIndex < (int) ((mNewSectors.Count - 1) * progressShow + 1))
			{
				mNewSectors[mProceedShowIndex].GetComponent<DartsBoundSegment>().Show(mItemAnimationTime);
				++mProceedShowIndex;
			}
		}
	}
	
	private void OnAnimationEnd()
	{
		DumpNewToOld();
		mAnimationInProgress = false;
	}		

	private void DumpNewToOld()
	{
		RemoveOld();
		// The arcs just shown become the ones that the next ApplyData hides.
		mOldSectors = mNewSectors;
		mNewSectors = new List<GameObject>();
	}

	private void RemoveOld()
	{
		foreach (GameObject go in mOldSectors)
		{
			Destroy(go);
		}
		mOldSectors.Clear();
	}
}
