/*
 * Turns a FenceControl element's graph list into three parallel data sets for a ModuleZabor
 * component: normalised bar shares per graph, dated columns with y-axis ticks, and integer figures
 * per item. OnSetupView gets the ModuleZabor from this object and recreates it with one name per
 * graph. It then pushes the data, selects the first graph flagged Selected, and sizes the view.
 * RecalculateSize scales and places Root from the Background scale and ActualSize, and records
 * Root's first position in a field shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;

using Math = System.Math;

public class FenceControlScript : ControlElementView<evvoLin.Platform.Entity.FenceControl>
{
    /// <summary>
    /// Assigned only in OnSetupView, so SetData must not run before OnSetupView.
    /// </summary>
    private ModuleZabor fence;
    public ZaborContingentItem contPrefab;

    public UnityEngine.GameObject Root;
    public UnityEngine.GameObject Background;

    /// <summary>
    /// Static, so the first Root position recorded by any instance is kept for all instances and is
    /// never overwritten.
    /// </summary>
    private static UnityEngine.Vector3? InitialRootPosition = null;

    public void Init()
    {
    }

    /// <summary>
    /// генерация значений для оси y
    /// </summary>
    /// <param name="entries">входные данные, список очков графика по вертикали</param>
    public static List<double> YAxisHelper(List<GraphPoint> entries)
    {
        // Starting at 0 keeps the axis maximum at zero or above; an empty entries list leaves it
        // at 0.
        double maxValue = 0;
        foreach (var point in entries)
        {
            // A point whose Value list is empty makes Max throw InvalidOperationException.
            maxValue = Math.Max(maxValue, point.Value.Select(v => v.Value1).Max());
        }
        // Asks for 3 to 5 intervals up to maxValue; the tick values themselves come from
        // YAxisCalculator.
        var parameters = new YAxisCalculatorParameters
                             {
                                 MaxValue = maxValue,
                                 MinIntervalCount = 3,
                                 MaxIntervalCount = 5
                             };
        var result = YAxisCalculator.EnumerateValuesFromData(parameters).ToList();
        // An empty calculator result becomes the single tick 1, so callers always get at least one
        // value.
        if (result.Count == 0)
        {
            result.Add(1);
        }
        return result;
    }

    /// <summary>
    /// Builds three lists in graph order, so index i of each list belongs to graphs[i] and matches
    /// the names given to Recreate.
    /// </summary>
    public void SetData(List<LpuGraph> graphs)
    {
        fence.SetData(graphs
                      .Select(cont =>
                                  {
                                      var plank = new PlankData();
                                      // A graph without a bar is drawn entirely gray.
                                      if (cont.Bar == null)
                                      {
                                          plank.red = 0;
                                          plank.yellow = 0;
                                          plank.green = 0;
                                          plank.crimson = 0;
                                          plank.gray = 1;
                                      }
                                      else
                                      {
                                          float red = cont.Bar.Red;
                                          float yellow = cont.Bar.Yellow;
                                          float green = cont.Bar.Green;
                                          int crimson = 0;
                                          int gray = 0;
                                          // Crimson and gray are fixed at 0, so the sum is
                                          // red+yellow+green; for Red 2, Yellow 1, Green 1 the sum
                                          // is 4, factor 0.25, giving shares 0.5, 0.25, 0.25.
                                          float sum = red + yellow + green + crimson + gray;
                                          // A zero sum gives factor 0, so every share is 0 rather
                                          // than a division by zero.
                                          double factor = sum != 0f ? 1d / sum : sum;
                                          plank.red = red * factor;
                                          plank.yellow = yellow * factor;
                                          plank.green = green * factor;
                                          plank.crimson = crimson * factor;
                                          plank.gray = gray * factor;
                                      }
                                      return plank;
                                  }).ToList(),
                      graphs.Select(cont =>
                                        {
                                            // The first argument title is parsed as a date with
                                            // the current culture and shown as two-digit
                                            // day.month, e.g. 5 March gives "05.03". An unparsable
                                            // title throws FormatException.
                                            var xPoints = cont.GraphControl.GraphPoints.Select(
                                                pnt => new XPoint
                                                           {
                                                               text =
                                                                   string.Format("{0,2:d2}.{1,2:d2}",
                                                                   DateTime.Parse(pnt.Argument[0].Title).Day,
                                                                   DateTime.Parse(pnt.Argument[0].Title).Month),
                                                               columnValues = pnt.Value.Select(v => (double)v.Value1).ToList()
                                                           }).ToList();
                                            return new ColumnsData
                                                       {
                                                           xValues = xPoints,
                                                           yValues = YAxisHelper(cont.GraphControl.GraphPoints)
                                                       };
                                        }).ToList(),
                      graphs
                      .
                      Select(
                          cont =>
                          cont.LpuItems.Select(
                              lpu =>
                              new LpuData
                                  {
                                      Figure = Int32.Parse(lpu.AbsValue ?? "0"),
                                      ColourIndex = Int32.Parse(lpu.Quality ?? "0") - 1,
                                      VisualType = int.Parse(lpu.Type ?? "1")
                                  }).ToList()).ToList());
    }

    protected override void OnSetupView(FenceControl element)
    {
        fence = GetComponent<ModuleZabor>();

        if (element.LpuGraph != null)
        {
            // Recreate runs before SetData so the module already has one slot per graph.
            fence.Recreate(element.LpuGraph.Select(l => l.Name).ToList());
            SetData(element.LpuGraph);
            var selected = element.LpuGraph.FirstOrDefault(x => x.Selected);
            if (selected != null)
            {
                var selectedIdx = element.LpuGraph.IndexOf(selected);
                fence.SelectContingent(selectedIdx);
            }
        }

        // Runs even without graphs; RecalculateSize then changes nothing.
        RecalculateSize();
    }

    private void RecalculateSize()
    {
        if (Element != null)
        {
            if (Element.LpuGraph != null)
            {
                var bg_scale = Background.transform.localScale;

                // если графиков меньше 4 - все равно используем их как если бы их было 4
                var gcnt = Element.LpuGraph.Count < 4 ? 4 : Element.LpuGraph.Count;

                // Height counts one background height per graph plus 0.3 margin; with background
                // scale (2,1) and 3 graphs: gcnt 4, height 4.3, width 4, def_size 3, coefficient
                // stays 1.
                var graph_height = (gcnt + 0.3f) * bg_scale.y;
                var graph_width = bg_scale.x * 2;

                // если графики по высоте меньше 3/4 колонки - используем 3/4
                var def_size = 3 * graph_width / 4;
                var def_size_coef = 1f;
                // Both sides grow by the same coefficient, so the aspect is kept and the height
                // becomes exactly def_size.
                if (graph_height < def_size)
                {
                    def_size_coef = def_size / graph_height;
                }
                graph_width *= def_size_coef;
                graph_height *= def_size_coef;

                if (!InitialRootPosition.HasValue)
                {
                    InitialRootPosition = Root.transform.localPosition;
                }

                // One uniform scale: the smaller of the width and height fits, also capped by
                // ActualSize.z as is.
                var scale = UnityEngine.Mathf.Min(new[] { ActualSize.x / graph_width, ActualSize.y / graph_height, ActualSize.z });
                Root.transform.localScale = new UnityEngine.Vector3(scale, scale, scale);
                // x centres the scaled background width inside ActualSize.x, y sits at the top, z
                // follows the parent's world z.
                Root.transform.localPosition = new UnityEngine.Vector3((ActualSize.x - bg_scale.x * scale) / 2, ActualSize.y, Parent.transform.position.z);
            }
        }
    }
}
