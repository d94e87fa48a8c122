/*
 * Lays out a ring of dish sectors, one per InquisitionLpu, turned about the Y axis, and animates
 * the selected sector opening while a black hole sector is slotted in near the point opposite it.
 * SetStructure builds the sectors, SetData fills their cells and hands the selected LPU to
 * blackHoleDataSetter, and SetCurrentLpu only queues a switch that Update later carries out as
 * close, swap, reopen. Each frame Update recomputes the compression, the black hole slot, the
 * sector angles, the ring orientation and the splines, in that order, all driven by time shaped
 * through curve. Selection methods raise the item's click events through control and change
 * highlights through static cell classes. Init must run before the first Update.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using UnityEngine.SceneManagement;
using Entity = evvoLin.Platform.Entity;
using Transform = UnityEngine.Transform;


namespace ZALNELIX
{
    public class InquisitionMaster : MonoBehaviour
    {
        public enum HighlightMode { All, Docs, Regions }
        /// <summary>
        /// Rate at which time moves toward 1 (opening) or 0 (closing); at 1.0 a full open or close
        /// takes one second.
        /// </summary>
        public float speed = 1.0f;
        /// <summary>
        /// Rate of the alignment pass in Update that brings the camera's angleRotate back to zero
        /// before a sector switch is applied.
        /// </summary>
        public float speedAlign = 1.0f;
        public InquisitionControlScript control;
        /// <summary>
        /// Direction of the time animation: true drives time toward 1, false toward 0.
        /// </summary>
        public bool isOpen;
        public AnimationCurve curve;

        /// <summary>
        /// Extra arc in degrees that is squeezed out next to the black hole; its sign picks which
        /// side of the black hole gets the gap in UpdateSectors.
        /// </summary>
        public float compressAngle;
        /// <summary>
        /// Open progress clamped to [0,1]; curve maps it to the t used for sector sizes and the
        /// orientation blend.
        /// </summary>
        public float time;
        public float timeAlign;

        /// <summary>
        /// Index found for receivedNewLpuId; it becomes sectorSelected only once time has reached
        /// 0.
        /// </summary>
        public int sectorNew;
        public int sectorSelected;
        /// <summary>
        /// Sector the ring turns away from; UpdateOrientation blends from this sector's centre to
        /// the selected sector's centre.
        /// </summary>
        public int sectorPrev;

        public int count;

        public float defaultRadius;
        public InquisitionCamera inquisitionCamera;

        public BabyDishSector obj;
        public BabyDishSector blackHoleObj;
        public BabyDishSector innerBlackHoleObj;

        public List<BabyDishSector> sectors;
        public BabyDishSector mountSector;
        public BabyDishSector blackHoleSector;
        public BabyDishSector innerBlackHoleSector;

        public BlackHoleDataSetter blackHoleDataSetter;

        public static InquisitionMaster Instance;

        /// <summary>
        /// Added on top of the computed ring yaw; SetCurrentLpu copies it into lastAngleRotate as
        /// the start of the alignment pass.
        /// </summary>
        public float addRotateAngle;

        public Transform shadow;

        public HighlightMode highlightMode = HighlightMode.All;

        public Dictionary<Entity.Color, bool> colorDocStateList = new Dictionary<Entity.Color, bool>();
        public Dictionary<Entity.Color, bool> colorRegStateList = new Dictionary<Entity.Color, bool>();


        public Camera InquisitionCamera;
        public RingSectorWithStroke mFrontHelpZone;
        public RingSectorWithStroke mLeftHelpZone;
        public RingSectorWithStroke mRightHelpZone;
        public RingSectorWithStroke mBackHelpZone;
        public TappedRingCenterWithStroke mCenterHelpZone;
        [SerializeField]
        private Transform mHelpZonesRoot;

        public float blackHoleAngle;
        public float blackHoleDelta;
        /// <summary>
        /// Index of the sector after which UpdateSectors inserts the black hole sector; set by
        /// FindClosestSplit.
        /// </summary>
        public int blackHoleIndex;
        public bool blackHoleInserted;

        public float alignAngle;

        private SelectedItem selectedItem;

        private List<InquisitionLpu> lpus;

        /// <summary>
        /// LPU id the next sector switch looks for among the sectors' lpuKey values.
        /// </summary>
        private string receivedNewLpuId;

        /// <summary>
        /// Set by SetCurrentLpu and SetStructure; Update consumes it once sectors exist and any
        /// pending alignment has finished.
        /// </summary>
        private bool needSetNewSector;
        private float lastAngleRotate;
        /// <summary>
        /// While true Update keeps isOpen false, so the switch waits until the ring has fully
        /// closed.
        /// </summary>
        private bool requireChangeCurrentSector;

        private Vector3 defaultShadowScale;

        /// <summary>
        /// Pending item from SetDelayedCurrentItem; Update checks it after the sectors have been
        /// updated for the frame.
        /// </summary>
        private bool requireSetItem;
        private SelectedItem requireItem;

        /// <summary>
        /// Last color name lists passed in; a selection of type None reapplies them.
        /// </summary>
        private List<String> docColorList;
        private List<String> regionColorList;

        /// <summary>
        /// Must run before Update and before any layout call: it creates the black hole sectors
        /// that UpdateSectors and ComputeRadius use, and records the shadow scale that
        /// ComputeRadius multiplies.
        /// </summary>
        public void Init()
        {
            Instance = this;
            InsertBlackHoleSector();
            defaultShadowScale = shadow.localScale;

            // Both maps start with the four flag colors set to true.
            colorDocStateList = new Dictionary<Entity.Color, bool>();
            colorRegStateList = new Dictionary<Entity.Color, bool>();

            colorDocStateList.Add((Entity.Color)evvoLin.Platform.Common.FlagColor.Gray, true);
            colorDocStateList.Add((Entity.Color)evvoLin.Platform.Common.FlagColor.Red, true);
            colorDocStateList.Add((Entity.Color)evvoLin.Platform.Common.FlagColor.Yellow, true);
            colorDocStateList.Add((Entity.Color)evvoLin.Platform.Common.FlagColor.Green, true);

            colorRegStateList.Add((Entity.Color)evvoLin.Platform.Common.FlagColor.Gray, true);
            colorRegStateList.Add((Entity.Color)evvoLin.Platform.Common.FlagColor.Red, true);
            colorRegStateList.Add((Entity.Color)evvoLin.Platform.Common.FlagColor.Yellow, true);
            colorRegStateList.Add((Entity.Color)evvoLin.Platform.Common.FlagColor.Green, true);

            // The defaults name all four colors, so a None selection re-enables every color until
            // a caller passes a narrower list.
            docColorList = new List<string> { "Red", "Green", "Yellow", "Gray" };
            regionColorList = new List<string> { "Red", "Green", "Yellow", "Gray" };

        }

        /// <summary>
        /// Per-frame driver: handles a pending switch, advances the open animation, recomputes the
        /// layout and then applies any delayed selection.
        /// </summary>
        private void Update()
        {
            if (sectors.Count > 0 && needSetNewSector)
            {
                inquisitionCamera.useSmartLerp = true;
                // Before switching, the camera's angleRotate is slerped from the snapshot in
                // lastAngleRotate toward 0; while the result is above 1 degree the frame ends here
                // with only the orientation updated.
                if (Mathf.Abs(addRotateAngle) > 1f)
                {
                    // timeAlign grows by at most 1 per frame, so a single large frame time cannot
                    // jump far past the end of the blend.
                    timeAlign = timeAlign + Mathf.Min(1, Time.deltaTime * speedAlign);
                    inquisitionCamera.angleRotate = SmartAngleLerp(lastAngleRotate, 0f, timeAlign);
                    if (inquisitionCamera.angleRotate > 1f)
                    {
                        UpdateOrientation();
                        return;
                    }
                    // Reset so that the next switch starts its alignment blend from the beginning.
                    timeAlign = 0f;
                }
                inquisitionCamera.useSmartLerp = false;
                sectorPrev = sectorSelected;
                requireChangeCurrentSector = false;
                // Linear search by key; when no sector carries receivedNewLpuId,
                // requireChangeCurrentSector stays false and the selection does not change.
                for (int i = 0; i < sectors.Count; i++)
                {
                    if (sectors[i].lpuKey == receivedNewLpuId)
                    {
                        sectorNew = i;
                        requireChangeCurrentSector = true;
                        break;
                    }
                }
                needSetNewSector = false;
                
            }
            if (requireChangeCurrentSector)
            {
                isOpen = false;
                // Time is clamped to [0,1] further down, so after enough closing frames it lands
                // exactly on 0 and the swap runs.
                if (time == 0)
                {
                    sectorSelected = sectorNew;
                    compressAngle = 0;
                    // When lpus is missing or shorter than the sector list, the black hole gets an
                    // empty InquisitionLpu instead of an out-of-range index.
                    if (lpus != null)
                    {
                        if (lpus.Count > 0 && sectorSelected < lpus.Count)
                        {
                            blackHoleDataSetter.SetData(lpus[sectorSelected]);
                        }
                        else blackHoleDataSetter.SetData(new InquisitionLpu());
                    }
                    else blackHoleDataSetter.SetData(new InquisitionLpu());
                    // The layout is rebuilt from the closed state with compressAngle at zero;
                    // setting isOpen then starts the reopen from time 0.
                    ComputeClosedSectors();
                    ComputeCompressAngle();
                    FindClosestSplit();
                    isOpen = true;
                    requireChangeCurrentSector = false;
                }
            }

            if (isOpen)
            {
                time += Time.deltaTime * speed;
            }
            else
            {
                time -= Time.deltaTime * speed;
            }

            // Example: with speed 1 and a 0.02 s frame, time moves by 0.02 per frame and stays
            // pinned at 0 or 1 at the ends.
            time = Mathf.Clamp01(time);

            if (sectors.Count > 0)
            {
                // Order matters: the compression and black hole slot from the current transforms
                // feed UpdateSectors, whose rotations feed UpdateOrientation.
                ComputeCompressAngle();
                FindClosestSplit();

                UpdateSectors();
                UpdateOrientation();
                UpdateSplines();
            }

            if (requireSetItem)
            {
                // The delayed item is applied only when no sector reports requireUpdate in this
                // check; requireSetItem is cleared either way.
                bool noSectorNeedsUpdate = true;
                foreach (var sector in sectors)
                {
                    if (sector.requireUpdate)
                    {
                        noSectorNeedsUpdate = false;
                    }
                }
                if (noSectorNeedsUpdate)
                {
                    SetCurrentSelectedItem(requireItem);
                }
                requireSetItem = false;
            }
        }
        /// <summary>
        /// Selection state is reset before the null or empty check, so an empty structure still
        /// leaves the indices at 0 and needSetNewSector set while the existing sectors stay in
        /// place.
        /// </summary>
        public void SetStructure(List<InquisitionLpu> structure)
        {
            needSetNewSector = true;
            isOpen = false;
            time = 0;
            sectorNew = 0;
            sectorSelected = 0;
            sectorPrev = 0;
            if (structure == null || structure.Count == 0)
            {
                return;
            }
            // DestroyImmediate removes the old objects at once rather than at the end of the
            // frame, so the rebuilt list never holds objects that are about to disappear.
            while (sectors.Count > 0)
            {
                DestroyImmediate(sectors[0].gameObject);
                sectors.RemoveAt(0);
            }

            // Each LPU becomes one sector whose cell count is its region count; sectors keep the
            // order of the structure list, which SetData relies on.
            foreach (var inquisitionLpu in structure)
            {
                string clusterName = inquisitionLpu.Name;
                int regionsCount = inquisitionLpu.InquisitionRegion.Count();
                BabyDishSector obj = Instantiate(this.obj) as BabyDishSector;
                Transform objTransform = obj.transform;
                // Parent first, then reset the local transform, so the copy sits at the ring
                // centre with no rotation and unit scale relative to this object.
                objTransform.parent = this.transform;
                objTransform.MoveToLayer(this.transform);
                objTransform.localPosition = Vector3.zero;
                objTransform.localRotation = Quaternion.identity;
                objTransform.localScale = Vector3.one;
                obj.cellCount = regionsCount;
                obj.label.text = clusterName;
                obj.lpuKey = inquisitionLpu.ID;
                obj.lpuEvent = inquisitionLpu.Event;
                sectors.Add(obj);
            }
            // The closed layout and radius are computed at once, and the first LPU is queued as
            // the selection for Update to apply.
            ComputeClosedSectors();
            SetCurrentLpu(structure[0].ID);
        }
        /// <summary>
        /// Clears the doc and conti cells and hides the splines, then revives each of the four
        /// colors named in colorList; names are matched exactly and case-sensitively, and a null
        /// list throws from Any.
        /// </summary>
        public void SetCurrentDocColorsEnabled(List<string> colorList)
        {
            docColorList = colorList;
            BabyCellDoc.Die();
            BabyCellConti.Die();
            if (BlackHoleDataSetter.Instance != null)
            {
                BlackHoleDataSetter.Instance.HideSplines();
            }
            CheckDocColorEnabled((Entity.Color)evvoLin.Platform.Common.FlagColor.Gray, colorList.Any(c => c == "Gray"));
            CheckDocColorEnabled((Entity.Color)evvoLin.Platform.Common.FlagColor.Green, colorList.Any(c => c == "Green"));
            CheckDocColorEnabled((Entity.Color)evvoLin.Platform.Common.FlagColor.Red, colorList.Any(c => c == "Red"));
            CheckDocColorEnabled((Entity.Color)evvoLin.Platform.Common.FlagColor.Yellow, colorList.Any(c => c == "Yellow"));
        }
        /// <summary>
        /// Same sequence as the doc version but for region cells; a color missing from colorList
        /// stays cleared from the earlier BabyCellConti.Die call.
        /// </summary>
        public void SetCurrentRegionColorsEnabled(List<string> colorList)
        {
            regionColorList = colorList;
            BabyCellDoc.Die();
            BabyCellConti.Die();
            if (BlackHoleDataSetter.Instance != null)
            {
                BlackHoleDataSetter.Instance.HideSplines();
            }
            CheckRegionColorEnabled((Entity.Color)evvoLin.Platform.Common.FlagColor.Gray, colorList.Any(c => c == "Gray"));
            CheckRegionColorEnabled((Entity.Color)evvoLin.Platform.Common.FlagColor.Green, colorList.Any(c => c == "Green"));
            CheckRegionColorEnabled((Entity.Color)evvoLin.Platform.Common.FlagColor.Red, colorList.Any(c => c == "Red"));
            CheckRegionColorEnabled((Entity.Color)evvoLin.Platform.Common.FlagColor.Yellow, colorList.Any(c => c == "Yellow"));
        }
        /// <summary>
        /// GetColorId's value minus one is passed to the cell classes. Enabled revives BabyCellDoc
        /// and BabyCellDocBigSmall; disabled only calls Die for BabyCellDocBigSmall, since
        /// BabyCellDoc was already cleared by the caller.
        /// </summary>
        private void CheckDocColorEnabled(Entity.Color color, bool enabled)
        {
            int colorId = GetColorId(color);
            if (enabled)
            {
                BabyCellDoc.Alive(colorId - 1);
                BabyCellDocBigSmall.Alive(colorId - 1);
            }
            else
            {
                BabyCellDocBigSmall.Die(colorId - 1);
            }
        }
        /// <summary>
        /// Only revives; a disabled color needs no call because the caller has already cleared all
        /// BabyCellConti cells.
        /// </summary>
        private void CheckRegionColorEnabled(Entity.Color color, bool enabled)
        {
            int colorId = GetColorId(color);
            if (enabled)
            {
                BabyCellConti.Alive(colorId - 1);
            }
        }
        /// <summary>
        /// Matches lpus to sectors by position, so data must not hold more entries than sectors and
        /// should follow the order used in SetStructure. Null data is ignored and the previous lpus
        /// kept.
        /// </summary>
        public void SetData(List<InquisitionLpu> data)
        {
            if (data == null)
            {
                return;
            }
            this.lpus = data;
            if (this.lpus.Count > 0)
            {
                int sectorIndex = 0;
                foreach (InquisitionLpu lpu in this.lpus)
                {
                    List<InquisitionRegion> regions = lpu.InquisitionRegion;
                    List<InquisitionLink> links = lpu.InquisitionLink;
                    bool hasLink = false;
                    List<int> cellFillColorIds = new List<int>();
                    List<object> cellData = new List<object>();
                    List<bool> cellSplinesState = new List<bool>();
                    List<int> patientsCount = new List<int>();
                    // Builds four lists in step, one entry per region: color id, the region
                    // object, patient count, and whether any link names that region.
                    for (int j = 0; j < regions.Count; ++j)
                    {
                        cellFillColorIds.Add(GetColorId(regions[j].Color));
                        cellData.Add(regions[j]);
                        patientsCount.Add(regions[j].Count);
                        hasLink = false;
                        // Stops at the first link whose RegionID equals the region ID; with no
                        // links every region gets false.
                        for (int l = 0; l < links.Count; l++)
                        {
                            if (links[l].RegionID == regions[j].ID)
                            {
                                hasLink = true;
                                break;
                            }
                        }
                        cellSplinesState.Add(hasLink);
                    }

                    this.sectors[sectorIndex].SetPatientCount(patientsCount);
                    this.sectors[sectorIndex].SetData(regions.Count, cellFillColorIds, cellData, cellSplinesState);

                    this.sectors[sectorIndex].SetGroupColor(GetColorId(lpu.Color));
                    sectorIndex++;
                }
                // Assumes sectorSelected is inside the list, which holds after SetStructure resets
                // it to 0.
                this.blackHoleDataSetter.SetData(this.lpus[this.sectorSelected]);
            }
            else
            {
                // With an empty list every sector keeps its cell count but gets placeholder cells:
                // color id 4, null data and splines state true, and group color 4.
                foreach (var sector in sectors)
                {
                    List<int> cellFillColorIds = new List<int>();
                    List<object> cellData = new List<object>();
                    List<bool> cellSplinesState = new List<bool>();
                    for (int j = 0; j < sector.cellCount; ++j)
                    {
                        cellFillColorIds.Add(4);
                        cellData.Add(null);
                        cellSplinesState.Add(true);
                    }
                    sector.SetData(sector.cellCount, cellFillColorIds, cellData, cellSplinesState);
                    sector.SetGroupColor(4);
                }
                this.blackHoleDataSetter.SetData(new InquisitionLpu());
            }

            // Cell data can change sector sizes, so the closed layout, compression and black hole
            // slot are recomputed.
            ComputeClosedSectors();
            ComputeCompressAngle();
            FindClosestSplit();
        }
        /// <summary>
        /// Only queues the switch; a null or empty id, or the id already queued, is ignored. The
        /// current addRotateAngle is snapshot as the start of Update's alignment pass.
        /// </summary>
        public void SetCurrentLpu(string lpuId)
        {
            if(lpuId == null || lpuId == string.Empty) return;
            if(lpuId == receivedNewLpuId) return ;
            receivedNewLpuId = lpuId;
            needSetNewSector = true;
            lastAngleRotate = addRotateAngle;
            if (lpus == null)
                return;
        }

        /// <summary>
        /// Resetting selectedItem makes the later SetCurrentSelectedItem call see a change, so it
        /// applies the item even when it matches the current one.
        /// </summary>
        public void SetDelayedCurrentItem(string key, SelectedItem.ItemType type)
        {
            requireItem = new SelectedItem();
            requireItem.Key = key;
            requireItem.Type = type;
            selectedItem = new SelectedItem();
            requireSetItem = true;
        }

        /// <summary>
        /// selectedItem is reset before raising events, so the raised events are decided against a
        /// fresh SelectedItem rather than the previous selection.
        /// </summary>
        public void ToggleSelectedItem(SelectedItem item)
        {
            selectedItem = new SelectedItem();
            RaiseEventsSelectedItem(item);
        }

        /// <summary>
        /// isSelectionEvent is false when the item is already selected, so its unselect events are raised
        /// instead of its select events.
        /// </summary>
        public void RaiseEventsSelectedItem(SelectedItem item)
        {
            bool isSelectionEvent = !(selectedItem.Type == item.Type && selectedItem.Key == item.Key);

            // The None type has no case here, so it raises no events.
            switch (item.Type)
            {
                case SelectedItem.ItemType.ClusterDoctor:
                    ClusterDoctorClicked(item.Key, isSelectionEvent);
                    break;
                case SelectedItem.ItemType.RegionDoctor:
                    RegionDoctorClicked(item.Key, isSelectionEvent);
                    break;
                case SelectedItem.ItemType.Region:
                    RegionClicked(item.Key, isSelectionEvent);
                    break;
                case SelectedItem.ItemType.LpuDoctor:
                    LpuDoctorClicked(item.Key, isSelectionEvent);
                    break;

            }
            if (!isSelectionEvent)
            {
                selectedItem.Type = item.Type;
            }
        }

        /// <summary>
        /// Does nothing when the item's type and key both match the current selection. Otherwise it
        /// stores the item and changes highlights and splines for its type.
        /// </summary>
        public void SetCurrentSelectedItem(SelectedItem item)
        {
            if (!(selectedItem.Type == item.Type && selectedItem.Key == item.Key))
            {
                selectedItem = item;
                switch (item.Type)
                {
                    case SelectedItem.ItemType.ClusterDoctor:
                        BabyCellDocHexagon.Select(item.Key);
                        blackHoleDataSetter.HideSplinesMark();
                        break;
                    case SelectedItem.ItemType.RegionDoctor:
                        BabyCellDoc.Select(item.Key);
                        blackHoleDataSetter.HideSplinesMark();
                        blackHoleDataSetter.SelectSplinesByDocId(item.Key);
                        // Region doctor and region selections pass different values to
                        // ShowSplinesMark, 0.05 and 0.9.
                        blackHoleDataSetter.ShowSplinesMark(0.05f);
                        break;
                    case SelectedItem.ItemType.None:
                        BabyHighlight.HideAll();
                        blackHoleDataSetter.DeselectSplines();
                        blackHoleDataSetter.HideSplinesMark();
                        // highlightMode picks which stored color filters are reapplied: All
                        // reapplies both lists, Docs and Regions one each.
                        if (highlightMode == HighlightMode.All || highlightMode == HighlightMode.Docs)
                        {
                            SetCurrentDocColorsEnabled(docColorList);
                        }
                        if (highlightMode == HighlightMode.All || highlightMode == HighlightMode.Regions)
                        {
                            SetCurrentRegionColorsEnabled(regionColorList);
                        }
                        // Clears any pending delayed item so that Update does not apply it after
                        // this reset.
                        requireSetItem = false;
                        break;
                    case SelectedItem.ItemType.Region:
                        BabyCellConti.Select(item.Key);
                        BabyCellDocBigSmall.Alive();
                        blackHoleDataSetter.HideSplinesMark();
                        blackHoleDataSetter.SelectSplinesByRegionId(item.Key);
                        blackHoleDataSetter.ShowSplinesMark(0.9f);
                        break;
                    case SelectedItem.ItemType.LpuDoctor:
                        BabyCellDocBigSmall.Select(item.Key);
                        blackHoleDataSetter.HideSplines();
                        blackHoleDataSetter.HideSplinesMark();
                        break;

                }
            }
        }
        /// <summary>
        /// Looks in the selected sector's LPU and raises every event in SelectClick or
        /// UnselectClick for each cluster doctor whose LpuID equals key; several matches each raise
        /// their events. Needs lpus to be set with an entry at sectorSelected.
        /// </summary>
        void ClusterDoctorClicked(string key, bool isSelectionEvent)
        {
            InquisitionLpu observedLpu = lpus[sectorSelected];
            foreach (InquisitionClusterDoctor doc in observedLpu.InquisitionClusterDoctor)
            {
                if (doc.LpuID.Equals(key))
                {
                    var events = isSelectionEvent ? doc.SelectClick : doc.UnselectClick;
                    foreach (var e in events)
                    {
                        control.Raise(e);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as the cluster doctor handler, but matches region doctors by ID.
        /// </summary>
        void RegionDoctorClicked(string key, bool isSelectionEvent)
        {
            InquisitionLpu observedLpu = lpus[sectorSelected];
            foreach (InquisitionRegionDoctor doc in observedLpu.InquisitionRegionDoctor)
            {
                if (doc.ID.Equals(key))
                {
                    var events = isSelectionEvent ? doc.SelectClick : doc.UnselectClick;
                    foreach (var e in events)
                    {
                        control.Raise(e);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the select or unselect events of each region in the selected LPU whose ID equals
        /// key.
        /// </summary>
        public void RegionClicked(string key, bool isSelectionEvent)
        {
            InquisitionLpu observedLpu = lpus[sectorSelected];
            foreach (InquisitionRegion reg in observedLpu.InquisitionRegion)
            {
                if (reg.ID.Equals(key))
                {
                    var events = isSelectionEvent ? reg.SelectClick : reg.UnselectClick;
                    foreach (var e in events)
                    {
                        control.Raise(e);
                    }
                }
            }
        }

        /// <summary>
        /// Raises the select or unselect events of each LPU doctor in the selected LPU whose ID
        /// equals key.
        /// </summary>
        void LpuDoctorClicked(string key, bool isSelectionEvent)
        {
            InquisitionLpu observedLpu = lpus[sectorSelected];
            foreach (InquisitionLpuDoctor doc in observedLpu.InquisitionLpuDoctor)
            {
                if (doc.ID.Equals(key))
                {
                    var events = isSelectionEvent ? doc.SelectClick : doc.UnselectClick;
                    foreach (var e in events)
                    {
                        control.Raise(e);
                    }
                }
            }
        }

        /// <summary>
        /// Closed layout: the 360 degrees left after every sector's reserve angle is split evenly
        /// per cell, and sectors are placed one after another around Y. Example: three sectors with
        /// reserve 10 and 5, 10 and 15 cells give 330 / 30 = 11 per cell, so the angles are 65, 120
        /// and 175, summing to 360.
        /// </summary>
        private void ComputeClosedSectors()
        {
            float angle = 360;
            int cellsCount = 0;
            for (int i = 0; i < sectors.Count; i++)
            {
                BabyDishSector sector = sectors[i];
                angle -= sector.reserveAngle;
                cellsCount += sector.CellCount;
            }
            angle = Mathf.Max(0, angle);
            // At least 3 divides the arc, so few or no cells cannot give a huge split; the clamp
            // keeps each cell between 1 and 360 degrees.
            float splitSize = angle / Mathf.Max(3, cellsCount);
            splitSize = Mathf.Clamp(splitSize, 1f, 360f);
            float total = 0;
            for (int i = 0; i < sectors.Count; i++)
            {
                BabyDishSector sector = sectors[i];
                var sectorTransform = sector.transform;
                sector.Angle = sector.CellCount * splitSize + sector.ReserveAngle;
                sectorTransform.localRotation = Quaternion.Euler(0, total, 0);
                total += sector.Angle;
            }
            ComputeRadius();
        }

        /// <summary>
        /// Open layout: the selected sector takes its animated CurrentAngle, the black hole its own
        /// CurrentAngle, the compression gap grows with t, and the other sectors share what remains
        /// per cell.
        /// </summary>
        private void UpdateSectors()
        {
            blackHoleDataSetter.sector = sectors[sectorSelected];
            float t = curve.Evaluate(time);
            float angle = 360;
            int cellsCount = 0;
            for (int i = 0; i < sectors.Count; i++)
            {
                // Every sector is reset to 0 first so that only the selected sector and the black
                // hole follow t.
                sectors[i].time = 0;
            }
            sectors[sectorSelected].time = t;
            blackHoleSector.time = t;
            for (int i = 0; i < sectors.Count; i++)
            {
                BabyDishSector sector = sectors[i];
                if (i == sectorSelected)
                {
                    angle -= sector.CurrentAngle;
                }
                else
                {
                    angle -= sector.reserveAngle;
                    cellsCount += sector.CellCount;
                }
            }
            float currentCompress = Mathf.Abs(compressAngle) * t;
            angle -= currentCompress;
            angle -= blackHoleSector.CurrentAngle;
            angle = Mathf.Max(0, angle);
            // Example: selected 120, two others with reserve 10 and 10 and 20 cells, black hole
            // 60, no compression: 360 − 120 − 20 − 60 = 160, so each cell gets 160 / 30 ≈ 5.33
            // degrees.
            float splitSize = angle / Mathf.Max(2, cellsCount);
            splitSize = Mathf.Clamp(splitSize, 1f, 360f);
            float total = 0;
            for (int i = 0; i < sectors.Count; i++)
            {
                BabyDishSector sector = sectors[i];
                var sectorTransform = sector.transform;
                if (i == sectorSelected)
                {
                    sectorTransform.localRotation = Quaternion.Euler(0, total, 0);
                    total += sector.CurrentAngle;
                }
                else
                {
                    sector.Angle = sector.CellCount * splitSize + sector.ReserveAngle;
                    sectorTransform.localRotation = Quaternion.Euler(0, total, 0);
                    total += sector.Angle;
                }
                // The black hole is placed right after sector blackHoleIndex; a negative
                // compressAngle puts the gap before it and a positive one after it.
                if (i == blackHoleIndex)
                {
                    if (compressAngle < 0)
                    {
                        total += currentCompress;                        
                    }
                    blackHoleSector.transform.localRotation = Quaternion.Euler(0, total, 0);
                    total += blackHoleSector.CurrentAngle;
                    if (compressAngle > 0)
                    {
                        total += currentCompress;
                    }
                }
            }
            // With a single sector the loop's placement is overridden and the black hole is
            // centred opposite the sector. Example: sector 200 and black hole 100 give 180 + 50 =
            // 230 degrees.
            if (sectors.Count == 1)
            {
                blackHoleSector.transform.localRotation = Quaternion.Euler(0, 180 + (sectors[0].CurrentAngle - blackHoleSector.CurrentAngle) * 0.5f, 0);
            }
        }

        /// <summary>
        /// Turns the ring so the selected sector's centre sits at a fixed yaw: the target is minus
        /// its start rotation minus half its angle. Example: a sector at 90 with angle 60 gives
        /// −120. The turn blends from the previous sector's target by t.
        /// </summary>
        private void UpdateOrientation()
        {
            float t = curve.Evaluate(time);

            float rCurrentSector = -sectors[sectorSelected].transform.localRotation.eulerAngles.y - sectors[sectorSelected].CurrentAngle * 0.5f;
            float rPrevsector = -sectors[sectorPrev].transform.localRotation.eulerAngles.y - sectors[sectorPrev].CurrentAngle * 0.5f;
            float r = 0;
            r = SmartAngleLerp(rPrevsector, rCurrentSector, t);

            transform.localRotation = Quaternion.Euler(0, r + addRotateAngle, 0);

            // Update help zones rotation
            mHelpZonesRoot.localRotation = Quaternion.Euler(0, -90 - r + blackHoleSector.OpenAngle * 0.5f, 0);
        }

        /// <summary>
        /// Aims the black hole at the sector boundary closest to the point opposite the selected
        /// sector's centre. Example: selected at 0 with width 60 gives a target of 210; boundaries
        /// at 60, 180 and 270 are 150, 30 and 60 away, so the one at 180 wins.
        /// </summary>
        private void FindClosestSplit()
        {
            float angle = sectors[sectorSelected].transform.localRotation.eulerAngles.y + sectors[sectorSelected].CurrentAngle * 0.5f + 180f;
            float selectedAngle = sectors[sectorSelected].CurrentAngle * 0.5f;
            float closestAngle = 360;
            for (int i = 0; i < sectors.Count; ++i)
            {
                if (i == sectorSelected) continue;
                float a = sectors[i].transform.localRotation.eulerAngles.y;
                float distance = Mathf.Abs(Mathf.DeltaAngle(angle, a));
                if (distance < closestAngle)
                {
                    selectedAngle = a;
                    // A sector's rotation marks its start, so the black hole goes after the
                    // preceding sector; index 0 wraps to the last sector.
                    blackHoleIndex = i - 1;
                    if (blackHoleIndex == -1) blackHoleIndex = sectors.Count - 1;
                    blackHoleDelta = distance;
                    closestAngle = distance;
                }
            }
            // With one sector the loop finds nothing, leaving half the selected angle here and
            // blackHoleIndex unchanged.
            blackHoleAngle = selectedAngle;
        }

        /// <summary>
        /// Lines are shown only while opening and hidden only while closing; at exactly 0 or 1 they
        /// are left as they are.
        /// </summary>
        private void UpdateSplines()
        {
            foreach (var spline in blackHoleDataSetter.splines)
            {
                if (isOpen && time < 1)
                {
                    spline.ShowLine();
                }
                else if (!isOpen && time > 0)
                {
                    spline.HideLine();
                }
            }
        }

        /// <summary>
        /// Creates the outer and inner black hole copies under this object at the ring centre and
        /// links the outer one's BabySectorSync to the inner one, so the outer prefab must carry
        /// that component. Both are handed to blackHoleDataSetter.
        /// </summary>
        private void InsertBlackHoleSector()
        {
            BabyDishSector blackHole = Instantiate(blackHoleObj) as BabyDishSector;
            Transform blackHoleTransform = blackHole.transform;
            blackHoleTransform.parent = this.transform;
            blackHoleTransform.MoveToLayer(this.transform);
            blackHoleTransform.localPosition = Vector3.zero;
            blackHoleSector = blackHole;
            var blackHoleSync = blackHole.GetComponent<BabySectorSync>();
            BabyDishSector innerBlackHole = Instantiate(innerBlackHoleObj) as BabyDishSector;
            Transform innerBlackHoleTransform = innerBlackHole.transform;
            innerBlackHoleTransform.parent = this.transform;
            innerBlackHoleTransform.MoveToLayer(this.transform);
            innerBlackHoleTransform.localPosition = Vector3.zero;
            innerBlackHoleSector = innerBlackHole;
            blackHoleSync.dest = innerBlackHole;

            blackHoleDataSetter.blackHole = blackHoleSector;
            blackHoleDataSetter.innerHole = innerBlackHoleSector;

            blackHoleInserted = true;
        }


        /// <summary>
        /// Unity's Destroy removes the objects at the end of the frame, not at once; the fields
        /// keep their references.
        /// </summary>
        private void RemoveBlackHoleSector()
        {

            if (blackHoleSector != null)
            {
                Destroy(blackHoleSector.gameObject);
            }
            if (innerBlackHoleSector != null)
            {
                Destroy(innerBlackHoleSector.gameObject);
            }

            blackHoleInserted = false;
        }

        /// <summary>
        /// Runs only when the ring is at least 90% open. It moves compressAngle in proportion to
        /// the angular error between the black hole's centre and the point opposite the selected
        /// sector. Example: a 10 degree error at 0.02 s changes it by 1.6 degrees.
        /// </summary>
        public void ComputeCompressAngle()
        {
            if (time < 0.9f)
                return;
            float currentAngle = sectors[sectorSelected].OpenAngle * 0.5f + 180 + sectors[sectorSelected].transform.localRotation.eulerAngles.y;
            float blackHoleAngle = blackHoleSector.OpenAngle * 0.5f + blackHoleSector.transform.localRotation.eulerAngles.y;
            compressAngle += -Mathf.DeltaAngle(blackHoleAngle, currentAngle) * 8f * Time.deltaTime;

            // Update help zone angles
            float allSectors = (360 - blackHoleSector.OpenAngle - sectors[sectorSelected].OpenAngle);
            float halfSectors = allSectors / 2;
            ApplyHelpZoneAngles(0f, halfSectors, halfSectors + sectors[sectorSelected].OpenAngle,
                halfSectors + sectors[sectorSelected].OpenAngle + halfSectors);
        }

        /// <summary>
        /// Blends along the shorter arc by slerping direction vectors, and returns yaw in [0, 360).
        /// Example: 350 to 10 at 0.5 gives 0, not 180.
        /// </summary>
        private float SmartAngleLerp(float from, float to, float time)
        {

            Vector3 fromV = Quaternion.Euler(0, from, 0) * Vector3.forward;
            Vector3 toV = Quaternion.Euler(0, to, 0) * Vector3.forward;
            Vector3 result = Vector3.Slerp(fromV, toV, time).normalized;

            Vector3 euler = Quaternion.LookRotation(result).eulerAngles;

            return euler.y;

        }

        /// <summary>
        /// Grows the circumference by 0.23 per cell of the largest sector plus 3. Example: default
        /// radius 1 and 7 cells give 6.283 + 2.3 = 8.583, so the radius is about 1.366, the shadow
        /// scale factor 1.183, and the camera distance and offset about 0.805 and 0.403.
        /// </summary>
        private void ComputeRadius()
        {
            float length = CircleLength(defaultRadius);
            int maxCellCount = 0;
            foreach (var sector in sectors)
            {
                if (sector.cellCount > maxCellCount) maxCellCount = sector.cellCount;
            }
            int addon = Mathf.Max(0, maxCellCount + 3);
            length += addon * 0.23f;
            float radius = CircleRadius(length);
            foreach (var sector in sectors)
            {
                sector.radius = radius;
            }
            if (blackHoleSector != null) blackHoleSector.radius = radius;
            if (innerBlackHoleSector != null) innerBlackHoleSector.radius = radius;
            // Unlike the black hole sectors, mountSector and the help zones are used without a
            // null check, so they must be assigned.
            mountSector.radius = radius;
            shadow.localScale = defaultShadowScale * (radius / defaultRadius * 0.5f + 0.5f);
            inquisitionCamera.addDistance = (radius - defaultRadius) * 2.2f;
            inquisitionCamera.addOffset = (radius - defaultRadius) * 1.1f;

            // Apply radius to help zones
            mFrontHelpZone.mBaseRadius = radius;
            mLeftHelpZone.mBaseRadius = radius;
            mRightHelpZone.mBaseRadius = radius;
            mBackHelpZone.mBaseRadius = radius;
            mCenterHelpZone.mBaseRadius = radius;
        }

        private float CircleLength(float radius)
        {
            return 2 * Mathf.PI * radius;
        }

        private float CircleRadius(float length)
        {
            return length * 0.5f / Mathf.PI;
        }

        /// <summary>
        /// Maps the listed flag colors to their DemoColor values; any other color falls back to
        /// Gray.
        /// </summary>
        public static int GetColorId(Entity.Color color)
        {
            switch (color)
            {
                case (Entity.Color)evvoLin.Platform.Common.FlagColor.Red:
                    return (int)evvoLin.Platform.Entity.DemoColor.Red;
                case (Entity.Color)evvoLin.Platform.Common.FlagColor.Gray:
                    return (int)evvoLin.Platform.Entity.DemoColor.Gray;
                case (Entity.Color)evvoLin.Platform.Common.FlagColor.Green:
                    return (int)evvoLin.Platform.Entity.DemoColor.Green;
                case (Entity.Color)evvoLin.Platform.Common.FlagColor.Yellow:
                    return (int)evvoLin.Platform.Entity.DemoColor.Yellow;
                case (Entity.Color)evvoLin.Platform.Common.FlagColor.DarkGreen:
                    return (int)evvoLin.Platform.Entity.DemoColor.DarkGreen;
                case (Entity.Color)evvoLin.Platform.Common.FlagColor.Orange:
                    return (int)evvoLin.Platform.Entity.DemoColor.Orange;

            }
            return (int)evvoLin.Platform.Entity.DemoColor.Gray;
        }

        #region Help system logic
        /// <summary>
        /// Shows or hides all five zones and resets them to equal quarters; ApplyHelpZoneAngles
        /// recreates them again after RecreateHelpZones.
        /// </summary>
        public void SetHelpMode(bool isOn) {
            mFrontHelpZone.Enabled = isOn;
            mLeftHelpZone.Enabled = isOn;
            mRightHelpZone.Enabled = isOn;
            mBackHelpZone.Enabled = isOn;
            mCenterHelpZone.Enabled = isOn;
            if (isOn) RecreateHelpZones();
            ApplyHelpZoneAngles(0, 90, 180, 270);
        }

        /// <summary>
        /// Highlights only the zone whose mName text equals name exactly; a name that matches no
        /// zone clears every highlight.
        /// </summary>
        public void HighlightHeplZone(string name) {
            mFrontHelpZone.Highlited = (mFrontHelpZone.mName.ToString().Equals(name));
            mLeftHelpZone.Highlited = (mLeftHelpZone.mName.ToString().Equals(name));
            mRightHelpZone.Highlited = (mRightHelpZone.mName.ToString().Equals(name));
            mBackHelpZone.Highlited = (mBackHelpZone.mName.ToString().Equals(name));
            mCenterHelpZone.Highlited = (mCenterHelpZone.mName.ToString().Equals(name));
        }

        private void RecreateHelpZones() {
            mFrontHelpZone.Recreate();
            mLeftHelpZone.Recreate();
            mRightHelpZone.Recreate();
            mBackHelpZone.Recreate();
            mCenterHelpZone.Recreate();
        }

        /// <summary>
        /// Chains the four ring zones so that each one ends where the next begins (back, right,
        /// front, left), leaving no gaps. The centre zone gets the same boundaries in the order lt,
        /// rt, rb, lb, and all zones are rebuilt each call.
        /// </summary>
        private void ApplyHelpZoneAngles(float rt, float rb, float lb, float lt) {
            mBackHelpZone.mStopAngle = mRightHelpZone.mStartAngle = rt;
            mRightHelpZone.mStopAngle = mFrontHelpZone.mStartAngle = rb;
            mFrontHelpZone.mStopAngle = mLeftHelpZone.mStartAngle = lb;
            mLeftHelpZone.mStopAngle = mBackHelpZone.mStartAngle = lt;

            mCenterHelpZone.ApplyAngleSizes(lt, rt, rb, lb);

            RecreateHelpZones();
        }
        #endregion
    }
}
