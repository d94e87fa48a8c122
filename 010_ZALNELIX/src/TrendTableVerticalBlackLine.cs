/*
 * Draws a horizontal line whose width is clipped to given bounds. Crop shows it only while the
 * bounds, widened by half the line height, straddle local y = 0. It also limits the span to
 * between 0 and the origin length.
 */
using UnityEngine;

public class TrendTableVerticalBlackLine : MonoBehaviour
{
	private float mLineHeight;
	private float mOriginSize;
	private Vector3 mScale;

    public GameObject mLine;


	public void Initialize(float originTop, float length)
	{
		mScale = mLine.transform.localScale;
		mLineHeight = mScale.y;

		var pos = gameObject.transform.localPosition;
		// Placed downward by originTop along local Y.
		pos.y = -originTop;
		gameObject.transform.localPosition = pos;

		SetOriginSize(length);
		SetLineTransform(0, mOriginSize);
	}

	public void SetOriginSize(float length)
	{
		mOriginSize = length;
	}

	public void Suicide()
	{
		Destroy(gameObject);
	}

	public void Crop(TrendTableSmartBounds bounds)
	{
		Bounds b = bounds.GetBounds(gameObject);
		if (b.max.y + mLineHeight / 2f > 0 && b.min.y - mLineHeight / 2f < 0)
		{
			gameObject.SetActive(true);
			
			// Clamps the span to [0, mOriginSize], e.g. bounds from -1 to 5 with length 4 give x1
			// 0, x2 4, width 4.
			float x1 = b.min.x > 0 ? b.min.x : 0;
			float x2 = b.max.x > mOriginSize ? mOriginSize : b.max.x;

			SetLineTransform(x1, x2 - x1);
		}
		else
		{
			gameObject.SetActive(false);
		}
	}

	private void SetLineTransform(float pos, float scale)
	{
		mScale.x = scale;

		mLine.transform.localScale = mScale;
		mLine.transform.localPosition = new Vector3(pos, 0, 0);
	}
}
