/*
 * Computes a symmetric Y axis for a column graph from the largest absolute value in the visible
 * index window and animates changes of that range. Two GraphGrid instances cross-fade: mGrid
 * carries the current lines and mGrid2 the new ones while mProgress runs from 0 to 1. After that,
 * the control swaps its label sets and the grids trade colours. Results go to an
 * IDynamicAxisYControl found on the same GameObject, so Init must run before UpdateMaxMin, and a
 * different range requested mid-animation is stored and replayed when the current one ends.
 */
using System;
using System.Collections.Generic;
using Assets.Platform.Scripts.Animation;
using evvoLin.Platform.Entity;
using UnityEngine;
using System.Linq;
using Color = UnityEngine.Color;

namespace Graphing
{
    public class DynamicAxisY : MonoBehaviour
    {
        private const float mMagicNumber = 0.09375f;

        private float mMinValue;
        private float mMaxValue;
        /// <summary>
        /// Target maximum from the latest UpdateMaxMin. mMaxValue keeps the committed value until
        /// the animation ends.
        /// </summary>
        private float mNewMaxValue;

        private IDynamicAxisYControl mGraphControl;
        private GraphGrid mGrid;
        private GraphGrid mGrid2;

        private float mOldYCount;
        private float mNewYCountForOldGrid;
        private float mOldYCountForNewGrid;

        /// <summary>
        /// Animation position from 0 to 1; any nonzero value means a transition is in progress.
        /// </summary>
        private float mProgress;
        private float mNewYCount;
        private float mNewAnimatingMaxvalue;

        private AnimatedFloat mAnimatedProgressValue;

        /// <summary>
        /// Set when a different range was requested mid-animation. The four fields below hold that
        /// call's arguments.
        /// </summary>
        private bool mNeedUpdate;
        private int mRightIndex;
        private int mLeftIndex;
        private Dictionary<string, List<float>> mAllValues;
        private Dictionary<string, bool> mEnablesStates;

        public float MaxValue
        {
            get
            {
                return mMaxValue;
            }
        }

        public float MinValue
        {
            get
            {
                return mMinValue;
            }
        }

        public void UpdateMaxMin(int rightIndex, int leftIndex, Dictionary<string, List<float>> allValues, Dictionary<string, bool> enablesStates)
        {
            // Only indices leftIndex..rightIndex inclusive are scanned, and disabled series count
            // as 0; for example, left 2 and right 5 take four values. Every key in allValues needs
            // an entry in enablesStates, and an enabled series with no values in the window makes
            // Max throw.
            mNewMaxValue = allValues.Max(s => (enablesStates[s.Key]) ? s.Value.Skip(leftIndex).Take(rightIndex - leftIndex + 1).Max(v => Mathf.Abs(v)) : 0f);
            // When there is nothing to show, 1 keeps the axis range nonzero.
            if (mNewMaxValue == 0f)
            {
                mNewMaxValue = 1f;
            }
            var parameters = new YAxisCalculatorParameters
            {
                MaxValue = mNewMaxValue,
                MinValue = 0,
                MinIntervalCount = 2,
                MaxIntervalCount = 3
            };
            var values = YAxisCalculator.EnumerateValuesFromData(parameters).ToList();
            if (values.Count == 0)
            {
                // Не отображать ось Y, если значения не указаны
                return;
            }
            mNewMaxValue = (float)values.Last();
            // Mirrors the ticks around zero, so [0, 50, 100] becomes [-100, -50, 0, 50, 100]. The
            // labels below drop the sign.
            var valueData = values.Skip(1).Reverse().Select(v => -v).Concat(values).Select(v => (float)v).ToList();
            // A zero mMaxValue marks the first call, which applies the axis at once without
            // animation.
            if (mMaxValue == 0f)
            {
                mMaxValue = mNewMaxValue;
                mMinValue = -mNewMaxValue;
                mGraphControl.SetYAxis(valueData, valueData.Select(v => Mathf.Abs(v).ToString("N0")).ToList(), valueData.First(), valueData.Last());
                mGraphControl.SetMaxMinValues(mMinValue, mMaxValue);
            }
            else if (mNewMaxValue != mMaxValue || (mNewMaxValue != mNewAnimatingMaxvalue && mNewAnimatingMaxvalue != 0f))
            {
                // Mid-animation, only a target different from the one being animated is stored for
                // replay, and the latest request overwrites any earlier one.
                if (mProgress != 0f)
                {
                    if (mNewMaxValue != mNewAnimatingMaxvalue)
                    {
                        mNeedUpdate = true;
                        mRightIndex = rightIndex;
                        mLeftIndex = leftIndex;
                        mAllValues = allValues;
                        mEnablesStates = enablesStates;
                    }
                    return;
                }
                // d is the new range relative to the old. Old 100 and new 200 give d = 2, so an
                // old grid of 4 intervals stretches toward 8, while the new grid starts at 4 / 2 =
                // 2 and grows to 4.
                float d = mNewMaxValue / mMaxValue;
                mNewYCountForOldGrid = mGrid.YCount * d;
                // Last() and the element at Count - 1 are the same value, so this evaluates to
                // valueData.Count - 1, the number of intervals.
                mNewYCount = valueData.Count - (1f - (valueData.Last() - valueData[valueData.Count - 1]) / (valueData[1] - valueData[0]));
                mOldYCountForNewGrid = mNewYCount / d;
                mOldYCount = mGrid.YCount;
                mGrid2.YCount = mOldYCountForNewGrid;
                mNewAnimatingMaxvalue = mNewMaxValue;
                mAnimatedProgressValue.TargetValue = 1f;
                mGraphControl.SetYAxis(valueData, valueData.Select(v => Mathf.Abs(v).ToString("N0")).ToList(), valueData.First(), valueData.Last(), isSecondary: true);
            }
        }

        public void Init(GraphGrid grid, GraphGrid grid2)
        {
            // Takes the first component on this GameObject that implements the interface. Without
            // one, mGraphControl is null.
            mGraphControl = this.gameObject.GetComponents<MonoBehaviour>().FirstOrDefault(el => el is IDynamicAxisYControl) as IDynamicAxisYControl;
            mGrid = grid;
            mGrid2 = grid2;
            mAnimatedProgressValue = new AnimatedFloat(() => mProgress, (float f) => mProgress = f);
            mAnimatedProgressValue.OnUpdate += OnUpdate;
        }

        private void OnUpdate()
        {
            // Old lines fade from mMagicNumber grey at half alpha to transparent while new lines
            // do the reverse. Both grids take their fills from mGrid.
            Color firstColor = new Color(Mathf.Lerp(mMagicNumber, 0f, mProgress), Mathf.Lerp(mMagicNumber, 0f, mProgress), Mathf.Lerp(mMagicNumber, 0f, mProgress), Mathf.Lerp(0.5f, 0f, mProgress));
            Color secondColor = new Color(Mathf.Lerp(0f, mMagicNumber, mProgress), Mathf.Lerp(0f, mMagicNumber, mProgress), Mathf.Lerp(0f, mMagicNumber, mProgress), Mathf.Lerp(0f, 0.5f, mProgress));
            mGrid.SetColors(firstColor, firstColor, mGrid.GetColor("_FirstFillColor"), mGrid.GetColor("_SecondFillColor"));
            mGrid2.SetColors(secondColor, secondColor, mGrid.GetColor("_FirstFillColor"), mGrid.GetColor("_SecondFillColor"));
            mGrid.YCount = Mathf.Lerp(mOldYCount, mNewYCountForOldGrid, mProgress);
            mGrid2.YCount = Mathf.Lerp(mOldYCountForNewGrid, mNewYCount, mProgress);
            // Offsetting by half the count keeps each grid centred on zero, matching the symmetric
            // axis.
            mGrid.YOffset = -mGrid.YCount/2f;
            mGrid2.YOffset = -mGrid2.YCount/2f;
            mGraphControl.ChangeValuesAppearance(mProgress, Mathf.Lerp(mNewYCountForOldGrid / mOldYCount, 1f, mProgress), true);
            mGraphControl.ChangeValuesAppearance(1f - mProgress, Mathf.Lerp(1f, mOldYCount / mNewYCountForOldGrid, mProgress), false);
            mGraphControl.SetMaxMinValues(-Mathf.Lerp(mMaxValue, mNewAnimatingMaxvalue, mProgress), Mathf.Lerp(mMaxValue, mNewAnimatingMaxvalue, mProgress));
            // At the end the new state moves into mGrid: counts and offsets are reset, label sets
            // swapped, colours exchanged and the range committed.
            if (mProgress >= 1f)
            {
                mGrid2.YOffset = 0f;
                mGrid.YOffset = 0f;
                mGrid.YCount = mGrid2.YCount;
                mGraphControl.SwapPointsSets();
                mGrid.SetColors(secondColor, secondColor, mGrid.GetColor("_FirstFillColor"), mGrid.GetColor("_SecondFillColor"));
                mGrid2.SetColors(firstColor, firstColor, mGrid2.GetColor("_FirstFillColor"), mGrid2.GetColor("_SecondFillColor"));
                mProgress = 0f;
                mMaxValue = mNewAnimatingMaxvalue;
                // This is cleared before the pending update, so a replayed animation keeps its
                // own target.
                mNewAnimatingMaxvalue = 0f;
                if (mNeedUpdate)
                {
                    mNeedUpdate = false;
                    UpdateMaxMin(mRightIndex, mLeftIndex, mAllValues, mEnablesStates);
                }
            }
        }

        private void Update()
        {
            mAnimatedProgressValue.Update();
        }
    }
}
