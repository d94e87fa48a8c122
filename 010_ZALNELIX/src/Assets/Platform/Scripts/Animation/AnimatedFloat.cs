/*
 * Animates a plain float with Mathf.Lerp; unlike AnimatedAngle it does not wrap, so going from 350
 * to 10 runs down through 180.
 */
using System;

using UnityEngine;

namespace Assets.Platform.Scripts.Animation
{
    public class AnimatedFloat : AnimatedProperty<float>
    {
        public AnimatedFloat(Func<float> propertyGetter, Action<float> propertySetter) : base(propertyGetter, propertySetter)
        {
        }

        protected override float InterpolateValue(float value1, float value2, float time)
        {
            return Mathf.Lerp(value1, value2, time);
        }
    }
}
