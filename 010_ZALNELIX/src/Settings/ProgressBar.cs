/*
 * IMGUI progress bar drawn with two labels: a background of full Width, then a fill label whose
 * width follows Progress / MaxValue. Setting Height or BarBackgroundStyle gives the background
 * style a negative top overflow and a matching bottom overflow. This draws it Height units lower,
 * under the fill label laid out after it. The constructor sets Height directly, so that overflow
 * only applies once one of those setters runs.
 */
using UnityEngine;

namespace Settings
{
    class ProgressBar
    {
        float mCurrentProgress;
        float mMaxValue;
        int mHeight;

        GUIStyle mBarBackgroundStyle;
        GUIStyle mBarCaptionStyle;

        public ProgressBar()
        {
            BarStyle = new GUIStyle();
            Width = 500;
            mBarBackgroundStyle = new GUIStyle();
            mBarCaptionStyle = new GUIStyle();

            mHeight = 50;
        }

        public int Width { get; set; }
        public GUIStyle BarStyle { get; set; }

        public float Progress
        {
            get { return mCurrentProgress; }
            set { mCurrentProgress = value; }
        }

        public float MaxValue
        {
            get { return mMaxValue; }
            set { mMaxValue = value; }
        }

        public int Height
        {
            get { return mHeight; }
            set {
                mHeight = value;
                mBarBackgroundStyle.overflow.top = -mHeight;
                // Top overflow -Height and bottom overflow Height plus the bottom margin move the
                // background down by Height.
                mBarBackgroundStyle.overflow.bottom = mHeight + mBarBackgroundStyle.margin.bottom;
            }
        }

        public GUIStyle BarBackgroundStyle
        {
            get { return mBarBackgroundStyle; }
            set {
                // The passed style is copied, so later changes to the caller's style do not reach
                // the bar.
                mBarBackgroundStyle = new GUIStyle(value);
                mBarBackgroundStyle.overflow.top = -mHeight;
                mBarBackgroundStyle.overflow.bottom = mHeight + mBarBackgroundStyle.margin.bottom;
            }
        }

        public GUIStyle BarCaptionStyle
        {
            get { return mBarCaptionStyle; }
            // The caption offset reads the background's current bottom overflow, so set Height and
            // BarBackgroundStyle before BarCaptionStyle.
            set { mBarCaptionStyle = new GUIStyle(value); mBarCaptionStyle.contentOffset = new Vector2(0, mBarBackgroundStyle.overflow.bottom); }
        }

        public void Draw(string caption)
        {
            // With Width 500, Progress 25 and MaxValue 100, this is 1 + 496 * 0.25 = 125. The
            // ratio is clamped to 0..1.
            var filledWidth = 1 + (Width - 4) * Mathf.Clamp01(mCurrentProgress / mMaxValue);

            if (caption != string.Empty)
            {
                GUILayout.Label(caption, mBarCaptionStyle);
            }

            // Below 2 pixels (progress at or near 0), an unstyled spacer takes the fill's place so
            // the layout height stays the same.
            if (filledWidth < 2)
            {
                GUILayout.Label(string.Empty, mBarBackgroundStyle, GUILayout.Width(Width), GUILayout.Height(mHeight));
                GUILayout.Label(string.Empty, GUILayout.Height(mHeight - 4));
            }
            else
            {
                GUILayout.Label(string.Empty, mBarBackgroundStyle, GUILayout.Width(Width), GUILayout.Height(mHeight));
                GUILayout.Label(string.Empty, BarStyle, GUILayout.Width(filledWidth), GUILayout.Height(mHeight - 4));
            }
        }
    }
}
