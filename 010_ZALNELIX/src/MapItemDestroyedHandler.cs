/*
 * Declares the delegate type used by the MapItemDestroyed event, which passes the IMapItem.
 */
using UnityEngine;

public delegate void MapItemDestroyedHandler(IMapItem item);
