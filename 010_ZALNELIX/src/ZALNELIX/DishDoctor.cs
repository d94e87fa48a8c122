using UnityEngine;

namespace ZALNELIX
{
    public class DishDoctor : MonoBehaviour
    {
        /// <summary>
		/// Для жёлтой аватарки, когда выбран
        /// </summary>
        public GameObject glow;
        
        /// <summary>
        /// Все зелёные полянки (от маленькой к большой)
        /// </summary>
        public GameObject[] circles;

        /// <summary>
        /// <br>Контур для клика.
        /// <br>В начале скрипта выключается в редакторе (галочка выключена)
        /// </summary>
        public Collider coll;

        /// <summary>
        /// Вызывается, когда выбираем эту аватарку (для масштабирования полян)
        /// </summary>
        public ClickedRaisedHandler ClickRaisedEvent;

        /// <summary>
        /// Событие, всплываемое при нажатии на аватарку
        /// </summary>
        private evvoLin.Platform.Entity.Event evt;

        /// <summary>
        /// Всё выключаем
        /// </summary>
        public void Start()
        {
            glow.SetActive(false);
        }

        /// <summary>
        /// Выбираем поляну
        /// </summary>
        /// <param name="colorId">Номер цвета поляны</param>
        public void Init(int colorId, evvoLin.Platform.Entity.Event evt)
        {
            // Code -1 destroys the avatar immediately and registers no handler; callers must not
            // use it afterwards.
            if (colorId != -1)
            {
                // Codes are mapped by DishTools.IndexToObject.
                DishTools.IndexToObject(colorId, circles);
                this.evt = evt;

                InputMaster.Instance.AddPointClickEventHandler(coll, OnClick);
            }
            else
            {
                DestroyImmediate(gameObject);
            }
        }

        /// <summary>
        /// При нажатии на аватарку
        /// </summary>
        /// <param name="col">Коллайдер аватарки</param>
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
