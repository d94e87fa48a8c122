/*
 * Merges ranges from consecutive sectors into contiguous spans on a 0 to 1 scale. Call Begin, then
 * AddSector with its capacity followed by Add for each of its ranges, and finally EndAndGet.
 */
using System.Collections.Generic;
using System.Linq;
using System;

public class LittleCombiner
{
	private List<KeyValuePair<float, float>> mValues;

	private float mCurrentMinBorder;

	private int mCurrentCapacity;

	private float mFrom;

	private float mTo;

	public LittleCombiner()
	{
		mValues = new List<KeyValuePair<float, float>>();
		mFrom = 0f;
		mTo = 0f;
		mCurrentMinBorder = -1f;
		mCurrentCapacity = 0;
	}

	public void Begin()
	{
		mValues.Clear();
		mFrom = 0f;
		mTo = 0f;
		mCurrentMinBorder = -1f;
		mCurrentCapacity = 0;
	}

	public void AddSector(int maxValue)
	{
		mCurrentMinBorder += 1f;
		mCurrentCapacity = maxValue;
	}

	public void Add(int from, int to)
	{
		// Each sector takes one unit: the range is divided by the capacity and offset by the
		// sector's index, so 5 to 10 of 10 in the second sector gives 1.5 to 2.
		float scaledFrom = (float)from / (float)mCurrentCapacity + mCurrentMinBorder;
		float scaledTo = (float)to / (float)mCurrentCapacity + mCurrentMinBorder;
		// A range that starts where the last one ended extends it instead of opening a new span.
		if (Math.Abs(mTo - scaledFrom) < 1E-05f)
		{
			mTo = scaledTo;
			return;
		}
		if (Math.Abs(mFrom - mTo) > 1E-05f)
		{
			mValues.Add(new KeyValuePair<float, float>(mFrom, mTo));
		}
		mFrom = scaledFrom;
		mTo = scaledTo;
	}

	public List<KeyValuePair<float, float>> EndAndGet()
	{
		if (mFrom != mTo)
		{
			mValues.Add(new KeyValuePair<float, float>(mFrom, mTo));
		}
		float total = mCurrentMinBorder + 1f;
		// Units are divided by the sector count, so 1.5 to 2 over four sectors becomes 0.375 to
		// 0.5.
		return mValues.Select((KeyValuePair<float, float> pr) => new KeyValuePair<float, float>(pr.Key / total, pr.Value / total)).ToList();
	}
}
