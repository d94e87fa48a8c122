/*
 * Pairs a selection kind with a string key. A default value has Type None and a null Key.
 */
using UnityEngine;

namespace ZALNELIX
{
    public struct SelectedItem
    {
        public enum ItemType
        {
            None,
            Region,
            RegionDoctor,
            LpuDoctor,
            ClusterDoctor
        }

        public ItemType Type;
        public string Key;
    }
}
