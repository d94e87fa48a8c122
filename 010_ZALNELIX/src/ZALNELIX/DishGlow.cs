using UnityEngine;

namespace ZALNELIX
{
    /// <summary>
    /// Подсветка жёлтым
    /// </summary>
    public class DishGlow : MonoBehaviour
    {

    }
}
