/*
 * Holds an integer interval whose setters clamp From and To into MinValue..MaxValue and keep them
 * at least MinRange apart, moving the other bound when needed. Changing the limits afterwards does
 * not re-clamp bounds already stored.
 */
using UnityEngine;

namespace Assets.Controls.PoolControl.Scripts
{
    public class IntRange
    {
        private int mFrom;
        private int mTo;

        private int mMinValue;
        private int mMaxValue = int.MaxValue;
        private int mMinRange = 1;

        /// <summary>
        /// From is set first, so reversed input is corrected by the To setter: new IntRange(5, 3)
        /// first gives 5..6, then To = 3 pulls From down to 2, ending at 2..3.
        /// </summary>
        public IntRange(int from, int to)
        {
            From = from;
            To = to;
        }

        public int From
        {
           
            get { return mFrom; }
            set
            {
                // With default limits, From = -5 becomes 0, and if To was 0 it is pushed to 1.
                mFrom = Mathf.Max(mMinValue, Mathf.Min(value, mMaxValue - mMinRange));
                if (mFrom + mMinRange > mTo)
                    mTo = mFrom + mMinRange;
            }
        }

        public int To
        {
            get { return mTo; }
            set
            {
                // The lower clamp MinValue + MinRange leaves room for From below To.
                mTo = Mathf.Max(mMinValue + mMinRange, Mathf.Min(value, mMaxValue));
                if (mTo - mMinRange < mFrom)
                    mFrom = mTo - mMinRange;
            }
        }

        public int MinValue
        {
            get { return mMinValue; }
            set { mMinValue = value; }
        }

        public int MaxValue
        {
            get { return mMaxValue; }
            set { mMaxValue = value; }
        }

        public int MinRange
        {
            get { return mMinRange; }
            set { mMinRange = value; }

        }

        public int Range { get { return To - From; } }

        public bool Includes(int value, bool includeFrom = true, bool includeTo = true)
        {
            return (value > From || (includeFrom && value == From)) && (value < To || (includeTo && value == To));
        }

        public bool Includes(float value, bool includeFrom = true, bool includeTo = true)
        {
            // The int bounds are widened to float for comparison.
            return (value > From || (includeFrom && value == From)) && (value < To || (includeTo && value == To));
        }

        /// <summary>
        /// Both endpoints must fall inside, inclusive at both ends.
        /// </summary>
        public bool Includes(IntRange range)
        {
            return Includes(range.From) && Includes(range.To);
        }

        public override bool Equals(object obj)
        {
            var other = obj as IntRange;
            if (other == null)
                return false;

            return other.From == From && other.To == To;
        }

        public override int GetHashCode()
        {
            // Summing the two hashes keeps equal ranges, which Equals compares by From and To, on
            // equal hash codes.
            return From.GetHashCode() + To.GetHashCode();
        }
    }
}
