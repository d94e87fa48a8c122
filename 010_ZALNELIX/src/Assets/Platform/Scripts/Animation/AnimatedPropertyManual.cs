/*
 * Lets a caller animate any type without subclassing by passing the interpolation as a delegate,
 * which receives start, end and eased fraction unchanged.
 */
using System;

using UnityEngine;

namespace Assets.Platform.Scripts.Animation
{
    class AnimatedPropertyManual<T> : AnimatedProperty<T>
    {
        private readonly Func<T, T, float, T> mInterpolator;

        public AnimatedPropertyManual(Func<T> propertyGetter, Action<T> propertySetter, Func<T, T, float, T> interpolator)
            : base(propertyGetter, propertySetter)
        {
            mInterpolator = interpolator;
        }

        protected override T InterpolateValue(T value1, T value2, float time)
        {
            return mInterpolator(value1, value2, time);
        }
    }
}
