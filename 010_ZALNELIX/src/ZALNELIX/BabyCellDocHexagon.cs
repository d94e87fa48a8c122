/*
 * Provides a clickable cell that shows one platform picked by an id and has no fading. Instances
 * register in a shared static list during Start. A click raises a ClusterDoctor SelectedItem with
 * the cell's key, and Select shows the highlight on every cell whose key matches.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZALNELIX
{
    public class BabyCellDocHexagon : BabyCell
    {
        public static List<BabyCellDocHexagon> cells;
        
        public GameObject[] platforms;
        public BabyHighlight highlight;

        private void Start()
        {
            if (cells == null)
            {
                cells = new List<BabyCellDocHexagon>();
            }

            cells.Add(this);

            Subscribe();
        }
                
        void OnDestroy()
        {
            // Checks the list for null before removing this cell.
            if (cells!=null)
            {
                cells.Remove(this);
            }            

            Unsubscribe();
        }
        
        /// <summary>
        /// flag is not used. Only the platform at index id is shown, and an id outside the array
        /// hides every platform.
        /// </summary>
        public override void Init(int id, bool flag, object key)
        {
            this.key = key;
            for (int i = 0; i < platforms.Length; i++)
            {
                if (id == i)
                {
                    platforms[i].SetActive(true);
                }
                else
                {
                    platforms[i].SetActive(false);
                }
            }
        }

        public void Subscribe()
        {
            InputMaster.Instance.AddPointClickEventHandler(GetComponent<Collider>(), OnClick);
        }
        
        public void Unsubscribe()
        {
            InputMaster.Instance.RemovePointClickHandler(GetComponent<Collider>());
        }

        public override void OnClick(Collider coll, InputMaster.PointerClickArgs args)
        {
            {
                SelectedItem item;
                item = new SelectedItem();
                item.Key = (string)key;
                item.Type = SelectedItem.ItemType.ClusterDoctor; 

                InquisitionMaster.Instance.RaiseEventsSelectedItem(item);
            }
        }
        
        /// <summary>
        /// Only shows highlights and never hides them, so highlights on cells selected earlier are
        /// left as they are.
        /// </summary>
        public static void Select(string key)
        {
            foreach (var item in cells)
            {
                if ((string)item.key == key)
                {
                    item.highlight.Show();
                }
            }
        }
    }
}
