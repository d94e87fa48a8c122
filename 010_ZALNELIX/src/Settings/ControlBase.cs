/*
 * Base for the settings IMGUI controls. Each gets a GUID name, which Draw passes to
 * GUI.SetNextControlName so focus can be set and checked by name. IsFocusLost tracks focus between
 * calls and returns true only on the first call after focus leaves. It must be polled regularly to
 * see that edge.
 */
using System;
using UnityEngine;

namespace Settings
{
    public abstract class ControlBase
    {
        public abstract void Draw(params GUILayoutOption[] options);
        public abstract bool IsClicked();

        string mControlId;

        public ControlBase()
        {
            mControlId = GenerateUniqueName();
        }
 
        public GUIStyle ControlStyle { get; set; }
        public string Text { get; set; }

        public string ControlId { get { return mControlId; } }

        public static string GenerateUniqueName()
        {
            return Guid.NewGuid().ToString();
        }

        public void SetFocus()
        {
            GUI.FocusControl(ControlId);
        }

        public bool HasFocus()
        {
            // Ordinal-free string compare of this control's name with the focused control's name;
            // equal means focused.
            return string.Compare(ControlId, GUI.GetNameOfFocusedControl()) == 0;
        }

        bool mHasFocus;
        bool mFocusLost;

        public bool IsFocusLost()
        {
            if (HasFocus())
            {
                mHasFocus = true;
                mFocusLost = false;
            }
            else
            {
                // True once after focus leaves, because mHasFocus is cleared on the same call.
                mFocusLost = mHasFocus;
                mHasFocus = false;
            }

            return mFocusLost;
        }

        public bool IsFocusLostOrEnterPressed()
        {
            if (IsFocusLost())
            {
                return true;
            }

            // Uses mHasFocus as just updated by IsFocusLost and needs Event.current, so call it
            // from OnGUI. Only a Return key event while focused counts.
            if (mHasFocus && Event.current.isKey ? Event.current.keyCode == KeyCode.Return : false)
            {
                return true;
            }

            return false;
        }
    }
}
