/*
 * Sums the first value of selected entries and shows the total on a target object. Each add, clear
 * or filter change recomputes the total immediately.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using evvoLin.Platform.Entity;

public class TypewriterArrowCombinedValue
{
	private List<string> mKeyFilter;
	private List<Value> mValues;

	private float mTargetValue;
	private GameObject mTargetObject;

	public float TargetValue
	{
		get {return mTargetValue;}
	}

	public TypewriterArrowCombinedValue(GameObject targetObject)
	{
		this.mTargetObject = targetObject;

		mKeyFilter = new List<string>();
		mValues = new List<Value>();
	}

	public void AddValue(Value value)
	{
		mValues.Add(value);

		RecalculateTargetValue();
	}

	public void AddValues(IEnumerable<Value> values)
	{
		mValues.AddRange(values);

		RecalculateTargetValue();
	}

	public void ClearValues()
	{
		mValues.Clear();

		RecalculateTargetValue();
	}

	public void SetFilters(List<string> filters)
	{
		// Keeps the caller's list, so later edits to it apply at the next recalculation.
		mKeyFilter = filters;

		RecalculateTargetValue();
	}

	private void RecalculateTargetValue()
	{
		mTargetValue = 0;

		foreach (Value value in mValues)
		{
			// An empty filter accepts every key; otherwise only listed keys count.
			if (mKeyFilter.Count == 0 || mKeyFilter.Contains(value.Key))
				mTargetValue += value.Value1;
		}

		// A zero total hides the target. Otherwise its child TextMesh shows the total truncated
		// toward zero, e.g. 2.7 shows "2" and -1.5 shows "-1".
		if (mTargetValue != 0)
		{
			mTargetObject.SetActive(true);
			mTargetObject.GetComponentInChildren<TextMesh>().text = ((int)mTargetValue).ToString();
		}	
		else
			mTargetObject.SetActive(false);
	}
}
