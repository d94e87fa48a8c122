/*
 * Button with a floating caption created in Awake, which must run before Text is set. The caption
 * can cancel out the button's own scale.
 */
using UnityEngine;

internal class SparseTeethTopButton : MonoBehaviour
{
	public GameObject ButtonRect;
	private GameObject mButtonText;
	private string mText;
	private bool mAnimationEnabled;

	public string Text
	{
		get
		{
			return mText;
		}
		set
		{
			mText = value;
			FlyingText.UpdateObject (mButtonText, mText);
		}
	}

	private void Awake ()
	{
		mButtonText = FlyingText.GetObject (string.Empty, new Vector3 (-3.58f, 0.53f, 0.1f),
			Quaternion.Euler (0, 180, 0), 0.8f, 0.1f, TextAnchor.MiddleCenter);
		mButtonText.SetParent (gameObject);
	}

	public void FixTextPositionScale ()
	{
		var scale = transform.localScale;
		// Each axis is inverted, so a scale of (2, 1, 4) gives (0.5, 1, 0.25) and the caption
		// keeps its size.
		var recalcScale = new Vector3 (1f / scale.x, 1f / scale.y, 1f / scale.z);
		mButtonText.transform.localScale = recalcScale;
	}
}
