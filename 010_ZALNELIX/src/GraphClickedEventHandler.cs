/*
 * Declares a handler delegate that receives the clicked graph's string id.
 */
#region Using Directives


#endregion

public delegate void GraphClickedEventHandler(string id);
