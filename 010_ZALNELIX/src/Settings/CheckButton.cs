/*
 * IMGUI toggle that keeps its checked state across frames and reports changes once.
 */
using UnityEngine;

namespace Settings
{
    class CheckButton : ControlBase
    {
        bool mIsChecked;
        bool mClickState;

        public CheckButton(string inText)
        {
            Text = inText;
        }

        /// <summary>
        /// The default constructor gives an empty label.
        /// </summary>
        public CheckButton()
        {
            Text = string.Empty;
        }

        public bool IsChecked
        {
            get { return mIsChecked; }
            set { mIsChecked = value; }
        }

        public override void Draw(params GUILayoutOption[] options)
        {
            GUI.SetNextControlName(ControlId);
            // Falls back to the skin's toggle style when no ControlStyle is set.
            mIsChecked = GUILayout.Toggle(mIsChecked, Text, ControlStyle ?? GUI.skin.toggle, options);
        }

        public override bool IsClicked()
        {
            // Compares against the last reported state, so false to true returns true once and
            // then false. Setting IsChecked from code also counts as a change on the next call.
            if (mIsChecked != mClickState)
            {
                mClickState = mIsChecked;
                return true;
            }
            return false;
        }
    }
}
