/*
 * Contract for a module that is shown or hidden and fed counts and working-time percentages and
 * rates. It takes a target GameObject, handles sector clicks and index checks, and exposes its
 * hidden segments.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ICubeModule
{
    void Hide();
    void SetCubeData(int selfRecords, int patients, int workingTime, int normative);
    void SetPartVisible(int part, bool visible);
    void SetWorkingTime(int gotPercent, int deficitPercent, double normRate, double deficitRate);
    void Show();

    void SectorClick(int index);
    bool ContainIndex(int index);
    void SetTarget(GameObject target);
    IEnumerable<int> HiddenSegments { get; set; }
}   
