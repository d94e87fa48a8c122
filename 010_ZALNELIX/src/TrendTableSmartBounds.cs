/*
 * Holds bounds given in an owner object's space and re-expresses them in another object's local
 * space on request.
 */
using UnityEngine;

public class TrendTableSmartBounds
{
	GameObject mOwner;
	Bounds mBounds;

	public TrendTableSmartBounds(Bounds bounds, GameObject owner)
	{
        mOwner = owner;
        mBounds = bounds;
	}

	public Bounds GetBounds(GameObject location)
	{
        return location.BoundsToLocal(mOwner, mBounds).Value;
	}
}
