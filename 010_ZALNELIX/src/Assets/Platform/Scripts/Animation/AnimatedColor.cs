/*
 * Animates a Color by straight per-channel interpolation through Color.Lerp, which clamps the time
 * to 0..1; the timing and easing come from AnimatedProperty.
 */
using System;

using UnityEngine;

namespace Assets.Platform.Scripts.Animation
{
    public class AnimatedColor : AnimatedProperty<Color>
    {
        public AnimatedColor(Func<Color> propertyGetter, Action<Color> propertySetter) : base(propertyGetter, propertySetter)
        {
        }

        protected override Color InterpolateValue(Color value1, Color value2, float time)
        {
            return Color.Lerp(value1, value2, time);
        }
    }
}
