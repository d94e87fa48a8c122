/*
 * Builds and animates a ring-sector dish: layered arc meshes called elements, a row of cells along
 * the arc, two end hooks, an optional label, a click collider and pop-up cell objects. Every shape
 * is blended between a closed and an open preset by time, while the arc itself grows from Angle to
 * OpenAngle. SetData, SetPatientCount and the colour setters only store input and flag a rebuild;
 * LateUpdate then regenerates everything in a fixed order. The cell, colour and cluster passes
 * look up objects that UpdateElements creates and materials it resets, so they must run after it.
 * Start must run first, because it creates the shared hook box mesh.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;
using Transform = UnityEngine.Transform;
namespace ZALNELIX
{
public class BabyDishSector : MonoBehaviour
{
    /// <summary>
    /// One arc layer of the dish with closed and open shape presets. Its generated mesh and
    /// GameObject sit at the same index in the meshes and objects lists as the element sits in
    /// elements.
    /// </summary>
    [System.Serializable]
    public class Element
    {
        [System.Serializable]
        public class Preset
        {
            /// <summary>
            /// Hook sizes default to zero, and a layer gets hooks only when both interpolated
            /// values are above zero.
            /// </summary>
            public float hooksWidth;
            public float hooksLength;
            public float radius = 0.1f;
            public float width = 0.1f;
            public float height = 0.1f;
            public float ground = 0.1f;
            public float padding = 0.1f;
        }
        public string name;
        public Material[] materials;
        public Preset close;
        public Preset open;
        public MeshType meshType;
        /// <summary>
        /// Mathf.Lerp clamps time to 0..1, so 0 yields the close preset, 1 yields the open preset,
        /// and values outside that range yield the nearer end.
        /// </summary>
        public Preset Lerp(float time)
        {
            return new Preset()
            {
                radius = Mathf.Lerp(close.radius, open.radius, time),
                width = Mathf.Lerp(close.width, open.width, time),
                height = Mathf.Lerp(close.height, open.height, time),
                ground = Mathf.Lerp(close.ground, open.ground, time),
                padding = Mathf.Lerp(close.padding, open.padding, time),
                hooksWidth = Mathf.Lerp(close.hooksWidth, open.hooksWidth, time),
                hooksLength = Mathf.Lerp(close.hooksLength, open.hooksLength, time)
            };
        }
    }

    /// <summary>
    /// Prefab and placement presets for the pop-up BabyCell objects, which are spread over the arc
    /// and scaled up as the dish opens.
    /// </summary>
    [System.Serializable]
    public class OpenCell
    {
        [System.Serializable]
        public class Preset
        {
            public float radius;
            public float ground;
        }

        public BabyCell obj;
        public Preset close;
        public Preset open;

        public Preset Lerp(float time)
        {
            return new Preset()
            {
                radius = Mathf.Lerp(close.radius, open.radius, time),
                ground = Mathf.Lerp(close.ground, open.ground, time)
            };
        }
    }

    /// <summary>
    /// When set, Subscribe and Unsubscribe skip click registration entirely.
    /// </summary>
    public bool UntouchCollider;
    public Material[] cellMaterials;
    public Material[] dishMaterials;
    /// <summary>
    /// Open blend factor read by every preset Lerp: 0 gives the close presets, 1 the open ones.
    /// </summary>
    public float time;
    /// <summary>
    /// Closed arc span in degrees. The Angle setter clamps it to 0..360, but direct writes to this
    /// field are not clamped.
    /// </summary>
    public float angle;
    public int cellCount;
    public GameObject cellRef;
    /// <summary>
    /// Element names looked up by name. An unmatched ref or colour name falls back to the first
    /// element, while an unmatched cluster name makes UpdateClusterColor do nothing.
    /// </summary>
    public string cellRefElement;
    public string cellColorElement;
    public string cellClusterElement;
    public Element cell;
    public Element[] elements;
    public TextMesh label;
    public Vector2 labelClosePos;
    public Vector2 labelOpenPos;
    public Transform labelObj;
    public Vector2 labelObjClosePos;
    public Vector2 labelObjOpenPos;
    public OpenCell openCell;
    public MeshCollider meshCollider;
    public float radius = 0.5f;
    /// <summary>
    /// Extra degrees added to OpenAngle; SetData can only raise it, to make room for the label.
    /// </summary>
    public float reserveAngle = 2.5f;
    /// <summary>
    /// Degrees per mesh segment; segment counts are curAngle / threshold rounded up.
    /// </summary>
    public float threshold = 2f;
    /// <summary>
    /// Arc length of one cell in the open state, in the same units as radius.
    /// </summary>
    public float cellOpenSize = 0.1f;
    public float labelCloseAngle = 90f;
    public float labelOpenAngle = 90f;
    public float collWidth = 0.1f;
    public float collHeight = 0.1f;
    public int collSegments = 3;
    public string lpuKey;
    public evvoLin.Platform.Entity.Event lpuEvent;
    public bool useBoxWithChamfer;
    public bool distributeCells;
    /// <summary>
    /// Forces one rebuild in the next LateUpdate even when the arc angle has not changed; it is
    /// cleared there.
    /// </summary>
    public bool requireUpdate;

    /// <summary>
    /// Arc angle of the last rebuild; LateUpdate compares curAngle against it to skip frames where
    /// nothing changed.
    /// </summary>
    private float prevAngle;
    private float curAngle;
    /// <summary>
    /// A single cell mesh is shared by every cell filter, and a single box mesh by every hook, so
    /// rebuilding either one changes all of them at once.
    /// </summary>
    private Mesh cellMesh;
    private Mesh boxMesh;
    private Mesh collMesh;
    private List<Mesh> meshes;
    private List<GameObject> objects;
    private List<Transform> cells;
    private List<Transform> openCells;
    /// <summary>
    /// Parallel per-cell lists supplied by SetData and indexed by cell position; each is read only
    /// for the indices it covers.
    /// </summary>
    private List<int> cellColours;
    private List<object> cellKeys;
    private List<bool> cellFlags;
    private List<int> cellPatients;
    /// <summary>
    /// -1 means no group colour; otherwise it is a 1-based index into dishMaterials.
    /// </summary>
    private int groupColour = -1;
    private evvoLin.Platform.Entity.Color clusterColor;
    /// <summary>
    /// Private copy of the cluster element's second material, created once, recoloured on each
    /// rebuild and destroyed in OnDestroy.
    /// </summary>
    private Material clusterMaterial;

    public int CellCount { get { return Mathf.Max(3, cellCount); } }
    public float Angle
    {
        get { return angle; }
        set { angle = Mathf.Clamp(value, 0f, 360f); }
    }
    public float OpenAngle
    {
        get
        {
            var size = cellOpenSize;
            // Example: 4 cells, cellOpenSize 0.1, radius 0.5 gives 4 × 11.46° + 2.5 = about 48.3°.
            // Fewer than 3 cells are counted as 3, matching CellCount.
            return Mathf.Max(3, cellCount) * ArcLengthToAngle(size, radius) + reserveAngle;
        }
    }
    public float ReserveAngle { get { return this.reserveAngle; } }
    /// <summary>
    /// Interpolates from the closed span Angle to OpenAngle; LateUpdate computes the same value
    /// into curAngle.
    /// </summary>
    public float CurrentAngle { get { return Mathf.Lerp(Angle, OpenAngle, time); } }
    public List<Transform> OpenCells { get { return this.openCells; } }

    /// <summary>
    /// The list is read when cells are first created and for Conti open cells, so at those points
    /// it must have an entry for every cell index.
    /// </summary>
    public void SetPatientCount(List<int> patients)
    {
        this.cellPatients = patients;
    }

    public void SetData(int count, List<int> colours, List<object> keys, List<bool> flags)
    {
        // Zeroing the count first and destroying every existing cell and open cell means the next
        // rebuild creates fresh objects for the new data.
        cellCount = 0;
        if (cells != null)
        {
            while (cells.Count > 0)
            {
                // Destroys immediately rather than at frame end, so the removed objects are gone
                // before the new cells are built.
                DestroyImmediate(cells[0].gameObject);
                cells.RemoveAt(0);
            }
        }
        if (openCells != null)
        {
            while (openCells.Count > 0)
            {
                DestroyImmediate(openCells[0].gameObject);
                openCells.RemoveAt(0);
            }
        }
        cellColours = colours;
        cellKeys = keys;
        cellFlags = flags;
        cellCount = count;
        if (label)
        {
            // Bounds are in world units; dividing by lossyScale converts the label size back to
            // local units before it is turned into an angle.
            Vector3 lblSize = label.GetComponent<Renderer>().bounds.size;
            lblSize.Scale(new Vector3(1f / label.transform.lossyScale.x, 1f / label.transform.lossyScale.y, 1f / label.transform.lossyScale.z));
            // The label's diagonal is converted to an arc angle at the dish radius, and
            // reserveAngle is only ever raised, never lowered.
            reserveAngle = Mathf.Max(reserveAngle, ArcLengthToAngle(lblSize.magnitude, radius));
        }
        // Without this flag, LateUpdate could skip the rebuild whenever the angle is unchanged.
        requireUpdate = true;
    }

    public void SetGroupColor(int colour)
    {
        groupColour = colour;
    }

    public void SetClusterColor(evvoLin.Platform.Entity.Color color)
    {
        clusterColor = color;
    }

    private float ArcLengthToAngle(float length, float radius)
    {
        // Dividing by Deg2Rad turns length / radius from radians into degrees; for example, length
        // 0.1 at radius 0.5 gives 0.2 rad, about 11.46°.
        var angle = (length / Mathf.Deg2Rad) / radius;
        return angle;
    }

    private void Subscribe()
    {
        // Registers the first Collider on this GameObject; OnClick then acts only when the clicked
        // collider is meshCollider.
        if (!this.UntouchCollider)
            InputMaster.Instance.AddPointClickEventHandler(GetComponent<Collider>(), OnClick);
    }

    private void Unsubscribe()
    {
        if (!this.UntouchCollider)
            InputMaster.Instance.RemovePointClickHandler(GetComponent<Collider>());
    }
    public void OnClick(Collider coll, InputMaster.PointerClickArgs args)
    {
        // Both the key and the event must be present; the current key is set before the event is
        // raised.
        if (coll == this.meshCollider && this.lpuKey != null && this.lpuEvent != null)
        {
            InquisitionMaster.Instance.SetCurrentLpu(this.lpuKey);
            InquisitionMaster.Instance.control.Raise(this.lpuEvent);
        }
    }
    private void LateUpdate()
    {
        curAngle = Mathf.Lerp(Angle, OpenAngle, time);
        // The dish rebuilds when the angle moved, when requireUpdate is set, or on every frame
        // while cellCount is zero.
        if (curAngle == prevAngle && cellCount > 0 && !requireUpdate) { return; }
        if (requireUpdate)
        {
            requireUpdate = false;
        }
        // Order matters: cells, open cells and group colour use the objects UpdateElements
        // creates, and UpdateElements reassigns element materials that the group and cluster
        // passes then override.
        UpdateElements();
        UpdateCells();
        UpdateLabel();
        UpdateOpenCells();
        UpdateColl();
        UpdateGroupColor(groupColour);
        UpdateClusterColor();
        prevAngle = curAngle;
    }

    private void Start()
    {
        boxMesh = new Mesh();
        // The unit box shared by both hook objects; UpdateHook sizes each hook through its
        // localScale.
        MeshTools.Box(1f, 1f, 1f, new Vector3(-1f, -1f, -1f), ref boxMesh);
        openCells = new List<Transform>();
        Subscribe();
    }

    private void OnDestroy()
    {
        Unsubscribe();
        // Only the cluster material copy is owned here; the meshes are not destroyed in this
        // method.
        if (clusterMaterial != null) { Destroy(clusterMaterial); }
    }

    private void UpdateElements()
    {
        if (meshes == null) { meshes = new List<Mesh>(); }
        if (objects == null) { objects = new List<GameObject>(); }
        for (var i = 0;i < elements.Length;i++)
        {
            var element = elements[i];
            Mesh mesh;
            // Meshes and objects are reused by index, so an element keeps its GameObject across
            // rebuilds as long as elements keeps its order.
            if (meshes.Count > i && meshes[i] != null) { mesh = meshes[i]; }
            else
            {
                mesh = new Mesh();
                mesh.name = element.name;
                meshes.Add(mesh);
            }
            GameObject elementObject;
            if (objects.Count > i && objects[i] != null)
            {
                elementObject = objects[i];
                var objRenderer = elementObject.GetComponent<MeshRenderer>();
                // Materials are reassigned on every rebuild, which undoes the group and cluster
                // overrides until their passes run again later in LateUpdate.
                objRenderer.materials = element.materials;
            }
            else
            {
                elementObject = new GameObject(element.name);
                elementObject.transform.parent = transform;
                elementObject.MoveToLayer(transform);
                elementObject.transform.localPosition = Vector3.zero;
                elementObject.transform.localRotation = Quaternion.identity;
                elementObject.transform.localScale = Vector3.one;
                elementObject.layer = gameObject.layer;
                var objRenderer = elementObject.AddComponent<MeshRenderer>();
                objRenderer.materials = element.materials;
                var objFilter = elementObject.AddComponent<MeshFilter>();
                objFilter.sharedMesh = mesh;
                objects.Add(elementObject);
            }
            var preset = element.Lerp(time);
            // Preset radius is an offset added to the dish radius, not an absolute radius.
            var ringRadius = preset.radius + radius;
            var width = preset.width;
            var height = preset.height;
            var groundLevel = preset.ground;
            var space = preset.padding;

            // Padding is an arc length, turned into an angle at this layer's radius and used as
            // the inset at both ends.
            var startAngle = ArcLengthToAngle(space, ringRadius);
            var endAngle = ArcLengthToAngle(space, ringRadius);

            var hooksWidth = preset.hooksWidth;
            var hooksLength = preset.hooksLength;
            // With a zero arc the mesh is left as it was, neither rebuilt nor cleared.
            if (curAngle > 0f)
            {
                switch (element.meshType)
                {
                    case MeshType.Tor:
                        // Example: curAngle 48.3 with threshold 2 gives 25 segments.
                        MeshTools.Tor(curAngle, ringRadius, width, height,
                            Mathf.CeilToInt(curAngle / this.threshold), ref mesh, startAngle, endAngle, groundLevel, 0f);
                        break;
                    case MeshType.Mount:
                        // Same ring as Tor but with 1/3 as the last argument instead of 0.
                        MeshTools.Tor(curAngle, ringRadius, width, height,
                            Mathf.CeilToInt(curAngle / this.threshold), ref mesh, startAngle, endAngle, groundLevel, 1f/3f);
                        break;
                    case MeshType.CutSector:
                        var tmp = new Mesh();
                        MeshTools.CutSector(curAngle, ringRadius, width, height,
                            Mathf.CeilToInt(curAngle / this.threshold), ref tmp, startAngle, groundLevel);

                        // Example: width 0.1 and height 0.1 give hooksHeight 0.01 and secondWidth
                        // 0.08. The second sector is then 0.08 high, starts heightAngle later, and
                        // sits 0.025 higher.
                        float hooksHeight = width * 0.1f;
                        float heightAngle = Mathf.Atan(hooksHeight/(ringRadius+hooksHeight)) * Mathf.Rad2Deg;
                        Mesh hooksMesh = new Mesh();
                        float secondWidth = width - 2f * hooksHeight;
                        MeshTools.CutSector(curAngle, ringRadius + hooksHeight, secondWidth, height * secondWidth / width,
                                            Mathf.CeilToInt(curAngle / this.threshold), ref hooksMesh, startAngle + heightAngle, groundLevel + height * (1.05f - secondWidth / width));
                        mesh.Clear();
                        // With mergeSubMeshes false, the two sectors stay as separate submeshes,
                        // which the element's materials array is applied to.
                        mesh.CombineMeshes(new CombineInstance[]
                        {
                            new CombineInstance()
                            {
                                mesh = hooksMesh,
                                transform = Matrix4x4.identity
                            },
                            new CombineInstance()
                            {
                                mesh = tmp,
                                transform = Matrix4x4.identity
                            }
                        }, false);
                        // The temporary meshes are released once their data has been copied into
                        // the element mesh.
                        Destroy(hooksMesh);
                        Destroy(tmp);
                        break;
                    default:
                        mesh.Clear();
                        break;
                }
            }
            // Hook 0 sits at the start inset and hook 1 at the same inset back from the arc end.
            if (hooksLength > 0f && hooksWidth > 0f)
            {
                UpdateHook(elementObject.transform, 0, element.materials, hooksLength, hooksWidth, height,
                    groundLevel, startAngle, ringRadius);
                UpdateHook(elementObject.transform, 1, element.materials, hooksLength, hooksWidth, height,
                    groundLevel, curAngle - startAngle, ringRadius);
            }
        }
    }
    private void UpdateHook(Transform root, int id, Material[] mats, float l, float w, float h, float g, float a, float r)
    {
        Transform hook = null;
        // GetComponentsInChildren also returns the root and deeper descendants, so any transform
        // below root with this name is reused.
        var transforms = root.GetComponentsInChildren<Transform>();
        for (var i = 0; i < transforms.Length; i++)
        {
            if (transforms[i].name == "hook_" + id.ToString())
            {
                hook = transforms[i];
                break;
            }
        }
        if (hook == null)
        {
            var newHook = new GameObject("hook_" + id.ToString());
            newHook.layer = gameObject.layer;
            var hookFilter = newHook.AddComponent<MeshFilter>();
            hookFilter.sharedMesh = boxMesh;
            var hookRenderer = newHook.AddComponent<MeshRenderer>();
            hookRenderer.materials = mats;
            hook = newHook.transform;
            hook.parent = root;
            hook.MoveToLayer(root);
        }

        Quaternion angle = Quaternion.Euler(0f, a, 0f);
        Vector3 relativePos = Quaternion.Euler(0f, a, 0f)*Vector3.right;
        Vector3 pos = relativePos * r;
        pos.y = g;
        // Negative depth on hook 0 mirrors it relative to hook 1, so the two boxes extend in
        // opposite directions along their local z axis.
        Vector3 scale = new Vector3(l, h, id == 0 ? -w : w);
        hook.localRotation = angle;
        hook.localPosition = pos;
        hook.localScale = scale;
    }

    private void UpdateCells()
    {
        if (cellCount == 0) { return; }
        if (cells == null) { cells = new List<Transform>(); }
        // Requires elements to be non-empty and UpdateElements to have filled objects; otherwise
        // the fallback indexing fails.
        Element element = elements[0];
        var parent = objects[0].transform;
        for (var i = 0;i < elements.Length;i++)
        {
            if (elements[i].name == cellRefElement)
            {
                element = elements[i];
                parent = objects[i].transform;
                break;
            }
        }
        var refPreset = element.Lerp(time);
        var preset = cell.Lerp(time);
        var ringRadius = radius + refPreset.radius + preset.radius;
        var width = preset.width;
        var height = preset.height;
        var localStep = ArcLengthToAngle(preset.padding,ringRadius);
        // The dish margin covers the reference layer's padding plus its hook width, so cells do
        // not overlap the hooks.
        var dishStep = ArcLengthToAngle(refPreset.padding + refPreset.hooksWidth, radius + refPreset.radius);
        var groundLevel = preset.ground;

        // The usable arc is the current span minus a dish margin and a cell margin at each end;
        // step starts after one pair of margins.
        var workingSector = curAngle - (dishStep * 2f) - (localStep * 2f);
        var step = dishStep + localStep;
        if (cellMesh == null) { cellMesh = new Mesh(); }
        if (useBoxWithChamfer)
        {
            var minCellCount = 2;
            if (cellCount <= minCellCount)
            {
                // With one or two cells, the reserve is removed and the space is split as if there
                // were two. Example: usable 40°, reserve 2.5°, one cell gives a sector of 18.75°
                // and a start shift of 10.625°, which centres the cell.
                workingSector = (workingSector - reserveAngle) / minCellCount;
                step += (workingSector * (minCellCount - cellCount) + reserveAngle) / 2f;
            }
            else { workingSector /= cellCount; }
            // The chamfer is 5% of the cell width; Mathf.Max keeps the sector from going negative
            // on a small arc.
            MeshTools.BoxWithChamfer(Mathf.Max(0f, workingSector), ringRadius, width, height, width * 0.05f, ref cellMesh, localStep, groundLevel);
        }
        else
        {
            workingSector /= cellCount;
            MeshTools.Tor(Mathf.Max(0f, workingSector), ringRadius, width, height,
                Mathf.Max(1, Mathf.CeilToInt(workingSector/this.threshold)), ref cellMesh, localStep, localStep, groundLevel, 0f);
        }
        for (var i = 0;i < cellCount;i++)
        {
            Transform cellTransform;
            if (cells.Count > i && cells[i] != null)
            {
                cellTransform = cells[i];
            }
            else
            {
                var go = new GameObject("cell_" + i);
                go.transform.parent = parent;
                go.MoveToLayer(parent);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.layer = gameObject.layer;
                var goRenderer = go.AddComponent<MeshRenderer>();
                // New cells start with the first cell material; the colour step below overrides it
                // when a colour exists.
                goRenderer.material = cellMaterials[0];
                var goFilter = go.AddComponent<MeshFilter>();
                goFilter.sharedMesh = cellMesh;
                cellTransform = go.transform;
                if(this.cellPatients!=null)
                {
                    int patientsCount = this.cellPatients[i];
                    float scaleY = 1f;
                    // Patient buckets: up to 200 gives 0.71, up to 800 gives 0.86, up to 1800
                    // gives 1, up to 3000 gives 1.2, and more gives 1.42. This runs only when the
                    // cell is created, so later SetPatientCount calls do not rescale existing
                    // cells.
                    if(patientsCount <= 200) { scaleY = 0.71f; }
                    else if(patientsCount > 200 && patientsCount <= 800) { scaleY = 0.86f; }
                    else if(patientsCount > 800 && patientsCount <= 1800) { scaleY = 1f; }
                    else if(patientsCount > 1800 && patientsCount <= 3000) { scaleY = 1.2f; }
                    else if(patientsCount > 3000) { scaleY = 1.42f; }
                    cellTransform.localScale = new Vector3(1f, scaleY, 1f);
                }
                cells.Add(cellTransform);
            }
            if (cellColours != null && cellColours.Count > i)
            {
                var renderer = cellTransform.GetComponent<Renderer>();
                // Cell colours index cellMaterials directly (0-based), unlike open cells, which
                // receive the colour minus one. The material is assigned only when it differs.
                if (renderer.sharedMaterial != cellMaterials[cellColours[i]])
                {
                    renderer.sharedMaterial = cellMaterials[cellColours[i]];
                }
            }
            // Each cell's mesh starts at its own origin, so only the rotation places it; step
            // advances by one sector per cell.
            cellTransform.localRotation = Quaternion.Euler(0f, step, 0f);
            step += workingSector;
        }
    }

    private void UpdateOpenCells()
    {
        if(openCell.obj == null) { return; }
        if(openCells == null) { openCells = new List<Transform>(); }
        Element element = elements[0];
        var parent = objects[0].transform;
        for (var i = 0;i < elements.Length;i++)
        {
            if (elements[i].name == cellRefElement)
            {
                element = elements[i];
                parent = objects[i].transform;
                break;
            }
        }
        bool side = false;
        for (var i = 0; i < cellCount; i++)
        {
            Transform openCellTransform;
            if (openCells.Count > i && openCells[i] != null)
            {
                openCellTransform = openCells[i];
            }
            else
            {
                var go = Instantiate(openCell.obj) as BabyCell;
                // New open cells get a placeholder setup, with 4 and a null key, which the data
                // step below replaces when the data lists cover this index.
                go.Init(4, side, null);
                openCellTransform = go.gameObject.transform;
                openCellTransform.parent = parent;
                openCellTransform.MoveToLayer(parent);
                openCells.Add(openCellTransform);
                // Side alternates between successive new cells only when distributeCells is set;
                // otherwise all new cells share one side.
                side ^= distributeCells;
            }
            if (cellColours != null && cellFlags != null && cellKeys != null
                && cellColours.Count > i && cellFlags.Count > i && cellKeys.Count > i)
            {
                openCellTransform.GetComponent<BabyCell>().Init(cellColours[i] - 1, cellFlags[i], cellKeys[i]);
                if (openCellTransform.GetComponent<BabyCell>().cellType == BabyCell.CellType.Conti)
                {
                    // Conti cells need cellPatients to be set and to have an entry at this index.
                    openCellTransform.GetComponent<BabyCellConti>().SetPatientCount(this.cellPatients[i]);
                }
            }
            var openPreset = openCell.Lerp(time);
            var refPreset = element.Lerp(time);
            var ringRadius = openPreset.radius + refPreset.radius + radius;
            var groundLevel = openPreset.ground;
            // Unlike UpdateCells, the dish margin here is converted at the open-cell ring radius.
            var dishStep = ArcLengthToAngle(refPreset.padding + refPreset.hooksWidth, ringRadius);
            var localStep = ArcLengthToAngle(cell.Lerp(time).padding, ringRadius);
            var delta = (curAngle - (dishStep + localStep) * 2f) / cellCount;
            // Places the cell at the middle of slot i. Example: a 48° arc with 4° margins and 4
            // cells gives 10° slots, so cell 0 sits at 9° and cell 1 at 19°.
            delta = delta * 0.5f + (delta * i) + dishStep + localStep;
            openCellTransform.localRotation = Quaternion.Euler(0f, delta, 0f);
            var pos = openCellTransform.localRotation * Vector3.right * ringRadius;
            pos.y = groundLevel;
            openCellTransform.localPosition = pos;
            // Open cells grow from zero at closed to full size at time 1.
            openCellTransform.localScale = Vector3.one * Mathf.Clamp01(time);
        }
    }

    private void UpdateLabel()
    {
        if (label == null) { return; }
        var t = label.transform;
        var pos = Vector2.Lerp(labelClosePos, labelOpenPos, time);
        var angle = Mathf.Lerp(labelCloseAngle, labelOpenAngle, time);
        // The label sits at the middle of the current arc, pos.x beyond the dish radius and at
        // height pos.y.
        var vec = Quaternion.Euler(0f, curAngle * 0.5f, 0f) * Vector3.right * (pos.x + radius);
        vec.y = pos.y;
        // The yaw is turned 90° from the arc's middle direction, and the tilt is blended between
        // the close and open angles.
        t.localRotation = Quaternion.Euler(angle, curAngle * 0.5f - 90f, 0f);
        t.localPosition = vec;
        if (labelObj == null)
        {
            return;
        }
        t = labelObj;
        pos = Vector2.Lerp(labelObjClosePos, labelObjOpenPos, time);
        vec = Quaternion.Euler(0f, curAngle * 0.5f, 0f) * Vector3.right * (pos.x + radius);
        vec.y = pos.y;
        t.localRotation = Quaternion.Euler(0f, curAngle * 0.5f, 0f);
        t.localPosition = vec;
        // The label object shows only when time is exactly 0 or below; at any opening its scale
        // drops to zero, and when shown its scale follows InquisitionMaster.Instance.time.
        t.localScale = Vector3.one * (time > 0f ? 0f : 1f) * InquisitionMaster.Instance.time;
    }

    private void UpdateColl()
    {
        if(meshCollider == null) { return; }
        if(collMesh == null)
        {
            collMesh = new Mesh();
            // The mesh is assigned once; later rebuilds refill it through the ref parameter.
            meshCollider.sharedMesh = collMesh;
        }
        // The collider stays disabled from time 0.99 upward, so clicks register only while the
        // dish is not nearly fully open.
        meshCollider.enabled = false;
        if (time < 0.99f)
        {
            // A minimum of 0.001° keeps the ring from being built with a zero span.
            MeshTools.Tor(Mathf.Max(0.001f, curAngle), radius, collWidth, collHeight, collSegments, ref collMesh);
            meshCollider.enabled = true;
        }
    }

    private void UpdateGroupColor(int colour)
    {
        // Only a colour set through SetGroupColor is applied, reading dishMaterials at colour - 1.
        if(colour == -1) { return; }
        Transform obj = objects[0].transform;
        for (var i = 0; i < elements.Length; i++)
        {
            if (elements[i].name == cellColorElement)
            {
                obj = objects[i].transform;
                break;
            }
        }
        obj.GetComponent<Renderer>().material = dishMaterials[colour - 1];
        var transforms = obj.GetComponentsInChildren<Transform>();
        for (var i = 0; i < transforms.Length; i++)
        {
            // If a hook is not found, obj still points at the previous object, and that object
            // simply receives the same material again.
            if (transforms[i].name == "hook_" + 0)
            {
                obj = transforms[i];
                break;
            }
        }
        obj.GetComponent<Renderer>().material = dishMaterials[colour - 1];
        for (var i = 0; i < transforms.Length; i++)
        {
            if (transforms[i].name == "hook_" + 1)
            {
                obj = transforms[i];
                break;
            }
        }
        obj.GetComponent<Renderer>().material = dishMaterials[colour - 1];
    }

    private void UpdateClusterColor()
    {
        if (this.clusterColor == evvoLin.Platform.Entity.Color.None) { return; }
        Transform clusterTransform = null;
        for (int i = 0; i < elements.Length; i++)
        {
            if (elements[i].name == this.cellClusterElement)
            {
                clusterTransform = objects[i].transform;
                break;
            }
        }
        if(clusterTransform == null) { return; }
        MeshRenderer meshRenderer = clusterTransform.GetComponent<MeshRenderer>();
        if (meshRenderer == null) { return; }
        Material[] shared = meshRenderer.sharedMaterials;
        // Only the second material slot is recoloured; a renderer with fewer slots or a null
        // second slot is skipped.
        Material material = shared.ElementAtOrDefault(1);
        if (material == null) { return; }
        // The copy is put back whenever the renderer's slot holds something else, for example
        // after UpdateElements reassigned the element materials.
        if (material != clusterMaterial)
        {
            if (clusterMaterial == null) { clusterMaterial = new Material(material); }
            shared[1] = clusterMaterial;
            meshRenderer.sharedMaterials = shared;
        }
        // The colour is applied on every rebuild, so SetClusterColor takes effect at the next
        // redraw.
        clusterMaterial.color = StaticHelpers.GetColorFromEnum(this.clusterColor);
    }
}
}
