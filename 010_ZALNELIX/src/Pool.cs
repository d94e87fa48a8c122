/*
 * Drives a pool chart scene. Assigning HistogramData or GroupedData builds or refreshes PoolBox
 * objects and feeds axis data to the floor. SetGroups colours the clocks and histogram boxes. The
 * mode methods switch between the histogram and grouped views. HistogramAxis must be set before
 * HistogramData is assigned, because that setter reads it; HistogramExtendedAxis may be null.
 * Target modes change at once, while mCurrentGraphMode catches up only when the first histogram
 * box's bone animation finishes, or immediately when returning to the regular view. Awake creates
 * the text objects that SetDoctorTitle and the PoolType setter use.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Controls.PoolControl.Scripts;
using Assets.Platform.Scripts.Animation;
using UnityEngine;
using Assets.Platform.Scripts;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;
using TextAnchor = UnityEngine.TextAnchor;

public class Pool : MonoBehaviour
{
    /// <summary>
    /// Preferred multiples for the label step handed to the axis calculator.
    /// </summary>
    private const double HISTOGRAM_INTERVAL = 5d;
    private const double HISTOGRAM_EXTENDED_INTERVAL = 10d;

	[SerializeField] private GameObject mPoolBoxToInstantiate;
	[SerializeField] private GameObject mHistBoxesRoot;
    [SerializeField] private GameObject mHistExtendedBoxesRoot;
    [SerializeField] private GameObject mGroupBoxesRoot;
    [SerializeField] private GameObject mDoctorTitle;
    [SerializeField] private GameObject mDoctorTitleNew;
    [SerializeField] private GameObject mDoctorSubtitle;
    [SerializeField] private GameObject mHistogramButton;
    [SerializeField] private PoolFloor mFloor;
	[SerializeField] private List<PoolWallClock> mClocks;
    [SerializeField] private List<GameObject> mTwoLadiesClockPositions;
    [SerializeField] private GameObject mStaticFourLadies;
    [SerializeField] private GameObject mStaticTwoLadies;
    [SerializeField] private Texture mButtonTexture;
    [SerializeField] private Texture mButtonTextureExtended;

    /// <summary>
    /// Animates the histogram button's local scale toward a target; advanced each frame in Update.
    /// </summary>
    private AnimatedVector3 mButtonScale;
    /// <summary>
    /// Lower-left bone of the first histogram box; its OnFinish callback marks the end of a mode
    /// transition.
    /// </summary>
    private AnimatedVector3 mFirstBone;
    private List<PoolBox> mGroupBoxes = new List<PoolBox>();
    private List<PoolBox> mHistogramBoxes = new List<PoolBox>();
    private List<PoolBox> mHistogramExtendedBoxes = new List<PoolBox>();
    private GameObject mDoctorTitleText;
    private GameObject mDoctorSubtitleText;
    /// <summary>
    /// Lags mTargetGraphMode until a transition finishes and is read as the previous mode on the
    /// next graph change.
    /// </summary>
    private PoolGraphMode mCurrentGraphMode;
    private PoolGraphMode mTargetGraphMode;
    private PoolHistogramMode mCurrentHistogramMode;
    private PoolHistogramMode mTargetHistogramMode;
    private Vector3 mFloorSize;
	private HistogramData mHistogramData;
	private GroupedData mGroupedData;
    private PoolAxis mHistogramExtendedAxis;

	public HistogramData HistogramData
	{
		private get { return mHistogramData; }
		set
		{
			mHistogramData = value;

			// Axis labels are computed before the boxes are created, from the axes as they are
			// now.
			var histogramScaleData = GetScaleData(HistogramAxis, HISTOGRAM_INTERVAL);
            var histogramExtendedScaleData = HistogramExtendedAxis == null ? null : GetScaleData(HistogramExtendedAxis, HISTOGRAM_EXTENDED_INTERVAL);

            var histRange = new IntRange(HistogramAxis.From, HistogramAxis.To);
            var histExtendedRange = HistogramExtendedAxis == null ? null : new IntRange(HistogramExtendedAxis.From, HistogramExtendedAxis.To);
            mFloor.SetHistData(HistogramData.YValuesCount, HistogramData.YValuesStep, histogramScaleData, histogramExtendedScaleData, histRange, histExtendedRange);

			// Histogram keys are their own IntRange and are not evenly aligned, so each box is
			// placed by its own range on the floor, in white until SetGroups recolours it.
			CreateBoxes(ref mHistogramBoxes, value, mHistBoxesRoot, mFloor, range => range, range => Color.white, false);
            mHistogramBoxes.ForEach(box => box.Label.SetActive(false));
		}
	}

	public GroupedData GroupedData
	{
		private get { return mGroupedData; }
		set
		{
			mGroupedData = value;

			mFloor.SetGroupYValue(GroupedData.YValuesCount, GroupedData.YValuesStep);
			// Group boxes take the group's range and colour and are spread evenly across the
			// floor.
			CreateBoxes(ref mGroupBoxes, value, mGroupBoxesRoot, mFloor, group => group.Range, group => group.Color, true);
		}
	}

	private void Awake()
	{
		// The getter and setter let the animation read and write the button's scale directly.
		mButtonScale = new AnimatedVector3(() => mHistogramButton.transform.localScale, v3 => mHistogramButton.transform.localScale = v3);

		// Title and subtitle start empty and get their text in SetDoctorTitle.
		mDoctorTitleText = FlyingText.GetObject("", new Vector3(0f, 0f, 0.002f), Quaternion.Euler(0f, 180f, 0f), 0.015f, .001f, TextAnchor.MiddleCenter);
		mDoctorTitleText.GetComponent<Renderer>().material.color = Color.black;
		mDoctorTitleText.SetParent(mDoctorTitle);

        mDoctorSubtitleText = FlyingText.GetObject("", new Vector3(0f, 0f, 0.002f), Quaternion.Euler(0f, 180f, 0f), 0.06f, .004f, TextAnchor.MiddleCenter);
        mDoctorSubtitleText.GetComponent<Renderer>().material.color = Color.white;
        mDoctorSubtitleText.SetParent(mDoctorSubtitle);

		// Diagonal from the floor's left-top corner marker to its right-bottom one.
		mFloorSize = mFloor.OutRB.transform.position - mFloor.OutLT.transform.position;
	    // Clicking the button's collider toggles between the regular and extended histogram.
	    InputMaster.Instance.AddPointClickEventHandler(mHistogramButton.GetComponent<BoxCollider>(), (col, args) => ChangeHistogramMode());
	}

	private void Update()
	{
		mButtonScale.Update();
	}

	/// <summary>
	/// Asks YAxisCalculator for a step size giving 12 to 16 intervals that is a multiple of
	/// preferredInterval, then lists labels from axis.From upward. If the step comes back as 5 on
	/// an axis from 0 to 62, Ceil(12.4) + 1 gives 14 labels, 0 through 65, so the last label may
	/// pass axis.To.
	/// </summary>
	private List<string> GetScaleData(PoolAxis axis, double preferredInterval)
	{
		double stepSize;
		int step;

		var args = new YAxisCalculatorParameters
		{
			MinValue = axis.From,
			MaxValue = axis.To,
			MinIntervalCount = 12,
			MaxIntervalCount = 16,
			MultipleOf = preferredInterval
		};

		YAxisCalculator.CalculateValuesFromData(args, out step, out stepSize);
		return Enumerable.Range(0, Mathf.CeilToInt((axis.To - axis.From) / (float) stepSize) + 1).Select(i => (axis.From + i * stepSize).ToString()).ToList();
	}

	/// <summary>
	/// When the box count matches the data count, existing boxes are reused in the dictionary's
	/// enumeration order. Otherwise all boxes are destroyed and rebuilt.
	/// </summary>
	private void CreateBoxes<T>(ref List<PoolBox> boxes, PoolData<T> poolData, GameObject parent, IHaveRangeAndBones container, Func<T, IntRange> rangeSelector, Func<T, Color> colorSelector, bool alignEvenly)
	{
		if (boxes.Count == poolData.Data.Count)
		{
			var index = 0;
			foreach (var pair in poolData.Data)
			{
				var box = boxes[index++];
				// A zero DataScale yields scale 0 instead of dividing by zero; for example, 30 out
				// of 120 gives 0.25.
				var boxScale = poolData.DataScale == 0 ? 0f : pair.Value / (float)poolData.DataScale;

				box.Range = rangeSelector(pair.Key);
				// Evenly aligned boxes get a null container on refresh; others use the floor.
				box.SetData(pair.Value, boxScale, alignEvenly ? null : container, false);
				box.SetColor(colorSelector(pair.Key));
			}
		}
		else
		{
			boxes.ForEach(box => Destroy(box.gameObject));
			boxes.Clear();

			var iteration = 0;
			foreach (var pair in poolData.Data)
			{
				IntRange alignRange = null;

				if (alignEvenly)
				{
					// The container's span is cut into equal slots and each box fills the middle
					// 70% of its slot. For a range of 0..100 with two groups, the slot is 50 and
					// the width 35; the first box spans 7..42 and the second 57..92. Integer
					// division drops any remainder.
					var singleInterval = container.Range.Range / poolData.Data.Count;
					var widthScale = 0.7f;
					var width = (int)(singleInterval * widthScale);
					var from = (int)(container.Range.From + singleInterval * (iteration++ + (1f - widthScale) / 2f));
					var to = from + width;

					alignRange = new IntRange(from, to);
				}

				var box = CreateBox(parent, rangeSelector(pair.Key), pair.Value, poolData.DataScale, container, colorSelector(pair.Key), alignRange);
				boxes.Add(box);
			}
		}
	}

	/// <summary>
	/// Instantiates the prefab under parent with its renderer off; the graph mode methods switch
	/// renderers on when their view is shown.
	/// </summary>
	private PoolBox CreateBox(GameObject parent, IntRange range, int value, int dataScale, IHaveRangeAndBones container, Color color, IntRange alignRange = null)
	{
		var boxScale = dataScale == 0 ? 0f : value / (float)dataScale;
		var box = ((GameObject)Instantiate(mPoolBoxToInstantiate)).GetComponent<PoolBox>();

		box.RendererEnabled = false;
		box.gameObject.SetParent(parent);
		box.Range = range;
		box.AlignRange = alignRange;
		box.Floor = mFloor;

		box.SetColor(color);
		box.SetData(value, boxScale, container, false);

		return box;
	}

    public void SetDoctorTitle(string doctorTitle, string doctorSubtitle)
    {
        FlyingText.UpdateObject(mDoctorTitleText, doctorTitle);
        FlyingText.ScaleToMeshBounds(mDoctorTitleText, mDoctorTitleText.transform.parent.gameObject.GetComponentInChildren<Renderer>().bounds, 0.2f);

        // An empty subtitle hides its holder and leaves the previous subtitle text in place.
        mDoctorSubtitle.SetActive(!string.IsNullOrEmpty(doctorSubtitle));
        if (string.IsNullOrEmpty(doctorSubtitle))
            return;

        // Literal backslash-n sequences become real line breaks, and the justify tag centres every
        // line.
        doctorSubtitle = doctorSubtitle.Replace("\\n", "\n").Insert(0, "<justify=center>");
        FlyingText.UpdateObject(mDoctorSubtitleText, doctorSubtitle); 
        FlyingText.ScaleToMeshBounds(mDoctorSubtitleText, mDoctorSubtitleText.transform.parent.gameObject.GetComponentInChildren<Renderer>().bounds, 0.2f);
    }

    public PoolType PoolType
    {
        get { return mFloor.PoolType; }
        set
        {
            mFloor.PoolType = value;

            // TwoLadies moves the title under mDoctorTitleNew, rescales and recolours the texts,
            // moves the clocks onto their two-ladies positions and shows the histogram button.
            // Other types only swap the static objects and hide the button.
            if (value == PoolType.TwoLadies)
            {
                mStaticFourLadies.SetActive(false);
                mStaticTwoLadies.SetActive(true);

                mDoctorTitleText.SetParent(mDoctorTitleNew, true);
                mDoctorTitleText.transform.localScale = Vector3.one*4.0f;
                mDoctorSubtitleText.transform.localScale = Vector3.one*1.5f;
                mDoctorTitleText.GetComponent<Renderer>().material.color = Color.white;

                mClocks.ZipDo(mTwoLadiesClockPositions, (clock, clockPosition) =>
                {
                    clock.transform.position = clockPosition.transform.position;
                    clock.gameObject.SetActive(true);
                });
                mHistogramButton.SetActive(true);
            }
            else
            {
                mStaticFourLadies.SetActive(true);
                mStaticTwoLadies.SetActive(false);
                mHistogramButton.SetActive(false);
            }
        }
    }

    public PoolAxis HistogramAxis { get; set; }

    public PoolAxis HistogramExtendedAxis
    {
        get { return mHistogramExtendedAxis; }
        set { mHistogramExtendedAxis = value; }
    }

    public void SetGroups(List<PoolValueGroup> value, PoolType poolType)
    {
        // In TwoLadies, groups sharing a colour go together to one clock with a 60 limit.
        // Otherwise each group gets its own clock with a 120 limit.
        if (poolType == PoolType.TwoLadies)
        {
            value.GroupBy(valueGroup => valueGroup.Color)
                .ZipDo(mClocks, (groups, clock) =>
                {
                    clock.MaxTime = 60;
                    clock.PoolValueGroups = groups;
                });
        }
        else
        {
            value.ZipDo(mClocks, (group, clock) =>
            {
                clock.MaxTime = 120;
                clock.PoolValueGroups = new[] { group };
            });
        }

        // Each histogram box takes the colour of the first group whose range contains both of its
        // ends; a box with no such group keeps its colour.
        foreach (var histogramBox in mHistogramBoxes.Concat(mHistogramExtendedBoxes))
        {
            var group = value.FirstOrDefault(poolValueGroup => poolValueGroup.Range.Includes(histogramBox.Range));
            if (group == null)
                continue;

            histogramBox.SetColor(group.Color);
        }
    }

    public Vector3 FloorSize { get { return mFloorSize; } }

    public PoolGraphMode TargetGraphMode
    {
        get { return mTargetGraphMode; }
    }

	/// <summary>
	/// Switches the floor and button texture to the new histogram mode, then resets each histogram
	/// box to value 0 at its own scale.
	/// </summary>
	public void OnCurrentHistogramModeValueChanged(PoolHistogramMode value)
    {
        mFloor.SetMode(mTargetGraphMode, value);

        mTargetHistogramMode = value;
	    mHistogramButton.GetComponent<Renderer>().material.mainTexture = value == PoolHistogramMode.Regular ? mButtonTexture : mButtonTextureExtended;
		
        var histBoxes = mHistogramBoxes.Concat(mHistogramExtendedBoxes);
        // When the first bone finishes, the callback removes itself and lets the current graph
        // mode catch up with the target.
        mFirstBone = histBoxes.Any() ? histBoxes.First().BoneLB : null;
		if (mFirstBone != null)
			mFirstBone.OnFinish = () => 
			{
                mFirstBone.OnFinish = null;

                mCurrentGraphMode = mTargetGraphMode;
            };

		foreach (var box in mHistogramBoxes)
		{
			// IntRange does not overload ==, so this compares references and matches only if
			// box.Range returns the key object assigned in CreateBoxes. With no match, First
			// throws InvalidOperationException.
			var count = mHistogramData.Data.First(pair => pair.Key == box.Range).Value;
			var boxScale = mHistogramData.DataScale == 0 ? 0f : count / (float)mHistogramData.DataScale;

			box.SetData(0, boxScale, mFloor, false);
		}
	}

	public void OnCurrentGraphModeValueChanged(PoolGraphMode value)
	{
        mFloor.SetMode(value, mTargetHistogramMode);

	    var grouped = value == PoolGraphMode.Grouped;
		// Read before the target is updated, so it reflects the mode the boxes were last settled
		// in.
		var prevGrouped = mCurrentGraphMode == PoolGraphMode.Grouped;
	    mTargetGraphMode = value;

        // In grouped view the histogram button is disabled and shrinks to zero.
        mHistogramButton.GetComponent<BoxCollider>().enabled = !grouped;
        mButtonScale.TargetValue = grouped ? Vector3.zero : Vector3.one;

		// A deferred query, so later enumerations, including the callback, see whatever the two
		// lists hold at that time.
		var histBoxes = mHistogramBoxes.Concat(mHistogramExtendedBoxes);
        mFirstBone = histBoxes.Any() ? histBoxes.First().BoneLB : null;

		foreach (var groupBox in mGroupBoxes)
		{
            // Histogram boxes lying fully inside a group's range are scaled to that group box with
            // it as container. The fourth argument is true only in grouped mode when more than one
            // box falls in the group.
            var boxes = histBoxes.Where(box => groupBox.Range.Includes(box.Range));
            foreach (var box in boxes)
				box.SetData(0, groupBox.BoxScale, groupBox, grouped && boxes.Count() > 1, !prevGrouped);
		}

        if (grouped)
        {
            mGroupBoxes.ForEach(box => box.RendererEnabled = true);

            // The histogram boxes are hidden only after the animation finishes. Without any
            // histogram box, no callback is set and mCurrentGraphMode keeps its old value.
            if (mFirstBone != null)
                mFirstBone.OnFinish = () =>
                {
                    mFirstBone.OnFinish = null;
                    histBoxes.ForEach(box => box.RendererEnabled = false);

                    mCurrentGraphMode = mTargetGraphMode;
                };
        }
        else
        {
            mCurrentGraphMode = mTargetGraphMode;

            // Returning to the regular view restores each histogram box's own count and scale on
            // the floor and hides the group boxes.
            histBoxes.ForEach(box => 
            {
                box.RendererEnabled = true;

                var count = mHistogramData.Data.First(pair => pair.Key == box.Range).Value;
                var boxScale = mHistogramData.DataScale == 0 ? 0f : count / (float) mHistogramData.DataScale;

                box.SetData(count, boxScale, mFloor, false);
            });
            mGroupBoxes.ForEach(box => box.RendererEnabled = false);

            if (mFirstBone != null)
            {
                // Drops any pending grouped callback so it cannot hide the histogram boxes later.
                mFirstBone.OnFinish = null;
            }
        }
	}

	private void ChangeHistogramMode()
	{
        // Toggles based on the target mode, so repeated clicks during an animation still
        // alternate.
        var mode = mTargetHistogramMode == PoolHistogramMode.Regular ? PoolHistogramMode.Extended : PoolHistogramMode.Regular;
		OnCurrentHistogramModeValueChanged(mode);
	}

	public void ChangeGraphMode()
	{
        var mode = mTargetGraphMode == PoolGraphMode.Regular ? PoolGraphMode.Grouped : PoolGraphMode.Regular;
		OnCurrentGraphModeValueChanged(mode);
	}
}
