/*
 * Provides a clickable cell that shows either a big or a small model, each with its own set of
 * platforms picked by an id, and fades its renderers like BabyCellDoc. Instances register in a
 * shared static list during Start and leave it in OnDestroy. The static methods set isFade by
 * colour id or for all cells, and Update eases the "_Fade" value towards the target. A click
 * raises a LpuDoctor SelectedItem carrying the cell's key, and Select clears the other cell types
 * before highlighting the matching cells.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZALNELIX
{
    public class BabyCellDocBigSmall : BabyCell
    {
        public static List<BabyCellDocBigSmall> cells;

        public Renderer[] renderers;
        public GameObject[] platformsBig;
        public GameObject[] platformsSmall;
        public GameObject docBig;
        public GameObject docSmall; 
        
        public BabyHighlight highlight;
        public float fadeAmount;

        /// <summary>
        /// Read by Update each frame: true eases the fade towards fadeAmount, false back towards 1.
        /// </summary>
        public bool isFade;
        
        private void Start()
        {
            if (cells == null)
            {
                cells = new List<BabyCellDocBigSmall>();
            }

            cells.Add(this);

            Subscribe();
        }

        float elapsed = 0;
        float time = 0.33f;
        /// <summary>
        /// Only the colour-id Die and Alive methods read this value.
        /// </summary>
        int colorId = 3;

        void OnDestroy()
        {
            cells.Remove(this);

            Unsubscribe();
        }
        
        /// <summary>
        /// All big and small platforms are hidden first, then one model and the platform at index
        /// id in its set is shown. id must therefore be a valid index into platformsBig when flag
        /// is true and into platformsSmall when it is false.
        /// </summary>
        public override void Init(int id, bool flag, object key)
        {
            this.key = key;
            colorId = id;
            for (int i = 0; i < platformsBig.Length; i++)
            {
                platformsBig[i].SetActive(false);
            }
            for (int i = 0; i < platformsSmall.Length; i++)
            {
                platformsSmall[i].SetActive(false);
            }            
            if (flag==true)
            {
                docBig.SetActive(true);
                docSmall.SetActive(false);
                platformsBig[id].SetActive(true);
            }
            else
            {
                platformsSmall[id].SetActive(true);
                docBig.SetActive(false);
                docSmall.SetActive(true);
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
                item.Type = SelectedItem.ItemType.LpuDoctor;

                InquisitionMaster.Instance.RaiseEventsSelectedItem(item);
            }
        }

        void Update()
        {
            if (isFade)
            {
                elapsed += Time.deltaTime;
            }
            else
            {                
                elapsed -= Time.deltaTime;
            }
            // Keeps elapsed between 0 and 0.33 seconds, so a fade reverses as soon as isFade
            // changes.
            elapsed = Mathf.Clamp(elapsed, 0, time);

            float ratio = elapsed / time;
            // The squared ratio gives an ease-in, reaching fadeAmount when elapsed equals time.
            float result = Mathf.Lerp(1, fadeAmount, ratio * ratio);

            for (int i = 0; i < renderers.Length; i++)
            {
                renderers[i].material.SetFloat("_Fade", result);
            }
        }

        /// <summary>
        /// Unlike BabyCellDoc.Die(int), this only sets isFade and passes nothing on to linked items
        /// or splines.
        /// </summary>
        public static void Die(int id)
        {
            if (cells == null)
                return;

            foreach (var item in cells)
            {
                if (item.colorId == id)
                {
                    item.isFade = true;
                }
            }
        }

        public static void Alive()
        {
            if (cells == null)
                return;

            foreach (var item in cells)
            {
                item.isFade = false;
            }
        }
        
        public static void Alive(int id)
        {
            if (cells == null)
                return;

            foreach (var item in cells)
            {
                if (item.colorId == id)
                {
                    item.isFade = false;
                }
            }
        }

        public static void Select(string key)
        {
            // Fades all BabyCellConti and BabyCellDoc cells. Other cells of this class keep their
            // current fade state.
            BabyCellConti.Die();            
            BabyCellDoc.Die();
            foreach (var item in cells)
            {
                // There is no early return, so every cell sharing the key is brought back and
                // highlighted.
                if ((string)item.key == key)
                {
                    item.isFade = false;
                    item.highlight.Show();
                }
            }
        }
    }
}
