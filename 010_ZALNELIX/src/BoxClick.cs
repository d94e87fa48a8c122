/*
 * Declares a callback type that takes the integer x and y of a box click.
 */
using System;

#region Using Directives

using DaMap;

#endregion

public delegate void BoxClickCallBack(Int32 x, Int32 y);
