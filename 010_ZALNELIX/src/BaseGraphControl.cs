/*
 * Turns a data sheet of dated rows into a date-sorted list of graph points. It also keeps the
 * visible index range, the Y axis ticks and the selected point, and reports changes through the
 * external adapter's Raise methods. SetData is the entry point: CreateData rebuilds the points and
 * legend, then OnActivateGraph recomputes the borders and Y ticks, fires the data and legend
 * events and reapplies the current date selection. Later, the slide methods and SelectedDate move
 * the view or the selection. The Out properties hand float copies of the points and ticks to
 * callers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using evvoLin.Platform.Entity;

public class BaseGraphControl
{
    /// <summary>
    /// Sorted by date ascending and null until CreateData runs; the null checks in the Out
    /// properties, CalculateYValues and SelectDate allow for that.
    /// </summary>
    List<LordGraphPoint> mGraphPoints;

    /// <summary>
    /// Created in the constructor, so LeftIndex and RightIndex can be read before any data is
    /// loaded.
    /// </summary>
    LordGraphBorderValue mBorderValue;

    List<string> mLegend;

    private List<double> mYValues;
    
    /// <summary>
    /// Kept even when no point matches, so OnActivateGraph can try the same date again after new
    /// data arrives.
    /// </summary>
    private DateTime mSelectedDate;

    /// <summary>
    /// -1 means no point is selected.
    /// </summary>
    private int mSelectedPointIndex;

    private bool mVisible;

    protected bool mShowAllAlwase = false;

    #region properties

    /// <summary>
    /// Названия столбцов со значениями на графике
    /// </summary>    
    public List<string> ValueColumnsName;

    /// <summary>
    /// Названия столбцов с датами
    /// </summary>    
    public string DateColumnName;

    public string DataTableName;

    /// <summary>
    /// Название легенды
    /// </summary>    
    public string LegendTableName;

    public int MaxYCount;

    public int MinYCount;

    /// <summary>
    /// Точки графика
    /// </summary>    
    public List<LordGraphPoint> GraphPoints
    {
        get
        {
            return mGraphPoints;
        }
    }        

    /// <summary>
    /// Внешний адаптер
    /// </summary>
    public LordGraphExternalAdapter Adapter { get; private set; }

    public bool AutoupdateEnabled { get; set; }

    /// <summary>
    /// Индекс видимой левой начальной точки
    /// </summary>
    public int LeftIndex
    {
        get
        {
            return mBorderValue.LeftIndex;
        }
    }

    /// <summary>
    /// Индекс видимой правой точки
    /// </summary>
    public int RightIndex
    {
        get
        {
            return mBorderValue.RightIndex;
        }
    }

    /// <summary>
    /// Список названий для стобцов
    /// </summary>
    public List<string> Legend
    {
        get
        {
            return mLegend;
        }
    }

    /// <summary>
    /// Each point's Values is copied with ToList, so changing a returned list leaves the graph
    /// points unchanged; null before data is loaded.
    /// </summary>
    public List<KeyValuePair<DateTime, List<float>>> OutGraphPoints
    {
        get
        {
            if (mGraphPoints != null)
                return mGraphPoints.Select(pt => new KeyValuePair<DateTime, List<float>>(pt.Date, pt.Values.ToList()))
                    .ToList();
            return null;
        }
    }

    /// <summary>
    /// The Y ticks narrowed from double to float; null when no points were loaded.
    /// </summary>
    public List<float> OutYValues
    {
        get
        {
            if (YValues != null)
                return YValues.Select(val => (float)val).ToList();
            return null;
        }
    }

    /// <summary>
    /// Значение по умолчанию на оси Y
    /// </summary>
    public List<double> YValues
    {
        get
        {
            return mYValues;
        }
    }

    /// <summary>
    /// The value columns followed by the date column, e.g. ["a","b"] and "date" give
    /// ["a","b","date"]; ToList makes a new list, so ValueColumnsName itself is not changed. Null
    /// when either setting is missing.
    /// </summary>
    List<string> DataColumns
    {
        get
        {
            if (ValueColumnsName != null && !string.IsNullOrEmpty(DateColumnName))
            {
                var res = ValueColumnsName.ToList();
                res.Add(DateColumnName);
                return res;
            }
            return null;
        }
    }

    /// <summary>
    /// Выбранная дата
    /// </summary>
    public DateTime SelectedDate
    {
        get
        {
            return mSelectedDate;
        }
        set
        {
            // Setting the same date again does nothing, so reselection after a data reload has to
            // call SelectDate directly.
            if (mSelectedDate != value)
            {
                mSelectedDate = value;

                SelectDate(mSelectedDate);
            }
        }
    }

    /// <summary>
    /// Индекс выбранной точки
    /// </summary>
    public int SelectedPointIndex
    {
        get
        {
            return mSelectedPointIndex;
        }
        private set
        {
            if (mSelectedPointIndex != value)
            {
                mSelectedPointIndex = value;
                // Adapter is assigned before this setter first runs in the constructor; setting
                // the property any earlier would dereference null.
                Adapter.RaiseSelectedIndexChanged();
            }
        }
    }

    /// <summary>
    /// Видим ли контрол
    /// </summary>
    public bool Visible
    {
        get
        {
            return mVisible;
        }
        set
        {
            if (mVisible != value)
            {
                mVisible = value;
                Adapter.RaiseVisibleChanged();
            }
        }
    }

    #endregion

    /// <summary>
    /// Field defaults are 0 and false, so setting SelectedPointIndex to -1 and Visible to true both
    /// count as changes and raise their adapter events here; that is why Adapter must be created
    /// first.
    /// </summary>
    public BaseGraphControl()
    {
        mBorderValue = new LordGraphBorderValue();
        Adapter = new LordGraphExternalAdapter(this);

        AutoupdateEnabled = false;
        SelectedPointIndex = -1;
        Visible = true;
    }

    /// <summary>
    /// Вызывается при перетаскивании границ таймлайна
    /// </summary>
    public void OnBordersChanged(int left, int right)
    {
        // Stores the indices only and raises no BordersChanged event, unlike the slide methods.
        mBorderValue.LeftIndex = left;
        mBorderValue.RightIndex = right;
    }
    /// <summary>
    /// Слайд таймлайна так, чтобы последняя видимая точка была датой
    /// </summary>
    public void SlideOnDate(DateTime rightDate)
    {
        mBorderValue.CalculateIndexValues(mGraphPoints, rightDate);
        Adapter.RaiseBordersChanged();
    }

    /// <summary>
    /// Слайд таймлайна так, чтобы последняя видимая точка была датой
    /// </summary>
    public void SlideOnDateAndZoom(DateTime rightDate, int pointsCount)
    {
        mBorderValue.CalculateIndexValues(mGraphPoints, rightDate, pointsCount);
        Adapter.RaiseBordersChanged();
    }

    /// <summary>
    /// Слайд таймлайна так, чтобы последняя видимая точка была датой
    /// </summary>
    public void SlideOnDateAndZoom(DateTime leftDate, DateTime rightDate)
    {
        mBorderValue.CalculateIndexValues(mGraphPoints, leftDate, rightDate);
        Adapter.RaiseBordersChanged();
    }

    /// <summary>
    /// Найти выделенную точку
    /// </summary>
    public void SelectDate(DateTime date)
    {
        // A match needs AutoupdateEnabled and loaded points. Otherwise, or when no point's Date
        // equals date exactly, the index drops to -1; dates parsed from yyyy-MM-dd text are at
        // midnight, so a date carrying a time of day never matches.
        if (AutoupdateEnabled && GraphPoints != null)
        {
            var find = GraphPoints.FirstOrDefault(pt => pt.Date == date);
            if (find != null)
            {
                // IndexOf finds the object FirstOrDefault returned, which is the first point with
                // that date if dates repeat.
                SelectedPointIndex = GraphPoints.IndexOf(find);
                return;
            }
        }
        SelectedPointIndex = -1;
    }

    public struct LoadedData
    {
        public DataSheet GraphData;
        public DataSheet LegendData;
        public string CurrentSpecialityId;
    }

    public void SetData(LoadedData data)
    {        
        CreateData(data);        

        OnActivateGraph();
    }

    public void OnActivateGraph()
    {       
        // Date borders are computed before index borders from the fresh points, and both come
        // before the events, so listeners read the updated LeftIndex and RightIndex.
        mBorderValue.CalculateDateValues(mGraphPoints);
        mBorderValue.CalculateIndexValues(mGraphPoints);

        mYValues = CalculateYValues();
        Adapter.RaiseDataChanged();
        Adapter.RaiseLegendChanged();

        // Re-resolves the stored date against the new point list; the SelectedDate setter would
        // skip this because the date has not changed.
        SelectDate(SelectedDate);
    }

    /// <summary>
    /// Построить данные (в первый раз)
    /// </summary>
    public void CreateData(LoadedData data)
    {
        // Rows are sorted by their raw date text, and with yyyy-MM-dd strings text order equals
        // date order. Get is given 2000-01-01 for the date and 0 for each value column. Values
        // holds one float per ValueColumnsName entry, in that order.
        mGraphPoints = data.GraphData.Points.OrderBy(point => point.GetValue<string>(DateColumnName).Get("2000-01-01")).Select
        (pt => new LordGraphPoint() { 
            Date = Helper.ParseRDate(pt.GetValue<string>(DateColumnName).Get("2000-01-01")),
            Values = ValueColumnsName.Select(col => pt.GetValue<float>(col).Get(0.0f)).ToList()
        }).ToList();
        

        // An absent or empty legend sheet leaves Legend null rather than an empty list.
        if (data.LegendData == null || data.LegendData.Points.Count == 0)
        {
            mLegend = null;
        }
        else
        {
            // Legend entries come from the legend column of each row, in row order, with an empty
            // string passed as the default.
            mLegend = data.LegendData.Points.Select(
                point => point.GetValue<string>("legend").Get(string.Empty)).ToList();
        }
    }

    List<double> CalculateYValues()
    {
        if (mGraphPoints == null)
            return null;

        // The largest stacked total becomes the axis maximum; MinYCount and MaxYCount bound the
        // number of intervals.
        var setup = new YAxisCalculatorParameters();
        setup.MaxValue = GetYMax();
        setup.MinIntervalCount = MinYCount;
        setup.MaxIntervalCount = MaxYCount;


        return YAxisCalculator.EnumerateValuesFromData(setup).ToList();
    }

    double GetYMax()
    {
        if (mGraphPoints == null || mGraphPoints.Count == 0)
            return 0;

        // Each point's values are summed, so the result is the largest stacked total: points [1,
        // 2] and [4, 0.5] give sums 3 and 4.5, so the result is 4.5. The list is non-empty here,
        // so the first sum always replaces double.MinValue.
        double res = double.MinValue;
        foreach (var pt in mGraphPoints)
        {
            double val = 0;
            foreach (var d in pt.Values)
            {
                val += d;
            }
            res = Math.Max(res, val);
        }

        return res;
    }
}
