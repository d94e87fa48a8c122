/*
 * Provides a clickable region cell that shows one coloured platform picked by an id, slides its
 * visuals sideways when a flag changes, and fades its renderers in or out. Each instance adds
 * itself to a shared static list in Start and removes itself in OnDestroy. The static Alive, Die
 * and Select methods walk that list by key or colour id and set isFade. The colour-id forms also
 * pass the change on to linked BabyCellConti items and to BlackHoleDataSetter spline selection.
 * Update then eases each cell's "_Fade" value towards the target, and a click raises a
 * RegionDoctor SelectedItem carrying the cell's key.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ZALNELIX
{
    public class BabyCellDoc : BabyCell
    {
        /// <summary>
        /// Shared by every instance and created by the first Start to run, so the static methods
        /// return early while it is still null.
        /// </summary>
        public static List<BabyCellDoc> cells;

        public Renderer[] renderers;
        public GameObject[] platforms;
        public GameObject[] platformsNoShadow;
        public GameObject docSit;

        public BabyHighlight highlight;
        /// <summary>
        /// Value written to "_Fade" when a cell is fully faded; 1 is written when it is fully
        /// visible.
        /// </summary>
        public float fadeAmount;

        /// <summary>
        /// Target state read by Update each frame: true moves the cell towards fadeAmount, false
        /// back towards 1.
        /// </summary>
        public bool isFade;

        /// <summary>
        /// Walked by the colour-id Alive and Die methods and by Select to show or hide the
        /// BabyCellConti items tied to this cell.
        /// </summary>
        public List<BabyCellConti> linkedContis;

        
        private void Start()
        {
            if (cells == null)
            {
                cells = new List<BabyCellDoc>();
            }

            cells.Add(this);

            // Init checks docSit's active state to choose between the shadowed and shadowless
            // platform, so this activation decides which variant later Init calls show.
            docSit.SetActive(true);

            Subscribe();
        }
        
        /// <summary>
        /// Seconds spent fading so far, kept between 0 and time by Update; time is the length of a
        /// full fade and offset is the x shift Init applies on a flag change.
        /// </summary>
        float elapsed = 0;
        float time = 0.33f;
        float offset = 0.045f;
        /// <summary>
        /// Compared with the id given to the colour-id Alive and Die methods; Init sets it.
        /// </summary>
        int colorId = 3;

        void OnDestroy()
        {
            cells.Remove(this);

            Unsubscribe();
        }

        /// <summary>
        /// Starts true, so the first Init with flag false shifts the visuals and the first with
        /// flag true leaves them where they are.
        /// </summary>
        bool currentFlag = true;

        /// <summary>
        /// Shows only the platform at index id and hides all the others. The x shift is applied
        /// only when flag differs from the previous call, so repeated calls with the same flag
        /// never add up. For example, true to false moves the highlight, the collider centre and
        /// every renderer by +0.045, and false to true moves them back by -0.045.
        /// </summary>
        public override void Init(int id, bool flag, object key)
        {
            colorId = id;
            this.key = key;
            for (int i = 0; i < platforms.Length; i++)
            {
                if (id == i)
                {
                    if(docSit.activeSelf)
                    {                        
                        platformsNoShadow[i].SetActive(false);
                        platforms[i].SetActive(true);
                    }
                    else
                    {
                        platforms[i].SetActive(false);                        
                        platformsNoShadow[i].SetActive(true);
                    }
                }
                else
                {
                    platforms[i].SetActive(false);
                    platformsNoShadow[i].SetActive(false);
                }
            }
            if (flag != currentFlag)
            {
                float offsetX = 0;
                if (flag == false)
                {
                    offsetX = offset;
                }
                else
                {
                    offsetX = -offset;
                }
                
                Vector3 pos = highlight.transform.localPosition;
                pos.x += offsetX;
                highlight.transform.localPosition = pos;
                BoxCollider coll = GetComponent<BoxCollider>();
                if (coll != null)
                {
                    pos = coll.center;
                    pos.x += offsetX;
                    coll.center = pos;
                }
                for (int i = 0; i < renderers.Length; i++)
                {
                    Transform trans = renderers[i].transform;
                    pos = trans.localPosition;
                    pos.x += offsetX;
                    trans.localPosition = pos;
                }
            }
            // When id equals either of these two colour ids minus one, colorId is replaced with
            // the DarkYellow id minus one. The platform shown above still uses the original id.
            if (id == InquisitionMaster.GetColorId(evvoLin.Platform.Entity.Color.WhiteLighttt) - 1 || id == InquisitionMaster.GetColorId(evvoLin.Platform.Entity.Color.SelectedDoctor) - 1)
            {
                colorId = InquisitionMaster.GetColorId(evvoLin.Platform.Entity.Color.DarkYellow) - 1;
            }
            currentFlag = flag;

            
        }

        public void Subscribe()
        {
            // The handler is keyed by this object's collider, and Unsubscribe removes it by the
            // same collider.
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
                // key is cast to string, so a key of any other type throws here.
                item.Key = (string)key;
                item.Type = SelectedItem.ItemType.RegionDoctor;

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
            // Clamping stops elapsed from growing or shrinking without limit while a cell stays in
            // one state, so a change of state starts reversing at once.
            elapsed = Mathf.Clamp(elapsed, 0, time);

            float ratio = elapsed / time;
            // Squaring the ratio makes the fade start slowly. For example, with fadeAmount 0.2 and
            // elapsed 0.165 the ratio is 0.5, which squares to 0.25, so the result is 1 + (0.2 -
            // 1) * 0.25 = 0.8.
            float result = Mathf.Lerp(1, fadeAmount, ratio * ratio);

            for (int i = 0; i < renderers.Length; i++)
            {
                // Renderer.material gives each renderer its own material instance, so the fade
                // value does not spread to other objects sharing the asset.
                renderers[i].material.SetFloat("_Fade", result);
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
                // Every cell with a matching colour id is changed, not only the first.
                if (item.colorId == id)
                {
                    item.isFade = false;
                    foreach (var contiitem in item.linkedContis)
                    {
                        BabyCellConti.Alive((string)contiitem.key);
                    }                    
                    // The spline selection is added for each matching cell, keyed by that cell's
                    // key.
                    BlackHoleDataSetter.Instance.AccumSelectSplinesByDocId((string)item.key);
                }
            }
        }

        public static void Alive(string key)
        {
            if (cells == null)
                return;

            foreach (var item in cells)
            {
                if ((string)item.key == key)
                {
                    item.isFade = false;
                    // Only the first cell with this key is changed; any later duplicates keep
                    // their state.
                    return;
                }
            }
        }

        public static void Die(string key)
        {
            if (cells == null)
                return;

            foreach (var item in cells)
            {
                if ((string)item.key == key)
                {
                    item.isFade = true;
                    return;
                }
            }
        }

        public static void Die()
        {
            if (cells == null)
                return;

            foreach (var item in cells)
            {
                item.isFade = true;
            }
        }

        public static void Die(int id)
        {
            if (cells == null)
                return;

            foreach (var item in cells)
            {
                if (item.colorId == id)
                {
                    item.isFade = true;
                    foreach (var contiitem in item.linkedContis)
                    {
                        // Passes this cell's key along with the linked item's key when fading it.
                        BabyCellConti.Die((string)contiitem.key, (string)item.key);
                    }                    
                    BlackHoleDataSetter.Instance.AccumDeselectSplinesByDocId((string)item.key);
                }
            }
        }

        public static void Select(string key)
        {
            // Fades every cell first, so after the loop only the selected cell is visible.
            Die();
            foreach (var item in cells)
            {
                if ((string)item.key == key)
                {
                    item.highlight.Show();
                    Alive(key);
                    // All BabyCellConti items are faded before the linked ones are brought back,
                    // so only the items tied to the selected cell stay visible.
                    BabyCellConti.Die();
                    foreach (var contiitem in item.linkedContis)
                    {
                        BabyCellConti.Alive((string)contiitem.key);
                    }
                    return;
                }
            }

        }
    }
}
