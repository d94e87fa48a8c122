/*
 * Draws one selection marker that moves between PondRegion and PondDate objects. The Selection
 * prefab is instantiated the first time SelectionLine is read and is parented here. Its CrossLine,
 * EndLine and SelectionAddon children are found by name and cached. Select moves this object under
 * the chosen target, reapplies the stored offset and scale and sets the rotation for the target
 * type; passing null hides the marker and moves it under its current grandparent.
 */
using UnityEngine;

namespace Assets.Pond.Scripts
{
    public class PondSelection : MonoBehaviour
    {
        private static GameObject SelectionLineToInstantiate = UnityEngine.Resources.Load<GameObject>("Selection");

        /// <summary>
        /// Divisor that maps SelectionScale to CrossLine's y scale: 2.88 gives 1, and 5.76 gives 2.
        /// </summary>
        private const float CrossLineDefaultScale = 2.88f;

        private GameObject mSelectionLine;
        private Vector3 mSelectionOffset;
        private float mSelectionScale;

        private GameObject mCrossLine;
        private GameObject mEndLine;
        private GameObject mSelectionAddon;

        private GameObject SelectionLine
        {
            get
            {
                if (mSelectionLine == null)
                {
                    mSelectionLine = (GameObject)Instantiate(SelectionLineToInstantiate);
                    mSelectionLine.SetParent(transform);
                }
                return mSelectionLine;
            }
        }

        /// <summary>
        /// Position is local, so Select writes it again after reparenting to place the marker
        /// relative to the new target.
        /// </summary>
        public Vector3 SelectionOffset
        {
            get { return mSelectionOffset; }
            set
            {
                mSelectionOffset = value;
                transform.localPosition = mSelectionOffset;
            }
        }

        public float SelectionScale
        {
            get { return mSelectionScale; }
            set
            {
                mSelectionScale = value;
                CrossLine.transform.localScale = new Vector3(1, mSelectionScale / CrossLineDefaultScale, 1);
            }
        }

        private GameObject CrossLine
        {
            get { return mCrossLine ?? (mCrossLine = SelectionLine.transform.FindChild("CrossLine").gameObject); }
        }

        private GameObject EndLine
        {
            get { return mEndLine ?? (mEndLine = SelectionLine.transform.FindChild("EndLine").gameObject); }
        }

        private GameObject SelectionAddon
        {
            // SelectionAddon is nested under EndLine, not directly under the selection line.
            get { return mSelectionAddon ?? (mSelectionAddon = SelectionLine.transform.FindChild("EndLine").transform.FindChild("SelectionAddon").gameObject); }
        }

        public void Select(PondRegion region)
        {
            if (region == null)
            {
                // The activeSelf guard means a second null call does nothing; without it, each
                // call would move the object another two levels up the hierarchy.
                if (gameObject.activeSelf)
                {
                    gameObject.SetParent(transform.parent.parent);
                    gameObject.MoveToLayer(transform.parent.parent);
                    gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.SetActive(true);
                gameObject.SetParent(region.transform);

                transform.localPosition = SelectionOffset;
                // Regions use a 90° turn and show the addon, while dates use 180° and hide it.
                transform.localRotation = Quaternion.Euler(0, 90, 0);
                // Assigning the stored value back rescales CrossLine, which also creates the
                // selection line if it does not exist yet.
                SelectionScale = mSelectionScale;

                SelectionAddon.SetActive(true);
            }
        }

        public void Select(PondDate date)
        {
            if (date == null)
            {
                if (gameObject.activeSelf)
                {
                    gameObject.SetParent(transform.parent.parent);
                    gameObject.MoveToLayer(transform.parent.parent);
                    gameObject.SetActive(false);
                }
            }
            else
            {
                gameObject.SetActive(true);
                gameObject.SetParent(date.transform);

                // Same steps as the region overload, except for the 180° rotation and the hidden
                // addon below.
                transform.localPosition = SelectionOffset;
                transform.localRotation = Quaternion.Euler(0, 180, 0);
                SelectionScale = mSelectionScale;

                SelectionAddon.SetActive(false);
            }
        }
    }
}
