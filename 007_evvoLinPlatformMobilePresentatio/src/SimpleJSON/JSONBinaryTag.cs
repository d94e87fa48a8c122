/*
 * Integer tags naming JSON node and value kinds, numbered 1 to 7.
 */
using System;

namespace SimpleJSON
{
    public enum JSONBinaryTag : int
    {
        Array = 1,
        Class = 2,
        Value = 3,
        IntValue = 4,
        DoubleValue = 5,
        BoolValue = 6,
        FloatValue = 7
    }
}
