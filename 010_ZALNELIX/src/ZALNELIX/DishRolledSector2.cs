/*
 * Builds and animates one sector of a ring of 3D meshes, with its cells, item objects, hooks,
 * label and relation lines. Init creates the working lists and geometry, SetData fills cells and
 * lines from a DishContingent, and Update then blends two RollSet layouts by slideRoll and
 * rebuilds every mesh each frame through CreateGroup. Init must run before Update, SetData or the
 * angle getters, because they all read lists that Init creates. Clicks on the main arc's collider
 * go to DishMaster, and every enabled instance is kept in a shared static list.
 */
using ZALNELIX;
using evvoLin.Platform.Entity;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;

namespace ZALNELIX
{
    /// <summary>
    /// Keeps the sector's layout state, the GameObjects it creates and the meshes they share; every
    /// generated part is parented under groupMain or this transform.
    /// </summary>
    public class DishRolledSector2 : MonoBehaviour
    {
        /// <summary>
        /// Compared with DishMaster.Instance.sectorSelect at the end of SetData.
        /// </summary>
        public int index;

        /// <summary>
        /// Divisor for mesh segment counts: an arc angle divided by threshold, rounded up, so 45
        /// degrees with threshold 5 gives 9; the collider uses threshold * 4.
        /// </summary>
        public float threshold;

        /// <summary>
        /// Passed to DishMaster.Instance.OnCurrentLpuChanged when the sector is clicked.
        /// </summary>
        public string id = string.Empty;
        /// <summary>
        /// Instantiated once per region in CreateContingent; the prefab must carry a DishConti
        /// component and have a child 0.
        /// </summary>
        public GameObject itemContingent;
        /// <summary>
        /// Instantiated once in CreateOdr when the data has HasOdr set; needs a DishOdr component.
        /// </summary>
        public GameObject itemOdr;
        /// <summary>
        /// Instantiated per region under child 0 of the itemContingent copy; needs a DishDoctor
        /// component.
        /// </summary>
        public GameObject itemDoc;

        /// <summary>
        /// Indexed by color, colorToOdr and a region's colorId; colorId -1 falls back to index 0.
        /// </summary>
        public Material[] materials;
        public Material materialCap;
        public Material materialBack;

        /// <summary>
        /// Indexed by a relation's ColorIndex when its spline is created.
        /// </summary>
        public Color[] lineColors;
        public TextMesh label;
        /// <summary>
        /// Positioned only when the array has exactly two entries.
        /// </summary>
        public Transform[] hooks;

        /// <summary>
        /// Blend factor between rollInSet and rollOutSet; Update squares it, so 0.5 gives t = 0.25.
        /// It also scales and shows open items and shrinks closed cells by (1 - slideRoll).
        /// </summary>
        public float slideRoll;
        /// <summary>
        /// Z offset of each open item's child 0, added to DishMaster's oversizeRadius.
        /// </summary>
        public float contingentRadius = 0.9f;

        /// <summary>
        /// Raised through DishMaster on a sector click when not null.
        /// </summary>
        public Event evt;

        /// <summary>
        /// One full layout: per part (group, cell, cap, select, line select, collider, back) a
        /// radius, width, height and ground (Y offset), plus angles in degrees used with
        /// Quaternion.Euler.
        /// </summary>
        [Serializable]
        public class RollSet
        {
            public float radiusGroup;
            public float widthGroup;
            public float heightGroup;
            public float groundGroup;

            public float radiusCell;
            public float widthCell;
            public float heightCell;
            public float groundCell;

            public float radiusCap;
            public float widthCap;
            public float heightCap;
            public float groundCap;

            public float angleHook;
            public float widthHook;

            public float offsetLabel;
            public float offsetYLabel;
            public Vector3 offsetHooks;
            public Vector3 offsetItemDetails;

            public Vector3 scaleHooks;

            public float paddingAngleSector;
            public float paddingAngleCell;
            public float paddingAngleSelect;
            public float paddingAngleLineSelect;

            public float cellWidth;

            public float radiusGroupSelect;
            public float widthGroupSelect;
            public float heightGroupSelect;
            public float groundGroupSelect;

            public float radiusLineSelect;
            public float widthLineSelect;
            public float heightLineSelect;
            public float groundLineSelect;

            public float radiusCol;
            public float widthCol;
            public float heightCol;
            public float groundCol;

            public float radiusBack;
            public float widthBack;
            public float heightBack;
            public float groundBack;

            public float lineFromTo;
        }

        /// <summary>
        /// Layout at t = 0; SetCellWidth and the rollInSet-based angle getters read it.
        /// </summary>
        public RollSet rollInSet;
        /// <summary>
        /// Layout at t = 1; Update overwrites its paddingAngleCell from DishMaster each frame, so
        /// an inspector value for that field has no effect.
        /// </summary>
        public RollSet rollOutSet;

        /// <summary>
        /// Collider mesh; only EnableCollider fills it.
        /// </summary>
        Mesh meshCol;

        /// <summary>
        /// Lets ShowMarks and HideMarks act only on a change of state; starting at false, ShowMarks
        /// does nothing until HideMarks has run once.
        /// </summary>
        bool marksIsHided = false;

        /// <summary>
        /// Shared registry of instances, added to in OnEnable and removed from in OnDestroy.
        /// </summary>
        static List<DishRolledSector2> sectors;

        Transform[] lpuGOs;

        /// <summary>
        /// One anchor transform per drawn relation line, parented under its spline instance;
        /// CreateGroup sets their positions.
        /// </summary>
        List<Transform> linePoints;
        /// <summary>
        /// SplineGPU per drawn relation, added together with its anchor so index k of both lists
        /// belongs to the same line.
        /// </summary>
        public List<SplineGPU> lines;

        /// <summary>
        /// Item objects from itemContingent, with the itemOdr copy inserted in the middle;
        /// CreateGroup spreads them evenly over the arc.
        /// </summary>
        List<GameObject> cellsOpen;
        /// <summary>
        /// Closed cell objects, one per region; their count drives every angle getter.
        /// </summary>
        List<GameObject> cellsClose;

        /// <summary>
        /// Shared by all closed cells, so one rebuild in CreateGroup resizes them all; per-cell
        /// height differs only through localScale.y.
        /// </summary>
        Mesh meshCell;

        /// <summary>
        /// CreateGroup creates these meshes and their GameObjects on first use; both hook objects
        /// share meshGroupHook.
        /// </summary>
        Mesh meshGroup;
        Mesh meshGroupHook;
        Mesh meshGroupCap;
        Mesh meshGroupSelect;
        Mesh meshLineSelect;
        Mesh meshBack;

        /// <summary>
        /// Root of the generated geometry; its Y rotation centres the sector and every other part
        /// is its child.
        /// </summary>
        Transform groupMain;
        Transform groupHookFrom;
        Transform groupHookTo;
        Transform groupCap;
        Transform groupGroupSelect;
        Transform groupLineSelect;
        Transform groupBack;

        /// <summary>
        /// Current blended layout used by CreateGroup; Init points it at rollInSet itself, and each
        /// Update replaces it with a new object from LerpSet.
        /// </summary>
        RollSet rollSet;

        /// <summary>
        /// Material index for the main arc and hooks; SetData maps -1 from the data to 0.
        /// </summary>
        public int color;
        public int colorOdr;
        /// <summary>
        /// Material index of the line-select arc; stays 0 unless CreateOdr sets it.
        /// </summary>
        public int colorToOdr;
        /// <summary>
        /// Number of regions added since the last clear; the itemOdr copy is not counted.
        /// </summary>
        public int cellCount;
        public bool hasOdr;
        /// <summary>
        /// Copied into the label on every CreateGroup call.
        /// </summary>
        public string text;
        /// <summary>
        /// Extra degrees reserved for a sector with no cells.
        /// </summary>
        public static float nullCellCountOverSize = 10;

        /// <summary>
        /// Creates the lists, builds the geometry with rollInSet, then adds an empty MeshCollider
        /// to groupMain and registers the click handler for it.
        /// </summary>
        public void Init()
        {
            cellsOpen = new List<GameObject>();
            cellsClose = new List<GameObject>();
            linePoints = new List<Transform>();
            lines = new List<SplineGPU>();

            // Same object as rollInSet, so the first CreateGroup uses the t = 0 layout exactly.
            rollSet = rollInSet;

            CreateGroup();

            // The collider mesh stays empty here; EnableCollider fills it only when it finds the
            // collider disabled, and a new MeshCollider starts enabled, so DisableCollider must
            // run once before EnableCollider builds it.
            meshCol = new Mesh();
            groupMain.gameObject.AddComponent<MeshCollider>().sharedMesh = meshCol;
            // GetCollider is read now, so the handler is bound to the collider just added;
            // CreateGroup must have run first because the property reads groupMain.
            InputMaster.Instance.AddPointClickEventHandler(GetCollider, OnContingentClick);
        }

        public void ShowLines()
        {
            for (int i = 0; i < lines.Count; i++)
            {
                lines[i].ShowLine();
            }
        }

        public void HideLines()
        {
            for (int i = 0; i < lines.Count; i++)
            {
                lines[i].HideLine();
            }
        }

        public void ShowMarks(bool center)
        {
            if (marksIsHided == true)
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    lines[i].ShowMark(center);
                }
                marksIsHided = false;
            }
        }

        public void HideMarks()
        {
            if (marksIsHided == false)
            {
                for (int i = 0; i < lines.Count; i++)
                {
                    lines[i].HideMark();
                }
                marksIsHided = true;
            }
        }

        /// <summary>
        /// DishMaster is told about the id first, then the optional event is raised.
        /// </summary>
        public void OnContingentClick(Collider col, InputMaster.PointerClickArgs args)
        {
            DishMaster.Instance.OnCurrentLpuChanged(id);

            if (evt != null)
            {
                OnClickRaisedEvent(evt);
            }
        }

        /// <summary>
        /// Rebuilds all meshes every frame, allocating a new RollSet through LerpSet each time.
        /// </summary>
        void Update()
        {
            // DishMaster's value wins over the stored one before the blend.
            rollOutSet.paddingAngleCell = DishMaster.Instance.oversizeCellPad;

            rollSet = LerpSet(rollInSet, rollOutSet, Mathf.Pow(slideRoll, 2f));
            CreateGroup();
        }

        /// <summary>
        /// Clamps to 0..360 and changes only rollInSet; the geometry follows on the next Update
        /// through LerpSet.
        /// </summary>
        public void SetCellWidth(float width)
        {
            rollInSet.cellWidth = Mathf.Clamp(width, 0f, 360f);
        }
        public float GetCellWidth()
        {
            return rollInSet.cellWidth;
        }

        /// <summary>
        /// Width in degrees at the t = 1 layout, using cellCount rather than cellsClose.Count.
        /// Example: cellWidth 10, paddingAngleCell 2, cellCount 3, hasOdr with slideRoll 1, sector
        /// padding 5 gives 12 * (3 + 2) + 2 + 10 = 72; the result is not capped at 360.
        /// </summary>
        public float GetOverallRollOutAngle()
        {
            // Empty sector: two cell paddings, two sector paddings and nullCellCountOverSize, all
            // from rollInSet; paddings 1 and 3 give 2 + 6 + 10 = 18, capped at 360.
            if (cellsClose.Count == 0)
            {
                float cellAngle = rollInSet.paddingAngleCell + rollInSet.paddingAngleCell;
                cellAngle += rollInSet.paddingAngleSector * 2f;
                cellAngle += nullCellCountOverSize;

                return Mathf.Min(cellAngle, 360);
            }

            float cellCountAngle = (rollOutSet.cellWidth + rollOutSet.paddingAngleCell) * (cellCount + (hasOdr ? slideRoll : 0f) * 2f + (cellCount == 1 ? slideRoll * 1.5f : 0f)) + rollOutSet.paddingAngleCell;
            return cellCountAngle + rollOutSet.paddingAngleSector * 2f;
        }

        /// <summary>
        /// Same formula as GetOverallAngle with the given cell width and rollInSet paddings; in the
        /// empty case the sector padding comes from the current blended rollSet.
        /// </summary>
        public float GetRollInAngle(float cellWidth)
        {
            if (cellsClose.Count == 0)
            {
                float cellAngle = rollInSet.paddingAngleCell + rollInSet.paddingAngleCell;
                cellAngle += rollSet.paddingAngleSector * 2f;
                cellAngle += nullCellCountOverSize;

                return Mathf.Min(cellAngle, 360);
            }

            float cellCountAngle = (cellWidth + rollInSet.paddingAngleCell) * (cellsClose.Count + (hasOdr ? slideRoll : 0f) * 2f + (cellCount == 1 ? slideRoll * 1.5f : 0f)) + rollInSet.paddingAngleCell;
            float sectorAngle = cellCountAngle + rollInSet.paddingAngleSector * 2f;
            return Mathf.Min(sectorAngle, 360);
        }

        /// <summary>
        /// Angle used by CreateGroup and EnableCollider, all from the blended rollSet. A single
        /// cell adds slideRoll * 1.5 slots, so one cell at slideRoll 1 without hasOdr counts 2.5
        /// slots; hasOdr adds 2 * slideRoll slots.
        /// </summary>
        public float GetOverallAngle(float cellWidth)
        {
            if (cellsClose.Count == 0)
            {
                float cellAngle = rollSet.paddingAngleCell + rollSet.paddingAngleCell;
                cellAngle += rollSet.paddingAngleSector * 2f;
                cellAngle += nullCellCountOverSize;

                return Mathf.Min(cellAngle, 360);
            }

            float cellCountAngle = (cellWidth + rollSet.paddingAngleCell) * (cellsClose.Count + (hasOdr ? slideRoll : 0f) * 2f + (cellCount == 1 ? slideRoll * 1.5f : 0f)) + rollSet.paddingAngleCell;
            float sectorAngle = cellCountAngle + rollSet.paddingAngleSector * 2f;
            return Mathf.Min(sectorAngle, 360);
        }

        /// <summary>
        /// Same as the overload above but with rollInSet and its own cellWidth.
        /// </summary>
        public float GetOverallAngle()
        {
            if (cellsClose.Count == 0)
            {
                float cellAngle = rollInSet.paddingAngleCell + rollInSet.paddingAngleCell;
                cellAngle += rollInSet.paddingAngleSector * 2f;
                cellAngle += nullCellCountOverSize;

                return Mathf.Min(cellAngle, 360);
            }

            float cellCountAngle = (rollInSet.cellWidth + rollInSet.paddingAngleCell) * (cellsClose.Count + (hasOdr ? slideRoll : 0f) * 2f + (cellCount == 1 ? slideRoll * 1.5f : 0f)) + rollInSet.paddingAngleCell;
            float sectorAngle = cellCountAngle + rollInSet.paddingAngleSector * 2f;
            return Mathf.Min(sectorAngle, 360);
        }

        void OnEnable()
        {
            if (sectors == null)
            {
                sectors = new List<DishRolledSector2>();
            }
            sectors.Add(this);
        }

        void OnDestroy()
        {
            sectors.Remove(this);
        }

        /// <summary>
        /// Splits the free angle among all patients: each group reserves a fixed inner width twice,
        /// an outer width per cell plus one, and extra space when empty. The remainder is divided
        /// by the total count; if every entry is zero, totalCells is zero and the float division yields
        /// infinity or NaN.
        /// </summary>
        public static float GetCellWidth(float angle, List<int> list, List<int> indexes)
        {
            // Fixed reserves per group: the inner width counts twice per entry, the outer width
            // once per cell plus one.
            float coneWidthInner = 1.82f;
            float coneWidthOuter = 0.2f;

            // Example: angle 100, list {2, 0}: 7.28 from inner widths, 0.6 for the first entry,
            // 0.2 + 10 for the empty one, 18.08 total; (100 - 18.08) / 2 = 40.96.
            float tempWidth = 2f * coneWidthInner * list.Count;
            float totalCells = 0;
            for (int i = 0; i < list.Count; i++)
            {
                tempWidth += coneWidthOuter * (list[i] + 1) + (list[i] == 0 ? nullCellCountOverSize : 0f);
                totalCells += list[i];
            }
            float freeAngle = angle - tempWidth;
            return freeAngle / totalCells;
        }

        /// <summary>
        /// Does nothing when groupMain or its collider is missing, or when the collider is already
        /// off.
        /// </summary>
        public void DisableCollider()
        {
            if (groupMain != null && groupMain.GetComponent<Collider>() != null)
            {
                if (groupMain.GetComponent<Collider>().enabled == false)
                {
                    return;
                }
                groupMain.GetComponent<Collider>().enabled = false;
            }
        }

        /// <summary>
        /// Rebuilds the collider mesh from the current blended layout before turning it on, so the
        /// shape matches the sector at that moment.
        /// </summary>
        public void EnableCollider()
        {
            if (groupMain != null && groupMain.GetComponent<Collider>() != null)
            {
                if (groupMain.GetComponent<Collider>().enabled)
                {
                    return;
                }
                // Coarser than the visible meshes: a 60-degree sector with threshold 5 gets
                // ceil(60 / 20) = 3 segments.
                MeshTools.Tor(GetOverallAngle(rollSet.cellWidth), rollSet.radiusCol + DishMaster.Instance.oversizeRadius, rollSet.widthCol, rollSet.heightCol, Mathf.CeilToInt(GetOverallAngle(rollSet.cellWidth) / (threshold * 4f)), ref meshCol);
                groupMain.GetComponent<Collider>().enabled = true;
            }
        }

        /// <summary>
        /// Reads from groupMain on each access, so it is valid only after CreateGroup has created
        /// groupMain.
        /// </summary>
        public Collider GetCollider
        {
            get
            {
                return groupMain.GetComponent<Collider>();
            }
        }

        /// <summary>
        /// Removes every generated line, anchor and cell and resets cellCount; hasOdr and the
        /// colours are left as they are.
        /// </summary>
        public void ClearData()
        {
            while (linePoints.Count > 0)
            {
                // The anchor's parent is its spline instance, so this also destroys the SplineGPU
                // that lines holds.
                DestroyImmediate(linePoints[0].parent.gameObject);
                linePoints.RemoveAt(0);
            }
            while (lines.Count > 0)
            {
                // Destroyed Unity objects compare as false, so entries already removed with their
                // anchor's parent are skipped here.
                if (lines[0])
                {
                    DestroyImmediate(lines[0].gameObject);
                }
                lines.RemoveAt(0);
            }
            while (cellsClose.Count > 0)
            {
                DestroyImmediate(cellsClose[0]);
                cellsClose.RemoveAt(0);
            }
            while (cellsOpen.Count > 0)
            {
                DestroyImmediate(cellsOpen[0]);
                cellsOpen.RemoveAt(0);
            }
            cellCount = 0;
        }

        /// <summary>
        /// Rebuilds the cells and the itemOdr copy from the data and adds one spline per coloured
        /// relation; lines and anchors from an earlier call stay in place, since only ClearData
        /// removes them.
        /// </summary>
        public void SetData(DishContingent data, List<DishLpu> lpuGOs)
        {
            hasOdr = false;
            color = data.LpuColorIndex;
            // Keeps materials[color] in range for CreateGroup.
            if (color == -1)
            {
                color = 0;
            }

            while (cellsClose.Count > 0)
            {
                DestroyImmediate(cellsClose[0]);
                cellsClose.RemoveAt(0);
            }
            while (cellsOpen.Count > 0)
            {
                DestroyImmediate(cellsOpen[0]);
                cellsOpen.RemoveAt(0);
            }
            cellCount = 0;

            // One open item and one closed cell per region, in data order.
            for (int i = 0; i < data.DishRegion.Count; i++)
            {
                DishRegion region = data.DishRegion[i];

                int colorIn = region.AvarageColorIndex;
                // Colours for missing connections become -1.
                int colorOut = region.HasConnectionToDoc ? region.ToDocColorIndex : -1;
                int colorOdr = region.HasConnectionToOdr ? region.ToOdrColorIndex : -1;
                int colorDoc = region.DocColorIndex;
                int count = region.Count;

                CreateContingent(colorIn, colorOut, colorOdr, colorDoc, count, region);
            }

            // Runs after the regions so the middle insert in CreateOdr sees the full list.
            if (data.HasOdr)
            {
                CreateOdr(data.OdrColorIndex, data.OdrLineColorIndex, (data.DishOdrClick != null) ? data.DishOdrClick.Event : null);
            }

            List<DishLpuRelation> rels = data.DishLpuRelation;

            // Orders relations: matches for lpuGOs collected last-to-first, then Union appends
            // unmatched entries and drops repeats, then Reverse. Example: lpuGOs A, B, C and rels
            // C, X, A give C, A, then C, A, X, then X, A, C.
            List<DishLpuRelation> relSort = new List<DishLpuRelation>();

            for (int i = lpuGOs.Count - 1; i >= 0; i--)
            {
                DishLpuRelation outrel = null;
                // Only the first relation with a given LpuID is taken for each lpu.
                foreach (var item in rels)
                {
                    if (lpuGOs[i].lpuKey == item.LpuID)
                    {
                        outrel = item;
                        break;
                    }
                }

                if (outrel != null)
                {
                    relSort.Add(outrel);
                }
            }
            relSort = relSort.Union(rels).ToList();

            relSort.Reverse();

            if (relSort.Count > 0)
            {
                for (int i = 0; i < relSort.Count; i++)
                {
                    DishLpuRelation rel = relSort[i];

                    // Relations without a colour create nothing, which keeps linePoints and lines
                    // aligned.
                    if (rel.ColorIndex == -1) continue;

                    // Named by the index in relSort, so skipped relations leave gaps in the names.
                    GameObject point = new GameObject("Line_points_" + i.ToString());
                    linePoints.Add(point.transform);

                    // Loaded from Resources by name; the prefab must carry a SplineGPU component.
                    point = Instantiate(Resources.Load("Spline_GPU"), Vector3.zero, Quaternion.identity) as GameObject;
                    SplineGPU spl = point.GetComponent<SplineGPU>();

                    Color color = rel.ColorIndex == -1 ? new Color(0f, 0f, 0f, 0f) : lineColors[rel.ColorIndex];

                    Transform endPoint = null;
                    // Without a break, the last lpu with a matching key supplies child 0 as the
                    // endpoint.
                    foreach (var item in lpuGOs)
                    {
                        if (item.lpuKey == rel.LpuID)
                        {
                            endPoint = item.transform.GetChild(0);
                        }
                    }
                    // Relations to lpus not in the list get an endpoint from DishMaster.
                    if (endPoint == null)
                    {
                        endPoint = DishMaster.Instance.AddOtherLpu();
                    }

                    spl.Set(color, linePoints[linePoints.Count - 1], groupMain, endPoint, rel.MinTime.ToString(), rel.ColorIndex, DishMaster.Instance.dishGO.transform);
                    spl.SetScale(0.85f);

                    lines.Add(spl);

                    // The spline goes under this sector and the anchor under the spline, which is
                    // why ClearData can remove both by destroying the anchor's parent.
                    ExtensionHelpers.SetParent(point, transform);
                    linePoints[linePoints.Count - 1].parent = point.transform;
                    ExtensionHelpers.MoveToLayer(linePoints[linePoints.Count - 1], point);
                }
            }

            // Marks the selection only when this sector is the selected one and received at least
            // one region.
            if (DishMaster.Instance.sectorSelect == index && cellCount > 0)
            {
                DishMaster.Instance.isSelect = true;
                DishCamera.isOncePush = true;
            }


        }

        void OnClickRaisedEvent(Event evt)
        {
            DishMaster.Instance.ClickRaised(evt);
        }

        /// <summary>
        /// SetData passes the region's average colour as colorId, the doc-connection colour as
        /// colorIn and the odr-connection colour as colorOut. Each call adds one open item with a
        /// nested doctor item and one closed cell mesh, and increments cellCount.
        /// </summary>
        void CreateContingent(int colorId, int colorIn, int colorOut, int colorDoc, int patientCount, DishRegion region)
        {
            // Lets this run without Init having created the cell lists.
            if (cellsOpen == null)
            {
                cellsOpen = new List<GameObject>();
                cellsClose = new List<GameObject>();
            }

            GameObject item = Instantiate(itemContingent) as GameObject;
            ExtensionHelpers.SetParent(item, groupMain);
            // Rotation is left at identity; CreateGroup sets it each frame.
            item.transform.localPosition = new Vector3(0f, rollSet.groundCell, 0f);
            item.transform.localRotation = Quaternion.identity;

            item.GetComponent<DishConti>().Init(colorId, colorIn, colorOut, region);
            item.GetComponent<DishConti>().SetPatientCount(patientCount);
            item.GetComponent<DishConti>().ClickRaisedEvent += OnClickRaisedEvent;


            GameObject itemDoc = Instantiate(this.itemDoc) as GameObject;
            // Under child 0, which CreateGroup scales by slideRoll, so the doctor item scales with
            // the open item.
            ExtensionHelpers.SetParent(itemDoc, item.transform.GetChild(0));
            itemDoc.transform.localPosition = new Vector3(0f, 0f, 0f);
            itemDoc.transform.localRotation = Quaternion.identity;

            itemDoc.GetComponent<DishDoctor>().ClickRaisedEvent += OnClickRaisedEvent;
            itemDoc.GetComponent<DishDoctor>().Init(colorDoc, region.DishDocClick.Event);

            cellsOpen.Add(item);

            //--------close

            item = new GameObject("cell");
            item.layer = gameObject.layer;
            Transform itemT = item.transform;
            ExtensionHelpers.SetParent(itemT.gameObject, groupMain);
            MeshFilter itemF = item.AddComponent<MeshFilter>();
            itemF.sharedMesh = meshCell;
            MeshRenderer itemM = item.AddComponent<MeshRenderer>();
            itemM.material = colorId == -1 ? materials[0] : materials[colorId];

            // Height bands by count: up to 200 gives 0.76, 201-800 gives 0.885, 801-1800 gives 1,
            // 1801-3000 gives 1.125, above 3000 gives 1.26; 1000 gives 1, and negative counts fall
            // in the first band.
            float scaleY = 1f;
            if (patientCount <= 200)
            {
                scaleY = 0.76f;
            }
            else if (patientCount > 200 && patientCount <= 800)
            {
                scaleY = 0.885f;
            }
            else if (patientCount > 800 && patientCount <= 1800)
            {
                scaleY = 1f;
            }
            else if (patientCount > 1800 && patientCount <= 3000)
            {
                scaleY = 1.125f;
            }
            else if (patientCount > 3000)
            {
                scaleY = 1.26f;
            }

            itemT.localScale = new Vector3(1f, scaleY, 1f);

            cellsClose.Add(item);

            cellCount++;
        }

        /// <summary>
        /// Adds one item that is not a closed cell, so the angle getters see it only through
        /// hasOdr.
        /// </summary>
        void CreateOdr(int colorId, int connectionColorId, Event evt)
        {
            hasOdr = true;

            GameObject item = Instantiate(itemOdr) as GameObject;
            ExtensionHelpers.SetParent(item, groupMain);
            item.transform.localPosition = new Vector3(0f, rollSet.groundCell, 0f);
            item.transform.localRotation = Quaternion.identity;

            item.GetComponent<DishOdr>().ClickRaisedEvent += OnClickRaisedEvent;
            item.GetComponent<DishOdr>().Init(colorId, connectionColorId, evt);

            colorOdr = colorId;
            colorToOdr = connectionColorId;

            // Middle index with Mathf.RoundToInt, which rounds halves to even: 3 items give index
            // 2, 5 items give 2.5, which rounds to 2.
            cellsOpen.Insert(Mathf.RoundToInt(cellsOpen.Count * 0.5f), item);
        }

        /// <summary>
        /// Rebuilds every part from the blended rollSet. total is the full sector angle, while
        /// start and end are inset by the sector padding; meshes and objects are created only on
        /// the first call.
        /// </summary>
        void CreateGroup()
        {
            float start = 0f;
            float end = GetOverallAngle(rollSet.cellWidth);
            float total = end;

            float ofst = DishMaster.Instance.oversizeRadius;

            if (meshGroup == null)
            {
                meshGroup = new Mesh();
                GameObject go = new GameObject("group_main");
                go.layer = gameObject.layer;
                MeshFilter mf = go.AddComponent<MeshFilter>();
                mf.sharedMesh = meshGroup;
                go.AddComponent<MeshRenderer>();
                groupMain = go.transform;
                ExtensionHelpers.SetParent(groupMain.gameObject, transform);
            }
            // Set on every call because SetData can change color.
            groupMain.GetComponent<Renderer>().material = materials[color];

            start += rollSet.paddingAngleSector;
            end -= rollSet.paddingAngleSector;
            // The main arc spans total minus two paddings; total 72 with padding 5 gives 62
            // degrees.
            MeshTools.Tor(end - start, rollSet.radiusGroup + ofst, rollSet.widthGroup, rollSet.heightGroup, Mathf.CeilToInt((end - start) / threshold), ref meshGroup);
            groupMain.localPosition = new Vector3(0f, rollSet.groundGroup, 0f);
            // Centres the sector: end = total - padding, so total 72 and padding 5 give 5 - 33.5 =
            // -28.5 degrees.
            groupMain.localRotation = Quaternion.Euler(0f, rollSet.paddingAngleSector - end * 0.5f, 0f);


            //---------------cap---------------
            if (meshGroupCap == null)
            {
                meshGroupCap = new Mesh();
                GameObject go = new GameObject("group_cap");
                go.layer = gameObject.layer;
                MeshFilter mf = go.AddComponent<MeshFilter>();
                mf.sharedMesh = meshGroupCap;
                MeshRenderer mr = go.AddComponent<MeshRenderer>();
                mr.material = materialCap;
                groupCap = go.transform;
                ExtensionHelpers.SetParent(groupCap.gameObject, groupMain);
            }

            // The cap spans total - 2 * padding + 2 * angleHook and starts angleHook before the
            // arc; total 72, padding 5 and hook 3 give 68.
            MeshTools.Tor(total + (-rollSet.paddingAngleSector + rollSet.angleHook) * 2f, rollSet.radiusCap + ofst, rollSet.widthCap, rollSet.heightCap, Mathf.CeilToInt(GetOverallAngle(rollSet.cellWidth) / threshold), ref meshGroupCap);
            groupCap.localRotation = Quaternion.Euler(0f, -rollSet.angleHook, 0f);
            groupCap.localPosition = new Vector3(0f, 0f, 0f);

            //---------------select---------------
            if (meshGroupSelect == null)
            {
                meshGroupSelect = new Mesh();
                GameObject go = new GameObject("group_select");
                go.layer = gameObject.layer;
                MeshFilter mf = go.AddComponent<MeshFilter>();
                mf.sharedMesh = meshGroupSelect;
                MeshRenderer mr = go.AddComponent<MeshRenderer>();
                mr.material = materialCap;
                groupGroupSelect = go.transform;
                ExtensionHelpers.SetParent(groupGroupSelect.gameObject, groupMain);
            }
            // Zero-length when there are no cells; otherwise inset on both sides by the sector and
            // select paddings.
            MeshTools.Tor(
                cellCount == 0 ? 0f : total + (-rollSet.paddingAngleSector - rollSet.paddingAngleSelect) * 2f,
                rollSet.radiusGroupSelect + ofst,
                rollSet.widthGroupSelect,
                rollSet.heightGroupSelect,
                Mathf.CeilToInt(GetOverallAngle(rollSet.cellWidth) / threshold),
                ref meshGroupSelect);
            groupGroupSelect.localRotation = Quaternion.Euler(0f, rollSet.paddingAngleSelect, 0f);
            groupGroupSelect.localPosition = new Vector3(0f, rollSet.groundGroupSelect, 0f);

            //---------------line_select---------------
            if (meshLineSelect == null)
            {
                meshLineSelect = new Mesh();
                GameObject go = new GameObject("line_select");
                go.layer = gameObject.layer;
                MeshFilter mf = go.AddComponent<MeshFilter>();
                mf.sharedMesh = meshLineSelect;
                go.AddComponent<MeshRenderer>();
                groupLineSelect = go.transform;
                ExtensionHelpers.SetParent(groupLineSelect.gameObject, groupMain);
            }
            // Uses colorToOdr, which is 0 until CreateOdr runs.
            groupLineSelect.GetComponent<Renderer>().material = materials[colorToOdr];

            float lineSelectAngle = 0f;
            // Read from the open items' rotations as set by the previous call, since the loop that
            // places them runs later; Repeat wraps the result into 0..360.
            if (cellsOpen.Count > 0)
            {
                lineSelectAngle = Mathf.Abs(cellsOpen.Last().transform.localRotation.eulerAngles.y - cellsOpen.First().transform.localRotation.eulerAngles.y + rollSet.paddingAngleLineSelect);
                lineSelectAngle = Mathf.Repeat(lineSelectAngle, 360f);
            }
            MeshTools.Tor(lineSelectAngle, rollSet.radiusLineSelect + ofst, rollSet.widthLineSelect, rollSet.heightLineSelect, Mathf.CeilToInt(GetOverallAngle(rollSet.cellWidth) / threshold), ref meshLineSelect);
            // The line-select arc is shown only when hasOdr is set.
            if (!hasOdr)
            {
                groupLineSelect.gameObject.SetActive(false);
            }
            else
            {
                groupLineSelect.gameObject.SetActive(true);
            }
            // Centres the line-select arc inside the padded arc.
            groupLineSelect.localRotation = Quaternion.Euler(0f, ((total - rollSet.paddingAngleSector * 2f - lineSelectAngle) * 0.5f), 0f);
            groupLineSelect.localPosition = new Vector3(0f, rollSet.groundLineSelect, 0f);

            //-----------back------------
            if (meshBack == null)
            {
                meshBack = new Mesh();
                GameObject go = new GameObject("group_back");
                go.layer = gameObject.layer;
                MeshFilter mf = go.AddComponent<MeshFilter>();
                mf.sharedMesh = meshBack;
                MeshRenderer mr = go.AddComponent<MeshRenderer>();
                mr.material = materialBack;
                groupBack = go.transform;
                ExtensionHelpers.SetParent(groupBack.gameObject, groupMain);
            }

            // The back spans the whole sector angle and starts one padding before groupMain's
            // zero.
            MeshTools.Tor(total, rollSet.radiusBack + ofst, rollSet.widthBack, rollSet.heightBack, Mathf.CeilToInt(GetOverallAngle(rollSet.cellWidth) / threshold), ref meshBack);
            groupBack.localRotation = Quaternion.Euler(0f, -rollSet.paddingAngleSector, 0f);
            groupBack.localPosition = new Vector3(0f, rollSet.groundBack, 0f);


            //----------hooks------------
            if (meshGroupHook == null)
            {
                meshGroupHook = new Mesh();
                GameObject go = new GameObject("group_hook_from");
                go.layer = gameObject.layer;
                MeshFilter mf = go.AddComponent<MeshFilter>();
                mf.sharedMesh = meshGroupHook;
                go.AddComponent<MeshRenderer>();
                groupHookFrom = go.transform;
                ExtensionHelpers.SetParent(groupHookFrom.gameObject, groupMain);

                go = new GameObject("group_hook_to");
                go.layer = gameObject.layer;
                mf = go.AddComponent<MeshFilter>();
                mf.sharedMesh = meshGroupHook;
                go.AddComponent<MeshRenderer>();
                groupHookTo = go.transform;
                ExtensionHelpers.SetParent(groupHookTo.gameObject, groupMain);
            }
            groupHookFrom.GetComponent<Renderer>().material = materials[color];
            groupHookTo.GetComponent<Renderer>().material = materials[color];

            MeshTools.Tor(rollSet.angleHook, rollSet.radiusGroup + ofst, rollSet.widthHook, rollSet.heightGroup, 1, ref meshGroupHook);
            groupHookFrom.localRotation = Quaternion.Euler(0f, -rollSet.angleHook, 0f);
            groupHookTo.localRotation = Quaternion.Euler(0f, end - rollSet.paddingAngleSector, 0f);
            groupHookFrom.localPosition = new Vector3(0f, rollSet.groundGroup, 0f);
            groupHookTo.localPosition = new Vector3(0f, rollSet.groundGroup, 0f);

            //-------open cell

            for (int i = 0; i < cellsOpen.Count; i++)
            {
                Transform itemT = cellsOpen[i].transform;

                // Even spacing over the arc less two more paddings: total 72, padding 5 and 4
                // items give a step of 13, so the first item sits at 6.5 + 90 + 5 = 101.5 degrees.
                itemT.localRotation = Quaternion.Euler(0f, (i + 0.5f) * ((end - start - rollSet.paddingAngleSector * 2f) / Mathf.Max(1, cellsOpen.Count)) + 90f + rollSet.paddingAngleSector, 0f);

                // Open items grow with slideRoll from 0 to full size.
                float scale = Mathf.Clamp01(slideRoll);
                itemT.GetChild(0).localScale = new Vector3(scale, scale, scale);

                Vector3 pos = itemT.GetChild(0).localPosition;
                pos.z = contingentRadius + ofst;
                itemT.GetChild(0).localPosition = pos;

                // Items are hidden while slideRoll is below 0.23.
                if (slideRoll < 0.23f)
                {
                    cellsOpen[i].SetActive(false);
                }
                else
                {
                    cellsOpen[i].SetActive(true);
                }

            }

            //cell
            if (meshCell == null)
            {
                meshCell = new Mesh();
            }
            // Tiny widths or heights clear the shared mesh, so every closed cell draws nothing;
            // the arc width falls to zero as slideRoll reaches 1.
            if (rollSet.cellWidth > 0.001f && rollSet.heightCell > 0.0005f)
            {
                MeshTools.Tor(rollSet.cellWidth * (1f - slideRoll), rollSet.radiusCell + ofst, rollSet.widthCell, rollSet.heightCell, Mathf.CeilToInt((end - start) / (cellCount + 1) / threshold), ref meshCell);
            }
            else
            {
                meshCell.Clear();
            }

            for (int i = 0; i < cellsClose.Count; i++)
            {
                Transform itemT = cellsClose[i].transform;


                itemT.localPosition = new Vector3(0f, rollSet.groundCell, 0f);
                // Cells are stepped by width plus padding and shifted by half the width lost to
                // slideRoll. Width 10, padding 2 and slideRoll 0.5 place cell 1 at 12 + 2 + 2.5 =
                // 16.5 degrees.
                itemT.localRotation = Quaternion.Euler(0f, i * (rollSet.cellWidth + rollSet.paddingAngleCell) + rollSet.paddingAngleCell + rollSet.cellWidth * slideRoll * 0.5f, 0f);
            }

            // Identity rotation, so this is the local +X axis.
            Vector3 posAll = Quaternion.Euler(0f, 0f, 0f) * Vector3.right;

            if (label)
            {
                label.text = text;
                label.transform.localRotation = Quaternion.Euler(90f, -90f, 0f);
                // The label goes on +X, beyond the group's outer edge by offsetLabel.
                Vector3 pos = posAll.normalized * (rollSet.radiusGroup + ofst + rollSet.widthGroup + rollSet.offsetLabel);
                pos.y += rollSet.offsetYLabel;
                label.transform.localPosition = pos;
            }

            if (hooks.Length == 2)
            {
                // Each hook sits at one end of the padded arc, moved outward by offsetHooks.x in
                // angle and by offsetHooks.z in radius.
                posAll = Quaternion.Euler(0f, -rollSet.offsetHooks.x + rollSet.paddingAngleSector - end * 0.5f, 0f) * Vector3.right;
                hooks[0].localRotation = Quaternion.Euler(0f, -(end - start) * 0.5f - 90f, 0f);
                hooks[0].localPosition = posAll.normalized * (rollSet.radiusGroup + ofst + rollSet.offsetHooks.z);
                hooks[0].localPosition += new Vector3(0f, rollSet.offsetHooks.y, 0f);
                hooks[0].localScale = rollSet.scaleHooks;

                posAll = Quaternion.Euler(0f, end - start + rollSet.offsetHooks.x + rollSet.paddingAngleSector - end * 0.5f, 0f) * Vector3.right;
                hooks[1].localRotation = Quaternion.Euler(0f, (end - start) * 0.5f - 90f, 0f);
                hooks[1].localPosition = posAll.normalized * (rollSet.radiusGroup + ofst + rollSet.offsetHooks.z);
                hooks[1].localPosition += new Vector3(0f, rollSet.offsetHooks.y, 0f);
                hooks[1].localScale = rollSet.scaleHooks;
            }

            // Common target at the sector's middle on the group's radius, measured in this
            // transform's space through groupMain's Y angle.
            Vector3 lineTopEnd = Quaternion.Euler(0, total * 0.5f - rollSet.paddingAngleSector + groupMain.localRotation.eulerAngles.y, 0) * Vector3.right;
            lineTopEnd *= (rollSet.radiusGroup + ofst);

            // Anchors are spaced total / (n + 1) apart and filled from the last one; with 3
            // anchors and total 72 the last sits at 54 degrees plus groupMain's Y angle.
            for (int i = 0; i < linePoints.Count; i++)
            {
                float angl = total / (linePoints.Count + 1f);
                Vector3 lineTopStart = Quaternion.Euler(0, angl * (linePoints.Count - i) + groupMain.localRotation.eulerAngles.y, 0) * Vector3.right;
                lineTopStart *= (rollSet.radiusGroup + ofst);

                bool paddingFlag = true;
                for (int j = 0; j < lines.Count; j++)
                {
                    // An anchor whose line ends at a DishLpu with a null lpuKey blends toward a
                    // spread position instead of the common middle.
                    if (lines[j].point0 == linePoints[linePoints.Count - 1 - i] && lines[j].point2.parent.GetComponent<DishLpu>().lpuKey == null)
                    {
                        paddingFlag = false;
                        break;
                    }
                }
                if (paddingFlag)
                {
                    // Blend weight is lineFromTo squared, so 0.5 moves a quarter of the way.
                    lineTopStart = Vector3.Slerp(lineTopStart, lineTopEnd, rollSet.lineFromTo * rollSet.lineFromTo);
                }
                else
                {
                    Vector3 lineTopStart1 = Quaternion.Euler(0, -angl * i * 0.5f, 0) * Vector3.right;
                    lineTopStart1 *= (rollSet.radiusGroup + ofst);
                    lineTopStart = Vector3.Slerp(lineTopStart, lineTopStart1, rollSet.lineFromTo * rollSet.lineFromTo);
                }
                linePoints[linePoints.Count - 1 - i].localPosition = lineTopStart;
            }
        }
        /// <summary>
        /// Converts an arc length to degrees: length pi at radius 1 gives 180.
        /// </summary>
        static float ArcLengthToAngle(float length, float radius)
        {
            float angle = length / Mathf.Deg2Rad / radius;
            return angle;
        }

        /// <summary>
        /// Blends every RollSet field by t; Mathf.Lerp and Vector3.Lerp clamp t to 0..1.
        /// </summary>
        RollSet LerpSet(RollSet s0, RollSet s1, float t)
        {
            RollSet set = new RollSet();
            float ofst = DishMaster.Instance.oversizeRadius;

            set.angleHook = Mathf.Lerp(s0.angleHook, s1.angleHook, t);

            set.heightCap = Mathf.Lerp(s0.heightCap, s1.heightCap, t);
            set.heightCell = Mathf.Lerp(s0.heightCell, s1.heightCell, t);
            set.heightGroup = Mathf.Lerp(s0.heightGroup, s1.heightGroup, t);

            set.offsetHooks = Vector3.Lerp(s0.offsetHooks, s1.offsetHooks, t);
            set.offsetItemDetails = Vector3.Lerp(s0.offsetItemDetails, s1.offsetItemDetails, t);
            set.offsetLabel = Mathf.Lerp(s0.offsetLabel, s1.offsetLabel, t);
            set.offsetYLabel = Mathf.Lerp(s0.offsetYLabel, s1.offsetYLabel, t);

            set.paddingAngleCell = Mathf.Lerp(s0.paddingAngleCell, s1.paddingAngleCell, t);
            set.paddingAngleSector = Mathf.Lerp(s0.paddingAngleSector, s1.paddingAngleSector, t);


            set.radiusCap = Mathf.Lerp(s0.radiusCap, s1.radiusCap, t);
            set.radiusCell = Mathf.Lerp(s0.radiusCell, s1.radiusCell, t);
            set.radiusGroup = Mathf.Lerp(s0.radiusGroup, s1.radiusGroup, t);

            set.widthCap = Mathf.Lerp(s0.widthCap, s1.widthCap, t);
            set.widthCell = Mathf.Lerp(s0.widthCell, s1.widthCell, t);
            set.widthGroup = Mathf.Lerp(s0.widthGroup, s1.widthGroup, t);

            set.cellWidth = Mathf.Lerp(s0.cellWidth, s1.cellWidth, t);
            set.scaleHooks = Vector3.Lerp(s0.scaleHooks, s1.scaleHooks, t);

            set.groundCap = Mathf.Lerp(s0.groundCap, s1.groundCap, t);
            set.groundCell = Mathf.Lerp(s0.groundCell, s1.groundCell, t);
            set.groundGroup = Mathf.Lerp(s0.groundGroup, s1.groundGroup, t);

            set.groundGroupSelect = Mathf.Lerp(s0.groundGroupSelect, s1.groundGroupSelect, t);
            set.heightGroupSelect = Mathf.Lerp(s0.heightGroupSelect, s1.heightGroupSelect, t);
            set.paddingAngleSelect = Mathf.Lerp(s0.paddingAngleSelect, s1.paddingAngleSelect, t);
            set.radiusGroupSelect = Mathf.Lerp(s0.radiusGroupSelect, s1.radiusGroupSelect, t);
            set.widthGroupSelect = Mathf.Lerp(s0.widthGroupSelect, s1.widthGroupSelect, t);

            set.groundLineSelect = Mathf.Lerp(s0.groundLineSelect, s1.groundLineSelect, t);
            set.heightLineSelect = Mathf.Lerp(s0.heightLineSelect, s1.heightLineSelect, t);
            set.paddingAngleLineSelect = Mathf.Lerp(s0.paddingAngleLineSelect, s1.paddingAngleLineSelect, t);
            set.radiusLineSelect = Mathf.Lerp(s0.radiusLineSelect, s1.radiusLineSelect, t);
            set.widthLineSelect = Mathf.Lerp(s0.widthLineSelect, s1.widthLineSelect, t);

            set.radiusCol = Mathf.Lerp(s0.radiusCol, s1.radiusCol, t);
            set.widthCol = Mathf.Lerp(s0.widthCol, s1.widthCol, t);
            set.heightCol = Mathf.Lerp(s0.heightCol, s1.heightCol, t);
            set.groundCol = Mathf.Lerp(s0.groundCol, s1.groundCol, t);

            set.radiusBack = Mathf.Lerp(s0.radiusBack, s1.radiusBack, t);
            set.widthBack = Mathf.Lerp(s0.widthBack, s1.widthBack, t);
            set.heightBack = Mathf.Lerp(s0.heightBack, s1.heightBack, t);
            set.groundBack = Mathf.Lerp(s0.groundBack, s1.groundBack, t);

            set.widthHook = Mathf.Lerp(s0.widthHook, s1.widthHook, t);
            set.lineFromTo = Mathf.Lerp(s0.lineFromTo, s1.lineFromTo, t);

            // Shrinks the sector padding as oversizeRadius grows: radius 2 with offset 2 scales it
            // by 2 / 3, so 6 becomes 4; an offset of 0 leaves it unchanged.
            set.paddingAngleSector *= set.radiusGroup / (set.radiusGroup + ofst * 0.5f);
            return set;
        }
    }
}
