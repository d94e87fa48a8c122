/*
 * Groups a cluster GanttBar with child bars that slide out beneath it. One expansion value,
 * animated between 0 and 1, drives the layout. MeasureOverride adds Height per child times that
 * value, and ArrangeOverride stacks the children down by the same step, pushes the cluster's plan
 * bar aside with Split and fades in a background panel. Clicks on a BoxCollider clipped to the
 * crop rectangle either report an expansion change or are forwarded. SetData and the ClusterBar
 * setter must run before cropping or arranging, since both use the collider and the cluster bar.
 */
using System;
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using UnityEngine;
using Assets.Platform.Scripts.Animation;
using Color = UnityEngine.Color;

class GanttBarGroup : GanttElement
{
	/// <summary>
	/// mIsExpanded is the requested state; mExpansion is the animated 0 to 1 value that layout
	/// reads each frame.
	/// </summary>
	private bool mIsExpanded;
	private float mExpansion;
	private AnimatedFloat mAnimatedExpansion;

	#region Members

	private float mHeight;
	private Vector3 mBarSize;
	private bool mIsHorizontal;

	private BoxCollider mBoxCollider;

	private DateTime mStartDate;
	private float mBarSizeInTicks;

	private IElementView mGanttControl;
	private GantSectoredPieControlScript mSectoredPie;
	private Vector3 mSectoredPieRootScale;

	private GanttBar mClusterBar;

	private GanttPanel mBackground;

	#endregion Members

	#region Delegates

	public event HorizontalGantControlScript.ExpansionChanged ExpansionChangedEvent;
	public event InputMaster.PointClickEventHandler ClickEvent;

	#endregion Delegates

	#region Properties

	public float Height
	{
		get { return mHeight; }
		// Changing the row height marks both measure and arrange as stale.
		set { mHeight = value; mInvalidMeasure = mInvalidArrange = true; }
	}

	public GanttBar ClusterBar
	{
		get
		{
			return mClusterBar;
		}
		set
		{
			mClusterBar = value;
			// Reparents the bar under this group so it moves with it.
			mClusterBar.gameObject.SetParent(gameObject);
		}
	}

	public GantSubservice GantSubservice
	{
		get;
		set;
	}

	public override Color CropBounds
	{
		set
		{
			base.CropBounds = value;

			// The collider is refreshed even while inactive. The cluster bar, background and pie
			// are cropped only when the group is active in the hierarchy.
			UpdateCollider();

			if (!gameObject.activeInHierarchy)
				return;

			mClusterBar.CropBounds = value;
			mBackground.SetCropBounds(value);
			CropSectoredPie();
		}
	}

	#endregion Properties

	#region Methods

	public void SetData(IElementView ganttControl, Vector3 barSize, DateTime startDate, float barSizeInTicks, bool isHorizontal)
	{
		mGanttControl = ganttControl;
		mBarSize = barSize;
		mStartDate = startDate;
		mBarSizeInTicks = barSizeInTicks;
		mIsHorizontal = isHorizontal;

		// Adds the collider that UpdateCollider later sizes and hooks OnClick to it; before
		// SetData, mBoxCollider is null.
		mBoxCollider = gameObject.AddComponent<BoxCollider>();
		mSectoredPie.SetParent(mGanttControl);
		InputMaster.Instance.AddPointClickEventHandler(mBoxCollider, OnClick);
	}

	public void SelectDate(string dateId)
	{
		// The pie is matched by exact string equality of DatePosition with dateId; no match hides
		// the pie.
		GantPie pie = GantSubservice.Pipe.PipePies.FirstOrDefault((p) => p.DatePosition == dateId);
		if (pie == null)
		{
			mSectoredPie.gameObject.SetActive(false);
			return;
		}

		DateTime pieDateTime = Helper.ParseRDate(pie.DatePosition, "yyyy-MM-dd");
		Vector3 pieSize = new Vector3(mBarSize.x, mBarSize.x, mBarSize.z) * 0.8f;
		// An x of 0.1 of the bar width centres a pie 0.8 wide. y is the date fraction times bar
		// length, minus half the pie height (0.4 of width) and one bar length, matching a vertical
		// GanttBar. Example: bar (10, 100, 4) with fraction 0.3 gives y 30 - 4 - 100 = -74.
		Vector3 piePosition = new Vector3(mBarSize.x * 0.1f, (pieDateTime - mStartDate).Ticks / mBarSizeInTicks * mBarSize.y - mBarSize.x * 0.4f - mBarSize.y, -mBarSize.z / 2);
		mSectoredPie.gameObject.SetActive(true);
		mSectoredPie.Init(pie.GantSectoredPieControl);
		mSectoredPie.Measure(pieSize);
		mSectoredPie.Arrange(piePosition, pieSize);
		// Stores the unscaled root size that CropSectoredPie shrinks from.
		mSectoredPieRootScale = mSectoredPie.RootRef.transform.localScale;
	}

	public void ToggleExpansion(bool expanded)
	{
		mIsExpanded = expanded;
		mAnimatedExpansion.TargetValue = expanded ? 1 : 0;
		// Expanding shows the background and children at once and hides the cluster fact bar.
		// Collapsing leaves them visible until OnExpansionFinish, so the shrink animation can be
		// seen.
		if (expanded)
		{
			mBackground.gameObject.SetActive(true);
			mClusterBar.FactBarRoot.SetActive(false);
			foreach (var child in mChildren)
			{
				child.gameObject.SetActive(true);
			}
		}

		UpdateCollider();
	}

	public override void AddChild(GanttElement child)
	{
		base.AddChild(child);
		// A new child starts in the current expanded state. Animation time grows with child count:
		// 5 children give 0.5.
		child.gameObject.SetActive(mIsExpanded);
		mAnimatedExpansion.TargetAnimationTime = mChildren.Count / 10f;
	}

	public override GanttElement ExpandItem(string id, string level)
	{
		if (Item.ID == id && Item.Level == level)
		{
			ToggleExpansion(true);
			return this;
		}

		return base.ExpandItem(id, level);
	}

	private void CropSectoredPie()
	{
		if (!mSectoredPie.gameObject.activeInHierarchy)
			return;

		var cropBounds = new Bounds();
		// Crop channels r and g form the minimum corner and b and a the maximum, converted into
		// this object's local space.
		cropBounds.SetMinMax(new Vector3(mCropBounds.r, mCropBounds.g, 0), new Vector3(mCropBounds.b, mCropBounds.a, 0));
		var ancestorCropBounds = gameObject.BoundsToLocal(cropBounds).Value;

		Bounds pieBounds = new Bounds(mSectoredPie.transform.localPosition + mSectoredPie.ActualSize / 2, mSectoredPie.ActualSize);
		Bounds pieInCropBounds = pieBounds.Intersect(ancestorCropBounds);

		// Scale is the visible pie side divided by the bar width, times 2, minus 1, floored at 0.
		// Example: bar width 10 and visible side 8 give 0.6; a side of 5 or less hides the pie.
		float scale = Math.Max(Math.Min(pieInCropBounds.size.x, pieInCropBounds.size.y) / mBarSize.x * 2 - 1, 0);
		mSectoredPie.RootRef.transform.localScale = mSectoredPieRootScale * scale;
	}

	private void OnClick(Collider col, InputMaster.PointerClickArgs args)
	{
		// Under a horizontal control, the click first reports the opposite of the current state.
		// If expanded, it then selects this item and raises its event; otherwise it restarts a
		// collapse. Other controls receive the raw click.
		if (mGanttControl is HorizontalGantControlScript)
		{
			if (ExpansionChangedEvent != null)
				ExpansionChangedEvent(Item, !mIsExpanded);
			if (mIsExpanded)
			{
				(mGanttControl as HorizontalGantControlScript).SelectItem(Item.ID, Item.Level, false);
				SceneScript.Instance.Raise(mGanttControl, Item.Event);
			}
			else
			{
				ToggleExpansion(false);
			}
		}
		else
		{
			if (ClickEvent != null)
				ClickEvent(col, args);
		}
	}

	private void UpdateCollider()
	{
		// The element grows downward from its origin, so the box centre is half the y-flipped size
		// before clipping to the crop rectangle. Depth is then fixed to the bar depth.
		Vector3 center = NineRect.InvertY(Size) / 2;
		var cropBounds = new Bounds();
		cropBounds.SetMinMax(new Vector3(mCropBounds.r, mCropBounds.g, 0), new Vector3(mCropBounds.b, mCropBounds.a, 0));
		var ancestorCropBounds = gameObject.BoundsToLocal(cropBounds).Value;

		var finalBounds = new Bounds(center, Size).Intersect(ancestorCropBounds);
		Vector3 finalSize = finalBounds.size;
		Vector3 finalCenter = finalBounds.center;

		finalSize.z = mBarSize.z;
		finalCenter.z = mBarSize.z / 2;

		// A negative clipped size leaves the previous collider unchanged.
		if (finalBounds.size.x < 0 || finalBounds.size.y < 0)
			return;

		mBoxCollider.center = finalCenter;
		mBoxCollider.size = finalSize;
	}

	#endregion Methods

	#region Unity Events

	void Awake()
	{
		mSectoredPie = (GantSectoredPieControlScript) Instantiate(Resources.Load<GantSectoredPieControlScript>("GantSectoredPieControl"));
		mSectoredPie.gameObject.SetParent(gameObject);
		mSectoredPie.gameObject.SetActive(false);

		// Each animation step raises a transform change so layout follows the expansion.
		mAnimatedExpansion = new AnimatedFloat(() => mExpansion, (f) => mExpansion = f);
		mAnimatedExpansion.OnUpdate += RaiseTransformChanged;
		mAnimatedExpansion.OnFinish += OnExpansionFinish;

		// Background panel with fixed colours, hidden until expansion.
		mBackground = (GanttPanel) Instantiate(Resources.Load<GanttPanel>("Prefabs/GanttPanel"));
		mBackground.gameObject.SetParent(gameObject);
		mBackground.gameObject.SetActive(false);
		mBackground.LineRoot.SetActive(false);
		mBackground.Quad.GetComponent<Renderer>().material.SetColor("_Color0", new Color32(0, 255, 249, 145));
		mBackground.Quad.GetComponent<Renderer>().material.SetColor("_Color1", new Color32(0, 255, 249, 35));
		mBackground.Quad.GetComponent<Renderer>().material.SetVector("_ScaleOffset", new Vector4(0.5f, 1, 1, 0));
		mBackground.Quad.GetComponent<Renderer>().material.SetVector("_Direction", new Vector4(1, 0, 0, 0));
	}

	private void OnExpansionFinish()
	{
		// Only a finished collapse hides the children and background and shows the cluster fact
		// bar again.
		if (mIsExpanded == false)
		{
			mBackground.gameObject.SetActive(false);
			mClusterBar.FactBarRoot.SetActive(true);
			foreach (var child in mChildren)
			{
				child.gameObject.SetActive(false);
			}
		}
	}

	protected void Update()
	{
		mAnimatedExpansion.Update();
	}

	#endregion Unity Events

	protected override void MeasureOverride(Vector3 size)
	{
		foreach (GanttBar child in mChildren.OfType<GanttBar>())
		{
			if (!child.gameObject.activeSelf)
				continue;

			child.Measure(size);
		}

		// Only the horizontal layout grows: Height 10, 4 children and expansion 0.5 give 10 x (1 +
		// 2) = 30. The count includes every child, active or not.
		Size = new Vector3(size.x, mIsHorizontal ? Height * (1 + mExpansion * mChildren.Count) : size.y, size.z);
	}

	protected override void ArrangeOverride(Vector3 position, Vector3 size)
	{
		base.ArrangeOverride(position, size);

		if (mIsHorizontal)
		{
			int index = 0;
			foreach (GanttBar child in mChildren.OfType<GanttBar>())
			{
				// The index increments before the active check, so hidden children keep their
				// slot. Child i (counting from 1) sits at -Height x expansion x i.
				Vector3 childPosition = new Vector3(0, -Height * mExpansion * ++index, 0);

				if (!child.gameObject.activeSelf)
					continue;

				child.Arrange(childPosition, child.Size);

				childPosition.y -= child.Size.y;
			}

			// Shifts the cluster's plan bar and rings along x by the full expanded height.
			Vector3 splitValue = new Vector3(Height * mExpansion * Children.Count, 0, 0);
			mClusterBar.Split(splitValue);
		}

		Vector3 barSize = mIsHorizontal ? 
			new Vector3(size.x, Height, size.z * 0.9f) : 
			new Vector3(Height, size.y, size.z * 0.9f);

		mClusterBar.Arrange(Vector3.zero, barSize);

		mBackground.Arrange(new Vector3(0, -size.y, size.z), size);
		// Background alpha reaches 0.5 at full expansion.
		mBackground.Quad.GetComponent<Renderer>().material.SetFloat("_Alpha", mExpansion / 2);

		UpdateCollider();
	}
}
