using UnityEngine;

namespace ZALNELIX
{
    /// <summary>
    /// Colour codes map to array slots: 1–4 stay as they are, 7 goes to slot 5, -1 shows nothing,
    /// anything else goes to slot 0. The array needs six entries for code 7. Objects are only
    /// activated, never deactivated.
    /// </summary>
    public static class DishTools
    {
        public static void IndexToObject(int index, GameObject[] objects)
        {
            switch (index)
            {
                case 1:
                    index = 1;
                    break; // blue
                case 2:
                    index = 2;
                    break; // orange
                case 3:
                    index = 3;
                    break; // red
                case 4:
                    index = 4;
                    break; // does not fill
                case -1:
                    index = -1;
                    break; // nothing
                case 7:
                    index = 5;
                    break; // disabled
                default:
                    index = 0;
                    break; // green
            }

            if (index != -1)
            {
                objects[index].SetActive(true);
            }
        }
    }

    /// <summary>
    /// One patient-group piece: colour variants, name label, height by patient count, and click
    /// highlight.
    /// </summary>
    public class DishConti : MonoBehaviour
    {
        /// <summary>
        /// Контингенты всех цветов 
        /// </summary>
        public GameObject[] contingents;

        /// <summary>
        /// Внутренние контуры всех цветов 
        /// </summary>
        public GameObject[] inline;

        /// <summary>
        /// Внешние контуры всех цветов 
        /// </summary>
        public GameObject[] outline;

        /// <summary>
        /// Сеченьки
        /// </summary>
        public Transform girl;

        /// <summary>
        /// Попоазывает название контингента
        /// </summary>
        public TextMesh label;

        /// <summary>
        /// Контур для нажатия
        /// </summary>
        public Collider coll;

        /// <summary>
        /// Для жёлтой обводки, когда выделен
        /// </summary>
        public GameObject glow;

        /// <summary>
        /// Обработчик нажатия
        /// </summary>
        public ClickedRaisedHandler ClickRaisedEvent;

        /// <summary>
        /// Событие для перехода
        /// </summary>
        private evvoLin.Platform.Entity.Event evt;

        /// <summary>
        /// Скрывает все обводки
        /// </summary>
        public void Start()
        {
            glow.SetActive(false);
        }

        /// <summary>
        /// Инициализация
        /// </summary>
        /// <param name="colorConti">Цвет контингента</param>
        /// <param name="colorIn">Цвет внутренней обводки</param>
        /// <param name="colorOut">Цвет внешней обводки</param>
        public void Init(int colorConti, int colorIn, int colorOut, evvoLin.Platform.Entity.DishRegion region)
        {
            // With a null region, evt stays null and the label keeps its text; a click then raises
            // a null event.
            if (region != null)
            {
                evt = region.DishRegionClick.Event;
                label.text = region.Name;
            }

            DishTools.IndexToObject(colorConti, contingents);
            DishTools.IndexToObject(colorIn, inline);
            DishTools.IndexToObject(colorOut, outline);

            InputMaster.Instance.AddPointClickEventHandler(coll, OnClick);
        }

        /// <summary>
        /// Реакция на нажатие контингента
        /// </summary>
        /// <param name="col">Коллайдер объекта</param>
        public void OnClick(Collider col, InputMaster.PointerClickArgs args)
        {
            // FindObjectsOfType returns only active objects, so this hides every highlight now
            // shown in the scene before showing this one.
            DishGlow[] allGlow = FindObjectsOfType(typeof(DishGlow)) as DishGlow[];
            foreach (DishGlow item in allGlow)
            {
                item.gameObject.SetActive(false);
            }
            glow.SetActive(true);

            if (ClickRaisedEvent != null)
                ClickRaisedEvent(evt);
        }

        /// <summary>
        /// Выставляет размер контингента
        /// </summary>
        /// <param name="count">Размер контингента</param>
        public void SetPatientCount(int count)
        {
            float scaleZ = 1f;
            float offsetZ = 0.012f;

            // Buckets: ≤200 gives 0.125, ≤800 gives 0.5, ≤1800 gives 1, ≤3000 gives 2, above that
            // 3. Zero and negative counts take the smallest. The chain always matches, so the
            // initial values are never used.
            if (count <= 200)
            {
                scaleZ = 0.125f;
                offsetZ = -0.012f;
            }
            else if (count > 200 && count <= 800)
            {
                scaleZ = 0.5f;
                offsetZ = -0.006f;
            }
            else if (count > 800 && count <= 1800)
            {
                scaleZ = 1f;
                offsetZ = 0;
            }
            else if (count > 1800 && count <= 3000)
            {
                scaleZ = 2f;
                offsetZ = 0.012f;
            }
            else if (count > 3000)
            {
                scaleZ = 3f;
                offsetZ = 0.018f;
            }

            foreach (var item in contingents)
            {
                // Null entries are skipped.
                if (item != null) // catching error when setting structure
                {
                    item.transform.localScale = new Vector3(1f, 1f, scaleZ);
                }

                // Runs once per entry with the same value; with an empty contingents array, girl
                // keeps its position.
                var biggirl = girl.localPosition;
                biggirl.z = offsetZ;
                girl.localPosition = biggirl;
            }
        }
    }
}
