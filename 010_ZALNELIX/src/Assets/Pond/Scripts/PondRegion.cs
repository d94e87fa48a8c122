/*
 * Draws one pond region as a number box and a green box. Both are instantiated from Resources
 * prefabs in Awake and parented to this object in Start. Assigning Region sums ticket and striped
 * counts over the cells whose ViewMode matches this component's, rebuilds both text labels and
 * sets the green box shader slices from the striped share. Region and IsSelected both end in
 * UpdatePondRegion. RotateRegionNumber sets a target angle that Update eases the number label
 * toward, frame by frame.
 */
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;

namespace Assets.Pond.Scripts
{
    public class PondRegion : MonoBehaviour
    {
        private float mTicketsTextSize = 6;
        private float mRegionNumberTextSize = 6;
        private string mLastGreenBoxText;
        private PondRow mRegion;
        private Vector3 mGreenBoxOffset;
        private bool mIsSelected;

        /// <summary>
        /// Loaded once when the class is first used and shared by every instance; GreenBoxSize
        /// reads the mesh bounds of the loaded GreenBox prefab.
        /// </summary>
        private static readonly GameObject NumBoxToInstantiate = UnityEngine.Resources.Load<GameObject>("NumBox");
        private static readonly GameObject GreenBoxToInstantiate = UnityEngine.Resources.Load<GameObject>("GreenBox");
        public static Vector3 GreenBoxSize = GreenBoxToInstantiate.GetComponent<MeshFilter>().sharedMesh.bounds.size;

        private GameObject mNumBox;
        private GameObject mNumBoxText;
        private GameObject mGreenBox;
        private GameObject mGreenBoxText;

        public bool IsEven { get; set; }

        public float RegionNumberTextSize
        {
            private get { return mRegionNumberTextSize; }
            set { mRegionNumberTextSize = value; }
        }

        public float TicketsTextSize
        {
            private get { return mTicketsTextSize; }
            set { mTicketsTextSize = value; }
        }

        public string Text { get; private set; }

        public bool ViewMode { get; set; }

        /// <summary>
        /// Needs Awake to have run, since it writes into both box objects. ViewMode should be set
        /// beforehand, because the cell filters read it when this is assigned.
        /// </summary>
        public PondRow Region
        {
            get { return mRegion; }
            set
            {
                mRegion = value;
                var numberText = mRegion.Num;
                int total = 0;
                // Only cells with a positive count are summed. An empty or fully filtered cell
                // list gives a total of 0 and an empty Text.
                foreach (var pondCell in mRegion.PondCell.Where(c => c.ViewMode == ViewMode && c.TotalTickets > 0))
                {
                    total += pondCell.TotalTickets;
                }
                int striped = 0;
                foreach (var pondCell in mRegion.PondCell.Where(c => c.ViewMode == ViewMode && c.Striped > 0))
                {
                    striped += pondCell.Striped;
                }
                Text = total > 0 ? total.ToString() : string.Empty;

                // The old labels are destroyed before new ones are made, so assigning Region again
                // does not stack text objects under the boxes.
                if (mNumBoxText != null)
                {
                    Destroy(mNumBoxText);
                }
                mNumBoxText = FlyingText.GetObject(numberText, new Vector3(0, 0, 1.8f), Quaternion.Euler(0, 180, 0), mRegionNumberTextSize, mRegionNumberTextSize / (float)10);
                mNumBoxText.SetParent(mNumBox);

                if (mGreenBoxText != null)
                {
                    Destroy(mGreenBoxText);
                }
                mGreenBoxText = FlyingText.GetObject(Text, new Vector3(0, 0, 1.8f), Quaternion.Euler(0, 180, 0), mTicketsTextSize, mTicketsTextSize / (float)11);
                mGreenBoxText.SetParent(mGreenBox);

                // The slice is the unstriped share: with total 8 and striped 2, _UVSlice0 becomes
                // 1 - 2/8 = 0.75 and _UVSlice1 becomes 1. Without data or tickets both are 0, and
                // the total check keeps the division from dividing by zero.
                if (mRegion.HasData && total > 0 && striped >= 0)
                {
                    mGreenBox.GetComponent<Renderer>().material.SetFloat("_UVSlice0", 1 - (float) striped/total);
                    mGreenBox.GetComponent<Renderer>().material.SetFloat("_UVSlice1", 1);
                }
                else
                {
                    mGreenBox.GetComponent<Renderer>().material.SetFloat("_UVSlice0", 0);
                    mGreenBox.GetComponent<Renderer>().material.SetFloat("_UVSlice1", 0);
                }

                UpdatePondRegion();
            }
        }

        public Vector3 GreenBoxOffset
        {
            private get { return mGreenBoxOffset; }
            set
            {
                mGreenBoxOffset = value;
                mGreenBox.transform.localPosition = mGreenBoxOffset;
            }
        }

        /// <summary>
        /// Expects Region to have been assigned first, because UpdatePondRegion rescales the ticket
        /// text object that the Region setter creates.
        /// </summary>
        public bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                mIsSelected = value;
                UpdatePondRegion();
            }
        }

        public BoxCollider GreenBoxCollider
        {
            get
            {
                return mGreenBox.GetComponent<BoxCollider>();
            }
        }

        public BoxCollider NumBoxCollider
        {
            get
            {
                return mNumBox.GetComponent<BoxCollider>();
            }
        }

        void Awake()
        {
            mNumBox = (GameObject)Instantiate(NumBoxToInstantiate);
            mGreenBox = (GameObject)Instantiate(GreenBoxToInstantiate);
        }

        void Start()
        {
            mNumBox.SetParent(transform);
            mGreenBox.SetParent(transform);
        }

        void Update()
        {
            if (mRotationEnabled)
            {
                // Each frame the z angle covers 5 * deltaTime of the remaining gap, taking the
                // shortest way round. At 60 fps that is about 8% per frame, so the motion slows as
                // it nears the target.
                mCurrentRotation.z = Mathf.LerpAngle(mCurrentRotation.z, mTargetRotation.z, 5 * Time.deltaTime);
                mNumBoxText.transform.localRotation = Quaternion.Euler(mTargetRotation.x, mTargetRotation.y, mCurrentRotation.z);
                // mCurrentRotation follows the eased angle, so this distance shrinks each frame.
                if (Mathf.Abs(Mathf.DeltaAngle(mCurrentRotation.z, mTargetRotation.z)) < 1)
                {
                    mRotationEnabled = false;
                }
            }
        }

        void UpdatePondRegion()
        {
            Color32 MIDNIGHT_BLUE = new Color32(48, 73, 88, 255);
            Color32 SILVER = new Color32(164, 164, 164, 255);

            // Selected regions get a silver number box and ticket text enlarged by 20%; the others
            // go back to midnight blue and unit scale.
            if (IsSelected)
            {
                mNumBox.GetComponent<Renderer>().material.color = SILVER;
                mGreenBoxText.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
            }
            else
            {
                mNumBox.GetComponent<Renderer>().material.color = MIDNIGHT_BLUE;
                mGreenBoxText.transform.localScale = new Vector3(1, 1, 1);
            }
        }

        private bool mRotationEnabled;
        private Vector3 mCurrentRotation;
        private Vector3 mTargetRotation;
        /// <summary>
        /// Starts from the label's current Euler angles, so only z changes. Update clears
        /// mRotationEnabled once the angle is within 1 degree of the target.
        /// </summary>
        public void RotateRegionNumber(float angle)
        {
            mCurrentRotation = mNumBoxText.transform.localRotation.eulerAngles;
            mTargetRotation = new Vector3(mCurrentRotation.x, mCurrentRotation.y, angle);
            mRotationEnabled = true;
        }
    }
}
