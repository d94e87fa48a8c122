/*
 * Toggles a 3D graph's visibility through a clickable checker while in checker mode, and remembers
 * a separate visible state for expose mode and for collapse mode. SwitchMode swaps between the
 * checker frame and the plain background and label. SwitchExposeMode picks which remembered state
 * drives the checker. Start registers click handling with InputMaster on this object's collider.
 * Each click flips the current mode's state, pushes the new visibility onto Graph, then calls
 * Hided or Showed. ResetCollapseVisibleState sets the collapse state back to visible.
 */
using static InputMaster;
using UnityEngine;

namespace Graphing
{
    public class Graph3DChecker : MonoBehaviour
    {
        /// <summary>
        /// Last mode applied by SwitchMode. It starts false, so a first call of SwitchMode(false)
        /// returns early and leaves the objects as they were set in the scene.
        /// </summary>
        private bool mPrevCheckerMode;

        public GameObject Background;
        public GameObject Label;
        private bool mExposeMode;
        public GameObject CheckerFrame;
        public bool ShowCheckerMode;
        public bool ShowChecker;
        public GameObject Checker;
        public Graph3D Graph;

        /// <summary>
        /// Remembered checker state for each mode. Both start visible, and a click changes only the
        /// one for the current mode.
        /// </summary>
        private bool mStateInExposeMode = true;
        private bool mStateInCollapseMode = true;

        public bool ExposeMode
        {
            get { return mExposeMode; }
        }

        public bool StateInExposeMode
        {
            get { return mStateInExposeMode; }
        }

        public bool StateInCollapseMode
        {
            get { return mStateInCollapseMode; }
        }

        /// <summary>
        /// Applies the new mode's remembered state to the checker even when checker mode is off, so
        /// the checker can become active while the frame is hidden.
        /// </summary>
        public void SwitchExposeMode(bool active)
        {
            mExposeMode = active;
            if (mExposeMode)
            {
                Checker.SetActive(mStateInExposeMode);
                ShowChecker = mStateInExposeMode;
            }
            else
            {
                Checker.SetActive(mStateInCollapseMode);
                ShowChecker = mStateInCollapseMode;
            }
        }

        public void SwitchMode(bool showCheckerMode)
        {
            // Calling again with the same value changes nothing.
            if (showCheckerMode == mPrevCheckerMode)
            {
                return;
            }
            if (showCheckerMode)
            {
                ShowCheckerMode = true;
                Background.SetActive(false);
                CheckerFrame.SetActive(true);
                Checker.SetActive(mExposeMode ? mStateInExposeMode : mStateInCollapseMode);
                ShowChecker = mExposeMode ? mStateInExposeMode : mStateInCollapseMode;
                // Label is optional; Unity's object truth test skips it when it is unassigned or
                // destroyed.
                if (Label)
                {
                    Label.SetActive(false);
                }
                mPrevCheckerMode = showCheckerMode;
            }
            else
            {
                ShowCheckerMode = false;
                Background.SetActive(true);
                CheckerFrame.SetActive(false);
                Checker.SetActive(false);
                ShowChecker = false;
                if (Label)
                {
                    Label.SetActive(true);
                }
                mPrevCheckerMode = showCheckerMode;
            }
        }

        private void OnMouseClickEvent(Collider coll, PointerClickArgs args)
        {
            // Clicks are ignored outside checker mode.
            if (!ShowCheckerMode) return;

            if (ShowChecker)
            {
                // The graph may refuse to be hidden; the click then changes nothing, including the
                // remembered state.
                if (!Graph.CheckAbleToHide())
                {
                    return;
                }
                if (mExposeMode)
                {
                    mStateInExposeMode = false;
                }
                else
                {
                    mStateInCollapseMode = false;
                }
                Checker.SetActive(false);
                ShowChecker = false;
                if (Graph)
                {
                    Graph.GraphVisible = false;
                    // With SelectorExpose set, only CapVisible changes; otherwise only
                    // SolidCapVisible changes.
                    if (Graph.SelectorExpose)
                    {
                        Graph.CapVisible = false;
                    }
                    else
                    {
                        Graph.SolidCapVisible = false;
                    }
                }
                Graph.Hided();
            }
            else
            {
                if (mExposeMode)
                {
                    mStateInExposeMode = true;
                }
                else
                {
                    mStateInCollapseMode = true;
                }
                Checker.SetActive(true);
                ShowChecker = true;
                if (Graph)
                {
                    Graph.GraphVisible = true;
                    if (Graph.SelectorExpose)
                    {
                        Graph.CapVisible = true;
                    }
                    else
                    {
                        Graph.SolidCapVisible = true;
                    }
                }
                Graph.Showed();
            }
        }

        /// <summary>
        /// Restores only the collapse state. Visible objects change only while in collapse mode,
        /// because in expose mode the checker follows the expose state. Unlike a click, this does
        /// not call Showed.
        /// </summary>
        public void ResetCollapseVisibleState()
        {
            if (mStateInCollapseMode) return;

            mStateInCollapseMode = true;

            if (mExposeMode) return;

            Checker.SetActive(true);
            ShowChecker = true;
            if (Graph)
            {
                Graph.GraphVisible = true;
                if (Graph.SelectorExpose)
                {
                    Graph.CapVisible = true;
                }
                else
                {
                    Graph.SolidCapVisible = true;
                }
            }
        }

        private void Start()
        {
            // Handler is tied to the collider on this same GameObject.
            InputMaster.Instance.AddPointClickEventHandler(GetComponent<Collider>(),
                OnMouseClickEvent);
        }
    }
}
