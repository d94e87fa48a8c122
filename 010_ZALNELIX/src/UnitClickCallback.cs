/*
 * Declares a callback that takes the single integer id of the clicked unit.
 */
using DaMap;
using System;

public delegate void UnitClickCallback(Int32 id);
