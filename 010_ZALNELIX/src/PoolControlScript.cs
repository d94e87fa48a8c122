/*
 * Builds chart data for a pool from its model and hands it to a Pool component. OnSetupView
 * configures axes, scale and titles, rebuilds the coloured value groups from the model's clock
 * entries, then calls ChangeRange. ChangeRange recomputes histogram bins and per-group totals from
 * the element's pool values and re-applies a graph mode. A "select" command can move the group
 * boundaries and triggers the same recomputation. Both data builders derive their Y axis the same
 * way.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Controls.PoolControl.Scripts;
using evvoLin.Platform.Entity;
using UnityEngine;
using LinqExtensions = evvoLin.Platform.Common.LinqExtensions;

/// <summary>
/// Pool control behaviour.
/// </summary>
public class PoolControlScript : ControlElementView<PoolControl>
{
    /// <summary>
    /// The created.
    /// </summary>
    private bool mCreated;

    /// <summary>
    /// The pool.
    /// </summary>
    public Pool Pool;

    /// <summary>
    /// Called when [setup view].
    /// </summary>
    /// <param name="model">The model.</param>
    protected override void OnSetupView(PoolControl model)
    {
        // Histograms always use a fixed axis from 0 to 120 in steps of 5, with no extended axis.
        if (model.Type == PoolType.Histogram)
        {
            model.Axis = new PoolAxis
            {
                From = 0,
                To = 120,
                Interval = 5
            };
            model.AxisExtended = null;
        }
        // The scale maps the pool floor size onto the element's actual width and depth.
        transform.localScale = GetXYScaleRatio(Pool.FloorSize, new Vector3(ActualSize.x, ActualSize.z));
        Pool.HistogramAxis = model.Axis;
        Pool.HistogramExtendedAxis = model.AxisExtended;
        Pool.PoolType = model.Type;
        Pool.SetDoctorTitle(model.Title, model.Subtitle);
        // Groups are rebuilt from scratch so repeated setups do not accumulate them, and clock
        // values are truncated to int.
        mPoolValueGroups.Clear();

        foreach (var pc in model.PoolClock)
        {
            var poolValue = new IntRange((int)pc.FromValue, (int)pc.ToValue);
            mPoolValueGroups.Add(new PoolValueGroup
            {
                Color = pc.Color.ToColor(),
                Range = poolValue,
                Format = pc.TitleFormat
            });
        }

        // Only the first setup of an oscillogram forces histogram mode; later setups keep the
        // pool's current target mode.
        if (!mCreated && model.Type == PoolType.Oscillogram)
            ChangeRange(PoolGraphMode.Histogram);
        else
            ChangeRange();
        mCreated = true;
    }

    /// <summary>
    /// The m pool value groups.
    /// </summary>
    private readonly List<PoolValueGroup> mPoolValueGroups = new List<PoolValueGroup>();

    /// <summary>
    /// Called when [command].
    /// </summary>
    /// <param name="command">The command.</param>
    public override void Command(Command command)
    {
        if (command.Name == "select")
        {
            var selectParam = ((EventHandlerAction)command).Params.FirstOrDefault(x=> x.Key == "PoolValues");
            if (selectParam == null || String.IsNullOrEmpty(selectParam.Value))
                return;

            // Neighbouring groups share boundaries: group i takes From from entry i−1 and To from
            // entry i. With "10,20,30" and four groups, group 0 keeps its From and gets To 10,
            // groups 1 and 2 become 10..20 and 20..30, and group 3 gets From 30 and keeps its To.
            // Missing or non-numeric entries leave that bound unchanged.
            var boundaries = selectParam.Value.Split(',');
            LinqExtensions.ForEach(mPoolValueGroups, (@group, i) =>
            {
                var fromValue = boundaries.ElementAtOrDefault(i - 1);
                var parsedFromValue = 0;
                if (Int32.TryParse(fromValue, out parsedFromValue))
                {
                    @group.Range.From = parsedFromValue;
                }
                var toValue = boundaries.ElementAtOrDefault(i);
                var parsedToValue = 0;
                if (Int32.TryParse(toValue, out parsedToValue))
                {
                    @group.Range.To = parsedToValue;
                }
                
            });
            ChangeRange();
        }
        // Base handling runs for every command, including select.
        base.Command(command);
    }

    /// <summary>
    /// Changes the range.
    /// </summary>
    /// <param name="mode">The mode.</param>
    private void ChangeRange(PoolGraphMode? mode = null)
    {
        // Both datasets are rebuilt from the element's current values before the groups are pushed
        // and the graph mode is re-applied.
        Pool.HistogramData = CreateHistogramData(Element.PoolValue, Element.Axis, Element.AxisExtended);
        Pool.GroupedData = CreateGroupedData(mPoolValueGroups, Element.PoolValue);
        Pool.SetGroups(mPoolValueGroups, Element.Type);
        if (mode.HasValue)
            Pool.OnCurrentGraphModeValueChanged(mode.Value);
        else
            Pool.OnCurrentGraphModeValueChanged(Pool.TargetGraphMode);
    }

    /// <summary>
    /// Creates the histogram data.
    /// </summary>
    /// <param name="periods">The periods.</param>
    /// <param name="axes">The axes.</param>
    /// <returns></returns>
    private HistogramData CreateHistogramData(IEnumerable<PoolValue> periods, params PoolAxis[] axes)
    {
        var data = new HistogramData();
        // Each non-null axis is split into ceil((To−From)/Interval) bins of width Interval. For
        // example, 0..12 with step 5 gives 0..5, 5..10 and 10..15, where the last bin runs past
        // To. Each bin sums the counts of the periods whose value it includes.
        data.Data = axes
            .Where(axis => axis != null)
            .SelectMany(axis => Enumerable.Range(0, Mathf.CeilToInt((float)(axis.To - axis.From) / axis.Interval))
                .Select(i => new IntRange(axis.From + i * axis.Interval,
                    axis.From + (i + 1) * axis.Interval)))
            .ToDictionary(i => i, i => periods.Where(p => i.Includes(p.Value, false, true)).Sum(p => p.Count));

        // An empty dataset uses 0 as the maximum.
        var maxY = data.Data.Count > 0
            ? data.Data.Max(pair => pair.Value)
            : 0;

        int recalculatedCount;
        double recalculatedStep;
        YAxisCalculator.CalculateValuesFromData(
            new YAxisCalculatorParameters
            {
                MaxValue = maxY,
                MinIntervalCount = 5,
                MaxIntervalCount = 6
            },
            out recalculatedCount,
            out recalculatedStep);

        // A count of 0 from the calculator falls back to 5 intervals. The step is rounded up to a
        // whole number of at least 1, so 2.5 becomes 3 and 0.4 becomes 1.
        data.YValuesCount = recalculatedCount == 0 ? 5 : recalculatedCount;
        data.YValuesStep = Math.Max((int)Math.Ceiling(recalculatedStep), 1);

        return data;
    }

    /// <summary>
    /// Creates the grouped data.
    /// </summary>
    /// <param name="ranges">The ranges.</param>
    /// <param name="values">The values.</param>
    /// <returns></returns>
    private GroupedData CreateGroupedData(List<PoolValueGroup> ranges, List<PoolValue> values)
    {
        var data = new GroupedData();
        
        // Groups are keyed in order of their lower bound, each mapped to the total count of the
        // values its range includes.
        data.Data = ranges
            .OrderBy(x => x.Range.From)
            .ToDictionary(
            @group => @group, 
            @group => values.Sum(value => @group.Range.Includes(value.Value, false, true) ? value.Count : 0));

        // The Y axis follows the same rules as the histogram's.
        var maxY = data.Data.Count > 0
            ? data.Data.Max(pair => pair.Value)
            : 0;

        int recalculatedCount;
        double recalculatedStep;
        YAxisCalculator.CalculateValuesFromData(
            new YAxisCalculatorParameters
            {
                MaxValue = maxY,
                MinIntervalCount = 5,
                MaxIntervalCount = 6
            },
            out recalculatedCount,
            out recalculatedStep);

        data.YValuesCount = recalculatedCount == 0 ? 5 : recalculatedCount;
        data.YValuesStep = Math.Max((int)Math.Ceiling(recalculatedStep), 1);

        return data;
    }
}
