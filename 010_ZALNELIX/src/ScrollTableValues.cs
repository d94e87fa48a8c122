/*
 * Holds widths by string key, as lists of column widths and as single group widths; both
 * dictionaries are null in a default value.
 */
using System.Collections.Generic;

public struct ScrollTableValues
{
    public Dictionary<string, List<float>> columnWidth;
    public Dictionary<string, float> groupWidth; 
}
