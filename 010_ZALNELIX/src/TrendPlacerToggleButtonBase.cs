/*
 * A toggle whose pressed look is a local z shift: while held, or while selected and enabled, it
 * sits mSelectedOffset lower in z than its rest position. Initilize records the rest position and
 * registers click, down and up handlers for mCollider with InputMaster, and Deinitialize removes
 * them. Setting IsSelected or IsEnabled reapplies the position through the overridable CheckState.
 */
using UnityEngine;
public class TrendPlacerToggleButtonBase : MonoBehaviour
{
	public Collider mCollider;	 
	public float mSelectedOffset;
  
	private Vector3 mOriginalPosition;
	private Vector3 mDownPosition;

	private bool mIsSelected;
	private bool mIsEnabled;
	public bool IsSelected
	{
		get { return mIsSelected; }
		set
		{
			mIsSelected = value;
			CheckState();
		}
	}

	public bool IsEnabled
	{
		get { return mIsEnabled; }
		set
		{
			mIsEnabled = value;
			CheckState();
		}
	}

	public TrendTableRaisableEvent ButtonClickEvent { get; set; }

	/// <summary>
	/// The rest position is captured here, so the button must be at rest when this is called.
	/// </summary>
	public void Initilize()
	{
		mOriginalPosition = gameObject.transform.localPosition;
		mDownPosition = mOriginalPosition;
		mDownPosition.z -= mSelectedOffset;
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

	protected virtual void CheckState()
	{
		if (IsEnabled)
		{ 
			gameObject.transform.localPosition = IsSelected ? mDownPosition : mOriginalPosition;
		}
		else
		{
			gameObject.transform.localPosition = mOriginalPosition;
		}
	}

	private void OnPointerDown(Collider col, InputMaster.PointerDownArgs args)
	{
		if (!IsEnabled)
		{
			return;
		}
		gameObject.transform.localPosition = mDownPosition;
	}

	private void OnPointerUp(Collider col, InputMaster.PointerUpArgs args)
	{
		// On release the position is restored from the current state rather than always to rest,
		// so a selected button stays down.
		CheckState();
	}

	/// <summary>
	/// Disabled buttons ignore clicks, and a click does nothing while ButtonClickEvent is unset.
	/// </summary>
	private void OnClick(Collider col, InputMaster.PointerClickArgs args)
	{
		if (!IsEnabled)
		{
			return;
		}

		if (ButtonClickEvent != null)
		{
			ButtonClickEvent.Raise();
		}
	}

}
