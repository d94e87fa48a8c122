/*
 * Fills two dish rings for one LPU and links them with splines. SetData turns region doctors into
 * innerHole cells and LPU doctors into blackHole cells, each keyed by ID with a color id. It also
 * updates the cluster labels on InquisitionMaster's sectors, stores link colors, doc IDs, region
 * IDs and figures in parallel lists, and destroys the existing splines. Update then rebuilds the
 * splines lazily once sector and innerHole both have open cells, joining the sector cell keyed by
 * a link's region ID to the innerHole cell keyed by its doc ID. splineKeys stays index-aligned
 * with splines, which every select and fade method relies on.
 */
using UnityEngine;
using System.Collections.Generic;

namespace ZALNELIX {
public class BlackHoleDataSetter : MonoBehaviour {
    public BabyDishSector sector;
    public BabyDishSector blackHole;
    public BabyDishSector innerHole;

    public SplineGPU spline;
    public List<SplineGPU> splines;
    public Transform splineCenter;
    public Color[] splineColors;

    public bool distributeCells = false;

    /// <summary>
    /// Set in Start, so it stays null until this component has started.
    /// </summary>
    public static BlackHoleDataSetter Instance;

    /// <summary>
    /// Parallel per-link lists filled by SetData: index i of each describes link i, and the color
    /// id in splineColours also indexes splineColors.
    /// </summary>
    List<int> splineColours = new List<int>();
    List<string> splineDocId = new List<string>();
    List<string> splineRegion = new List<string>();
    /// <summary>
    /// One entry per built spline, in the same order as splines, holding both end IDs and the two
    /// cells it joins.
    /// </summary>
    List<SplineKeys> splineKeys = new List<SplineKeys>();
    List<int> splineFigure = new List<int>();


    class SplineKeys
    {
        public string docId;
        public string regionId;

        public BabyCellConti conti;
        public BabyCellDoc doc;
    }

	void Start ()
    {
        Instance = this;
	}

    public void SetData(evvoLin.Platform.Entity.InquisitionLpu lpuData)
    {
        bool changeChessOrder = false;

        // If any of the four lists is missing, both rings are emptied and all splines are removed
        // instead of drawing partial data.
        if (lpuData.InquisitionRegionDoctor == null || lpuData.InquisitionLpuDoctor == null || lpuData.InquisitionLink == null || lpuData.InquisitionClusterDoctor == null)
        {
            innerHole.SetData(0, new List<int>(), new List<object>(), new List<bool>());
            blackHole.SetData(0, new List<int>(), new List<object>(), new List<bool>());

            splineColours = new List<int>();
            splineDocId = new List<string>();
            splineRegion = new List<string>();

            // Destroys from the front until the list is empty; DestroyImmediate removes the
            // objects at once rather than at the end of the frame.
            while (splines.Count > 0)
            {
                Object.DestroyImmediate(splines[0].gameObject);
                splines.RemoveAt(0);
            }

            splineKeys.Clear();

            return;
        }


        List<evvoLin.Platform.Entity.InquisitionRegionDoctor> rd = lpuData.InquisitionRegionDoctor;
        List<evvoLin.Platform.Entity.InquisitionLpuDoctor> ld = lpuData.InquisitionLpuDoctor;
        List<evvoLin.Platform.Entity.InquisitionLink> link = lpuData.InquisitionLink;
        List<evvoLin.Platform.Entity.InquisitionClusterDoctor> cd = lpuData.InquisitionClusterDoctor;

        // просто вставил с кусочки и подправил нужное
        #region From InquisitionMaster
        List<int> reg = new List<int>();
        List<object> regionKeys = new List<object>();
        List<bool> changeChessOrderr = new List<bool>();
        changeChessOrder = false;
        // With distributeCells on, the order flag alternates per region cell, so three regions
        // give false, true, false; with it off every flag is false.
        for (int i = 0; i < rd.Count; i++)
        {
            reg.Add(InquisitionMaster.GetColorId(rd[i].Color));

            regionKeys.Add(rd[i].ID);

            changeChessOrderr.Add(changeChessOrder);
            changeChessOrder ^= distributeCells;
        }
        int rdCount = rd.Count;

        List<int> lpu = new List<int>();
        List<object> lpuKeys = new List<object>();
        List<bool> changeChessOrderl = new List<bool>();
        for (int i = 0; i < ld.Count; i++)
        {
            lpu.Add(InquisitionMaster.GetColorId(ld[i].Color));
            lpuKeys.Add(ld[i].ID);

            // LPU doctor cells take their order flag from the data's Odr value instead of
            // alternating.
            changeChessOrderl.Add(ld[i].Odr);
        }
        int ldCount = ld.Count;


        List<int> chain = new List<int>();
        List<string> docIds = new List<string>();
        List<string> regionIds = new List<string>();

        List<int> figures = new List<int>();
        for (int i = 0; i < link.Count; i++)
        {
            chain.Add(InquisitionMaster.GetColorId(link[i].Color));
            docIds.Add(link[i].DocID);
            regionIds.Add(link[i].RegionID);

            figures.Add(link[i].Figure);
        }
        
        List<int> center = new List<int>();
        List<object> clusterKeys = new List<object>();
        for (int i = 0; i < cd.Count; i++)
        {
            center.Add(InquisitionMaster.GetColorId(cd[i].Color));
            clusterKeys.Add(cd[i].LpuID);
        }

        // Each master sector takes its cluster label from the first cluster doctor with the same
        // LPU ID; sectors without a match get the default color and a hidden label.
        for (int s = 0; s < InquisitionMaster.Instance.sectors.Count; s++)
        {
            BabyDishSector sector = InquisitionMaster.Instance.sectors[s];
            bool found = false;

            for (int i = 0; i < cd.Count; i++)
            {
                if (sector.lpuKey == cd[i].LpuID)
                {
                    sector.labelObj.gameObject.SetActive(true);
                    // The hexagon label receives the color id minus one.
                    sector.labelObj.GetComponent<BabyCellDocHexagon>().Init(InquisitionMaster.GetColorId(cd[i].Color) - 1, false, cd[i].LpuID);
                    sector.SetClusterColor(cd[i].Color);
                    found = true;
                    break;
                }
            }

            if (!found)
            {
                sector.SetClusterColor(default(evvoLin.Platform.Entity.Color));
                sector.labelObj.gameObject.SetActive(false);
            }
        }
        #endregion

        // Region doctors fill innerHole and LPU doctors fill blackHole; innerHole's cell keys are
        // what Update matches against link doc IDs.
        innerHole.SetData(rdCount, reg, regionKeys, changeChessOrderr);
        blackHole.SetData(ldCount, lpu, lpuKeys, changeChessOrderl);


        



        // Only the link data is stored here; the splines are cleared below so that Update builds
        // new ones against the newly set cells.
        splineColours = chain;
        splineDocId = docIds;
        splineRegion = regionIds;

        splineFigure = figures;

        while (splines.Count > 0)
        {
            Object.DestroyImmediate(splines[0].gameObject);
            splines.RemoveAt(0);
        }

        splineKeys.Clear();
    }

    /// <summary>
    /// Unfades every spline, then fades those with another doc ID, leaving only that doctor's links
    /// unfaded; indexing splineKeys by i requires it to line up with splines.
    /// </summary>
    public void SelectSplinesByDocId(string docId)
    {
        for (int i = 0; i < splines.Count; i++)
        {
            splines[i].UnfadeLine();
            if (splineKeys[i].docId != docId)
            {
                splines[i].FadeLine();
            }
        }
    }

    /// <summary>
    /// Same as SelectSplinesByDocId, but keyed on the region ID.
    /// </summary>
    public void SelectSplinesByRegionId(string regionId)
    {
        for (int i = 0; i < splines.Count; i++)
        {
            splines[i].UnfadeLine();
            if (splineKeys[i].regionId != regionId)
            {
                splines[i].FadeLine();
            }
        }
    }

    /// <summary>
    /// Returns every spline to shown and unfaded.
    /// </summary>
    public void DeselectSplines()
    {
        for (int i = 0; i < splines.Count; i++)
        {
            splines[i].ShowLine();
            splines[i].UnfadeLine();
        }
    }

    public void HideSplines()
    {
        for (int i = 0; i < splines.Count; i++)
        {
            splines[i].FadeLine();
        }
    }



    /// <summary>
    /// Accumulating selection reveals this region's links without touching the others, but only
    /// where the doctor cell at the other end is not faded.
    /// </summary>
    public void AccumSelectSplinesByRegionId(string regionId)
    {
        for (int i = 0; i < splines.Count; i++)
        {
            if (splineKeys[i].regionId == regionId && !splineKeys[i].doc.isFade)
            {
                splines[i].UnfadeLine();
            }
        }
    }

    /// <summary>
    /// Mirror of AccumSelectSplinesByRegionId: here the region cell at the other end must not be
    /// faded.
    /// </summary>
    public void AccumSelectSplinesByDocId(string docId)
    {
        for (int i = 0; i < splines.Count; i++)
        {
            if (splineKeys[i].docId == docId && !splineKeys[i].conti.isFade)
            {
                splines[i].UnfadeLine();
            }
        }
    }

    /// <summary>
    /// Fades only this region's links and leaves every other spline as it is.
    /// </summary>
    public void AccumDeselectSplinesByRegionId(string regionId)
    {
        for (int i = 0; i < splines.Count; i++)
        {
            if (splineKeys[i].regionId == regionId)
            {
                splines[i].FadeLine();
            }
        }
    }

    public void AccumDeselectSplinesByDocId(string docId)
    {
        for (int i = 0; i < splines.Count; i++)
        {
            if (splineKeys[i].docId == docId)
            {
                splines[i].FadeLine();
            }
        }
    }

    /// <summary>
    /// Marks go only on splines that are not faded, with the same position passed to each.
    /// </summary>
    public void ShowSplinesMark(float position)
    {
        for (int i = 0; i < splines.Count; i++)
        {
            if (!splines[i].fadeLine)
            {
                splines[i].ShowMark(position);
            }
        }
    }
    public void HideSplinesMark()
    {
        for (int i = 0; i < splines.Count; i++)
        {
            splines[i].HideMark();
        }
    }

    /// <summary>
    /// Builds splines once both end rings have open cells and none exist yet, so SetData clearing
    /// splines triggers a rebuild. Until at least one link resolves, the search runs again every
    /// frame.
    /// </summary>
    void Update()
    {
        if (sector == null)
        {
            return;
        }

        if (innerHole == null)
        {
            return;
        }

        if (splines == null)
        {
            splines = new List<SplineGPU>();
        }

		if (sector.OpenCells.Count > 0 && innerHole.OpenCells.Count > 0  && splines.Count == 0) 
		{
			splines = new List<SplineGPU>();

			for (int i = 0; i < splineColours.Count; i++)
			{
				Transform first = null;
				Transform second = null;

                string docId = splineDocId[i];
                string regionId = splineRegion[i];
               
                BabyCellConti conti = null;
                BabyCellDoc doc = null;

                // Takes the first open sector cell whose key is a string equal to the region ID;
                // cells with non-string keys are skipped.
                foreach(var item in sector.OpenCells)
                {
                    BabyCell cell = item.GetComponent<BabyCell>();
                    string cellid = cell.key as string;

                    if (cellid != null && regionId == cellid)
                    {
                        first = item;
                        conti = cell as BabyCellConti;
                        break;
                    }
                }

                // Same lookup in innerHole by doc ID; a link missing either end gets neither a
                // spline nor a splineKeys entry.
                foreach(var item in innerHole.OpenCells)
                {
                    BabyCellDoc cell = item.GetComponent<BabyCellDoc>();
                    string cellid = cell.key as string;

                    if (docId == cellid)
                    {
                        second = item;
                        doc = cell;
                        break;
                    }
                }

				if (first != null && second != null)
				{
					SplineGPU s =(SplineGPU) GameObject.Instantiate(spline);

                    // A figure of -1 means the link has no figure label; otherwise the figure
                    // number is passed as text together with the color id.
                    if (splineFigure[i] != -1)
                    {
                        // The link's color id indexes splineColors, so each id must be below that
                        // array's length.
                        s.Set(splineColors[splineColours[i]], first, splineCenter, second, splineFigure[i].ToString(), splineColours[i], InquisitionMaster.Instance.transform);
                    }
                    else
                    {
                        s.Set(splineColors[splineColours[i]], first, splineCenter, second, InquisitionMaster.Instance.transform);
                    }
                    s.correctionAlignAngle = -90f;


                    s.gameObject.layer = gameObject.layer;
					s.HideNoAnim();
                    s.ShowLine();

                    // Parented under this object with zero local position and unit scale, and
                    // moved onto this object's layer.
                    Transform t = s.transform;
                    t.parent = transform;

                    ExtensionHelpers.MoveToLayer(t, transform);

                    t.localPosition = Vector3.zero;
                    t.localScale = Vector3.one;


                    splines.Add(s);

                    SplineKeys keys = new SplineKeys();
                    keys.docId = docId;
                    keys.regionId = regionId;
                    keys.conti = conti;
                    keys.doc = doc;

                    splineKeys.Add(keys);


                    // Records the link on both cells so each knows its counterparts.
                    if (conti != null && doc != null)
                    {
                        conti.linkedDocs.Add(doc);
                        doc.linkedContis.Add(conti);
                    }
                }
			}

		}

    }
}
}
