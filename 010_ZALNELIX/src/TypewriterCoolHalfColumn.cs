/*
 * Drives one stacked column whose segments are legend parts, each growing along local z through an
 * eased AnimatedFloat. ReInit must run first. It builds one Part per legend, keyed by that
 * legend's first part key, and sets up the input and output arrows. SetValues and SetActive set
 * animation targets as fractions of the y-axis range, and ClampColumn then trims them so active
 * parts stop at the top. Update advances the animations and restacks the parts by Order every
 * frame.
 */
using System;
using System.Collections.Generic;
using Assets.Platform.Scripts.Animation;
using UnityEngine;
using System.Linq;

public class TypewriterCoolHalfcolumn : MonoBehaviour
{
	[SerializeField]
	private GameObject mSolidColumn;
	[SerializeField]
	private GameObject mSolidStripedColumn;
	[SerializeField]
	private GameObject mGlassColumn;
	[SerializeField]
	private GameObject mInputArrow;
	[SerializeField]
	private GameObject mOutputArrow;
	[SerializeField]
	private GameObject mOverflowWarning;

	[SerializeField]
	private float mStripeScale;
	[SerializeField]
	private float mMagicScalerForColumn = 0.450426f;

	private Dictionary<string, Part> mParts;
	private string mInputKey;
	private string mOutputKey;

	private TypewriterArrowCombinedValue mInputArrowValues;
	private TypewriterArrowCombinedValue mOutputArrowValues;

	private float mRange;
	private Color mMainColor;


	private void Update()
	{
		if (mParts == null || mParts.Count == 0)
			return;

		foreach (var kvp in mParts)
		{
			kvp.Value.AnimValue.Update();
		}

		var currentLocation = 0f;
		// Parts are copied and sorted by Order every frame, with the lowest Order at z = 0.
		var parts = new List<Part>();
		mParts.ForEach(arg => parts.Add(arg.Value));
		var buffer = parts[0]; 
		for (var i = 0; i < parts.Count; i++)
		{
			for (var j = 0; j < parts.Count - 1 - i; j++)
			{
				if (parts[j].Order > parts[j + 1].Order)
				{
					buffer = parts[j + 1];
					parts[j + 1] = parts[j];
					parts[j] = buffer;
				}
			}
		}

		foreach (var part in parts)
		{
			part.Transform.localPosition = new Vector3(0,0,currentLocation);
			// Each part starts where the previous one ends. Scales 0.5 and 0.3 give offsets 0 and
			// 0.5 * mMagicScalerForColumn.
			currentLocation +=  part.Transform.localScale.z*mMagicScalerForColumn;
		}
	}

	public void ReInit(List<evvoLin.Platform.Entity.TypewriterLegend> legendData, Color mainColor, evvoLin.Platform.Entity.Axis axisData, string inputKey, string outputKey)
	{
		mMainColor = mainColor;
		mRange = axisData.ToValue - axisData.FromValue;
		mParts = new Dictionary<string, Part>(legendData.Count);
		mInputKey = inputKey;
		mOutputKey = outputKey;

		// Starts at zero's distance from the axis start in range units; for example, From -20 and
		// To 80 give 0.2.
		var currentLocation = mRange != 0 ? Mathf.Abs(axisData.FromValue) / mRange : 0;

		foreach (var entry in legendData)
		{
			var part = entry.TypewriterLegendPart.First();
			var key = part.Key;
			var value = 0;
			var transparent = part.ColorARGB.ToColor().a < 1f;
			var striped = part.Striped; 
			var color = transparent ? part.ColorARGB.ToColor() : mMainColor;
			var partSize = mRange != 0 ? value / mRange : 0;

			// Legend colours with alpha below 1 use the glass object in their own colour, and
			// opaque ones use the main colour. Parts of the same kind share one serialized object,
			// along with its Transform and material.
			var column = transparent ? mGlassColumn : striped ? mSolidStripedColumn : mSolidColumn;
			column.SetActive(true);
			var t = column.transform;
			t.localPosition = new Vector3(0, 0, currentLocation + partSize * mMagicScalerForColumn);
			t.localScale = new Vector3(1,1, partSize);
			var mat = t.GetComponent<Renderer>().material;
			mat.color = color;

			var c = new Part
			{
				Transform = t,
				AnimValue = new AnimatedFloat(null, f =>
				{
				    t.localScale = new Vector3(1f, 1f, f);
				    // Stripe tiling follows the current size, rounded up: mStripeScale 10 and f
				    // 0.25 give 3 tiles.
				    mat.SetTextureScale("_MainTex", new Vector2(1, Mathf.CeilToInt(mStripeScale*f)));

					if (f == 0 && column.activeSelf)
						column.SetActive(false);
					else if (f != 0 && !column.activeSelf)
						column.SetActive(true);

				})
				{
					EasingType = EasingType.SinOut
				},
				Order = part.GraphPointOrder,
				Value = value,
				isActive = true
			};
			mParts.Add(key, c);

			currentLocation += partSize * mMagicScalerForColumn;
		}

		mInputArrow.SetActive(true);
		mOutputArrow.SetActive(true);
		mInputArrowValues = new TypewriterArrowCombinedValue(mInputArrow);
		mOutputArrowValues = new TypewriterArrowCombinedValue(mOutputArrow);

		mInputArrow.GetComponent<Renderer>().material.SetColor("_Color", mMainColor);
		mOutputArrow.GetComponent<Renderer>().material.SetColor("_Color", mMainColor);
		mInputArrow.GetComponentInChildren<TextMesh>().color = mMainColor;
		mOutputArrow.GetComponentInChildren<TextMesh>().color = mMainColor;

		// GetComponentInChildren without arguments skips inactive objects, so the arrows are
		// switched on only for setup.
		mInputArrow.SetActive(false);
		mOutputArrow.SetActive(false);
	}

	public void Clear()
	{
		foreach (var kvp in mParts)
		{
			kvp.Value.RawValue = 0;
			kvp.Value.Value = 0;
			if (kvp.Value.isActive)
				kvp.Value.AnimValue.TargetValue = 0;
			mInputArrow.SetActive(false);
			mOutputArrow.SetActive(false);
		}
		mOverflowWarning.SetActive(false);
	}

	public float GetSummatedActiveValues()
	{
		// Adds up the raw values of active parts; arrow values are not included.
		var result = 0.0f;
		foreach (var kvp in mParts)
		{
			if (kvp.Value.isActive)
			{
				result += kvp.Value.RawValue;
			}
		}

		return result;
	}

	public void SetValues(List<evvoLin.Platform.Entity.Value> values)
	{
		// Every call starts from zero, so parts missing from values end up empty.
		mInputArrowValues.ClearValues();
		mOutputArrowValues.ClearValues();
		foreach (var kvp in mParts)
		{
			kvp.Value.RawValue = 0;
			kvp.Value.Value = 0;
		}
		var summPartsLength = 0f;
		foreach (var entry in values)
		{
			// Values whose Key is not a part key are ignored, arrow values included. Tag then
			// decides whether a value feeds an arrow or a segment.
			if (mParts.ContainsKey(entry.Key))
			{
				if (entry.Tag == mInputKey)
				{
					mInputArrowValues.AddValue(entry);
				}
				else if (entry.Tag == mOutputKey)
				{
					mOutputArrowValues.AddValue(entry);
				}
				else
				{
					mParts[entry.Key].RawValue = entry.Value1;
					mParts[entry.Key].Value = entry.Value1 / mRange;
					if (mParts[entry.Key].isActive)
						mParts[entry.Key].AnimValue.TargetValue = mRange != 0 ? (entry.Value1 / mRange) : 0;
					summPartsLength += entry.Value1;
				}
			}
		}	
		foreach (var kvp in mParts)
		{
			// Parts that got no segment value in this call are sent back to 0.
			if (kvp.Value.isActive && kvp.Value.Value == 0)
				kvp.Value.AnimValue.TargetValue = 0;
		}
		// Compares the raw segment total with the axis range; for example, 70 + 50 against a range
		// of 100 turns the warning on.
		mOverflowWarning.SetActive(summPartsLength > mRange);

		ClampColumn();
	}

	public void SetActive(List<string> keys)
	{
		foreach (var kvp in mParts)
		{
			if (keys.Contains(kvp.Key))
			{
				kvp.Value.isActive = true;
				// A part that is enabled again returns to its stored fraction before ClampColumn
				// trims it.
				kvp.Value.AnimValue.TargetValue = kvp.Value.Value;
			}
			else
			{
				kvp.Value.isActive = false;
				kvp.Value.AnimValue.TargetValue = 0;
			}
		}

		mInputArrowValues.SetFilters(keys);
		mOutputArrowValues.SetFilters(keys);
		ClampColumn();
	}

	/// <summary>
	/// Walks the active parts bottom-up by Order, adding up their stored Values. With Values 0.6,
	/// 0.5 and 0.2, the first is untouched, the second is cut to 0.4 and the third, which starts at
	/// 1.1, is cut to 0.
	/// </summary>
	private void ClampColumn()
	{
		if (mParts.Count == 0)
			return;

		var parts = new List<Part>();
		mParts.ForEach(arg => parts.Add(arg.Value));
		var buffer = parts[0];
		for (var i = 0; i < parts.Count; i++)
		{
			for (var j = 0; j < parts.Count - 1 - i; j++)
			{
				if (parts[j].Order > parts[j + 1].Order)
				{
					buffer = parts[j + 1];
					parts[j + 1] = parts[j];
					parts[j] = buffer;
				}
			}
		}



		var currentLocation = 0f;
		foreach (var part in parts)
		{
			if (!part.isActive)
				continue;

			if (currentLocation >= 1)
			{
				part.AnimValue.TargetValue = 0f;
			}
			else if (currentLocation + part.Value > 1)
			{
				part.AnimValue.TargetValue = 1 - currentLocation;
			}

			currentLocation += part.Value;
		}
	}


	#region Nested classes

	/// <summary>
	/// Holds one segment. Value is RawValue divided by the axis range, Order sets its place in the
	/// stack, and AnimValue animates the z scale of its Transform.
	/// </summary>
	private class Part
	{
		public Transform Transform;
		public AnimatedFloat AnimValue;
		public bool isActive;
		public int Order;
		public float Value;
		public float RawValue;
	}

	#endregion
}
