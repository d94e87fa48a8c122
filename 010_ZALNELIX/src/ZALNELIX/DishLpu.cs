/*
 * DishLpu components add themselves to static lists in Awake and remove themselves in OnDestroy,
 * so the static methods act on every live instance. SetDoctorCount finds an instance by key,
 * stretches its platform along z and moves its house by the ratio doctorCount / maxValue.
 * EnableLpuCollider and EnableSplineCollider switch the two collider sets in opposite directions.
 * The base platform scale and house position are static and overwritten by each Awake, so all
 * instances share the values of the last one awakened.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALNELIX
{
    public class DishLpu : MonoBehaviour
    {
        public string lpuKey;
        public int doctorCount;
        public Collider colliderLpu;
        public Collider colliderSpline;
        public Transform platform;
        public Transform house;
        private static Vector3 mHouseLocalPosition;
        private static Vector3 mPlatformLocalScale;
        private static List<DishLpu> mDishLpus;
        private static List<Collider> mCollidersLpu;
        private static List<Collider> mCollidersSpline;

        public static void SetDoctorCount(string lpuKey, int doctorCount, int maxValue)
        {
            // A zero maxValue becomes 1 so the ratio is never a division by zero. Example:
            // doctorCount 3 and maxValue 6 give a ratio of 0.5, a z scale factor of 0.5 * 5 + 1 =
            // 3.5, and a house shift of 0.5 * 5 * 0.006 = 0.015.
            if (maxValue == 0) maxValue = 1;
            foreach (var dishLpu in mDishLpus)
            {
                if (dishLpu.lpuKey == lpuKey)
                {
                    dishLpu.doctorCount = doctorCount;
                    dishLpu.platform.localScale = Vector3.Scale(mPlatformLocalScale, new Vector3(1f, 1f, doctorCount / (float)maxValue * 5f + 1f));
                    var tmpLocalPosition = mHouseLocalPosition;
                    tmpLocalPosition.z += (doctorCount / (float)maxValue) * 5f * 0.006f;
                    dishLpu.house.localPosition = tmpLocalPosition;
                    // Only the first instance with a matching key is updated; later duplicates
                    // keep their old size.
                    break;
                }
            }
        }

        void Awake()
        {
            if (mDishLpus == null) mDishLpus = new List<DishLpu>();
            if (mCollidersLpu == null) mCollidersLpu = new List<Collider>();
            if (mCollidersSpline == null) mCollidersSpline = new List<Collider>();
            mDishLpus.Add(this);
            mCollidersLpu.Add(colliderLpu);
            mCollidersSpline.Add(colliderSpline);
            // A new instance starts in the same state that EnableLpuCollider sets: LPU collider
            // on, spline collider off.
            colliderSpline.enabled = false;
            colliderLpu.enabled = true;
            mHouseLocalPosition = house.localPosition;
            mPlatformLocalScale = platform.localScale;
        }

        void OnDestroy()
        {
            // The lists are created here if still null so that Remove has a list to work on.
            if (mDishLpus == null) mDishLpus = new List<DishLpu>();
            if (mCollidersLpu == null) mCollidersLpu = new List<Collider>();
            if (mCollidersSpline == null) mCollidersSpline = new List<Collider>();
            mDishLpus.Remove(this);
            mCollidersLpu.Remove(colliderLpu);
            mCollidersSpline.Remove(colliderSpline);
        }

        /// <summary>
        /// Включаем колайдеры у клиник, выключаем у сплайнов
        /// </summary>
        public static void EnableLpuCollider()
        {
            if (mCollidersLpu == null) mCollidersLpu = new List<Collider>();
            if (mCollidersSpline == null) mCollidersSpline = new List<Collider>();
            foreach (var collider in mCollidersLpu) collider.enabled = true;
            foreach (var collider in mCollidersSpline) collider.enabled = false;
        }

        /// <summary>
        /// Выключаем колайдеры у клиник, включаем у сплайнов
        /// </summary>
        public static void EnableSplineCollider()
        {
            if (mCollidersLpu == null) mCollidersLpu = new List<Collider>();
            if (mCollidersSpline == null) mCollidersSpline = new List<Collider>();
            foreach (var collider in mCollidersLpu) collider.enabled = false;
            foreach (var collider in mCollidersSpline) collider.enabled = true;
        }
    }
}
