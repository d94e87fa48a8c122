/*
 * Bundles one or more events with the view that owns them. Raise passes the whole list to the
 * owner's RaiseList and does nothing when there is no owner.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;

public class TrendTableRaisableEvent
{
	private List<Event> mEvents;
	private ElementView mOwner;

	public TrendTableRaisableEvent(Event evnt, ElementView owner)
	{
		this.mEvents = new List<Event>{ evnt };
		this.mOwner = owner;
	}

	public TrendTableRaisableEvent(List<Event> evnts, ElementView owner)
	{
		this.mEvents = evnts;
		this.mOwner = owner;
	}

	public void Raise()
	{
		if (this.mOwner != null)
		{
			this.mOwner.RaiseList(this.mEvents);
		}
	}
}
