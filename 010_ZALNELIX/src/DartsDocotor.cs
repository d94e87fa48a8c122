/*
 * Shows a clickable count label that scales in and out through its base class. The container calls
 * Init to register the child collider with InputMaster, sets DoctorsCountText and then
 * SetRaiseAndEvents. Each click passes the stored event list to the stored callback, and OnDestroy
 * unregisters the same collider.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using Event = evvoLin.Platform.Entity.Event;

public class DartsDocotor : DartsScaledShowHide
{
    #region private fields

    private string mDoctorsCountText;

    #endregion

    #region private fields

    private Action<List<Event>> mRaise;
    private List<Event> mEvents;

    #endregion

    #region public properties

    public string DoctorsCountText
    {
        get
        {
            return mDoctorsCountText;
        }
        set
        {
            // The Figure's TextMesh is written only when the text differs, so Figure must be
            // assigned before the first change.
            if (mDoctorsCountText != value)
            {
                mDoctorsCountText = value;
                Figure.GetComponent<TextMesh>().text = mDoctorsCountText;
            }
        }
    }

    #endregion

    #region public editor fields

    public GameObject Figure;

    #endregion

    #region public methods

    public void SetRaiseAndEvents(Action<List<Event>> raiser, List<Event> events)
    {
        mRaise = raiser;
        mEvents = events;
    }

    /// <summary>
    /// Only the first collider found among the children gets a click handler; with none, the label
    /// is not clickable.
    /// </summary>
    public void Init()
    {
        Collider cld = GetComponentInChildren<Collider>();
        if (cld != null)
        {
            InputMaster.Instance.AddPointClickEventHandler(cld, RaiseClick);   
        }
    }

    #endregion

    #region private methods

    /// <summary>
    /// Uses the callback and list set by SetRaiseAndEvents, so that call must come before the first
    /// click.
    /// </summary>
    void RaiseClick(Collider coll, InputMaster.PointerClickArgs args)
    {
        mRaise.Invoke(mEvents);
    }

    /// <summary>
    /// Looks the collider up again the same way Init did, so the handler that Init registered is
    /// the one removed.
    /// </summary>
    void OnDestroy()
    {
        Collider cld = GetComponentInChildren<Collider>();
        if (cld != null)
        {
            InputMaster.Instance.RemovePointClickHandler(cld);
        }
    }

    #endregion
}
