/*
 * Drives one region block under the tile disk and, through a static list of all started blocks,
 * fades, shows or selects regions together. Each block joins the list and registers its collider
 * for clicks in Start, and leaves both in OnDestroy. Init sets the key, the name, the platform
 * colour and a sideways offset. SetPatientCount scales the block's box. The static Die, Alive and
 * Select methods only set isFade flags, call linked doctor cells and change spline selection.
 * Update turns the flag into a gradual _Fade value on each renderer.
 */
using evvoLin.Platform.Entity;
using System;
using System.Collections.Generic;
using UnityEngine;
using Transform = UnityEngine.Transform;

namespace ZALNELIX
{
    /// <summary> Управление кубиками участков под диском плитки инквизиции</summary>
    public class BabyCellConti : BabyCell
    {
        /// <summary> static список кубиков </summary>
        public static List<BabyCellConti> cells;
        /// <summary> название участка </summary>
        public TextMesh label;
        /// <summary> рендер </summary>
        public Renderer[] renderers;
        /// <summary> цвета участков </summary>
        public GameObject[] platforms;
        /// <summary> подсветка участка </summary>
        public BabyHighlight highlight;
        /// <summary> прозрачность </summary>
        public float fadeAmount;
        /// <summary> флаг затухания </summary>
        public bool isFade;
        /// <summary> список связанных дисков с каждым участком </summary>
        public List<BabyCellDoc> linkedDocs;
        /// <summary> кол-во пациентов </summary>
        public int patientCount;
        /// <summary> корень всего участка </summary>
        public Transform contiRoot;
        /// <summary> уменьшаемый куб именно под участком </summary>
        public Transform boxRoot;
        /// <summary> размер уменьшаемого куба </summary>
        public float contiHeight;
        /// <summary> отсчёт </summary>
        private float elapsed;
        /// <summary> время анимации </summary>
        private float time = 0.33f;
        /// <summary> смещение по особенному флагу </summary>
        private float offset = 0.045f;
        /// <summary> id цвета </summary>
        private int colorId = 3;
        /// <summary> флаг анимации </summary>
        private bool currentFlag = true;

        private void Start()
        {
            // The list is static and shared by all blocks. The first block to start creates it.
            if (cells == null)
            {
                cells = new List<BabyCellConti>();
            }
            cells.Add(this);

            // Clicks reach OnClick only after this registration.
            Subscribe();
        }

        private void OnDestroy()
        {
            // Removing the block keeps the static methods from reaching a destroyed object.
            cells.Remove(this);
            Unsubscribe();
        }

        public override void Init(int id, bool flag, object key)
        {
            // key must be an InquisitionRegion or null. A null region leaves the key and the label
            // unchanged.
            var region = (InquisitionRegion)key;
            this.cellType = CellType.Conti;
            this.colorId = id;
            if (region != null)
            {
                this.key = region.ID;
                label.text = region.Name;
            }

            // Only the platform whose index equals id is shown. Null slots are skipped, and an id
            // outside the array hides them all.
            for (var i = 0; i < platforms.Length; i++)
            {
                if (platforms[i] != null)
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
            // The shift is applied only when flag changes. currentFlag starts true, so a first
            // Init with false moves things by +0.045, and later calls with the same flag do
            // nothing.
            if (flag != currentFlag)
            {
                float offsetX = 0;
                if (!flag)
                {
                    offsetX = offset;
                }
                else
                {
                    offsetX = -offset;
                }

                // The highlight, the collider centre and every renderer move together, so the
                // visible block and its click area stay aligned.
                var pos = this.highlight.transform.localPosition;
                pos.x += offsetX;
                this.highlight.transform.localPosition = pos;

                var coll = this.GetComponent<BoxCollider>();
                if (coll != null)
                {
                    pos = coll.center;
                    pos.x += offsetX;
                    coll.center = pos;
                }

                for (var i = 0; i < renderers.Length; i++)
                {
                    var trans = this.renderers[i].transform;
                    pos = trans.localPosition;
                    pos.x += offsetX;
                    trans.localPosition = pos;
                }

            }
            // id is compared with GetColorId minus one. Supervise-group and not-available regions
            // get the green colorId, so Die(int) and Alive(int) treat them as green, while the
            // platform shown still follows id.
            if (id == InquisitionMaster.GetColorId(evvoLin.Platform.Entity.Color.SuperviseGroup) - 1 || id == InquisitionMaster.GetColorId(evvoLin.Platform.Entity.Color.NotAvailable) - 1)
            {
                colorId = InquisitionMaster.GetColorId(evvoLin.Platform.Entity.Color.Green) - 1;
            }
            // Remembered so the next Init can tell whether to shift back.
            currentFlag = flag;


        }

        private void Update()
        {
            if (isFade)
            {
                // elapsed climbs toward 0.33 seconds while fading and falls back toward 0 while
                // shown, so fades ease in and out rather than switching.
                elapsed += Time.deltaTime;
            }
            else
            {
                elapsed -= Time.deltaTime;
            }
            elapsed = Mathf.Clamp(elapsed, 0, time);
            // p runs from 0 to 1, and squaring it makes the fade start slowly. For example,
            // elapsed 0.165 gives p 0.5 and p² 0.25, and with fadeAmount 0.2 the value is 1 − 0.8
            // × 0.25 = 0.8.
            var p = elapsed / time;
            var value = Mathf.Lerp(1f, fadeAmount, p * p);

            for (var i = 0; i < renderers.Length; i++)
            {
                // The value is written to each renderer's own material every frame, even after it
                // stops changing.
                renderers[i].material.SetFloat("_Fade", value);
            }
        }

        /// <summary>
        /// Picks a box height from count buckets: up to 200 gives 0.125, up to 800 gives 0.6, up to
        /// 1800 gives 1.25, up to 3000 gives 2, and above 3000 gives 3. Zero or negative counts
        /// fall into the lowest bucket.
        /// </summary>
        public void SetPatientCount(int count)
        {
            var height = 1f;
            patientCount = count;
            if (count <= 200)
            {
                height = 0.125f;
            }
            else if (count > 200 && count <= 800)
            {
                height = 0.6f;
            }
            else if (count > 800 && count <= 1800)
            {
                height = 1.25f;
            }
            else if (count > 1800 && count <= 3000)
            {
                height = 2;
            }
            else if (count > 3000)
            {
                height = 3;
            }
            boxRoot.localScale = new Vector3(1, height, 1);
            var pos = contiRoot.localPosition;
            // The region moves by the box's extra height. At height 1 it stays at y 0, and 1000
            // patients with contiHeight 0.4 raise it to 0.4 × 0.25 = 0.1.
            pos.y = contiHeight * (height - 1);
            contiRoot.localPosition = pos;
        }

        /// <summary> Скрытие всех участков </summary>
        public static void Die()
        {
            // Nothing happens before any block has started and created the list.
            if (cells == null)
            {
                return;
            }

            foreach (var c in cells)
            {
                // Only the flag is set here. The visible fade happens over the next frames in
                // Update.
                c.isFade = true;
            }
        }


        /// <summary> Отображение всех участков </summary>
        public static void Alive()
        {
            if (cells == null)
            {
                return;
            }

            foreach (var c in cells)
            {
                c.isFade = false;
            }
        }
        /// <summary> Отображение участка по id</summary>
        /// <param name="key">ключ участка</param>
        public static void Alive(string key)
        {
            if (cells == null)
            {
                return;
            }

            // Only the first block with this key is restored. The keys are cast to string for the
            // comparison.
            foreach (var x in cells)
            {
                if ((string)x.key == key)
                {
                    x.isFade = false; return;
                }
            }
        }
        /// <summary> Скрытие связных дисков участка </summary>
        /// <param name="key">id участка</param>
        /// <param name="docId">id врача</param>
        public static void Die(string key, string docId)
        {
            if (cells == null)
            {
                return;
            }

            foreach (var x in cells)
            {
                // hasDoc ends true if any linked doctor cell has this docId.
                bool hasDoc = false;
                foreach (var doc in x.linkedDocs)
                {
                    if ((string)doc.key == docId)
                    {
                        hasDoc = true;
                    }
                }
                // Fades only the first block that matches both the region key and the doctor.
                if ((string)x.key == key && hasDoc)
                {
                    x.isFade = true; return;
                }
            }
        }
        /// <summary> Выключение всех участков определённого цвета </summary>
        /// <param name="id">id цвета</param>
        public static void Die(int id)
        {
            if (cells == null)
            {
                return;
            }

            foreach (var x in cells)
            {
                // Compares against the colorId set by Init, so the two special colours count as
                // green here.
                if (x.colorId == id)
                {
                    x.isFade = true;
                    foreach (var doc in x.linkedDocs)
                    {
                        // The block's linked doctor cells are faded as well, and its region's
                        // splines are deselected through the shared data setter.
                        BabyCellDoc.Die((string)doc.key);
                    }
                    BlackHoleDataSetter.Instance.AccumDeselectSplinesByRegionId((string)x.key);
                }
            }

        }

        /// <summary> Включение всех участков определённого цвета </summary>
        /// <param name="id">id цвета</param>
        public static void Alive(int id)
        {
            if (cells == null)
            {
                return;
            }

            foreach (var x in cells)
            {
                if (x.colorId == id)
                {
                    x.isFade = false;
                    foreach (var doc in x.linkedDocs)
                    {
                        BabyCellDoc.Alive((string)doc.key);
                    }
                    // Mirrors Die(int): the block, its doctor cells and its region's splines are
                    // restored.
                    BlackHoleDataSetter.Instance.AccumSelectSplinesByRegionId((string)x.key);
                }
            }
        }

        /// <summary> Показ участка </summary>
        /// <param name="key">ключ участка</param>
        public static void Select(string key)
        {
            // Fades every block first, so only the chosen block comes back.
            Die();
            foreach (var x in cells)
            {
                if ((string)x.key == key)
                {
                    x.highlight.Show();
                    Alive(key);
                    // BabyCellDoc.Die() runs before the linked cells are restored, so the cells
                    // linked to this region end up shown.
                    BabyCellDoc.Die();
                    foreach (var doc in x.linkedDocs)
                    {
                        BabyCellDoc.Alive((string)doc.key);
                    }
                    // If no block matches, every block stays faded.
                    return;
                }
            }
        }
        /// <summary> Подписка на события</summary>
        public void Subscribe()
        {
            InputMaster.Instance.AddPointClickEventHandler(GetComponent<Collider>(), OnClick);
        }
        /// <summary> Отписка от событий </summary>
        public void Unsubscribe()
        {
            // Removal uses only the collider, the same one registered in Subscribe.
            InputMaster.Instance.RemovePointClickHandler(GetComponent<Collider>());
        }
        /// <summary> Обработка события клика мыши по участку</summary>
        /// <param name="coll">инпут</param>
        /// <param name="args">аргументы мыши</param>
        public override void OnClick(Collider coll, InputMaster.PointerClickArgs args)
        {
            // A click does not change the view here. It reports the region key as a selected
            // Region item to InquisitionMaster.
            var selected = new SelectedItem();
            selected.Key = (string)this.key;
            selected.Type = SelectedItem.ItemType.Region;
            InquisitionMaster.Instance.RaiseEventsSelectedItem(selected);
        }
    }
}
