/*
 * IMGUI push button that latches a click. Draw records a press under the control's unique name,
 * and IsClicked reports it once and then clears it, so each press is seen by only one query.
 */
using UnityEngine;

namespace Settings
{
    class Button : ControlBase
    {
        bool mClickState;

        public Button(string inText)
        {
            Text = inText;
        }

        public override void Draw(params GUILayoutOption[] options)
        {
            GUI.SetNextControlName(ControlId);
            if (GUILayout.Button(Text, GUI.skin.button, options))
            {
                mClickState = true;
            }
        }

        public override bool IsClicked()
        {
            if (mClickState)
            {
                mClickState = false;
                return true;
            }

            return false;
        }
    }
}
