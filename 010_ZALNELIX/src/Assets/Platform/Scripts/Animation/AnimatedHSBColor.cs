/*
 * Animates a Color by passing both ends through HSBColor.FromColor, blending them with
 * HSBColor.Lerp, and turning the result back with ToColor instead of blending RGB channels
 * directly.
 */
using System;

using UnityEngine;

namespace Assets.Platform.Scripts.Animation
{
    public class AnimatedHSBColor : AnimatedProperty<Color>
    {
        public AnimatedHSBColor(Func<Color> propertyGetter, Action<Color> propertySetter) : base(propertyGetter, propertySetter)
        {
        }

        protected override Color InterpolateValue(Color value1, Color value2, float time)
        {
            return HSBColor.Lerp(HSBColor.FromColor(value1), HSBColor.FromColor(value2), time).ToColor();
        }
    }
}
