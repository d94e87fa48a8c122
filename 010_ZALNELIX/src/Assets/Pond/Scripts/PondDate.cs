/*
 * Shows one calendar day as a tile: a PlaneDate prefab instance with three FlyingText labels for
 * the day number, the abbreviated month name and the abbreviated weekday name. Awake creates the
 * tile and Start parents it under this object. Setting Date creates the labels or refreshes their
 * text, then restyles the tile; setting IsSelected restyles it again. UpdatePondDate colours the
 * labels, so Date must be assigned before IsSelected, because until then the label fields are
 * null.
 */
using System;
using System.Globalization;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;

namespace Assets.Pond.Scripts
{
    public class PondDate : MonoBehaviour
    {
        /// <summary>
        /// Holds the text last sent through FlyingText.UpdateObject for each label; the Date setter
        /// compares against it to skip an update when the text is unchanged.
        /// </summary>
        private string mLastNumberText;
        private string mLastMonthText;
        private string mLastDayText;
        /// <summary>
        /// Label sizes; the last GetObject argument is a tenth of each, so 6 becomes 0.6.
        /// </summary>
        private int mNumberTextSize = 6;
        private int mMonthTextSize = 4;
        private int mDayTextSize = 5;
        private bool mIsSelected;

        /// <summary>
        /// Loaded once for the class from the Resources asset "PlaneDate" and shared by every
        /// instance as the template for Instantiate.
        /// </summary>
        private static GameObject PlaneDateToInstantiate = Resources.Load<GameObject>("PlaneDate");

        private GameObject mPlaneDate;
        private GameObject mNumberText;
        private GameObject mMonthText;
        private GameObject mDayText;
        private GameObject mPlane;
        private DateTime mDateTime;

        public DateTime Date
        {
            get { return mDateTime; }
            set
            {
                mDateTime = value;

                // The day of the month without padding, so day 7 gives "7".
                var numberText = mDateTime.Day.ToString();
                // The culture is fixed to ru-RU, so month and weekday names do not follow the
                // device culture.
                var monthText = CultureInfo.GetCultureInfo("ru-RU").DateTimeFormat.GetAbbreviatedMonthName(mDateTime.Month);
                var dayText = CultureInfo.GetCultureInfo("ru-RU").DateTimeFormat.GetAbbreviatedDayName(mDateTime.DayOfWeek);

                // The first assignment creates each label on the tile at local heights 15, 11 and
                // 6, stacking number, month and weekday from top to bottom. Later assignments only
                // rewrite text that changed.
                if (mNumberText == null)
                {
                    mNumberText = FlyingText.GetObject(numberText, new Vector3(0, 15, 0.5f), Quaternion.Euler(0, 180, 0), mNumberTextSize, mNumberTextSize / (float) 10);
                    mNumberText.SetParent(mPlaneDate);
                }
                else if (mLastNumberText != numberText)
                {
                    FlyingText.UpdateObject(mNumberText, numberText);
                    mLastNumberText = numberText;
                }
                    
                if (mMonthText == null)
                {
                    mMonthText = FlyingText.GetObject(monthText, new Vector3(0, 11, 0.5f), Quaternion.Euler(0, 180, 0), mMonthTextSize, mMonthTextSize / (float) 10);
                    mMonthText.SetParent(mPlaneDate);
                }
                else if (mLastMonthText != monthText)
                {
                    FlyingText.UpdateObject(mMonthText, monthText);
                    mLastMonthText = monthText;
                }
                    
                if (mDayText == null)
                {
                    mDayText = FlyingText.GetObject(dayText, new Vector3(0, 6, 0.5f), Quaternion.Euler(0, 180, 0), mDayTextSize, mDayTextSize / (float) 10);
                    mDayText.SetParent(mPlaneDate);
                }
                else if (mLastDayText != dayText)
                {
                    FlyingText.UpdateObject(mDayText, dayText);
                    mLastDayText = dayText;
                }
                    
                // Runs after the labels exist, because UpdatePondDate sets their colours.
                UpdatePondDate();
            }
        }

        /// <summary>
        /// Saturday and Sunday count as weekend, taken from the stored date.
        /// </summary>
        public bool IsWeekend
        {
            get
            {
                var dayOfWeek = mDateTime.DayOfWeek;
                return dayOfWeek == DayOfWeek.Saturday || dayOfWeek == DayOfWeek.Sunday;
            }
        }

        public bool IsSelected
        {
            get { return mIsSelected; }
            set
            {
                mIsSelected = value;
                UpdatePondDate();
            }
        }

        /// <summary>
        /// Finds the tile's child named "Plane" on first access and caches it in mPlane.
        /// </summary>
        private GameObject Plane
        {
            get { return mPlane ?? (mPlane = mPlaneDate.transform.FindChild("Plane").gameObject); }
        }

        /// <summary>
        /// Reads the mPlane field rather than the Plane property, so it depends on Plane having
        /// been looked up already, which UpdatePondDate does.
        /// </summary>
        public BoxCollider PlaneCollider
        {
            get
            {
                return mPlane.GetComponent<BoxCollider>();
            }
        }

        /// <summary>
        /// The tile is created in Awake so it exists before any Date assignment parents labels
        /// under it.
        /// </summary>
        void Awake()
        {
            mPlaneDate = (GameObject)Instantiate(PlaneDateToInstantiate);
        }

        void Start()
        {
            mPlaneDate.SetParent(transform);
        }

        /// <summary>
        /// When selected, the tile is raised 2 units, the plane turns dark blue and all text turns
        /// white. When not selected, the tile rests at zero with a black number. Weekends get the
        /// lighter plane with darker month and weekday text, and weekdays get the reverse.
        /// </summary>
        void UpdatePondDate()
        {
            Color32 GAINSBORO = new Color32(180, 180, 180, 255);
            Color32 GRAY = new Color32(120, 120, 120, 255);
            Color32 MIDNIGHT_BLUE = new Color32(48, 73, 88, 255);

            if (mIsSelected)
            {
                mPlaneDate.transform.localPosition = Vector3.up * 2;
                Plane.GetComponent<Renderer>().material.color = MIDNIGHT_BLUE;
                mNumberText.GetComponent<Renderer>().material.color = Color.white;
                mMonthText.GetComponent<Renderer>().material.color = Color.white;
                mDayText.GetComponent<Renderer>().material.color = Color.white;
            }
            else
            {
                mPlaneDate.transform.localPosition = Vector3.zero;
                mNumberText.GetComponent<Renderer>().material.color = Color.black;

                if (IsWeekend)
                {
                    Plane.GetComponent<Renderer>().material.color = GAINSBORO;
                    mMonthText.GetComponent<Renderer>().material.color = GRAY;
                    mDayText.GetComponent<Renderer>().material.color = GRAY;
                }
                else
                {
                    Plane.GetComponent<Renderer>().material.color = GRAY;
                    mMonthText.GetComponent<Renderer>().material.color = GAINSBORO;
                    mDayText.GetComponent<Renderer>().material.color = GAINSBORO;
                }
            }
        }
    }
}
