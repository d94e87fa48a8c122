/*
 * Drives a 3D clock-shaped darts chart with thirteen sectors: a centre and twelve hour slices.
 * Their data, labels and per-sector events come from a DartsControl, and the day or night mode
 * picks which sector group is used. Awake wires up the child helpers, clones the separator sticks
 * and registers colliders with InputMaster. Initialize must supply the event sink, and ApplyData
 * the control, before data resets or clicks are handled. Clicks are routed by collider to sector
 * events, the day/night toggle or a zoom-in request, and are ignored while a zoom tween runs.
 * ZoomIn and ZoomOut tween one progress value between the preview pose (0) and the fullsize pose
 * (1).
 */
using evvoLin.Platform.Entity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Event = evvoLin.Platform.Entity.Event;

public class DartsValuesContainer : MonoBehaviour
{
	/// <summary>
	/// Order matters: the numeric value indexes separators, figures and sector events, with
	/// Sector_8_20 (0) meaning the centre and no slice, and 1 to 12 meaning the hour slices.
	/// </summary>
	public enum ClockSector
	{
		Sector_8_20,
		Sector_8_9,
		Sector_9_10,
		Sector_10_11,
		Sector_11_12,
		Sector_12_13,
		Sector_13_14,
		Sector_14_15,
		Sector_15_16,
		Sector_16_17,
		Sector_17_18,
		Sector_18_19,
		Sector_19_20
	}

	public enum States
	{
		Preview,
		InProgress,
		Fullsize
	}

	public enum DayNight
	{
		Day,
		Night
	}

	public struct SectorData
	{
		public List<ColourData> Outer;

		public List<ColourData> Inner;

		public int? DoctorsCount;
	}

	public struct ColourData
	{
		public evvoLin.Platform.Entity.Color Colour;

		public int Count;
	}

	public struct DartsSectorsData
	{
		public List<SectorData> Sectors;

		public TimeSpan StartTime;

		public TimeSpan EndTime;
	}

	/// <summary>
	/// Thirteen labels for day mode; CurrentTexts returns this list or the night one.
	/// </summary>
	private List<string> mDayOuterTexts = new List<string>
	{
		"8",
		"9",
		"10",
		"11",
		"12",
		"13",
		"14",
		"15",
		"16",
		"17",
		"18",
		"19",
		"20"
	};

	/// <summary>
	/// Night labels wrap past midnight, running 20 to 23 and then 0 to 8.
	/// </summary>
	private List<string> mNightOuterTexts = new List<string>
	{
		"20",
		"21",
		"22",
		"23",
		"0",
		"1",
		"2",
		"3",
		"4",
		"5",
		"6",
		"7",
		"8"
	};

	private DartsControl mControl;

	private List<DartsSeparatorStick> mSeparators;

	private List<DartsFigure> mFigures;

	private ClockSector mSelectedSector;

	private DartsStickMaster mSticks;

	private DartsDocotrsContainer mDoctors;

	private DartsPimpkaRuller mPimpka;

	private DartsBoundSegmentMaster mBorderMaster;

	/// <summary>
	/// Maps each slice collider to its sector; DartsColliderMaster fills it through
	/// RegisterCollider.
	/// </summary>
	private Dictionary<Collider, ClockSector> mColliders;

	/// <summary>
	/// Events raised per sector, rebuilt by SetEvents on every data reset.
	/// </summary>
	private Dictionary<ClockSector, List<Event>> mEvents;

	private List<Event> mZoomInEvent;

	private List<Event> mZoomOutEvent;

	private Action<Event> mRaiseEvent;

	private Vector3 mPreviewPosition;

	private Vector3 mPreviewScale;

	private Vector3 mFullsizePosition;

	private Vector3 mFullsizeScale;

	/// <summary>
	/// Blend factor for the Geometry pose: 0 is preview, 1 is fullsize, and it starts at 1.
	/// </summary>
	private float mPositionProgress;

	private States mState;

	private bool mLooksLikePreviewInLeftTopCorner;

	private DayNight mDayNightMode;

	private DartsOuterTextMaster mOuterTextMaster;

	private bool mUseAnimation;

	public GameObject Camera;

	public Light Light;

	public GameObject Geometry;

	public GameObject Plane;

	public GameObject Pimpka;

	public GameObject Colliders;

	public GameObject SticksContainer;

	public GameObject GlowingSector;

	public GameObject SeparatorStick;

	public GameObject BorderSegment;

	public GameObject FigureBG;

	public List<GameObject> Figures;

	public Collider mDayNightCollider;

	public ClockSector SelectedSector
	{
		get
		{
			return mSelectedSector;
		}
		set
		{
			mSelectedSector = value;
			SelectSector(mSelectedSector);
		}
	}

	public bool LooksLikePreviewInLeftTopCorner
	{
		get
		{
			return mLooksLikePreviewInLeftTopCorner;
		}
		set
		{
			// A change here jumps straight to the end pose without a tween, using progress 0 for
			// preview and 1 for fullsize, and then settles State from that progress.
			if (mLooksLikePreviewInLeftTopCorner != value)
			{
				mLooksLikePreviewInLeftTopCorner = value;
				LookAnimating((!mLooksLikePreviewInLeftTopCorner) ? 1 : 0);
				LookAnimationComplete();
			}
		}
	}

	public States State
	{
		get
		{
			return mState;
		}
		private set
		{
			mState = value;
			// The doctors container is hidden only in Preview; InProgress and Fullsize both show
			// it.
			if (mState == States.Preview)
			{
				FigureBG.GetComponent<DartsDocotrsContainer>().Visible = false;
			}
			else
			{
				FigureBG.GetComponent<DartsDocotrsContainer>().Visible = true;
			}
		}
	}

	public DayNight DayNightMode
	{
		get
		{
			return mDayNightMode;
		}
		set
		{
			if (mDayNightMode != value)
			{
				// A real mode change reloads every visual for the other sector group. If a slice
				// was selected, the selection returns to the centre and the centre-click events
				// are raised as if the centre had been clicked.
				mDayNightMode = value;
				ResetData();
				if (SelectedSector != ClockSector.Sector_8_20)
				{
					SelectedSector = ClockSector.Sector_8_20;
					RaiseEventSectorClick(ClockSector.Sector_8_20);
				}
			}
		}
	}

	public List<DartsSector> CurrentSectors
	{
		get
		{
			if (mControl == null)
			{
				return null;
			}
			// Picks the group whose Index equals the numeric mode, 0 for Day and 1 for Night;
			// First throws if no group matches.
			DartsSectorGroup dartsSectorGroup = mControl.DartsSectorGroup.First((DartsSectorGroup g) => g.Index == (int)DayNightMode);
			if (dartsSectorGroup == null)
			{
				return null;
			}
			return dartsSectorGroup.DartsSector;
		}
	}

	public List<string> CurrentTexts
	{
		get
		{
			switch (DayNightMode)
			{
			case DayNight.Day:
				return mDayOuterTexts;
			case DayNight.Night:
				return mNightOuterTexts;
			default:
				return null;
			}
		}
	}

	private void Awake()
	{
		mEvents = new Dictionary<ClockSector, List<Event>>();
		mColliders = new Dictionary<Collider, ClockSector>();
		mSeparators = new List<DartsSeparatorStick>();
		// SelectSector indexes this list from 0 to 12, so Figures needs at least thirteen entries
		// in sector order.
		mFigures = Figures.Select((GameObject go) => go.GetComponent<DartsFigure>()).ToList();
		mSticks = SticksContainer.GetComponent<DartsStickMaster>();
		mSticks.Initialize();
		mDoctors = FigureBG.GetComponent<DartsDocotrsContainer>();
		mDoctors.Initialize();
		mBorderMaster = BorderSegment.GetComponent<DartsBoundSegmentMaster>();
		mBorderMaster.Initialize();
		mOuterTextMaster = new DartsOuterTextMaster(mFigures);
		Allocate();
		Colliders.GetComponent<DartsColliderMaster>().Initialize(RegisterCollider);
		InputMaster.Instance.AddPointClickEventHandler(mDayNightCollider, OnColliderClick);
		mPimpka = Pimpka.GetComponent<DartsPimpkaRuller>();
		mLooksLikePreviewInLeftTopCorner = false;
		mState = States.Fullsize;
		mPositionProgress = 1f;
		// Raises the glow mesh's render queue by 50 so it draws after materials left in its
		// original queue.
		GlowingSector.transform.GetChild(0).GetChild(0).gameObject.GetComponent<Renderer>().material.renderQueue += 50;
	}

	private void OnDestroy()
	{
		UnregisterColliders();
	}

	private void Update()
	{
		mOuterTextMaster.Update(Time.deltaTime);
	}

	public void Initialize(Action<Event> raiseDelegate)
	{
		mRaiseEvent = raiseDelegate;
	}

	public void SetOrientationValues(Vector3 previewPosition, Vector3 previewScale, Vector3 fullsizePosition, Vector3 fullsizeScale)
	{
		mPreviewPosition = previewPosition;
		mPreviewScale = previewScale;
		mFullsizePosition = fullsizePosition;
		mFullsizeScale = fullsizeScale;
		// Applies the current pose at once, so new positions take effect without waiting for a
		// zoom.
		LookAnimating((!mLooksLikePreviewInLeftTopCorner) ? 1 : 0);
	}

	public void ApplyData(DartsControl data, bool animate)
	{
		mUseAnimation = animate;
		mControl = data;
		ResetData();
	}

	/// <summary>
	/// mControl must already be set by ApplyData, because the centre colour and SetEvents both read
	/// it.
	/// </summary>
	public void ResetData()
	{
		List<DartsSector> currentSectors = CurrentSectors;
		// The animated reset hands each helper a total of 1 with smaller sub-timings; without
		// animation every timing is zero.
		if (mUseAnimation)
		{
			mOuterTextMaster.ChangeTexts(CurrentTexts, 1f, 0.3f);
			mSticks.ApplyData(currentSectors, 1f, 0.2f, 0.3f);
			mDoctors.ApplyData(currentSectors, RaiseEvent, 1f, 0.2f, 0.3f);
			mBorderMaster.ApplyData(currentSectors, 1f, 0.2f, 0.3f);
		}
		else
		{
			mOuterTextMaster.ChangeTexts(CurrentTexts, 0f, 0f);
			mSticks.ApplyData(currentSectors, 0f, 0f, 0f);
			mDoctors.ApplyData(currentSectors, RaiseEvent, 0f, 0f, 0f);
			mBorderMaster.ApplyData(currentSectors, 0f, 0f, 0f);
		}
		// The centre falls back to gray when the control gives no colour.
		if (mControl.CenterColor != null)
		{
			mPimpka.Colour = mControl.CenterColor.ToColor();
		}
		else
		{
			mPimpka.Colour = UnityEngine.Color.gray;
		}
		SetEvents();
	}

	public void ZoomIn()
	{
		ChangeLook(false);
	}

	public void ZoomOut()
	{
		ChangeLook(true);
	}

	private void SetEvents()
	{
		mEvents.Clear();
		// Key 0 holds the centre-click events, and data sector i gets key i+1, so the first data
		// sector maps to Sector_8_9.
		mEvents.Add(ClockSector.Sector_8_20, mControl.DartsHandleCenterClick);
		List<DartsSector> currentSectors = CurrentSectors;
		for (int i = 0; i < currentSectors.Count; i++)
		{
			mEvents.Add((ClockSector)(i + 1), new List<Event>
			{
				currentSectors[i].Event
			});
		}
		mZoomInEvent = mControl.DartsHandleZoomIn;
		mZoomOutEvent = mControl.DartsHandleZoomOut;
	}

	private void RegisterCollider(Collider col, ClockSector sector)
	{
		mColliders.Add(col, sector);
		InputMaster.Instance.AddPointClickEventHandler(col, OnColliderClick);
	}

	private void UnregisterColliders()
	{
		if (InputMaster.Instance == null)
		{
			return;
		}
		foreach (KeyValuePair<Collider, ClockSector> entry in mColliders)
		{
			InputMaster.Instance.RemovePointClickHandler(entry.Key);
		}
		InputMaster.Instance.RemovePointClickHandler(mDayNightCollider);
	}

	private void OnColliderClick(Collider col, InputMaster.PointerClickArgs args)
	{
		// Clicks are ignored during a zoom tween. In Preview any click only requests zoom-in; in
		// Fullsize the clicked collider decides between sector events and the day/night toggle.
		if (State != States.InProgress)
		{
			if (State == States.Preview)
			{
				RaiseEvent(mZoomInEvent);
				return;
			}
			if (mColliders.ContainsKey(col))
			{
				RaiseEventSectorClick(mColliders[col]);
			}
			if (col == mDayNightCollider)
			{
				ToggleDayNightMode();
			}
		}
	}

	private void ToggleDayNightMode()
	{
		if (DayNightMode == DayNight.Day)
		{
			DayNightMode = DayNight.Night;
		}
		else
		{
			DayNightMode = DayNight.Day;
		}
	}

	private void ChangeLook(bool toPreview)
	{
		if (toPreview)
		{
			RaiseEvent(mZoomOutEvent);
		}
		else
		{
			RaiseEvent(mZoomInEvent);
		}
		// InProgress blocks clicks until LookAnimationComplete runs.
		State = States.InProgress;
		mLooksLikePreviewInLeftTopCorner = toPreview;
		Hashtable hashtable = new Hashtable();
		hashtable.Add("from", mPositionProgress);
		// The tween starts from the current progress, so an interrupted zoom resumes from where it
		// stopped. iTween calls the methods named below on each update and at the end, so renaming
		// them breaks the animation.
		hashtable.Add("to", (!mLooksLikePreviewInLeftTopCorner) ? 1 : 0);
		hashtable.Add("time", 1f);
		hashtable.Add("easetype", iTween.EaseType.easeInOutSine);
		hashtable.Add("onupdate", "LookAnimating");
		hashtable.Add("oncomplete", "LookAnimationComplete");
		iTween.ValueTo(base.gameObject, hashtable);
	}

	private void LookAnimating(float pos)
	{
		mPositionProgress = pos;
		Geometry.transform.localPosition = mPreviewPosition * (1f - mPositionProgress) + mFullsizePosition * mPositionProgress;
		Geometry.transform.localScale = mPreviewScale * (1f - mPositionProgress) + mFullsizeScale * mPositionProgress;
		// Tilt runs from -90 degrees in preview to -45 at fullsize; halfway it is -67.5.
		Geometry.transform.localEulerAngles = new Vector3(-45f * (1f - mPositionProgress) - 45f, 0f, 0f);
	}

	private void LookAnimationComplete()
	{
		// Progress below 0.5 counts as Preview, otherwise Fullsize.
		State = ((!(mPositionProgress < 0.5f)) ? States.Fullsize : States.Preview);
	}

	private void RaiseEventSectorClick(ClockSector sector)
	{
		if (mEvents.ContainsKey(sector))
		{
			RaiseEvent(mEvents[sector]);
		}
	}

	private void Allocate()
	{
		// Builds thirteen separators. Index 0 is the original stick, indices 1 to 11 are clones
		// turned 30 to 330 degrees, and index 12 is the original again, so both ends of the dial
		// share one stick.
		mSeparators.Add(SeparatorStick.GetComponent<DartsSeparatorStick>());
		for (int i = 1; i < 12; i++)
		{
			GameObject stickObject = (GameObject)UnityEngine.Object.Instantiate(SeparatorStick);
			stickObject.transform.Rotate(new Vector3(0f, i * 30, 0f));
			stickObject.SetParent(SeparatorStick.transform.parent, true);
			mSeparators.Add(stickObject.GetComponent<DartsSeparatorStick>());
		}
		mSeparators.Add(SeparatorStick.GetComponent<DartsSeparatorStick>());
	}

	private void SelectSector(ClockSector sector)
	{
		int sectorIndex = (int)sector;
		for (int i = 0; i < 13; i++)
		{
			mSeparators[i].State = DartsSeparatorStick.States.Normal;
			mFigures[i].State = DartsFigure.States.Normal;
		}
		// A selected slice lights the two separators and figures that bound it; for example
		// Sector_9_10 (2) lights indices 1 and 2, and the centre (0) lights nothing.
		for (int j = 0; j < 13; j++)
		{
			if (sectorIndex != 0 && (sectorIndex == j || sectorIndex - 1 == j))
			{
				mSeparators[j].State = DartsSeparatorStick.States.Glow;
				mFigures[j].State = DartsFigure.States.Glow;
			}
		}
		if (sectorIndex > 0)
		{
			GlowingSector.SetActive(true);
			// The glow overlay takes the rotation of the slice's upper separator.
			GlowingSector.transform.localRotation = mSeparators[sectorIndex].transform.localRotation;
		}
		else
		{
			GlowingSector.SetActive(false);
		}
	}

	private void RaiseEvent(List<Event> evnts)
	{
		// A null list, such as events not yet set, raises nothing; each event goes through the
		// delegate given to Initialize.
		if (evnts == null)
		{
			return;
		}
		foreach (Event evnt in evnts)
		{
			mRaiseEvent(evnt);
		}
	}
}
