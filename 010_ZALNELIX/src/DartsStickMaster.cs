/*
 * Lays out coloured sticks around twelve 30-degree sectors, in outer and inner rings, each ring
 * drawn from its own SticksHelper pool. Initialize must run before Update or ApplyData because it
 * creates both pools. ApplyData throws unless there are exactly twelve records. For each record it
 * uses the first bar of each ring type and spaces one stick per whole unit of value evenly across
 * the sector, then starts both pools' animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Color = evvoLin.Platform.Entity.Color;

public class DartsStickMaster : MonoBehaviour
{
    #region private fields

    private SticksHelper mOuterSticksMaster;
    private SticksHelper mInnerSticksMaster;

    #endregion

    #region editor fields

    public GameObject OuterStick;
    public GameObject InnerStick;

    #endregion

    #region UnityMethods

    void Update()
    {
        mOuterSticksMaster.Update(Time.deltaTime);
        mInnerSticksMaster.Update(Time.deltaTime);
    }

    #endregion

    #region public methods

    public void Initialize()
    {
        mOuterSticksMaster = new SticksHelper(OuterStick);
        mInnerSticksMaster = new SticksHelper(InnerStick);
        
        Allocate();
    }

    public void ApplyData(List<DartsSector> data, float animationTime, float delayTime, float itemAnimationTime)
    {
        if (data.Count != 12)
        {
            throw new Exception("DartsStickMaster. Incomplete data");
        }

        for (int iter = 0; iter < 12; iter ++)
        {
            ProceedSector(iter, data[iter]);
        }

        mOuterSticksMaster.Apply(animationTime, delayTime, itemAnimationTime);
        mInnerSticksMaster.Apply(animationTime, delayTime, itemAnimationTime);
    }

    #endregion

    #region private methods

    void Allocate()
    {
    }

    void ProceedSector(int sectorIndex, DartsSector data)
    {
        // Only the first bar of each type is used; a missing bar leaves that ring empty for the
        // sector.
        ProceedSectorPart(sectorIndex, data.DartsBar.FirstOrDefault(br => br.DartsBarType == DartsBarType.OUTER), mOuterSticksMaster);
        ProceedSectorPart(sectorIndex, data.DartsBar.FirstOrDefault(br => br.DartsBarType == DartsBarType.INNER), mInnerSticksMaster);
    }

    void ProceedSectorPart(int sectorIndex, DartsBar datas, SticksHelper sticks)
    {
        if (datas == null)
        {
            return;
        }
        // Values are truncated to whole numbers, so a value of 1.9 yields one stick. A zero sum
        // places no sticks.
        int valueSum = 0;
        foreach (ColorBarItem bar in datas.ColorBarItem)
        {
            valueSum += (int)bar.Value;
        }
        if (valueSum > 0)
        {
            // Sticks sit at the centres of equal slots. For sector 0 with values 2 and 1, the sum
            // is 3, the slot is 10 degrees, and the sticks land at 5, 15 and 25, the first two in
            // the first colour.
            float deltaAngle = 30.0f / valueSum;
            float angle = sectorIndex * 30 + deltaAngle * 0.5f;
            foreach (ColorBarItem bar in datas.ColorBarItem)
            {
                ProceedSectorColour(ref angle, deltaAngle, (int)bar.Value, bar.Color, sticks);
            }
        }
    }

    /// <summary>
    /// Advances the shared angle by reference, so the next colour continues where this one stopped.
    /// Each stick is coloured, hidden with zero duration and rotated to its angle.
    /// </summary>
    void ProceedSectorColour(ref float insertAngle, float delta, int count, Color colour, SticksHelper sticks)
    {
        for (int iter = 0; iter < count; iter ++)
        {
            GameObject go = sticks.GetNext();
            go.GetComponent<StickTexturizer>().Colour = colour;
            go.GetComponent<StickTexturizer>().Hide(0);
            go.transform.localEulerAngles = new Vector3(-90, insertAngle, 0);
            insertAngle += delta;
        }
    }
    #endregion
}
