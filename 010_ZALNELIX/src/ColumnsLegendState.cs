/*
 * Legend flags with distinct power-of-two values, so they combine bitwise and no flag is zero.
 */
using System;

#region Using Directives


#endregion

[Flags]
public enum ColumnsLegendState
{
    WorkTime = 1,
    FirstTime = 2,
    SecondTime = 4,
    Up = 8
}
