using Assets.Platform.Scripts.Core;
using UnityEngine;

namespace Settings {
    // -----------------------------------------------------------------------------------
    // Important: read  the source code code to understand the possibilities of the scroll.
    // -----------------------------------------------------------------------------------
    public class TouchScroll {
        /// <summary>
        /// Scroll offset kept between frames so GUILayout can restore it on the next
        /// BeginScrollView call.
        /// </summary>
        Vector2 mScrollPosition;

        /// <summary>
        /// Start must run before SetArea so the scroll offset is reset to zero and touch is active
        /// from the start.
        /// </summary>
        public TouchScroll( Rect inSizeArea, float inScaleFactorX, float inScaleFactorY) {
            Start( );
            SetArea( inSizeArea, inScaleFactorX, inScaleFactorY );
        }

        // keep the original scale factor to be able to get the control back to its origins.
        public float ScaleFactorX { get; private set; }
        public float ScaleFactorY { get; private set; }

        /// <summary>
        /// True after construction; callers can switch it off to ignore touches.
        /// </summary>
        public bool ActiveTouch { get; set; }
        public Rect SizeArea { get; private set; }
        public bool IsMoved { get; private set; }

        #region Initialization
        void Start( ) {
            mScrollPosition = new Vector2( );
            ActiveTouch = true;
        }

        #endregion

        #region Switch to the Fullscreen Mode
        /// <summary>
        /// The stored area is the input rectangle multiplied by the scale factors, e.g. (10, 20,
        /// 100, 50) with 2 and 1.5 gives (20, 30, 200, 75).
        /// </summary>
        public void SetArea(Rect inSizeArea, float inScaleFactorX, float inScaleFactorY) {
            SizeArea = new Rect( inSizeArea.x * inScaleFactorX,
                inSizeArea.y * inScaleFactorY,
                inSizeArea.width * inScaleFactorX,
                inSizeArea.height * inScaleFactorY );

            // keep the original scale factor to be able to get the control back to its origins.
            ScaleFactorX = inScaleFactorX;
            ScaleFactorY = inScaleFactorY;
        }
        #endregion

        public void BeginScroll( ) {
            // Must be paired with EndScroll in the same OnGUI pass, or GUILayout raises a layout
            // mismatch error.
            mScrollPosition = GUILayout.BeginScrollView(mScrollPosition );
        }
        public void EndScroll( ) {
            GUILayout.EndScrollView( );
        }

        public void Update( ) {
        }

        // check whether the current touch is inside the SizeArea rectangle.
        bool IsTouchInsideRect(Vector2 touchPos) {
            // Expects the touch position in the same scaled space as SizeArea.
            return SizeArea.Contains( touchPos );
        }

    }
}
