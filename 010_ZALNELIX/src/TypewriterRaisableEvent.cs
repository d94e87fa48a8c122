/*
 * Pairs one or more platform Event objects with the ElementView that should raise them, so they
 * can be fired later through Raise. Raise does nothing when there is no owner.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;

public class TypewriterRaisableEvent
{
    #region Private Fields

    private List<Event> mEvents;
    private ElementView mOwner;

    #endregion Private Fields

    #region Public Constructors

    public TypewriterRaisableEvent(Event evnt, ElementView owner)
    {
        mEvents = new List<Event> { evnt };
        mOwner = owner;
    }

    public TypewriterRaisableEvent(List<Event> evnts, ElementView owner)
    {
        // The list is stored by reference, so changes the caller makes later still affect what
        // Raise sends.
        mEvents = evnts;
        mOwner = owner;
    }

    #endregion Public Constructors

    #region Public Methods

    public void Raise()
    {
        if (mOwner != null)
            mOwner.RaiseList(mEvents);
    }

    #endregion Public Methods
}
