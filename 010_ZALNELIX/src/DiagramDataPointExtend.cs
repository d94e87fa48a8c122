/*
 * Reads typed values from a diagram data point's name/value pairs. Conversion uses the invariant
 * culture, so numbers parse the same on every locale.
 */
using System;
using System.Globalization;
using System.Linq;
using evvoLin.Platform.Entity;

public static class DiagramDataPointExtend
{
	public static T GetValue<T>(this DiagramDataPoint point, string name)
	{
		DiagramDataPointPair diagramDataPointPair = point.Pairs.FirstOrDefault((DiagramDataPointPair p) => p.Name == name);
		if (diagramDataPointPair == null)
		{
			// An unknown name throws instead of returning a default.
			throw new ArgumentException(string.Format("Name: {0} not present in DiagramDatatPoint pairs", name));
		}
		return (T)Convert.ChangeType(diagramDataPointPair.Value, typeof(T), CultureInfo.InvariantCulture);
	}

	public static T GetValue<T>(this DiagramDataPoint point, int index)
	{
		// No bounds check is done, so an index outside Pairs throws from the list.
		return (T)Convert.ChangeType(point.Pairs[index].Value, typeof(T), CultureInfo.InvariantCulture);
	}
}
