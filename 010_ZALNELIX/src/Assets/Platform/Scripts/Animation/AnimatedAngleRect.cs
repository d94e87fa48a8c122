/*
 * Animates a Rect by interpolating x, y, width and height each with Mathf.LerpAngle. Every
 * component is treated as a degree angle that wraps at 360, rather than being interpolated in a
 * straight line.
 */
using System;

using UnityEngine;

namespace Assets.Platform.Scripts.Animation
{
    class AnimatedAngleRect : AnimatedProperty<Rect>
    {
        public AnimatedAngleRect(Func<Rect> propertyGetter, Action<Rect> propertySetter)
            : base(propertyGetter, propertySetter)
        {
        }

        protected override Rect InterpolateValue(Rect value1, Rect value2, float time)
        {
            return new Rect(Mathf.LerpAngle(value1.x, value2.x, time), Mathf.LerpAngle(value1.y, value2.y, time),
                            Mathf.LerpAngle(value1.width, value2.width, time), Mathf.LerpAngle(value1.height, value2.height, time));
        }
    }
}
