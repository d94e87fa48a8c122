/*
 * Translates the platform entity's text anchor and alignment values into Unity's own TextAnchor
 * and TextAlignment, so text views can feed entity settings into text options. Each function falls
 * back to a fixed default instead of failing on a value it has no case for.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;

namespace Assets.Controls.TextControl.Scripts
{
    public static class TextOptionsUtilities
    {
        /// <summary>
        /// Nine entity anchors map one to one onto the Unity anchor of the same name.
        /// </summary>
        public static TextAnchor GetTextAnchor(evvoLin.Platform.Entity.TextAnchor textAnchor)
        {
            switch (textAnchor)
            {
                case evvoLin.Platform.Entity.TextAnchor.MiddleLeft:
                    return TextAnchor.MiddleLeft;
                case evvoLin.Platform.Entity.TextAnchor.LowerLeft:
                    return TextAnchor.LowerLeft;
                case evvoLin.Platform.Entity.TextAnchor.LowerRight:
                    return TextAnchor.LowerRight;
                case evvoLin.Platform.Entity.TextAnchor.MiddleCenter:
                    return TextAnchor.MiddleCenter;
                case evvoLin.Platform.Entity.TextAnchor.MiddleRight:
                    return TextAnchor.MiddleRight;
                case evvoLin.Platform.Entity.TextAnchor.LowerCenter:
                    return TextAnchor.LowerCenter;
                case evvoLin.Platform.Entity.TextAnchor.UpperCenter:
                    return TextAnchor.UpperCenter;
                case evvoLin.Platform.Entity.TextAnchor.UpperLeft:
                    return TextAnchor.UpperLeft;
                case evvoLin.Platform.Entity.TextAnchor.UpperRight:
                    return TextAnchor.UpperRight;
                // Any entity value without a case here yields MiddleCenter, the same result as an
                // explicit MiddleCenter.
                default:
                    return TextAnchor.MiddleCenter;
            }
        }


        public static TextAlignment GetTextAlignment(evvoLin.Platform.Entity.TextAlignment textAlignment)
        {
            switch (textAlignment)
            {
                case evvoLin.Platform.Entity.TextAlignment.Center:
                    return TextAlignment.Center;
                case evvoLin.Platform.Entity.TextAlignment.Left:
                    return TextAlignment.Left;
                case evvoLin.Platform.Entity.TextAlignment.Right:
                    return TextAlignment.Right;
                // Alignments other than Center, Left or Right fall back to Left. An unmatched
                // anchor centers, but an unmatched alignment goes left.
                default:
                    return TextAlignment.Left;
            }
        }
    }
}
