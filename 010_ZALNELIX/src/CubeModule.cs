/*
 * Implements ICubeModule by passing data on to a CubePanel and a WorkingTimePanel, and by
 * animating them and four coloured labels with iTween scale tweens. Show staggers the labels from
 * zero up to unit scale, and Hide collapses everything to zero. Hidden segment numbers are kept in
 * a list that SetPartVisible updates in step with the cube panel and the FreaquentPanel singleton.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;




public class CubeModule : MonoBehaviour, ICubeModule
{

    /// <summary>
    /// Set in Awake; with several instances, the last one awakened is held.
    /// </summary>
    public static CubeModule instance;

    public CubePanel panelCube;
    public WorkingTimePanel panelWorkingTime;

    public GameObject BlueLabel;
    public GameObject BrownLabel;
    public GameObject GreenLabel;
    public GameObject OrangeLabel;
    public GameObject TimeTablePanel;

    public List<int> hiddenSegments = new List<int>();

    private float animationTime = 1.0f;

    IEnumerable<int> ICubeModule.HiddenSegments
    {
        get
        {
            return hiddenSegments;
        }
        set
        {
            // The cast throws InvalidCastException unless the assigned sequence is a List<int>;
            // the list is then held by reference.
            hiddenSegments = (List<int>)value;
        }
    }

    public CubeModule()
        : base()
    {
    }

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// True when the segment number is in the hidden list.
    /// </summary>
    public bool ContainIndex(int index)
    {
        return hiddenSegments.Contains(index);
    }

    public void SectorClick(int index)
    {
        panelCube.OnSectorClick(index);
    }

    public void SetWorkingTime(int gotPercent, int deficitPercent, double normRate, double deficitRate)
    {
        panelWorkingTime.SetWorkingTime(gotPercent, deficitPercent, normRate, deficitRate);
    }

    public void SetCubeData(int selfRecords, int patients, int workingTime, int normative)
    {
        panelCube.SetCubeData(selfRecords, patients, workingTime, normative);
    }

    public void Show()
    {
        // Label delays run from 0.3 to 0.6 in steps of 0.1, each tween lasting animationTime; both
        // panels start at 0.3, and the working-time panel grows to 1.55 rather than 1.
        iTween.ScaleTo(GreenLabel, iTween.Hash("name", "showbGreenLabel", "scale", Vector3.one, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.3f));
        iTween.ScaleTo(OrangeLabel, iTween.Hash("name", "showOrangeLabel", "scale", Vector3.one, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.4f));
        iTween.ScaleTo(BlueLabel, iTween.Hash("name", "showBlueLabel", "scale", Vector3.one, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.5f));
        iTween.ScaleTo(BrownLabel, iTween.Hash("name", "showBrownLabel", "scale", Vector3.one, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.6f));

        iTween.ScaleTo(panelWorkingTime.gameObject, iTween.Hash("name", "showPanelWorkingTime", "scale", 1.55f * Vector3.one, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.3f));
        iTween.ScaleTo(panelCube.gameObject, iTween.Hash("name", "showpanelCube", "scale", Vector3.one, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.3f));
    }

    public void Hide()
    {
        // Label delays run from 0 to 0.3, and both panels shrink over a fixed 0.5 seconds with no
        // delay, so the panels are gone at 0.5 s while the last label shrinks until 1.3 s.
        iTween.ScaleTo(GreenLabel, iTween.Hash("name", "hideBlueLabel", "scale", Vector3.zero, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.0f));
        iTween.ScaleTo(OrangeLabel, iTween.Hash("name", "hideBrownLabel", "scale", Vector3.zero, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.1f));
        iTween.ScaleTo(BlueLabel, iTween.Hash("name", "hideGreenLabel", "scale", Vector3.zero, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.2f));
        iTween.ScaleTo(BrownLabel, iTween.Hash("name", "hideOrangeLabel", "scale", Vector3.zero, "time", animationTime, "easetype", iTween.EaseType.easeInOutSine, "delay", 0.3f));

        iTween.ScaleTo(panelWorkingTime.gameObject, iTween.Hash("name", "hidePanelWorkingTime", "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
        iTween.ScaleTo(panelCube.gameObject, iTween.Hash("name", "hidepanelCube", "scale", Vector3.zero, "time", 0.5f, "easetype", iTween.EaseType.easeInOutSine));
    }

    public void SetPartVisible(int part, bool visible)
    {
        // Acts only on a real transition, so the list holds no duplicates: hiding part 2 twice
        // adds it once and notifies the panels once, and showing a part that is not hidden does
        // nothing.
        if (visible && hiddenSegments.Contains(part))
        {
            hiddenSegments.Remove(part);
            panelCube.SwitchVisible(part, true);
            FreaquentPanel.Instance.SwitchVisible(part, true);
        }
        else if (!visible && !hiddenSegments.Contains(part))
        {
            hiddenSegments.Add(part);
            panelCube.SwitchVisible(part, false);
            FreaquentPanel.Instance.SwitchVisible(part, false);
        }
    }

    /// <summary>
    /// Passed straight to the cube panel; this module keeps no copy.
    /// </summary>
    public void SetTarget(GameObject target)
    {
        panelCube.target = target;
    }
}
