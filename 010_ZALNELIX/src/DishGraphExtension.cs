/*
 * Lists y-axis tick values as successive multiples of the graph's LineInterval, stopping once one
 * reaches Max minus LineInterval.
 */
using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;

public static class DishGraphExtension
{
    public static List<int> GetAxisYIntervals(this DishGraph graph)
    {
        List<int> listyIntervals = new List<int>();

        int intMax = (int)Math.Ceiling((double)(graph.Max - graph.LineInterval));
        // Max 10 and interval 3 give 3, 6, 9.
        for (int i = 0; i < intMax; )
        {
            listyIntervals.Add(i = i + graph.LineInterval);
        }
        return listyIntervals;
    }
}
