/*
 * Carries a list of graph points together with their legend labels.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;

public class GraphInputData
{
    public List<GraphPoint> Points;
    public List<string> Legend;
}
