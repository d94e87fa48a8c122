using UnityEngine;

namespace ZALNELIX
{
    public class DishOdr : MonoBehaviour
    {
        /// <summary>
		/// Полянки
        /// </summary>
        public GameObject[] circles;

        /// <summary>
        /// Для жёлтого обрез
        /// </summary>
        public GameObject glow;

        /// <summary>
        /// Обрез, который открывает окна ЭТАП, Шепка и тип
        /// </summary>
        public GameObject[] line;

        /// <summary>
        /// Коллайдер для нажатия
        /// </summary>
        public Collider coll;
        
        /// <summary>
        /// Обработчик нажатия
        /// </summary>
        public ClickedRaisedHandler ClickRaisedEvent;

        /// <summary>
        /// Событие для перехода
        /// </summary>
        private evvoLin.Platform.Entity.Event evt;
        
        /// <summary>
        /// Скрываем подсветку
        /// </summary>
        public void Start()
        {
            glow.SetActive(false);
        }
        
        /// <summary>
        /// Включаем полянку и обрез
        /// </summary>
        /// <param name="colorId">Номер цвета поляны</param>
        /// <param name="connectionColorId">Номер цвета обреза</param>
        public void Init(int colorId, int connectionColorId, evvoLin.Platform.Entity.Event evt)
        {
            // Code -1 leaves everything off and registers no click; unlike DishDoctor, the object
            // is kept.
            if (colorId != -1)
            {
                // The line takes connectionColorId; the circles take colorId.
                DishTools.IndexToObject(connectionColorId, line);
                DishTools.IndexToObject(colorId, circles);
                this.evt = evt;

                InputMaster.Instance.AddPointClickEventHandler(coll, OnClick);

            }
        }

        /// <summary>
        /// При нажатии на обрез
        /// </summary>
        /// <param name="col">Коллайдер обреза</param>
        public void OnClick(Collider col, InputMaster.PointerClickArgs args)
        {
            // Hides every shown highlight first, so only this one stays lit.
            DishGlow[] allGlow = FindObjectsOfType(typeof(DishGlow)) as DishGlow[];
            foreach (DishGlow item in allGlow)
            {
                item.gameObject.SetActive(false);
            }
            glow.SetActive(true);

            if (ClickRaisedEvent != null)
                ClickRaisedEvent(evt);

        }
    }
}
