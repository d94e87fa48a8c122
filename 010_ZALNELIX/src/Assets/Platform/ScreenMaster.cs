/*
 * Reports the current screen size and sorts its width-to-height ratio into a fixed set of aspect
 * buckets. Aspect computes the bucket once from Width and Height and keeps it in a static field.
 * IsWideScreen caches its own answer, derived from Aspect. Both answers stay fixed for the process
 * even if the screen is later resized. CalculateAspect depends only on its arguments and can
 * classify any dimensions.
 */
using UnityEngine;

namespace Assets.Platform
{
    public static class ScreenMaster
    {
        #region public member

        public enum ScreenAspect
        {
            Aspect_none,
            Aspect_16_x_9,   // 16:9 = 1.77
            Aspect_16_x_10,  // 16:10 = 1.6
            Aspect_3_x_2,    // gameboyadvance 
            Aspect_4_x_3,    // ipad
            Aspect_5_x_4,    // sxga, xga 
            Aspect_other // Such as "9:16" , "10:16"
        }

        

        static public int Width
        {
            get { return Screen.width; }
        }

        static public int Height
        {
            get { return Screen.height; }
        }

        static public float AspectRatio
        {
            // Both operands are cast, so 1920x1080 gives 1.777 rather than the integer 1.
            get { return (float)Screen.width / (float)Screen.height; }
        }

        static public ScreenAspect Aspect
        {
            get
            {
                // Aspect_none doubles as the not-yet-computed marker; CalculateAspect never
                // returns it, so the calculation runs at most once.
                if (_aspect == ScreenAspect.Aspect_none)
                {
                    _aspect = CalculateAspect(Width, Height);
                }
                return _aspect;
            }
        }

        static public bool IsWideScreen
        {
            get
            {
                // The nullable flag acts as a lazy cache; only 16:9 and 16:10 count as wide.
                if (_isWideScreen == null)
                {
                    var aspect = Aspect;
                    _isWideScreen = (aspect == ScreenAspect.Aspect_16_x_10 || aspect == ScreenAspect.Aspect_16_x_9);
                }
                return _isWideScreen.Value;
            }
        }

        /// <summary>
        /// Compares the ratio with each named ratio using an absolute tolerance of 0.01, in the
        /// order 16:9, 16:10, 4:3, 3:2, 5:4. For example, 1366x768 gives 1.7786, within 0.0009 of
        /// 1.7778, so it counts as 16:9. A portrait size such as 1080x1920 (0.5625) falls through
        /// to Aspect_other.
        /// </summary>
        static public ScreenAspect CalculateAspect(int width, int height)
        {
            float ratio = (float)width / (float)height;

            // 16:9 , 1920:1080
            if (Mathf.Abs(ratio - (16f / 9f)) < 0.01f)
            {
                return ScreenAspect.Aspect_16_x_9;
            }

            // 16:10, 2048:1280
            else if (Mathf.Abs(ratio - (16f / 10f)) < 0.01f)
            {
                return ScreenAspect.Aspect_16_x_10;
            }

            // 4:3, 2048:1536
            else if (Mathf.Abs(ratio - (4f / 3f)) < 0.01f)
            {
                return ScreenAspect.Aspect_4_x_3;
            }

            // 3:2 , 
            else if (Mathf.Abs(ratio - (3f / 2f)) < 0.01f)
            {
                return ScreenAspect.Aspect_3_x_2;
            }

            // 5:4
            else if (Mathf.Abs(ratio - (5f / 4f)) < 0.01f)
            {
                return ScreenAspect.Aspect_5_x_4;
            }

            // Reached when no bucket matches, including a zero height, whose infinite or NaN ratio
            // fails every comparison.
            return ScreenAspect.Aspect_other;
        }
        #endregion

        #region private member
        /// <summary>
        /// Lazy caches behind IsWideScreen and Aspect; nothing here resets them.
        /// </summary>
        static private bool? _isWideScreen;
        static private ScreenAspect _aspect = ScreenAspect.Aspect_none;
        #endregion
    }
}
