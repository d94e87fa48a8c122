/*
 * Declares a handler delegate that takes a single Event argument and returns nothing.
 */
using evvoLin.Platform.Entity;

public delegate void ClickedRaisedHandler(Event evt);
