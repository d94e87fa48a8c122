/*
 * Lays out TextMesh labels along Direction in the axis's local space. The numeric SetValues places
 * static labels at their value's fraction of a range, with alternating colours, a secondary set
 * and a title on the last label. The title overload spaces non-static labels evenly. Each frame,
 * Update shifts and stretches those labels by Move and Scale, and Point fades them in and out.
 * AdjustStep measures the widest label against the spacing to pick a power-of-two step, and Update
 * shows only labels on that step.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Graphing
{
	public class GraphAxis : MonoBehaviour
	{
		/// <summary>
		/// Gap, in label indices, between shown labels; it is always a power of two, so it can be
		/// tested with a bit mask.
		/// </summary>
		private int mStepPowered = 256;

		/// <summary>
		/// Widest label width in world units; 0 means it must be measured again.
		/// </summary>
		private float mMaxTextBoundSize;
		private Transform mTransform;

		public float CharacterSize = 1f;
		public float CharacterOffset;
		public Vector2 Direction = Vector2.right;
		public TextAnchor textAnchor;
		public float TitleMinRelativeDistance = 1.3f;
		public bool UseHalfSizeOffset;
		/// <summary>
		/// Active labels; mPoints2 is the alternate set that SwapPointsSets exchanges with it.
		/// </summary>
		private List<Point> mPoints;
		private List<Point> mPoints2;

		protected GraphAxis ()
		{
			// Defaults to no offset and unit stretch, which shows the full 0..1 span.
			Move = 0;
			Scale = 1;
		}

		private string mTitle;
		private int mValuesCount;
		private int mFirstIndex;
		private int mLastIndex;

		public int ValuesCount
		{
			get
			{
				return mValuesCount;
			}
		}
		
		public string Title
		{
			get 
			{ 
				return mTitle;
			}
			set 
			{ 
				// The title is written into the last label's text, so the last entry of the
				// primary set doubles as the axis title.
				if (mPoints.Count != 0)
				{
					var p = mPoints.Count - 1;
					mPoints[p].Text.text = value;
				}
				mTitle = value;
			}
		}

		public float Move
		{
			get;
			set;
		}

		public float Scale
		{
			get;
			set;
		}

		public string GetTitle(int x)
		{
			return mPoints[x].Text.text;
		}

		/// <summary>
		/// Fades the chosen set and spreads its labels vertically around 0.5 by coef, skipping the
		/// last label, which holds the title.
		/// </summary>
		public void ChangeValuesAppearance(float alpha, float coef, bool isSecondary)
		{
			var visiblePointsList = isSecondary ? mPoints2 : mPoints;                                                                                                          
			if (visiblePointsList != null)
			{
				for (var i = 0; i < visiblePointsList.Count - 1; i++)
				{
					visiblePointsList[i].Text.color = new Color(visiblePointsList[i].Text.color.r, visiblePointsList[i].Text.color.g, visiblePointsList[i].Text.color.b, alpha);
					var pos = visiblePointsList[i].Text.gameObject.transform.localPosition;
					// For example, 6 labels and coef 1 place i = 0 at y 0 and i = 4 at y 1; with
					// coef 3, i = 0 gives y = -1, within the limit.
					var v = 0.5f + coef * 0.5f * ((i * 2f / (visiblePointsList.Count - 2f)) - 1f);
					if (Mathf.Abs(v) > 1f)
					{
						// Labels pushed beyond ±1 are parked at ±1000, far outside the visible
						// area.
						v = Mathf.Sign(v) * 1000f;
					}
					visiblePointsList[i].Text.gameObject.transform.localPosition = new Vector3(pos.x, v, pos.z);
				}
			}
		}

		public void SwapPointsSets()
		{
			var temp = mPoints;
			mPoints = mPoints2;
			mPoints2 = temp;
		}

		/// <summary>
		/// Rebuilds the primary or secondary set from value labels; values needs at least as many
		/// entries as titles.
		/// </summary>
		public void SetValues(List<float> values, List<string> titles, float fromValue, float toValue, Color firstColor, Color secondColor, bool isSecondary = false)
		{
			var visiblePointsList = isSecondary ? mPoints2 : mPoints;                                                                                                          
			if (mTransform == null)
			{
				mTransform = transform;
			}
			if (visiblePointsList == null)
			{
				visiblePointsList = new List<Point>();
			}

			var textOptions = new TextOptions2D
			{
				Alignment = TextAlignment.Right,
				Anchor = textAnchor,
				Color = Color.white,
				Size = CharacterSize * 10f,
				Font = "PFDinDisplayPro-Regular",
				LineSpacing = 0.75f
			};

			for (var i = 0; i < visiblePointsList.Count; i++)
			{
				// The old label objects of the set being rebuilt are destroyed first, so repeated
				// calls do not accumulate text objects.
				Destroy(visiblePointsList[i].Text.gameObject);
			}

			visiblePointsList.Clear();

			mMaxTextBoundSize = 0f;
			for (var i = 0; i < titles.Count; i++)
			{
				var title = titles[i];
				// For example, fromValue 0, toValue 100 and value 25 give 0.25, placing the label
				// a quarter of the way along Direction.
				var value = (values[i] - fromValue) / (toValue - fromValue);
				var position = (value == 0f || float.IsNaN(value)) ? Vector2.zero : Direction * value;

				var go = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, textOptions);
				go.name = go.name + "_" + i;
				go.SetActive(true);
				go.SetParent(mTransform, true);
				// The label is pushed sideways from the axis by CharacterOffset, divided by the
				// world scale so the offset does not change when the axis is stretched.
				go.transform.localPosition = new Vector3(position.x, position.y, 0f) - new Vector3(Direction.y / mTransform.lossyScale.x, Direction.x / mTransform.lossyScale.y, 0f) * CharacterOffset;
				go.GetComponent<TextMesh>().text = "  " + title + "  ";
				go.GetComponent<TextMesh>().anchor = textAnchor;
				// Even and odd labels alternate between the two colours.
				go.GetComponent<TextMesh>().color = (i % 2 == 0) ? firstColor : secondColor;
				// These labels are static, so Point.Update leaves their position and alpha alone.
				visiblePointsList.Add(new Point(go.GetComponent<TextMesh>(), Direction, true));
			}
			if (isSecondary)
			{
				mPoints2 = visiblePointsList;
			}
			else
			{
				mPoints = visiblePointsList;
			}
			// Resetting the step leaves every label hidden until the next Update recomputes it.
			mStepPowered = 256;
			mValuesCount = values.Count;
			// Re-applying the stored title writes it onto the new last label of the primary set.
			Title = mTitle;
		}

		/// <summary>
		/// Builds evenly spaced, scrollable labels, and returns true when any title contains a
		/// literal "\n" sequence.
		/// </summary>
		public bool SetValues(List<string> titles, Color color)
		{
			bool isMultiline = false;
			if (mTransform == null)
			{
				mTransform = transform;
			}
			if (mPoints == null)
			{
				mPoints = new List<Point>();
			}

			var textOptions = new TextOptions2D
			{
				Alignment = TextAlignment.Right,
				Anchor = textAnchor,
				Color = color,
				Size = CharacterSize * 10f,
				Font = "PFDinDisplayPro-Regular",
				LineSpacing = 0.75f
			};

			for (var i = 0; i < mPoints.Count; i++)
			{
				Destroy(mPoints[i].Text.gameObject);
			}

			mPoints.Clear();

			mMaxTextBoundSize = 0f;
			for (var i = 0; i < titles.Count; i++)
			{
				var title = titles[i];
				// For example, 5 titles with Direction right give a spacing of 0.25, so i = 2 sits
				// at 0.5, or at 0.625 when UseHalfSizeOffset is set.
				var position = (Direction / (titles.Count - 1)) * (i + (UseHalfSizeOffset ? 0.5f : 0f));

				var go = TextFactory.GetText(string.Empty, Vector3.zero, Quaternion.identity, textOptions);
				go.name = go.name + "_" + i;
				go.SetActive(true);
				go.SetParent(mTransform, true);
				go.transform.localPosition = new Vector3(position.x, position.y, 0f) - new Vector3(Direction.y / mTransform.lossyScale.x, Direction.x / mTransform.lossyScale.y, 0f) * CharacterOffset;
                // Two-character "\n" sequences in a title become real line breaks.
                go.GetComponent<TextMesh>().text = title.Replace("\\n", Environment.NewLine);
                go.GetComponent<TextMesh>().anchor = textAnchor;
                mPoints.Add(new Point(go.GetComponent<TextMesh>(), Direction, false));
			    if (title.Contains("\\n") && !isMultiline)
			    {
			        isMultiline = true;
                }
			}
			// mMaxTextBoundSize was zeroed above, so the next AdjustStep measures the new labels
			// again.
			mStepPowered = 256;

		    return isMultiline;
		}

		public void ResetScale()
		{
			if (mPoints != null)
			{
				foreach (var point in mPoints)
				{
					point.ResetScale();
				}
			}

			if (mPoints2 != null)
			{
				foreach (var point in mPoints2)
				{
					point.ResetScale();
				}
			}
		}
		
        /// <summary>
        /// For example, a widest label of 0.3 with labels 0.1 apart gives 3 × 1.3 = 3.9, which
        /// rounds up to 4, so every fourth label can show.
        /// </summary>
        private void AdjustStep()
        {
            if (mMaxTextBoundSize == 0f)
            {
                for (var i = 0; i < mPoints.Count; i++)
                {
                    mMaxTextBoundSize = Mathf.Max(mMaxTextBoundSize, mPoints[i].Renderer.bounds.size.x);
                }
            }
            if (mPoints.Count > 1)
            {
                var distanceDelta = mPoints[1].Renderer.transform.position.x - mPoints[0].Renderer.transform.position.x;
                mStepPowered = Mathf.NextPowerOfTwo(Mathf.CeilToInt(mMaxTextBoundSize / distanceDelta * TitleMinRelativeDistance));
            }
        }

		/// <summary>
		/// SetValues must have run first, because mPoints is read without a null check.
		/// </summary>
		private void Update()
		{
			if (mPoints.Count < 2)
			{
				return;
			}
            // These are the first and last indices that Move and Scale keep inside 0..1, with a
            // small tolerance for edge labels. For example, 11 labels with Scale 2 and Move -0.5
            // give indices 3 to 7.
            var first = Mathf.CeilToInt(-Move * (mPoints.Count - 1) / Scale - 0.001f);
            var last = Mathf.FloorToInt(-(Move - 1) * (mPoints.Count - 1) / Scale + 0.001f);
			mFirstIndex = Mathf.Clamp(first, 0, mPoints.Count - 1);
			mLastIndex = Mathf.Clamp(last, 0, mPoints.Count - 1);

            AdjustStep();
			var v = mPoints.Count - 1;
			var mask = mStepPowered - 1;
			for (var i = 0; i < mPoints.Count; i++)
			{
				var point = mPoints[i];

				// v counts down from the last label, so labels are aligned to the last one. Labels
				// off the step, or closer than one step to either visible end, are hidden; for
				// example, step 4 across indices 0..10 leaves 0, 6 and 10.
				var hide = (v & mask) != 0 || (i - mFirstIndex) < mStepPowered || (mLastIndex - i) < mStepPowered;

				// The two end labels stay forced on even when the step rule hides them.
				point.ForcedShow = i == mFirstIndex || i == mLastIndex;
				point.Move = Move;
				point.Scale = Scale;
				point.Hide = hide;
				point.Update(Time.deltaTime);
				v--;
			}
		}

		[Serializable]
		public class Point
		{
			public TextMesh Text;
			public Renderer Renderer;

			public float Move;
			public float Scale = 1f;

		    public bool Hide;
			public bool ForcedShow;

			private float mHideSpeed = 6f;
			private float mUnhideSpeed = 3f;
			private bool mIsStatic;

			private float mAlpha;

			private Transform mTransform;
			private Vector2 mCachedFirst;
			private Vector2 mCachedSecond;

			public Point(TextMesh text, Vector2 direction, bool isStatic)
			{
				Text = text;
				Renderer = text.GetComponent<Renderer>();
				// The label's starting alpha is the target for fade-in; non-static labels start at
				// 0 and fade in.
				mAlpha = text.color.a;
				mTransform = text.transform;
				mIsStatic = isStatic;
				// For an axis-aligned unit Direction, the position splits into a fixed part across
				// the axis and a part along it that Scale stretches.
				mCachedFirst = Vector2.Scale((Vector2)mTransform.localPosition, Vector2.one - direction);
				mCachedSecond = Vector2.Scale((Vector2)mTransform.localPosition, direction);
				var col = Text.color;
				col.a = isStatic ? mAlpha : 0f;
				Text.color = col;
				Update(0f);
			}

			public void Update(float time)
			{
				if (mIsStatic)
				{
					return;
				}
				// Move shifts only x, so scrolling assumes a horizontal axis.
				var pos = new Vector3(mCachedFirst.x + mCachedSecond.x * Scale + Move, mCachedFirst.y + mCachedSecond.y * Scale);
				mTransform.localPosition = pos;
				var hidden = pos.x < -0.001f || pos.x > 1.001f;

				if ((hidden || Hide) && !ForcedShow && Text.color.a != 0f) // hide
				{
					var col = Text.color;
					if (Hide)
					{
						col.a = Mathf.Max(0f, col.a - time * mHideSpeed);
					}
					if (hidden)
					{
						var coef = 1f;
						if (mTransform.localPosition.x < 0f)
						{
							// Fading speeds up with distance outside 0..1; at x = 1.05, coef is
							// 11, so alpha falls at 66 per second.
							coef -= mTransform.localPosition.x * 200f;
						}
						else if (mTransform.localPosition.x > 1f)
						{
							coef += (mTransform.localPosition.x - 1f) * 200f;
						}
						col.a = Mathf.Max(0f, col.a - time * mHideSpeed * coef);
					}
					Text.color = col;
					if (col.a == 0f && !ForcedShow)
					{
						// The renderer is turned off once the label is fully transparent.
						Renderer.enabled = false;
					}
				}
				else if (((!hidden && !Hide) || ForcedShow) && Text.color.a != mAlpha) // unhide
				{
					var col = Text.color;
					col.a = Mathf.Min(mAlpha, col.a + time * mUnhideSpeed);
					Text.color = col;
					// The renderer comes back only after alpha passes half its target, so a label
					// does not flicker back on at a faint level.
					if (Renderer.enabled == false && col.a > 0.5f * mAlpha)
					{
						Renderer.enabled = true;
					}
				}
			}

			public void ResetScale()
			{
				// Setting local scale to the inverse of the parent's world scale gives the label
				// unit world scale, whatever the stretch of the axis.
				mTransform.localScale = new Vector3(1f / mTransform.parent.lossyScale.x, 1f / mTransform.parent.lossyScale.y, 1f / mTransform.parent.lossyScale.z);
			}
		}
	}

}
