/*
 * Drives a ring of sector objects and an arc of clickable lpu markers on a dish, and animates the
 * ring through a chain of phases when a sector is chosen. SetStructure builds the sectors and the
 * lpu arc. SetData must follow it, because it fills the sectors by index and lays them out at
 * their default angles. The click handlers registered with InputMaster, and OnCurrentLpuChanged,
 * only set target fields such as newSectorSelect and isLpuClicked. Update then moves the ring
 * frame by frame through select, collapse-scale, collapse-rotate and open, each gated by a request
 * flag and a matching Complete flag. Angles are local Y rotations in degrees: the lpu arc is
 * centred near 90° and a selected sector is turned to 270°.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;

namespace ZALNELIX
{
  public class DishMaster : MonoBehaviour
  {
    /// <summary>
    /// Set by Init; SelectSector goes through it to reach OnCurrentLpuChanged.
    /// </summary>
    public static DishMaster Instance;
    /// <summary>
    /// Must be assigned before any click reaches OnEmptyClick, OnClosedLpuClick or OnLpuClick,
    /// because they invoke it directly.
    /// </summary>
    public ClickedRaisedHandler ClickRaisedEvent;
    /// <summary>
    /// Its BoxCollider is the empty-space click target that Init registers and OnDestroy removes.
    /// </summary>
    public FastBlur BlurController;

    /// <summary>
    /// Index the animation currently works on. It is -1 while a new choice waits to be committed by
    /// Update.
    /// </summary>
    public int sectorSelect = 0;
    /// <summary>
    /// Requested sector index. Update copies it into sectorSelect only after the open,
    /// collapse-scale and collapse-rotate effects have all unwound.
    /// </summary>
    public int newSectorSelect = 0;
    public GameObject dishGO;
    public GameObject lpuForClone;
    public GameObject sectorForClone;
    /// <summary>
    /// Rebuilt by SetStructure with one entry per contingent, in order, so sectors[i] matches
    /// contingents[i] in SetData.
    /// </summary>
    public List<DishRolledSector2> sectors;
    /// <summary>
    /// Lines of every filled sector, collected by SetData; the lpu click handlers show or hide
    /// them.
    /// </summary>
    public List<SplineGPU> splines;
    /// <summary>
    /// Resting rotation of each sector, kept parallel to sectors; Update returns the sectors to
    /// these when nothing is selected.
    /// </summary>
    private List<Quaternion> defaultRotations;
    /// <summary>
    /// Shared cell width computed by SetData; non-selected sectors grow back to it when a collapse
    /// is undone.
    /// </summary>
    private float defaultCellWidth = 1f;

    /// <summary>
    /// Per-frame lerp factors for Update. Each frame they are either the matching *Orig rate times
    /// Time.deltaTime, or 1, which makes every Lerp land on its target at once.
    /// </summary>
    private float speedSelect = 2f;
    private float speedRotate = 4f;
    private float speedRoll = 2f;
    private float speedRollOut = 2f;
    private float speedScale = 4f;

    /// <summary>
    /// Base rates per second; Init copies the current working values into most of them.
    /// </summary>
    private float speedSelectOrig = 2f;
    private float speedRotateOrig = 4f;
    private float speedRollOrig = 2f;
    private float speedRollOutOrig = 2f;
    private float speedScaleOrig = 4f;

    /// <summary>
    /// Phase requests that Update sets or clears each frame before driving the sectors toward the
    /// matching state.
    /// </summary>
    public bool isSelect = false;
    public bool isCollapseScale = false;
    public bool isCollapseRotate = false;
    public bool isOpen = false;

    /// <summary>
    /// Progress flags. Going forward, a flag turns true when its phase reaches its goal. When the
    /// collapse and open phases are undone, their flags turn false once the reverse motion ends, so
    /// three false flags mean the dish has unwound. Inside each loop the flag is overwritten per
    /// sector, so the last sector checked decides its value.
    /// </summary>
    public bool isSelectComplete = false;
    public bool isCollapseScaleComplete = false;
    public bool isCollapseRotateComplete = false;
    public bool isOpenComplete = false;

    /// <summary>
    /// ComputeLeftRightArea sets these to the farthest sector on each side of the selection;
    /// SetStructure, SetData and OnLpuClick reset them to 0 and the last index.
    /// </summary>
    public int leftSectorIndex;
    public int rightSectorIndex;

    public Event RootEvent { get; set; }

    public Event OtherLpuClickEvent { get; set; }

    public string SelectedSectorId { get; internal set; }

    public bool isActive;
    public bool isActiveInOverlord;

    /// <summary>
    /// Set by SetData. It keeps all speeds at 1 so the new layout snaps into place, and is cleared
    /// once a selected sector has finished opening.
    /// </summary>
    public bool hasNewData = true;
    public bool hasDataStructure;

    public Transform blobshadow;
    public float shadowScale=0.272f;

    public Transform lineIn;

    public Transform lineOut;
    public float lineOutScale=1.066f;

    public MeshFilter backMeshFilter;
    public Mesh backMesh;
    public float backRadius=0.5f;
    public float backWidth=0.1f;
    public float backHeight=0.1f;

    private GameObject lpuAreaGO;
    private List<DishLpu> lpuGOs;

    /// <summary>
    /// Unity layer given to every sector and lpu object created here.
    /// </summary>
    public static int layerNum = 13;

    /// <summary>
    /// Lets other code raise an event through the same handler; the call is skipped when no handler
    /// is attached.
    /// </summary>
    public void ClickRaised(Event evt)
    {
      if (ClickRaisedEvent != null)
      {
        ClickRaisedEvent(evt);
      }
    }

    /// <summary>
    /// Total angle in degrees taken by the lpu arc. CreateLpuArea recomputes it, and AddOtherLpu
    /// and DeleteOtherLpu change it.
    /// </summary>
    private float lpuAreaWidth;
    /// <summary>
    /// Angle per lpu at the base offset; lpuWidthByOffset scales it down as the dish grows.
    /// </summary>
    private float lpuWidth = 8f;
    public float lpuOffset = 0.8856f;

    /// <summary>
    /// Largest sector cell count the dish holds without growing. Each cell beyond it adds
    /// fixDishSize to oversizeRadius and fixCellOffset to oversizeCellPad.
    /// </summary>
    private int baseCellCount = 20;
    public float oversizeRadius;
    public float oversizeCellPad;
    public float fixCellOffset;
    public float fixDishSize;

    /// <summary>
    /// Set by OnLpuClick. Update treats it like a change of selection, collapses the open sector,
    /// and clears the flag once the select rotation is back at rest.
    /// </summary>
    public bool isLpuClicked = false;

    /// <summary>
    /// Spline collider of the last lpu clicked in OnClosedLpuClick; a second click on the same
    /// collider restores all lines.
    /// </summary>
    public Collider lpuCollider;

    /// <summary>
    /// Must run before SetStructure, because it creates the sectors and defaultRotations lists. It
    /// also registers OnEmptyClick on the blur controller's box collider.
    /// </summary>
    public void Init()
    {
      sectors = new List<DishRolledSector2>();
      defaultRotations = new List<Quaternion>();
      Instance = this;

      // Keeps the inspector-set rates as the per-second base before Update starts overwriting the
      // working fields.
      speedRotateOrig = speedRotate;
      speedRollOrig = speedRoll;
      speedRollOutOrig = speedRollOut;
      speedScaleOrig = speedScale;

      InputMaster.Instance.AddPointClickEventHandler(BlurController.gameObject.GetComponent<BoxCollider>(), OnEmptyClick);
    }

    private void Update()
    {
      isActiveInOverlord = true;
      if (isActive && !isActiveInOverlord)
      {
        isActive = false;
      }

      // When active with settled data, the ring animates at frame-rate-independent rates;
      // otherwise a factor of 1 makes each Lerp reach its target in one frame.
      if (isActive && !hasNewData)
      {
        speedSelect = speedSelectOrig * Time.deltaTime;
        speedRotate = speedRotateOrig * Time.deltaTime;
        speedRoll = speedRollOrig * Time.deltaTime;
        speedRollOut = speedRollOutOrig * Time.deltaTime;
        speedScale = speedScaleOrig * Time.deltaTime;
      }
      else if (!isActive || hasNewData)
      {
        speedSelect = 1f;
        speedRotate = 1f;
        speedRoll = 1f;
        speedRollOut = 1f;
        speedScale = 1f;
      }

      // Nothing can be animated until SetStructure has created the lpu area.
      if (!lpuAreaGO) return;

      // A new selection or an lpu click first drops every phase request. The new sector is
      // committed only in a later frame, after the open, collapse-scale and collapse-rotate
      // effects have been undone.
      if (sectorSelect != newSectorSelect || isLpuClicked)
      {
        isOpen = false;
        isCollapseRotate = false;
        isCollapseScale = false;

        if (isOpenComplete == false && isCollapseScaleComplete == false && isCollapseRotateComplete == false)
        {
          // An lpu click only returns the ring to rest; isLpuClicked is cleared once the select
          // rotation is back at its default angles.
          if (isLpuClicked)
          {
            isSelect = false;
            isCollapseRotate = false;
            isCollapseScale = false;
            isOpen = false;

            if (!isSelectComplete)
            {
              isLpuClicked = false;
            }
          }
          else if (sectors[newSectorSelect].cellCount > 0)
          {
            // The target has cells, so the camera aligns to the sector and the select phase
            // starts.
            DishCamera.alignMode = DishCamera.AlignMode.Sector;
            sectorSelect = newSectorSelect;
            isSelect = true;
          }
          else
          {
            // An empty sector is committed without the select phase; every sector shows its lines
            // and hides its marks instead.
            DishCamera.alignMode = DishCamera.AlignMode.Lpu;

            sectorSelect = newSectorSelect;
            isSelect = false;

            for (int i = 0; i < sectors.Count; i++)
            {
              sectors[i].ShowLines();
              sectors[i].HideMarks();
            }
          }
        }
      }
      else if (sectors[newSectorSelect].cellCount > 0)
      {
        // Once the choice is committed and stable, all three later phases are requested every
        // frame; they still wait for isSelectComplete further down.
        if (isSelectComplete == false && isSelect)
        {
          DishCamera.alignMode = DishCamera.AlignMode.Sector;
        }

        isCollapseScale = true;
        isCollapseRotate = true;
        isOpen = true;
      }

      if (isSelect)
      {
        // sectorSelect can be -1 after OnCurrentLpuChanged, hence the range check before indexing.
        if (sectorSelect >= 0 && sectorSelect < sectors.Count)
        {
          if (isSelectComplete == false)
          {
            for (int i = 0; i < sectors.Count; i++)
            {
              sectors[i].HideLines();
              sectors[i].HideMarks();
            }

            sectors[sectorSelect].ShowLines();
          }

          // Marks appear only after the open phase finishes, and the new-data snapping also stops
          // then.
          if (isOpenComplete == true)
          {
            sectors[sectorSelect].ShowMarks(false);

            if (hasNewData) hasNewData = false;
          }
        }
      }

      if (!isOpen && sectorSelect >= 0 && sectorSelect < sectors.Count)
      {
        sectors[sectorSelect].HideMarks();
      }

      if (isSelect)
      {
        // aOffset is the turn that would bring the selected sector to 270°, and it is applied to
        // every sector so the ring turns as a whole. Example: with the selected sector at 200° the
        // offset is 70°, so a sector at 100° aims for 170°. It is recomputed each frame from the
        // current angles, so the target follows the lerp until the sectors are within 3°.
        float aOffset = 0f;
        if (sectorSelect >= 0 && sectorSelect < sectors.Count)
        {
          aOffset = Mathf.DeltaAngle(sectors[sectorSelect].transform.localRotation.eulerAngles.y, 270f);
        }

        for (int i = 0; i < sectors.Count; i++)
        {
          var angle = sectors[i].transform.localRotation.eulerAngles.y;
          var quater = Quaternion.Euler(0f, angle + aOffset, 0f);

          sectors[i].transform.localRotation = Quaternion.Lerp(sectors[i].transform.localRotation, quater, speedSelect);

          if (Quaternion.Angle(sectors[i].transform.localRotation, quater) < 3f)
          {
            isSelectComplete = true;
          }
          else
          {
            isSelectComplete = false;
          }
        }
      }
      else
      {
        // With no selection the ring returns to defaultRotations. Here isSelectComplete ends false
        // when a sector is within 3° of rest, which is what the lpu-click branch waits for before
        // clearing isLpuClicked.
        for (int i = 0; i < sectors.Count; i++)
        {
          isSelectComplete = true;

          sectors[i].transform.localRotation = Quaternion.Lerp(sectors[i].transform.localRotation, defaultRotations[i], speedSelect);

          if (Quaternion.Angle(sectors[i].transform.localRotation, defaultRotations[i]) < 3f)
          {
            isSelectComplete = false;
          }

          // Each sector that has reached rest has its collider switched off and on again.
          if(!isSelectComplete)
          {
            sectors[i].DisableCollider();
            sectors[i].EnableCollider();
          }
        }
      }

      // The later phases run only after the ring has finished turning. While inactive, a chosen
      // sector with cells is marked fully rolled out at once; the clamp keeps the index valid.
      if (!isSelectComplete)
      {
        if (!isActive && isSelect && sectors[Mathf.Clamp(newSectorSelect, 0, sectors.Count - 1)].cellCount > 0)
        {
          sectors[Mathf.Clamp(newSectorSelect, 0, sectors.Count - 1)].slideRoll = 1f;
        }
        return;
      }

      // Colliders stay off while widths shrink and are switched back on when the open phase
      // completes.
      if (isCollapseScale)
      {
        for (int i = 0; i < sectors.Count; i++)
        {
          sectors[i].DisableCollider();
        }

        List<int> leftArea;
        List<int> rightArea;
        float minCellWidth;
        // minCellWidth lets the sectors on both sides fit into what is left of the circle; the
        // selected sector keeps its own width.
        ComputeLeftRightArea(out leftArea, out rightArea, out minCellWidth);

        for (int i = 0; i < sectors.Count; i++)
        {
          if (i != sectorSelect)
          {
            sectors[i].SetCellWidth(Mathf.Lerp(sectors[i].GetCellWidth(), minCellWidth, speedScale));
          }

          if (Mathf.Abs(sectors[i].GetCellWidth() - minCellWidth) < 0.01f)
          {
            isCollapseScaleComplete = true;
          }
          else
          {
            isCollapseScaleComplete = false;
          }
        }
      }
      else
      {
        //Раскрыть свойство - получить целевую ширину
        for (int i = 0; i < sectors.Count; i++)
        {
          // For the undo, non-selected sectors grow back to defaultCellWidth, and the flag turns
          // false once the last checked sector is within 0.01 of it.
          if (i != sectorSelect)
          {
            sectors[i].SetCellWidth(Mathf.Lerp(sectors[i].GetCellWidth(), defaultCellWidth, speedScale));
          }

          if (Mathf.Abs(sectors[i].GetCellWidth() - defaultCellWidth) < 0.01f)
          {
            isCollapseScaleComplete = false;
          }
          else
          {
            isCollapseScaleComplete = true;
          }
        }
      }

      if (isCollapseRotate)
      {
        List<int> leftArea;
        List<int> rightArea;
        float minCellWidth;
        // The groups are recomputed each frame by the same rules as the scale phase, so the two
        // phases agree on which sectors sit on which side.
        ComputeLeftRightArea(out leftArea, out rightArea, out minCellWidth);

        // After reversing, the right group starts with the sector farthest from the selection,
        // which matches the order it is laid out in below.
        rightArea.Reverse();

        //Высчитывается размер круга, от которого идёт сжатие по углу
        float OverallRollOutAngle = sectors[sectorSelect].GetOverallRollOutAngle();
        // Angle left for the two groups after the lpu arc and the full roll-out angle of the
        // selected sector are removed.
        float allArea = 360f - lpuAreaWidth - OverallRollOutAngle;

        //Сжатие по углу без учета гандикапа (пустых угловых интервалов при сжатии)
        float midSumL = 0f;

        for (int i = 0; i < leftArea.Count; i++)
        {
          midSumL += sectors[leftArea[i]].GetOverallAngle(minCellWidth);
        }

        // Leftover gap per side: half the free angle minus the group's span at minCellWidth.
        // Adding this gap next to the lpu arc makes each group end flush against the selected
        // sector.
        midSumL = allArea / 2f - midSumL;

        float midSumR = 0f;

        for (int i = 0; i < rightArea.Count; i++)
        {
          midSumR += sectors[rightArea[i]].GetOverallAngle(minCellWidth);
        }

        midSumR = allArea / 2f - midSumR;

        //Выставление секторов по окружности с учетом гандикапа (добавления пустых угловых интервалов при сжатии)
        //Левая часть
        float angle = 90f + lpuAreaWidth / 2f + midSumL;

        // The left group is placed from the lpu arc toward the selected sector, each sector
        // centred on its own half-span. Example: with lpuAreaWidth 40, a roll-out angle of 100 and
        // a left span of 80, allArea is 220 and midSumL is 30. The first sector starts at 140 and
        // the group ends at 220, where the selected sector (270 ± 50) begins.
        for (int i = 0; i < leftArea.Count; i++)
        {
          float halfAngle = sectors[leftArea[i]].GetOverallAngle() * 0.5f;
          angle += halfAngle;

          sectors[leftArea[i]].transform.localRotation = Quaternion.Lerp(sectors[leftArea[i]].transform.localRotation,
            Quaternion.Euler(0f, angle, 0f), speedRotate);

          angle += halfAngle;

          if (Mathf.DeltaAngle(sectors[leftArea[i]].transform.localRotation.eulerAngles.y, angle) < 1f)
          {
            isCollapseRotateComplete = true;
          }
          else
          {
            isCollapseRotateComplete = false;
          }
        }

        //Правая часть
        angle = 90f - lpuAreaWidth / 2f - midSumR;

        // The right group is placed with decreasing angles. With the same numbers it runs from 40
        // down to -40, which is 320°, the other edge of the selected sector.
        for (int i = 0; i < rightArea.Count; i++)
        {
          float halfAngle = sectors[rightArea[i]].GetOverallAngle() * 0.5f;
          angle -= halfAngle;

          sectors[rightArea[i]].transform.localRotation = Quaternion.Lerp(sectors[rightArea[i]].transform.localRotation,
            Quaternion.Euler(0f, angle, 0f), speedRotate);

          angle -= halfAngle;

          if (Mathf.DeltaAngle(sectors[rightArea[i]].transform.localRotation.eulerAngles.y, angle) < 1f)
          {
            isCollapseRotateComplete = true;
          }
          else
          {
            isCollapseRotateComplete = false;
          }
        }
      }
      else
      {
        // Undoing the rotation returns the other sectors to their default layout, shifted by how
        // far the selected sector now sits from its own default, so the selected sector itself
        // does not move. The clamps keep indices valid when sectorSelect is -1.
        float offset = Mathf.DeltaAngle(sectors[Mathf.Clamp(sectorSelect, 0, sectors.Count - 1)].transform.localRotation.eulerAngles.y, defaultRotations[Mathf.Clamp(sectorSelect, 0, defaultRotations.Count - 1)].eulerAngles.y);

        for (int i = 0; i < sectors.Count; i++)
        {
          if (i != sectorSelect)
          {
            Vector3 euler = defaultRotations[i].eulerAngles;
            // The target works out to this sector's default angle minus the selected sector's
            // default angle, plus the selected sector's current angle.
            euler.y -= offset;

            sectors[i].transform.localRotation = Quaternion.Lerp(sectors[i].transform.localRotation, Quaternion.Euler(euler), speedRotate);

            if (Quaternion.Angle(sectors[i].transform.localRotation, Quaternion.Euler(euler)) < 1f)
            {
              isCollapseRotateComplete = false;
            }
            else
            {
              isCollapseRotateComplete = true;
            }
          }
        }
      }

      if (isOpen)
      {
        // The selected sector rolls out while every other sector rolls in.
        sectors[sectorSelect].slideRoll = Mathf.Lerp(sectors[sectorSelect].slideRoll, 1f, speedRoll);

        for (int i = 0; i < sectors.Count; i++)
        {
          if (i != sectorSelect)
          {
            sectors[i].slideRoll = Mathf.Lerp(sectors[i].slideRoll, 0f, speedRoll);
          }
        }

        // A slideRoll within 0.05 of 1 counts as open, and the colliders disabled by the collapse
        // phase are restored here.
        if (Mathf.Abs(sectors[sectorSelect].slideRoll - 1f) < 0.05f)
        {
          isOpenComplete = true;
          
          for (int i = 0; i < sectors.Count; i++)
          {
            sectors[i].EnableCollider();
          }          
        }
        else
        {
          isOpenComplete = false;
        }
      }
      else
      {
        // The previously selected sector rolls in, and isOpenComplete drops to false only when its
        // slideRoll is near 0.
        if (sectorSelect != -1 && sectorSelect < sectors.Count)
        {
          sectors[sectorSelect].slideRoll = Mathf.Lerp(sectors[sectorSelect].slideRoll, 0f, speedRollOut);

          if (Mathf.Abs(sectors[sectorSelect].slideRoll) < 0.05f)
          {
            isOpenComplete = false;
          }
          else
          {
            isOpenComplete = true;
          }
        }
      }
    }

    /// <summary>
    /// Unregisters the handler added in Init; the call is skipped when InputMaster.Instance is
    /// null.
    /// </summary>
    void OnDestroy()
    {
      if (InputMaster.Instance != null)
      {
        InputMaster.Instance.RemovePointClickHandler(BlurController.gameObject.GetComponent<BoxCollider>());
      }
    }

    /// <summary>
    /// Rebuilds from scratch the sectors in contingent order, the lpu arc, and the sizes of the
    /// back ring, lines and shadow. SetData must follow, since the new sectors start empty. It
    /// returns at once if either list is null.
    /// </summary>
    public void SetStructure(List<DishContingent> contingents, List<evvoLin.Platform.Entity.DishLpu> lpus)
    {
      if (contingents == null || lpus == null) return;
      DishLpu.EnableLpuCollider();

      isSelect = false;
      isCollapseScale = false;
      isCollapseRotate = false;
      isOpen = false;

      isSelectComplete = false;
      isCollapseScaleComplete = false;
      isCollapseRotateComplete = false;
      isOpenComplete = false;

      leftSectorIndex = 0;
      rightSectorIndex = contingents.Count - 1;

      // The previous sector objects are destroyed immediately, so none of them survive into the
      // new layout.
      while (sectors.Count > 0)
      {
        DestroyImmediate(sectors[0].gameObject);
        sectors.RemoveAt(0);
      }
      sectors = new List<DishRolledSector2>();

      defaultRotations.Clear();
      // Sectors are laid out starting at the edge of the lpu arc, each rotated to the centre of
      // its own span.
      float angle = 90f + lpuAreaWidth * .5f;

      var maxCellCount = 0;

      for (int i = 0; i < contingents.Count; i++)
      {
        DishContingent contingent = contingents[i];

        // The largest region count across contingents decides how much the dish grows.
        if (contingent.DishRegion.Count > maxCellCount)
          maxCellCount = contingent.DishRegion.Count;

        GameObject sectorGO = (GameObject)Instantiate(sectorForClone);
        sectorGO.layer = layerNum;

        Transform sectorTR = sectorGO.transform;
        sectorTR.parent = dishGO.transform;
        sectorTR.MoveToLayer(dishGO);

        sectorTR.localPosition = Vector3.zero;
        sectorTR.localScale = Vector3.one;

        DishRolledSector2 drs = sectorGO.GetComponent<DishRolledSector2>();
        drs.Init();
        drs.evt = contingent.Event;
        drs.text = contingent.Name;
        drs.index = i;
        drs.id = contingent.ID;

        float halfAngle = drs.GetOverallAngle() * .5f;
        angle += halfAngle;

        sectorTR.localRotation = Quaternion.Euler(0f, angle, 0f);

        defaultRotations.Add(sectorTR.localRotation);

        angle += halfAngle;

        sectors.Add(drs);
      }
      // Growth beyond baseCellCount cells. Example: 26 cells in the largest contingent give 6 ×
      // fixDishSize extra radius, while 20 or fewer give 0. It is computed before CreateLpuArea
      // because the lpu positions use oversizeRadius.
      oversizeRadius = Mathf.Max(0, maxCellCount - baseCellCount) * fixDishSize;
      oversizeCellPad = Mathf.Max(0, maxCellCount - baseCellCount) * fixCellOffset;

      CreateLpuArea(lpus);

      // The mesh is created once and reused; MeshTools.Tor rewrites it on each rebuild with the
      // enlarged radius.
      if (backMesh == null)
      {
        backMesh = new Mesh();
        backMeshFilter.sharedMesh = backMesh;
      }

      MeshTools.Tor(360f, backRadius + oversizeRadius, backWidth, backHeight, 180, ref backMesh);

      lineIn.localScale = new Vector3(1f + oversizeRadius, 1f + oversizeRadius, 1f + oversizeRadius);

      // The outer line and the blob shadow grow by the same oversize, and the shadow stays at
      // shadowScale of the outer line.
      float scaleV = lineOutScale + oversizeRadius;

      lineOut.localScale = new Vector3(scaleV, scaleV, scaleV);
      blobshadow.localScale = new Vector3(scaleV * shadowScale, scaleV * shadowScale, scaleV * shadowScale);
    }

    /// <summary>
    /// Opens the sector whose id matches SelectedSectorId by passing that id to
    /// OnCurrentLpuChanged; nothing happens for an empty id or no match.
    /// </summary>
    public void SelectSector()
    {
      if (string.IsNullOrEmpty(SelectedSectorId))
      {
        return;
      }

      var sector = sectors.FirstOrDefault(sector1 => sector1.id.Equals(SelectedSectorId));

      if (sector != null)
      {
        Instance.OnCurrentLpuChanged(sector.id);
      }
    }

    /// <summary>
    /// Fills the sectors already created by SetStructure, with contingents[i] going to sectors[i],
    /// so contingents must not outnumber sectors. It resets all phases, sets hasNewData so the next
    /// frames snap, and recomputes the default cell width and rotations.
    /// </summary>
    public void SetData(List<DishContingent> contingents, List<evvoLin.Platform.Entity.DishLpu> lpus)
    {
      DishLpu.EnableLpuCollider();

      // The extra lpu is removed first, so the lpu arc width used below covers only the regular
      // lpus.
      DeleteOtherLpu();

      if (contingents == null) return;

      hasNewData = true;

      isSelect = false;
      isCollapseScale = false;
      isCollapseRotate = false;
      isOpen = false;

      isSelectComplete = false;
      isCollapseScaleComplete = false;
      isCollapseRotateComplete = false;
      isOpenComplete = false;

      leftSectorIndex = 0;
      rightSectorIndex = sectors.Count - 1;

      for (int i = 0; i < sectors.Count; i++)
      {
        sectors[i].ClearData();
        sectors[i].slideRoll = 0f;
      }

      defaultRotations.Clear();
      splines.Clear();

      for (int i = 0; i < contingents.Count; i++)
      {
        // Sectors with no regions keep their cleared state and add no splines.
        if (contingents[i].DishRegion.Count > 0)
        {
          sectors[i].SetData(contingents[i], lpuGOs);
          splines.AddRange(sectors[i].lines);
        }
      }

      // Each lpu receives its doctor count together with the largest count among all lpus.
      // Example: counts 5 and 20 pass 20 as the maximum to both.
      if (lpus.Count > 0)
      {
        int maxDoctors = 0;
        foreach (evvoLin.Platform.Entity.DishLpu lpu in lpus)
        {
          if (maxDoctors < lpu.Count)
          {
            maxDoctors = lpu.Count;
          }
        }

        foreach (evvoLin.Platform.Entity.DishLpu lpu in lpus)
        {
          DishLpu.SetDoctorCount(lpu.ID, lpu.Count, maxDoctors);
        }
      }

      // A single cell width fits every sector's cells into the circle minus the lpu arc.
      float areaForSector = 360f - lpuAreaWidth;

      List<int> contingentCount = new List<int>();
      List<int> sectorIndex = new List<int>();

      for (int i = 0; i < sectors.Count; i++)
      {
        contingentCount.Add(sectors[i].cellCount);
        sectorIndex.Add(i);
      }

      float cellWidth = DishRolledSector2.GetCellWidth(areaForSector, contingentCount, sectorIndex);
      defaultCellWidth = cellWidth;

      defaultRotations.Clear();
      // Sectors are laid out from the edge of the lpu arc, each centred in its roll-in span at the
      // default width, and these angles become their rest positions.
      float angle = 90f + lpuAreaWidth * .5f;

      for (int i = 0; i < sectors.Count; i++)
      {
        sectors[i].SetCellWidth(cellWidth);

        float halfAngle = sectors[i].GetRollInAngle(defaultCellWidth) * 0.5f;

        angle += halfAngle;

        sectors[i].transform.localRotation = Quaternion.Euler(0f, angle, 0f);

        defaultRotations.Add(Quaternion.Euler(0f, angle, 0f));

        angle += halfAngle;
      }
    }

    /// <summary>
    /// A click on empty space (the blur collider) raises RootEvent when one is set.
    /// </summary>
    public void OnEmptyClick(Collider col, InputMaster.PointerClickArgs args)
    {
      if (RootEvent != null)
      {
        ClickRaisedEvent(RootEvent);
      }
    }

    /// <summary>
    /// Handles a spline-collider click, and is ignored while a sector is selected or still turning.
    /// A first click on a collider highlights the splines ending at that lpu and raises its event.
    /// A second click on the same collider restores all lines and raises RootEvent.
    /// </summary>
    public void OnClosedLpuClick(Collider col, InputMaster.PointerClickArgs args)
    {
      if (isSelect || isSelectComplete)
      {
        return;
      }

      bool hasLpuSpline = false;
      if (lpuCollider != col)
      {
        lpuCollider = col;

        // A spline belongs to this lpu when its point2 is the collider's parent transform.
        foreach (SplineGPU spline in splines)
        {
          if (spline.point2 == col.transform.parent)
          {
            hasLpuSpline = true;
          }
        }

        if (hasLpuSpline)
        {
          foreach (SplineGPU spline in splines)
          {
            if (spline.point2 == col.transform.parent)
            {
              spline.ShowLine();
              spline.ShowMark(0.05f);
            }
            else
            {
              spline.HideLine();
              spline.HideMark();
            }
          }
        }
        else
        {
          // No spline leads to this lpu, so all of them are hidden.
          foreach (SplineGPU spline in splines)
          {
            spline.HideLine();
            spline.HideMark();
          }
        }

        // Regular lpus are found in mLpuClickEvent. The extra lpu has no entry there and is
        // recognised by mOtherLpuCollider instead.
        if (mLpuClickEvent.ContainsKey(col))
        {
          if (mLpuClickEvent[col] != null)
          {
            ClickRaisedEvent(mLpuClickEvent[col]);
          }
        }
        else if (mOtherLpuCollider == col && OtherLpuClickEvent != null)
        {
          ClickRaisedEvent(OtherLpuClickEvent);
        }
      }
      else
      {
        foreach (SplineGPU spline in splines)
        {
          spline.ShowLine();
          spline.HideMark();
        }

        lpuCollider = null;

        if (RootEvent != null)
        {
          ClickRaisedEvent(RootEvent);
        }
      }
    }

    /// <summary>
    /// Handles a click on an lpu body: it collapses any open sector through isLpuClicked and
    /// switches the camera to lpu alignment. Glows are switched off first, even when the click is
    /// then ignored because an opening has not finished.
    /// </summary>
    public void OnLpuClick(Collider col, InputMaster.PointerClickArgs args)
    {
      DishGlow[] glows = FindObjectsOfType(typeof(DishGlow)) as DishGlow[];
      foreach (DishGlow glow in glows)
      {
        glow.gameObject.SetActive(false);
      }

      if (isSelect && !isOpenComplete) return;

      foreach (SplineGPU spline in splines)
      {
        spline.ShowLine();
        spline.HideMark();
      }

      DishLpu.EnableSplineCollider();

      leftSectorIndex = 0;
      rightSectorIndex = sectors.Count - 1;

      isLpuClicked = true;
      DishCamera.isOncePush = true;

      DishCamera.isLpuClick = true;
      DishCamera.alignMode = DishCamera.AlignMode.Lpu;

      if (RootEvent != null)
      {
        ClickRaisedEvent(RootEvent);
      }
    }

    /// <summary>
    /// Requests the sector with the given id by setting newSectorSelect only; Update performs the
    /// change. An empty id, an unknown id or the already selected sector leaves the selection as it
    /// is.
    /// </summary>
    public void OnCurrentLpuChanged(string id)
    {
      if (isActiveInOverlord)
        isActive = true;

      if (id == string.Empty)
      {
        return;
      }

      if (sectors.Where((t, i) => i == sectorSelect).Any(t => t.id == id) && isSelect)
      {
        return;
      }

      DishLpu.EnableLpuCollider();

      foreach (SplineGPU lpu in splines)
      {
        lpu.HideMark();
      }

      for (var i = 0; i < sectors.Count; i++)
      {
        if (sectors[i].id == id)
        {

          // Setting -1 makes sectorSelect differ from newSectorSelect even when the same index is
          // requested again, so Update runs the selection path.
          if (isSelect == false)
          {
            sectorSelect = -1;
          }

          newSectorSelect = i;

          DishLpu.EnableLpuCollider();
          DishGlow[] glows = FindObjectsOfType(typeof(DishGlow)) as DishGlow[];

          foreach (DishGlow glow in glows)
          {
            glow.gameObject.SetActive(false);
          }
          
          break;
        }
      }
    }

    /// <summary>
    /// Builds the lpu arc with one clone per lpu, registers two click handlers on each, and turns
    /// the whole arc so it is centred on 90°. Earlier lpu objects and click mappings are discarded
    /// first.
    /// </summary>
    private void CreateLpuArea(List<evvoLin.Platform.Entity.DishLpu> lpus)
    {
      mLpuClickEvent.Clear();
      DestroyImmediate(lpuAreaGO);

      lpuGOs = new List<DishLpu>();

      lpuAreaGO = new GameObject("LpuArea");
      lpuAreaGO.layer = layerNum;

      lpuAreaGO.transform.parent = dishGO.transform;
      lpuAreaGO.SetParent(dishGO, true);
      lpuAreaGO.transform.localPosition = Vector3.zero;
      lpuAreaGO.transform.localScale = Vector3.one;

      lpuAreaWidth = 0;
      float oversizeLocal = oversizeRadius;
      // The angle per lpu shrinks as the radius grows, so angle times radius stays lpuWidth ×
      // lpuOffset. Example: lpuWidth 8 and lpuOffset 0.8856 give 8° with no oversize, and 4° when
      // oversizeRadius equals lpuOffset.
      float lpuWidthByOffset = lpuWidth * lpuOffset / (lpuOffset + oversizeLocal);

      //Добавление ЛПУ
      int lpusCount = lpus.Count;
      for (int i = 0; i < lpusCount; i++)
      {
        GameObject lpuGO = (GameObject)Instantiate(lpuForClone);
        lpuGO.layer = layerNum;

        lpuGO.transform.parent = lpuAreaGO.transform;
        lpuGO.MoveToLayer(lpuAreaGO);
        lpuGO.transform.localPosition = Vector3.zero;
        lpuGO.transform.localScale = Vector3.one;

        // Lpu i sits at slot count − 1 − i, so the first lpu gets the largest angle; the 0.67
        // share shifts every slot by the same amount.
        lpuGO.transform.localRotation = Quaternion.Euler(0f, lpuWidthByOffset * (lpusCount - 1 - i) + (lpuWidthByOffset) * 0.67f, 0f);
        Vector3 localPosLpu = lpuGO.transform.GetChild(0).localPosition;
        // The first child is pushed out to the current radius.
        localPosLpu.x = lpuOffset + oversizeLocal;
        lpuGO.transform.GetChild(0).localPosition = localPosLpu;

        lpuAreaWidth += lpuWidthByOffset;

        lpuGOs.Add(lpuGO.GetComponent<DishLpu>());

        InputMaster.Instance.AddPointClickEventHandler(lpuGO.GetComponent<DishLpu>().colliderLpu, OnLpuClick);
        InputMaster.Instance.AddPointClickEventHandler(lpuGO.GetComponent<DishLpu>().colliderSpline, OnClosedLpuClick);

        // OnClosedLpuClick looks up this event when the lpu's spline collider is clicked.
        mLpuClickEvent[lpuGO.GetComponent<DishLpu>().colliderSpline] = lpus[i].Event;

        lpuGO.GetComponent<DishLpu>().lpuKey = lpus[i].ID;
        string lpuName = lpus[i].Name;

        // A line break goes before the last "№" sign when that sign is not the first character,
        // which splits the name over two lines.
        var pos = lpuName.LastIndexOf("№", StringComparison.Ordinal);
        if (pos > 0)
        {
          lpuName = lpuName.Insert(pos, Environment.NewLine);
        }

        TextMesh[] tm = lpuGO.GetComponentsInChildren<TextMesh>();
        foreach (TextMesh t in tm)
        {
          t.text = lpuName;
        }
      }

      // Turning the arc by 90 minus half its width centres it on 90°, opposite the 270° position
      // of a selected sector.
      lpuAreaGO.transform.localRotation = Quaternion.Euler(0f, 90f - lpuAreaWidth * .5f, 0f);
    }

    /// <summary>
    /// Adds one extra lpu after the regular ones and returns the transform of its first child.
    /// Repeated calls return the same transform until DeleteOtherLpu runs. CreateLpuArea must have
    /// run first, since this uses lpuAreaGO and lpuGOs.
    /// </summary>
    public Transform AddOtherLpu()
    {
      if (otherLpu != null) return otherLpu;

      float oversizeLocal = oversizeRadius;
      float lpuWidthByOffset = lpuWidth * lpuOffset / (lpuOffset + oversizeLocal);

      //Добавление ЛПУ
      GameObject lpuGO = (GameObject)Instantiate(lpuForClone);
      lpuGO.layer = layerNum;

      lpuGO.transform.parent = lpuAreaGO.transform;
      lpuGO.MoveToLayer(lpuAreaGO);
      lpuGO.transform.localPosition = Vector3.zero;
      // lpuGOs.Count is one past the highest slot used by CreateLpuArea, so this is the next free
      // slot.
      lpuGO.transform.localRotation = Quaternion.Euler(0f, lpuWidthByOffset * (lpuGOs.Count) + (lpuWidthByOffset) * 0.67f, 0f);
      lpuGO.transform.localScale = Vector3.one;
      Vector3 localPosLpu = lpuGO.transform.GetChild(0).localPosition;
      localPosLpu.x = lpuOffset + oversizeLocal;
      lpuGO.transform.GetChild(0).localPosition = localPosLpu;

      lpuAreaWidth += lpuWidthByOffset;

      GameObject prefabInCapsule = lpuGO.transform.GetChild(0).gameObject;

      lpuGOs.Add(lpuGO.GetComponent<DishLpu>());
      InputMaster.Instance.AddPointClickEventHandler(lpuGO.GetComponent<DishLpu>().colliderLpu, OnLpuClick);
      InputMaster.Instance.AddPointClickEventHandler(lpuGO.GetComponent<DishLpu>().colliderSpline, OnClosedLpuClick);

      // Clicks on this collider raise OtherLpuClickEvent; the lpu gets no lpuKey and a fixed
      // label.
      mOtherLpuCollider = lpuGO.GetComponent<DishLpu>().colliderSpline;
      lpuGO.GetComponent<DishLpu>().lpuKey = null;
      TextMesh[] tm = lpuGO.GetComponentsInChildren<TextMesh>();
      foreach (TextMesh t in tm)
      {
        t.text = "Другие" + System.Environment.NewLine + "МУ";
        t.color = new Color(0.5f, 1f, 1f);
      }

      // Re-centres the arc to include the added width.
      lpuAreaGO.transform.localRotation = Quaternion.Euler(0f, 90f - lpuAreaWidth * .5f, 0f);

      otherLpu = prefabInCapsule.transform;
      return otherLpu;
    }

    private Transform otherLpu = null;
    private Collider mOtherLpuCollider = null;
    private Dictionary<Collider, Event> mLpuClickEvent = new Dictionary<Collider, Event>();

    /// <summary>
    /// Removes the extra lpu added by AddOtherLpu, relying on it being the last entry in lpuGOs,
    /// and re-centres the arc.
    /// </summary>
    public void DeleteOtherLpu()
    {
      if (otherLpu == null) return;

      DestroyImmediate(lpuGOs[lpuGOs.Count - 1].gameObject);
      lpuGOs.RemoveAt(lpuGOs.Count - 1);

      otherLpu = null;
      float lpuWidthByOffset = lpuWidth * lpuOffset / (lpuOffset + oversizeRadius);

      lpuAreaWidth -= lpuWidthByOffset;

      lpuAreaGO.transform.localRotation = Quaternion.Euler(0f, 90f - lpuAreaWidth * .5f, 0f);
    }

    /// <summary>
    /// Splits the other sectors into two groups around sectorSelect, balanced by cell count, with
    /// empty sectors weighing 1. Each round gives the next neighbour to the lighter side. After
    /// sectors.Count − 1 rounds every other sector is in exactly one group. It then finds one cell
    /// width both groups can use within half of the free angle.
    /// </summary>
    private void ComputeLeftRightArea(out List<int> leftArea, out List<int> rightArea, out float cellWidth)
    {
      //Высчитывается размер круга, от которого идёт сжатие по углу
      float OverallRollOutAngle = sectors[sectorSelect].GetOverallRollOutAngle();
      float allArea = 360f - lpuAreaWidth - OverallRollOutAngle;

      //Сжатие по углу без учета гандикапа (пустых угловых интервалов при сжатии)
      //Вычисление целевой ширины окружностей
      List<int> contingentsL = new List<int>();
      List<int> contingentsR = new List<int>();

      int totalCellCountL = 0;
      int totalCellCountR = 0;

      int leftIndex = 0;
      int rightIndex = 0;

      // Example: select 0 of four sectors, where sectors 1 to 3 have 3, 2 and 5 cells. Round 1 is
      // a tie, so sector 1 goes above (total 3). In round 2, sector 3, wrapped from -1, goes below
      // (total 5). In round 3, sector 2 goes above (total 5). The result is below [3] and above
      // [1, 2]. contingentsR and totalCellCountL hold the below side, contingentsL and
      // totalCellCountR the above side.
      for (int i = 0; i < sectors.Count - 1; i++)
      {
        if (totalCellCountR > totalCellCountL)
        {
          var index = Wrap(sectorSelect - 1 - leftIndex, 0, sectors.Count - 1);
          contingentsR.Add(index);

          totalCellCountL += Mathf.Max(1, sectors[index].cellCount);
          leftIndex++;
        }
        else
        {
          var index = Wrap(sectorSelect + 1 + rightIndex, 0, sectors.Count - 1);
          contingentsL.Add(index);

          totalCellCountR += Mathf.Max(1, sectors[index].cellCount);
          rightIndex++;
        }
      }
      // After reversing, the below list starts with the farthest sector, which is the order Update
      // lays it out in.
      contingentsR.Reverse();

      float cellWidthL = CellWidthForContingentNumList(allArea * 0.5f, contingentsR);
      float cellWidthR = CellWidthForContingentNumList(allArea * 0.5f, contingentsL);

      // The smaller width lets both sides fit. A zero means one side set no limit, because
      // GetCellWidth returned infinity, so the other side's width is used; 0.1 is the floor.
      cellWidth = Mathf.Min(cellWidthL, cellWidthR);

      if (cellWidth == 0f)
      {
        cellWidth = Mathf.Max(cellWidthL, cellWidthR);
      }

      cellWidth = Mathf.Max(0.1f, cellWidth);

      // The below side becomes leftArea and the above side rightArea, and the side indices take
      // the farthest sector of each.
      leftArea = contingentsR;
      rightArea = contingentsL;

      if (leftArea.Count > 0)
      {
        leftSectorIndex = leftArea[0];
      }
      else
      {
        leftSectorIndex = 0;
      }

      if (rightArea.Count > 0)
      {
        rightSectorIndex = rightArea[rightArea.Count - 1];
      }
      else
      {
        rightSectorIndex = 0;
      }
    }

    /// <summary>
    /// Wraps a into the inclusive range min..max in steps of the range size. Example: Wrap(-1, 0,
    /// 3) gives 3 and Wrap(5, 0, 3) gives 1.
    /// </summary>
    private int Wrap(int a, int min, int max)
    {
      int sum = Mathf.Abs(max - min) + 1;

      while (max < min)
      {
        max += sum;
      }

      while (a > max)
      {
        a -= sum;
      }

      while (a < min)
      {
        a += sum;
      }

      return a;
    }

    /// <summary>
    /// Returns the cell width that fits the listed sectors into angle, or 0 when
    /// DishRolledSector2.GetCellWidth returns positive infinity.
    /// </summary>
    public float CellWidthForContingentNumList(float angle, List<int> contiNumList)
    {
      List<int> list = new List<int>();
      List<int> indexes = new List<int>();

      foreach (int i in contiNumList)
      {
        // A lone empty sector counts as one cell, so a side made only of that sector still takes
        // up room.
        list.Add(sectors[i].cellCount == 0 && contiNumList.Count == 1 ? 1 : sectors[i].cellCount);
        indexes.Add(i);
      }

      float cellWidth = DishRolledSector2.GetCellWidth(angle, list, indexes);

      if (cellWidth == float.PositiveInfinity)
      {
        cellWidth = 0f;
      }
      return cellWidth;
    }
  }
}
