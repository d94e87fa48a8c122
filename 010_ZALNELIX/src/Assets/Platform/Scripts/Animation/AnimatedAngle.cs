/*
 * Animates a float angle in degrees through Mathf.LerpAngle, so it turns the short way round, e.g.
 * 350 to 10 passes through 0 instead of 180.
 */
using System;

using UnityEngine;

namespace Assets.Platform.Scripts.Animation
{
    public class AnimatedAngle : AnimatedProperty<float>
    {
        public AnimatedAngle(Func<float> propertyGetter, Action<float> propertySetter) : base(propertyGetter, propertySetter)
        {
        }

        protected override float InterpolateValue(float value1, float value2, float time)
        {
            return Mathf.LerpAngle(value1, value2, time);
        }
    }
}
