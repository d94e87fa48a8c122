/*
 * Builds clickable doctor labels and coloured pie pieces from twelve sector records, one for each
 * 30-degree clock position. Initialize must run first: it creates the two SticksHelper pools from
 * the Figure and Pie templates that Update and ApplyData use. ApplyData throws unless there are
 * exactly twelve records. It places a label for each record flagged ShowImage, then merges every
 * record's normal and wrong-schedule intervals into pie pieces, cropping the wrong-schedule parts
 * out of the normal ones, and finally starts both pools' animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;

public class DartsDocotrsContainer : MonoBehaviour
{
    #region private fields

    private bool mVisible;

    #endregion

    #region public properties

    /// <summary>
    /// Toggles only the Doctors object, and only when the value changes; Initialize sets the field
    /// to true without touching Doctors.
    /// </summary>
    public bool Visible
    {
        get
        {
            return mVisible;
        }
        set
        {
            if (mVisible != value)
            {
                mVisible = value;
                Doctors.SetActive(mVisible);
            }
        }
    }

    #endregion

    #region public editor things

    public GameObject Figure;
    public GameObject Pie;
    public GameObject Doctors;
    
    [SerializeField]
    private Texture mNormalSectorTexture;

    [SerializeField]
    private Texture mBadSectorTexture;

    #endregion

    #region private fields

    private SticksHelper mFigures;
    private SticksHelper mPies;

    #endregion

    #region public methods

    /// <summary>
    /// Both pools are created in Initialize, so this must not run before it.
    /// </summary>
    void Update()
    {
        mFigures.Update(Time.deltaTime);
        mPies.Update(Time.deltaTime);
    }

    public void Initialize()
    {
        mFigures = new SticksHelper(Figure);

        // Prepares the Pie template and hides it before handing it to a pool, so the template
        // itself never shows as a sector.
        Pie.GetComponent<PieSector>().Init();
        Pie.GetComponent<Renderer>().material = (Material)(Resources.Load("Materials/DartsPieMaterial"));
        Pie.SetActive(false);
        mPies = new SticksHelper(Pie);

        mVisible = true;
    }

    public void ApplyData(List<DartsSector> data, Action<List<Event>> raiser, float animationTime, float delayTime, float itemAnimationTime)
    {
        if (data.Count != 12)
        {
            throw new Exception("DartsDoctorsContainer. Incomplete data");
        }

        // Record index 0 becomes ClockSector 1, so index 11 becomes ClockSector 12.
        for (int iter = 0; iter < 12; iter++)
        {
            if (data[iter].ShowImage)
            {
                ProceedDoctorItem(data[iter].Count, (DartsValuesContainer.ClockSector)(iter + 1), raiser, data[iter].DartsImageClick);
            }
        }

        // Each merged piece takes the next pie object from the pool, so the number of pies used
        // equals the number of pieces.
        foreach (SectorDesc pair in CombimeSectors(data))
        {
            BuildPieSector(mPies.GetNext().GetComponent<PieSector>(), pair.mFrom, pair.mTo, pair.mType);
        }

        mFigures.Apply(animationTime, delayTime, itemAnimationTime);
        mPies.Apply(animationTime, delayTime, itemAnimationTime);
    }

    #endregion

    #region private methods

    /// <summary>
    /// Feeds every record to two LittleCombiner instances, one for normal sections and one for
    /// wrong-schedule sections, each record opened with AddSector using its parsed DartsSectionMax.
    /// int.Parse throws if that string is not an integer. The combined normal intervals are cropped
    /// by the wrong ones, then both sets are joined and sorted by start. BuildPieSector multiplies
    /// the bounds by 360, so they are treated as fractions of a full turn.
    /// </summary>
    List<SectorDesc> CombimeSectors(List<DartsSector> sectors)
    {
        if (sectors.Count != 12)
        {
            throw new Exception("DartsDocotrsContainer. Incomplete data");
        }
        LittleCombiner normalSectors = new LittleCombiner();
        LittleCombiner wrongSectors = new LittleCombiner();

        normalSectors.Begin();
        wrongSectors.Begin();
        for (int iter = 0; iter < 12; iter++)
        {
            normalSectors.AddSector(int.Parse(sectors[iter].DartsSectionMax));
            foreach (DartsSection section in sectors[iter].DartsSection)
            {
                normalSectors.Add(section.From, section.To);
            }
            wrongSectors.AddSector(int.Parse(sectors[iter].DartsSectionMax));
            foreach (DartsSection section in sectors[iter].WrongScheduleSections)
            {
                wrongSectors.Add(section.From, section.To);
            }
        }

        List<KeyValuePair<float, float>> myNormalSectors = normalSectors.EndAndGet();
        List<KeyValuePair<float, float>> wrongSchedules = wrongSectors.EndAndGet();

        myNormalSectors = CropSectors(myNormalSectors, wrongSchedules);

        // mType is left at its default, WorkNormal, for the cropped normal pieces.
        List<SectorDesc> returner = myNormalSectors.Select(wt => new SectorDesc() { mFrom = wt.Key, mTo = wt.Value }).ToList<SectorDesc>();
        returner.AddRange(wrongSchedules.Select(wt => new SectorDesc() { mFrom = wt.Key, mTo = wt.Value, mType = SectorType.WrongSchedule }));
        returner.Sort(new SectorFromComparer());
        return returner;
    }

    /// <summary>
    /// Each base interval is carried across the cutouts in order, the right-hand remainder passed
    /// on each time. The walk stops at the first cutout that starts at or after the remainder ends,
    /// so it relies on cutouts being ordered by start. Example: base (0.1, 0.5) with cutouts (0.2,
    /// 0.3) and (0.4, 0.6) stores (0.1, 0.2), carries (0.3, 0.5), then stores (0.3, 0.4) and stops.
    /// With no cutouts the base is kept whole.
    /// </summary>
    List<KeyValuePair<float, float>> CropSectors(List<KeyValuePair<float, float>> baseSectors, List<KeyValuePair<float, float>> cutoutSectors)
    {
        List<KeyValuePair<float, float>> returner = new List<KeyValuePair<float,float>>();

        foreach (KeyValuePair<float, float> baseSector in baseSectors)
        {
            IntervalsCombinationResult combination = new IntervalsCombinationResult()
            {
                ProceedInterval = baseSector,
                NeedToProceed = true,
            };
            foreach (KeyValuePair<float, float> cutoutSector in cutoutSectors)
            {
                combination = CheckIntervals(combination.ProceedInterval, cutoutSector);
                if (combination.HasToStore)
                {
                    returner.Add(combination.StoreInterval);
                }
                if (!combination.NeedToProceed)
                {
                    break;
                }
            }

            // Whatever remains after the last cutout, or the whole base when the list is empty, is
            // kept.
            if (combination.NeedToProceed)
            {
                returner.Add(combination.ProceedInterval);
            }
        }

        return returner;
    }

    /// <summary>
    /// Handles one base interval against one cutout. The cases are: entirely before the cutout,
    /// which is stored and the walk stops; entirely after, which is carried on unchanged;
    /// straddling both ends, which stores the left part and carries the right; overlapping the left
    /// end, which carries the right part; and overlapping the right end, which stores the left
    /// part. A base fully covered falls to the default result with both flags false and is dropped.
    /// </summary>
    IntervalsCombinationResult CheckIntervals(KeyValuePair<float, float> baseInterval, KeyValuePair<float, float> cutoutInterval)
    {
        if (baseInterval.Value <= cutoutInterval.Key)
        {
            return new IntervalsCombinationResult()
            {
                HasToStore = true,
                StoreInterval = baseInterval,
            };
        }

        if (baseInterval.Key >= cutoutInterval.Value)
        {
            return new IntervalsCombinationResult()
            {
                NeedToProceed = true,
                ProceedInterval = baseInterval,
            };
        }

        if (baseInterval.Key < cutoutInterval.Key && baseInterval.Value > cutoutInterval.Value)
        {
            return new IntervalsCombinationResult()
            {
                HasToStore = true,
                NeedToProceed = true,
                StoreInterval = new KeyValuePair<float, float>(baseInterval.Key, cutoutInterval.Key),
                ProceedInterval = new KeyValuePair<float, float>(cutoutInterval.Value, baseInterval.Value),
            };
        }

        if (baseInterval.Value > cutoutInterval.Value)
        {
            return new IntervalsCombinationResult()
            {
                NeedToProceed = true,
                ProceedInterval = new KeyValuePair<float, float>(cutoutInterval.Value, baseInterval.Value),
            };
        }

        if (baseInterval.Key < cutoutInterval.Key)
        {
            return new IntervalsCombinationResult()
            {
                HasToStore = true,
                StoreInterval = new KeyValuePair<float, float>(baseInterval.Key, cutoutInterval.Key),
            };
        }

        return new IntervalsCombinationResult();
    }

    /// <summary>
    /// Converts fractions to degrees, for example from 0.25 to 0.5 gives offset 90 and angle 90,
    /// and picks the texture by type.
    /// </summary>
    void BuildPieSector(PieSector pie, float from, float to, SectorType type)
    {
        pie.Init();
        pie.offset = from * 360;
        pie.angle = (to - from) * 360;
        pie.BuildSector();
        switch (type)
        {
            case SectorType.WorkNormal:
                pie.gameObject.GetComponent<MeshRenderer>().material.mainTexture = mNormalSectorTexture;
                break;
            case SectorType.WrongSchedule:
                pie.gameObject.GetComponent<MeshRenderer>().material.mainTexture = mBadSectorTexture;
                break;
        }
    }

    /// <summary>
    /// The label is rotated to 75 + (sector - 1) * 30 degrees, so sector 1 is at 75 and sector 12
    /// at 405. A null count shows as empty text, and the label starts hidden with zero duration.
    /// </summary>
    void ProceedDoctorItem(string text, DartsValuesContainer.ClockSector sector, Action<List<Event>> raiser, List<Event> evnts)
    {
        GameObject newd = mFigures.GetNext();
        newd.transform.localEulerAngles = new Vector3(270, 75 + ((int)sector - 1) * 30, 0);
        DartsDocotor doc = newd.GetComponent<DartsDocotor>();
        doc.Init();
        doc.DoctorsCountText = text == null ? string.Empty : text;
        doc.SetRaiseAndEvents(raiser, evnts);
        doc.Hide(0);
    }

    void DestroyList(List<GameObject> objs)
    {
        foreach (GameObject obj in objs)
        {
            Destroy(obj);
        }
        objs.Clear();
    }

    GameObject Clone(GameObject pattern, List<GameObject> destination)
    {
        GameObject newGo = (GameObject)Instantiate(pattern);
        newGo.SetActive(true);
        newGo.SetParent(pattern.transform.parent.gameObject);
        destination.Add(newGo);
        return newGo;
    }

    #endregion

    #region private subclasses

    /// <summary>
    /// Orders pieces by start only; pieces with equal starts have no defined order between them.
    /// </summary>
    private class SectorFromComparer : Comparer<SectorDesc>
    {
        public override int Compare(SectorDesc x, SectorDesc y)
        {
            return Comparer<float>.Default.Compare(x.mFrom, y.mFrom);
        }
    }

    /// <summary>
    /// NeedToProceed means ProceedInterval must still be checked against later cutouts; HasToStore
    /// means StoreInterval is final output.
    /// </summary>
    private struct IntervalsCombinationResult
    {
        public bool NeedToProceed;
        public bool HasToStore;
        public KeyValuePair<float, float> StoreInterval;
        public KeyValuePair<float, float> ProceedInterval;
    }

    private enum SectorType
    {
        WorkNormal, WrongSchedule
    }

    private struct SectorDesc
    {
        public float mFrom;
        public float mTo;
        public SectorType mType;
    }

    #endregion
}
