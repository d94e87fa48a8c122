/*
 * Holds counts per key plus the Y-axis value count and step; their product, DataScale (for example
 * 10 × 5 = 50), is what Pool divides counts by to get box heights.
 */
using System.Collections.Generic;
using Assets.Controls.PoolControl.Scripts;

public class PoolData<T>
{
	public Dictionary<T, int> Data;
	public int YValuesCount;
	public int YValuesStep;

	public PoolData()
	{
		Data = new Dictionary<T, int>();
	}

	public int DataScale { get { return YValuesCount * YValuesStep; } }
}

public class HistogramData : PoolData<IntRange>
{
	public HistogramData()
	{
	}
}

public class GroupedData : PoolData<PoolValueGroup>
{
	public GroupedData()
	{
	}
}
