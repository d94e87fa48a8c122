/*
 * A 3D button that moves mDownOffset along z while pressed and raises ButtonClickEvent on click,
 * with input for mCollider wired through InputMaster. Blocked stops all three handlers and snaps
 * the button back to the position recorded by Initilize. Setting Caption or FitText reruns text
 * fitting, which acts only when fitting is on and a region object is assigned.
 */
using UnityEngine;
public class TrendTableButton : MonoBehaviour
{
	public Collider mCollider;
	public float mDownOffset;
	public TrendTableText mText;
	[SerializeField] private GameObject mTextRegionLength;

	private Vector3 mOriginalPosition;
	private Vector3 mDownPosition;
	private bool mBlocked;

	private bool mFitText;

	public bool FitText
	{
		get { return mFitText; }
		set
		{
			mFitText = value;
			TryFitText();
		}
	}

	public TrendTableRaisableEvent ButtonClickEvent { get; set; }

	public string Caption
	{
		get
		{
			return mText.Caption;
		}
		set
		{
			mText.Caption = value;
			TryFitText();
		}
	}

	public bool Blocked
	{
		get { return mBlocked; }
		set
		{
			mBlocked = value;
			// Snapping back drops any press in progress. Before Initilize has run, the recorded
			// position is the zero vector.
			gameObject.transform.localPosition = mOriginalPosition;
		}
	}

	public bool Visible
	{
		get
		{
			return this.gameObject.activeSelf;
		}
		set
		{
			this.gameObject.SetActive(value);
		}
	}

	public void Initilize()
	{
		mOriginalPosition = gameObject.transform.localPosition;
		mDownPosition = mOriginalPosition;
		mDownPosition.z += mDownOffset;
		InputMaster.Instance.AddPointClickEventHandler(mCollider, OnClick);
		InputMaster.Instance.AddPointDownEventHandler(mCollider, OnPointerDown);
		InputMaster.Instance.AddPointUpEventHandler(mCollider, OnPointerUp);
	}

	public void Deinitialize()
	{
		if (InputMaster.Instance != null)
		{
			InputMaster.Instance.RemovePointClickHandler(mCollider);
			InputMaster.Instance.RemovePointDownHandler(mCollider);
			InputMaster.Instance.RemovePointUpHandler(mCollider);
		}
	}

	private void TryFitText()
	{
		if (FitText && (mTextRegionLength != null))
		{
			// The region object's mesh width along x is passed to mText as the maximum text
			// length.
			float maxLenght = mTextRegionLength.GetMeshBounds().size.x;
			mText.ScaleDownIfMeshLenghtGraterThen(maxLenght);
		}
	}

	private void CheckState()
	{
	}

	private void OnPointerDown(Collider col, InputMaster.PointerDownArgs args)
	{
		if (mBlocked)
		{
			return;
		}
		gameObject.transform.localPosition = mDownPosition;
	}

	/// <summary>
	/// Release always returns to the rest position, because this button keeps no selected state.
	/// </summary>
	private void OnPointerUp(Collider col, InputMaster.PointerUpArgs args)
	{
		if (mBlocked)
		{
			return;
		}
		gameObject.transform.localPosition = mOriginalPosition;
	}

	private void OnClick(Collider col, InputMaster.PointerClickArgs args)
	{
		if (mBlocked)
		{
			return;
		}

		if (ButtonClickEvent != null)
		{
			ButtonClickEvent.Raise();
		}
	}

}
