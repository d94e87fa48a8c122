/*
 * Places one Gantt bar as a fact bar, a plan bar and two rings, using time offsets that SetData
 * works out and sizes that ArrangeOverride receives. SetData turns the four date strings in a
 * GantPipe into fractions of a bar span and sets target colour-segment amounts; ArrangeOverride
 * then turns those fractions into local positions and scales along the x axis (horizontal) or the
 * y axis (vertical). Awake must run before any colour update, because it builds mColorAmounts and
 * raises render queues; Update passes the colour amounts to the fact bar's shader each frame.
 */
using UnityEngine;
using System;
using evvoLin.Platform.Entity;
using Assets.Platform.Scripts.Animation;
using Color = UnityEngine.Color;

class GanttBar : GanttElement
{
	private const float mVerticalFactScale = 0.666f;
	private const float mHorizontalFactScale = 0.5f;

	private bool mIsHorizontal;
	private bool mIsCluster;

	private float mFactStart;
	private float mFactEnd;
	private float mPlanStart;
	private float mPlanEnd;

	/// <summary>
	/// Built in Awake with a getter and a setter over the fact bar's _Amount0.._Amount2 shader
	/// floats, and advanced in Update; SetData only sets its TargetValue.
	/// </summary>
	private AnimatedVector3 mColorAmounts;

	/// <summary>
	/// Sets the same crop colour on the materials of the fact bar, the plan bar and all four ring
	/// halves, as well as on the base element.
	/// </summary>
	public override Color CropBounds
	{
		set
		{
			base.CropBounds = value;
			FactBar.GetComponent<Renderer>().material.SetColor("_CropBounds", value);
			PlanBar.GetComponent<Renderer>().material.SetColor("_CropBounds", value);
			BottomRingLeft.GetComponent<Renderer>().material.SetColor("_CropBounds", value);
			BottomRingRight.GetComponent<Renderer>().material.SetColor("_CropBounds", value);
			TopRingLeft.GetComponent<Renderer>().material.SetColor("_CropBounds", value);
			TopRingRight.GetComponent<Renderer>().material.SetColor("_CropBounds", value);
		}
	}

	void Awake()
	{
		mColorAmounts = new AnimatedVector3(
			() => new Vector3(
				FactBar.GetComponent<Renderer>().material.GetFloat("_Amount0"),
				FactBar.GetComponent<Renderer>().material.GetFloat("_Amount1"),
				FactBar.GetComponent<Renderer>().material.GetFloat("_Amount2")),
			(amounts) =>
			{
				FactBar.GetComponent<Renderer>().material.SetFloat("_Amount0", amounts.x);
				FactBar.GetComponent<Renderer>().material.SetFloat("_Amount1", amounts.y);
				FactBar.GetComponent<Renderer>().material.SetFloat("_Amount2", amounts.z);
			});

		// Raises the render queues in steps: fact bar +1, plan bar +2, rings +3, so rings draw
		// after the plan bar and the plan bar after the fact bar.
		FactBar.GetComponent<Renderer>().material.renderQueue++;
		PlanBar.GetComponent<Renderer>().material.renderQueue += 2;
		BottomRingLeft.GetComponent<Renderer>().material.renderQueue += 3;
		BottomRingRight.GetComponent<Renderer>().material.renderQueue += 3;
		TopRingLeft.GetComponent<Renderer>().material.renderQueue += 3;
		TopRingRight.GetComponent<Renderer>().material.renderQueue += 3;
	}

	void Update()
	{
		mColorAmounts.Update();
	}

	public GameObject FactBarRoot;
	public GameObject PlanBarRoot;

	public GameObject FactBar;
	public GameObject PlanBar;

	public GameObject BottomRingRoot;
	public GameObject TopRingRoot;

	public GameObject BottomRing;
	public GameObject BottomRingLeft;
	public GameObject BottomRingRight;

	public GameObject TopRing;
	public GameObject TopRingLeft;
	public GameObject TopRingRight;

	/// <summary>
	/// Applies the offset to the plan bar and the ring halves but not to the fact bar, so only the
	/// plan parts move.
	/// </summary>
	public void Split(Vector3 splitValue)
	{
		PlanBar.GetComponent<Renderer>().material.SetVector("_VertexOffset", splitValue);
		BottomRingLeft.GetComponent<Renderer>().material.SetVector("_VertexOffset", splitValue);
		BottomRingRight.GetComponent<Renderer>().material.SetVector("_VertexOffset", splitValue);
		TopRingLeft.GetComponent<Renderer>().material.SetVector("_VertexOffset", splitValue);
		TopRingRight.GetComponent<Renderer>().material.SetVector("_VertexOffset", splitValue);
	}

	public void SetData(DateTime startDate, float barSizeInTicks, GantPipe pipe, bool isHorizontal, bool isCluster, bool useAnimation = true)
	{
		mIsHorizontal = isHorizontal;
		mIsCluster = isCluster;
		// If any of the four dates is missing, the bar parts are hidden and the method returns
		// early, so the fractions, colours and gameObject state from an earlier call are left
		// unchanged.
		if (pipe.FactStart == null || pipe.FactEnd == null || pipe.PlanStart == null || pipe.PlanEnd == null)
		{
			FactBarRoot.SetActive(false);
			PlanBarRoot.SetActive(false);
			BottomRingRoot.SetActive(false);
			TopRingRoot.SetActive(false);
			return;
		}

		// Each fraction is (date - startDate) ticks divided by barSizeInTicks: with startDate Jan
		// 1, a fact start of Jan 11 and a span of 100 days, the result is 0.1. Dates before
		// startDate give negative values.
		mFactStart = (Helper.ParseRDate(pipe.FactStart, "yyyy-MM-dd") - startDate).Ticks / barSizeInTicks;
		mFactEnd = (Helper.ParseRDate(pipe.FactEnd, "yyyy-MM-dd") - startDate).Ticks / barSizeInTicks;
		mPlanStart = (Helper.ParseRDate(pipe.PlanStart, "yyyy-MM-dd") - startDate).Ticks / barSizeInTicks;
		mPlanEnd = (Helper.ParseRDate(pipe.PlanEnd, "yyyy-MM-dd") - startDate).Ticks / barSizeInTicks;

		BottomRing.SetActive(isCluster);
		TopRing.SetActive(isCluster);

		if (!isHorizontal)
		{
			var greenColor = new Color32(0, 120, 0, 255);
			FactBar.GetComponent<Renderer>().material.SetColor("_Color0", greenColor);
			FactBar.GetComponent<Renderer>().material.SetColor("_Color1", greenColor);
			FactBar.GetComponent<Renderer>().material.SetColor("_Color2", greenColor);
		}

		if (!pipe.IsInitialized)
		{
			gameObject.SetActive(false);
		}
		else
		{
			gameObject.SetActive(true);

			var factStartDate = Helper.ParseRDate(pipe.FactStart, "yyyy-MM-dd");
			var factEndDate = Helper.ParseRDate(pipe.FactEnd, "yyyy-MM-dd");

			float color0Amount = 0, color1Amount = 0, color2Amount = 0;

			// Amounts are raw tick durations, not fractions. For fact Jan 1 to Jan 10 with borders
			// Jan 4 and Jan 6, they are 3, 2 and 4 days in ticks. YellowGreenBorder is read only
			// when RedYellowBorder is present.
			if (!string.IsNullOrEmpty(pipe.RedYellowBorder)) // included red color
			{
				var factRedYellowDate = Helper.ParseRDate(pipe.RedYellowBorder, "yyyy-MM-dd");
				color0Amount = (factRedYellowDate - factStartDate).Ticks;

				if (!string.IsNullOrEmpty(pipe.YellowGreenBorder)) // included yellow and green colors
				{
					var factYellowGreenDate = Helper.ParseRDate(pipe.YellowGreenBorder, "yyyy-MM-dd");
					color1Amount = (factYellowGreenDate - factRedYellowDate).Ticks;
					color2Amount = (factEndDate - factYellowGreenDate).Ticks;
				}
				else
				{
					// Without a yellow/green border, the second segment runs to the fact end and
					// the third amount stays 0.
					color1Amount = (factEndDate - factRedYellowDate).Ticks;
				}
			}
			else
			{
				// With no red/yellow border the whole fact period is red.
				color0Amount = (factEndDate - factStartDate).Ticks;
			}

			mColorAmounts.TargetValue = new Vector3(color0Amount, color1Amount, color2Amount);
		}
	}

	protected override void ArrangeOverride(Vector3 position, Vector3 size)
	{
		base.ArrangeOverride(position, size);

		if (mIsHorizontal)
		{
			// Bar thickness comes from the smaller cross-section side: for size (10, 2, 4),
			// planScale is 1.6, the fact bar is 0.8 thick and a non-cluster plan bar is 1.2 thick.
			var planScale = Math.Min(size.y, size.z) * 0.8f;

			// Positions run along x as size.x times the fraction, centred at -size.y/2 and
			// size.z/2. The bottom ring sits at plan start and the top ring at plan end.
			var factBarPosition = new Vector3(size.x * mFactStart, -size.y / 2, size.z / 2);
			var planBarPosition = new Vector3(size.x * mPlanStart, -size.y / 2, size.z / 2);
			var planBarEndPosition = new Vector3(size.x * mPlanEnd, -size.y / 2, size.z / 2);

			var scale = mIsCluster ? 1.0f : 0.75f;

			FactBarRoot.transform.localPosition = factBarPosition;
			FactBarRoot.transform.localScale = new Vector3(size.x * (mFactEnd - mFactStart), planScale * mHorizontalFactScale, planScale * mHorizontalFactScale);
			PlanBarRoot.transform.localPosition = planBarPosition;
			PlanBarRoot.transform.localScale = new Vector3(size.x * (mPlanEnd - mPlanStart), planScale * scale, planScale * scale);
			BottomRingRoot.transform.localPosition = planBarPosition;
			BottomRingRoot.transform.localScale = new Vector3(planScale, planScale, planScale);
			TopRingRoot.transform.localPosition = planBarEndPosition;
			TopRingRoot.transform.localScale = new Vector3(planScale, planScale, planScale);
		}
		else
		{
			var planScale = Math.Min(size.x, size.z) * 0.9f;

			// In the vertical case, positions run along y as size.y * (fraction - 1), so fraction
			// 0 lands at -size.y and fraction 1 at 0. Thickness uses the x and z sides.
			var factBarPosition = new Vector3(size.x / 2, size.y * (mFactStart - 1), size.z / 2);
			var planBarPosition = new Vector3(size.x / 2, size.y * (mPlanStart - 1), size.z / 2);
			var planBarEndPosition = new Vector3(size.x / 2, size.y * (mPlanEnd - 1), size.z / 2);

			var scale = mIsCluster ? 1.0f : 0.8f;

			FactBarRoot.transform.localPosition = factBarPosition;
			FactBarRoot.transform.localScale = new Vector3(planScale * mVerticalFactScale, size.y * (mFactEnd - mFactStart), planScale * mVerticalFactScale);
			PlanBarRoot.transform.localPosition = planBarPosition;
			PlanBarRoot.transform.localScale = new Vector3(planScale * scale, size.y * (mPlanEnd - mPlanStart), planScale * scale);
			BottomRingRoot.transform.localPosition = planBarPosition;
			BottomRingRoot.transform.localScale = new Vector3(planScale, planScale, planScale);
			TopRingRoot.transform.localPosition = planBarEndPosition;
			TopRingRoot.transform.localScale = new Vector3(planScale, planScale, planScale);
		}
	}
}
