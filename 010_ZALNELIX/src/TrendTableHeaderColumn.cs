/*
 * Drives one header column of a trend table: it builds one button per row from a template, keeps a
 * rotation angle that it pushes to every button, and forwards drags on the main collider to a
 * delegate as a fraction of the column height. Awake creates the collections, Initialize registers
 * the input handlers, Recreate rebuilds the buttons and the angle limit, and Deinitialize removes
 * the handlers. Clicks on the main collider are passed on to whichever button colliders lie under
 * the pointer.
 */
using System;
using System.Collections.Generic;
using System.Linq;


using evvoLin.Platform.Entity;

using UnityEngine;
using System.Xml.Linq;
using Color = UnityEngine.Color;

public class TrendTableHeaderColumn : MonoBehaviour
{
	public GameObject mButtonTemplate;
	public GameObject mRotationCenter;
	public BoxCollider mMainCollider;

	[SerializeField]
	private Collider mSortCollider;

	public struct HeaderColumnButtonCreationInfo
	{
		public string RowKey;
		public string Text;

		public bool IsHighlited;
		public Color? Background;
		public TrendTableRaisableEvent ClickEvent;
	}

	float mMaxAngleOffset;

	TrendTableControlScript.TrendTableSizes mSize;
	private float mAngle;

	Dictionary<Collider, TrendTableHeaderColumnButton> mButtons;
	List<TrendTableHeaderColumnButton> mButtonsList;

	private Action<float> mOnDrag;

	/// <summary>
	/// The setter clamps to between zero and mMaxAngleOffset, then rotates every button; with a
	/// maximum of 6, setting 8 stores 6. Before the first Recreate the maximum is 0, so every value
	/// becomes 0.
	/// </summary>
	public float Angle
	{
		get
		{
			return this.mAngle;
		}
		set
		{
			if (value < 0f)
				this.mAngle = 0f;
			else if (value > mMaxAngleOffset)
				this.mAngle = mMaxAngleOffset;
			else
				this.mAngle = value;

			foreach (var button in mButtons)
			{
				button.Value.RotateTo(this.mAngle);
			}
		}
	}

	void Awake()
	{
		this.mMaxAngleOffset = 0f;
		this.mAngle = 0f;

		mButtons = new Dictionary<Collider, TrendTableHeaderColumnButton>();
		mButtonsList = new List<TrendTableHeaderColumnButton>();
	}

	private TrendTableRaisableEvent mSortEvent;
	public void Initialize(Action<float> dragDelegate, TrendTableControlScript.TrendTableSizes sizes)
	{
		InputMaster.Instance.AddPointDragEventHandler(mMainCollider, OnDrag);
		InputMaster.Instance.AddPointClickEventHandler(mMainCollider, OnClick);
		InputMaster.Instance.AddPointClickEventHandler(mSortCollider, OnSortClick);

		mOnDrag = dragDelegate;
		mSize = sizes;
	}

	public void Deinitialize()
	{
        if (InputMaster.Instance != null)
        {
            InputMaster.Instance.RemovePointDragHandler(mMainCollider);
            InputMaster.Instance.RemovePointClickHandler(mMainCollider);
            InputMaster.Instance.RemovePointClickHandler(mSortCollider);
        }
	}

	public void Recreate(TrendTableRaisableEvent sortEvent, IEnumerable<HeaderColumnButtonCreationInfo> buttonsInfo)
	{
		DestroyButtons();

		int rowIndex = 0;
		foreach (HeaderColumnButtonCreationInfo buttonInfo in buttonsInfo)
		{
			// Each copy is reset to the local origin of the rotation center, so its rowIndex alone
			// decides where it sits.
			GameObject btn = (GameObject) GameObject.Instantiate(mButtonTemplate);
			btn.SetParent(mRotationCenter, true);
			btn.transform.localPosition = Vector3.zero;

			TrendTableHeaderColumnButton button = btn.GetComponent<TrendTableHeaderColumnButton>();
			button.Initialize(buttonInfo.RowKey, rowIndex, mSize.AngleStep, mSize.AngleDelta,
							  buttonInfo.ClickEvent, mSize, buttonInfo.Background);
			button.Caption = buttonInfo.Text;
			button.IsHighlited = buttonInfo.IsHighlited;

			mButtons.Add(button.mCollider, button);
			mButtonsList.Add(button);
			++rowIndex;
		}

		// With 5 rows, AngleStep 3 and AngleDelta 9 this gives 15 - 9 = 6; with 2 rows it gives
		// -3, which is raised to 0.
		mMaxAngleOffset = rowIndex * mSize.AngleStep - mSize.AngleDelta;
		if (mMaxAngleOffset < 0f)
		{
			mMaxAngleOffset = 0f;
		}

		// Assigning the angle again clamps it to the new limit and rotates the new buttons to it.
		Angle = mAngle;
		mSortEvent = sortEvent;
	}

	public void SelectButton(string key)
	{
		foreach (TrendTableHeaderColumnButton button in mButtonsList)
		{
			button.Selected = button.RowId == key;
		}
	}

	public void ApplySortOrder(List<int> order)
	{
		// order[i] is the index of the button that moves to position i. A list whose length
		// differs from the button count is ignored, and null restores creation order.
		if (order != null && mButtons.Count != order.Count)
			return;

		for (int i = 0; i < mButtonsList.Count; ++i)			
			if (order != null)
				mButtonsList[order[i]].RowIndex = i;
			else
				mButtonsList[i].RowIndex = i;
	}

	public void RotateViaNormalize(float partOfDeltaAngle)
	{
		// Angles here are in units of AngleDelta; with AngleDelta 9, passing 0.5 adds 4.5 degrees
		// before clamping.
		Angle = Angle + partOfDeltaAngle * mSize.AngleDelta;
	}

	public float GetAngleViaNormalize()
	{
		return Angle / mSize.AngleDelta;
	}

	public void SetAngleViaNormalize(float partOfDeltaAngle)
	{
		Angle = partOfDeltaAngle * mSize.AngleDelta;
	}

	public IEnumerable<XElement> GetDefinitionNodes()
	{
		// Yields one fixed-height row definition per button, in the same order as GetCellsNodes.
		return from b in this.mButtons
			   select new XElement("RowDefinition", new XAttribute("Height", "14.5"));
	}

	public IEnumerable<XElement> GetCellsNodes()
	{
		return from b in this.mButtons
			   select b.Value.GetNode();
	}
	
	#region Private methods
	private void DestroyButtons()
	{
		// Each button destroys itself before both collections are cleared, so the dictionary and
		// list stay in step.
		foreach (var button in this.mButtons)
			button.Value.Suicide();
		this.mButtons.Clear();
		this.mButtonsList.Clear();
	}
	#endregion

	#region Drag & Click events handlers
	private void OnDrag(Collider col, InputMaster.PointerDragArgs args)
	{
		// The world-space hit delta is rotated back into local space and divided by the lossy
		// scale. Its y is then divided by the collider height, so dragging across the full column
		// gives 1.
		Vector3 scale = new Vector3(1f/gameObject.transform.lossyScale.x,
		                            1f / gameObject.transform.lossyScale.y,
		                            1f / gameObject.transform.lossyScale.z);
		Vector3 v = ( Quaternion.Inverse(gameObject.transform.rotation) * args.HitPointDelta );
		v.Scale(scale);

		mOnDrag(v.y / mMainCollider.size.y);
	}
	
	private void OnClick(Collider col, InputMaster.PointerClickArgs args)
	{
		Camera camera = CameraControlScript.GetCameraByLayer(gameObject.layer);
		
		Vector3 origineCamera = camera.transform.position;
		Vector3 directionCamera = ( args.HitPoint - origineCamera ).normalized;
		Ray rayCamera = new Ray( origineCamera, directionCamera);
		// RaycastAll from the layer's camera through the hit point finds the button colliders
		// behind the main collider; every one of them that is hit gets OnClick.
		RaycastHit[] hitInfo = Physics.RaycastAll( rayCamera, camera.farClipPlane, camera.cullingMask);
		
		foreach (var hit in hitInfo)
		{
			if (mButtons.ContainsKey(hit.collider))
			{
				mButtons[hit.collider].OnClick();
			}
		}
	}

	private void OnSortClick(Collider col, InputMaster.PointerClickArgs args)
	{
		if (mSortEvent != null)
			mSortEvent.Raise();
	}
	#endregion
}
