/*
 * Common base for clickable cells. Subclasses set cellType and key in Init and handle pointer
 * clicks in OnClick, and the enum tells Doc cells from Conti cells.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

namespace ZALNELIX
{
    /// <summary>базовый класс дисков </summary>
    public abstract class BabyCell : MonoBehaviour
    {
        /// <summary> вид </summary>
        public CellType cellType;
        /// <summary> ключ </summary>
        public object key;

        public enum CellType
        {
            Doc,
            Conti
        }

        public abstract void Init(int id, bool flag, object key);

        public abstract void OnClick(Collider coll, InputMaster.PointerClickArgs args);
    }
}
