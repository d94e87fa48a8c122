/*
 * Drives a set of screen-saver widgets (map columns, rating lists, ring diagrams and graphs) from
 * time-stamped counts that are loaded one interval at a time. Widgets register themselves in
 * static weak-reference registries keyed by element ID. Setup pushes one shared colour list to
 * them, and widgets that register later receive it at once. A worker thread fetches each
 * interval's data and merges it into per-second and per-minute maps. Every frame, Update compares
 * a clock shifted back by the display delay against those maps and replays each passed second or
 * minute in order. Graph history reaches the main thread through a flag that the worker sets and
 * Update consumes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation.Loader;
using TinyIoC;
using UnityEngine;
using Color = UnityEngine.Color;
using Event = evvoLin.Platform.Entity.Event;

public class ScreenSaverBrainControlScript : ControlElementView<ScreenSaverBrainControl>
{
    #region STATIC

    /// <summary>
    /// Each registry maps an element ID to a WeakReference, which does not keep the widget from
    /// being collected. Registering the same ID again replaces the entry, and the push methods drop
    /// entries whose target has died.
    /// </summary>
    private static Dictionary<string, WeakReference> mColumns      = new Dictionary<string, WeakReference>();
    private static Dictionary<string, WeakReference> mRaitings     = new Dictionary<string, WeakReference>();
    private static Dictionary<string, WeakReference> mRings        = new Dictionary<string, WeakReference>();
    private static Dictionary<string, WeakReference> mColumnDiagrams = new Dictionary<string, WeakReference>();
    
    public static bool Initialized { get; private set; }

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; the Register overloads read it to hand over the
    /// current colours.
    /// </summary>
    public static ScreenSaverBrainControlScript Instance { get; private set; }

    /// <summary>
    /// If setup has already built mEffectiveColors, the column is coloured now; otherwise
    /// OnSetupView colours it later, so registration and setup may happen in either order.
    /// </summary>
    public static void Register(ScreenSaverMapColumnControlScript column)
    {
        mColumns[column.ID] = new WeakReference(column);
        if (Instance != null && Instance.mEffectiveColors != null)
        {
            column.ColumnColors = Instance.mEffectiveColors;
        }
    }

    /// <summary>
    /// Ratings only receive lines, not colours, so there is no colour hand-off here.
    /// </summary>
    public static void Register(FlatRatingControlScript raiting) { mRaitings[raiting.Element.ID] = new WeakReference(raiting); }

    public static void Register(FlatRingDiagramControlScript ring)
    {
        mRings[ring.Element.ID] = new WeakReference(ring);
        if (Instance != null && Instance.mEffectiveColors != null)
        {
            ring.Colours = Instance.mEffectiveColors;
        }
    }

    public static void Register(ScreenSaverGraphControlScript diagram)
    {
        mColumnDiagrams[diagram.Element.ID] = new WeakReference(diagram);
        if (Instance != null && Instance.mEffectiveColors != null)
        {
            diagram.SetColors(Instance.mEffectiveColors);
        }
    }

    #endregion

    #region OVERRIDES

    protected override void OnSetupView(ScreenSaverBrainControl element)
    {
        // The colour order matches the value order in ScreenSaverTimeItemToValueList, so colour i
        // paints value i.
        mEffectiveColors = new List<Color>
        {
            element.ctoColor.ToColor(),
            element.internetColor.ToColor(),
            element.infomatColor.ToColor(),
            element.untappedColor.ToColor(),
        };
        // With four channels this is 3. PushRatingValues sums the first three values as the queue
        // and reads index 3 as untapped demand.
        mQueueParamsCountMinusOne = mEffectiveColors.Count - 1;

        mFallbackInterval = Element.GraphDisplayPeriodInMinutes;
        mLocalTimeOffset = TimeSpan.FromMinutes(Element.DelayDisplayInMinutes);
        mIntervalLength = TimeSpan.FromMinutes(Element.PatchDataIntervalLengthInMinutes);

        // The start of the interval is the delayed time of day floored to a whole multiple of the
        // interval length. For example, with a 5-minute delay, a 15-minute interval and a current
        // time of 10:42:20, the origin is 10:37:20 and the start becomes 10:30:00.
        DateTime origin = DateTime.Now - mLocalTimeOffset;
        // set next interval begining
        mNextIntervalBegining = origin.Date + TimeSpan.FromSeconds(Math.Floor(origin.TimeOfDay.TotalSeconds / mIntervalLength.TotalSeconds) * mIntervalLength.TotalSeconds);
        // These replace the cursors set in Awake with ones based on the delayed clock. The second
        // index counts seconds since midnight; the minute index counts minutes since
        // DateTime.MinValue.
        mSecondIndex = GetSecondIndexFromDateTime(origin);
        mMinuteIndex = GetMinuteIndexFromDateTime(origin);
        // set first interval index
        mLastAvailableSecond = GetSecondIndexFromDateTime(mNextIntervalBegining);
        // Update's replay loops stop once the cursors pass these marks, so they bound playback
        // until loaded data moves them.
        mLastAvailableMinute = GetMinuteIndexFromDateTime(mNextIntervalBegining);

        // Widgets that registered before setup get the colours here. Dead entries are skipped but
        // not removed.
        foreach (var col in mColumns)
        {
            if (col.Value.IsAlive)
            {
                ((ScreenSaverMapColumnControlScript)col.Value.Target).ColumnColors = mEffectiveColors;
            }
        }

        foreach (var ring in mRings)
        {
            if (ring.Value.IsAlive)
            {
                ((FlatRingDiagramControlScript)ring.Value.Target).Colours = mEffectiveColors;
            }
        }

        foreach (var diagram in mColumnDiagrams)
        {
            if (diagram.Value.IsAlive)
            {
                ((ScreenSaverGraphControlScript)diagram.Value.Target).SetColors(mEffectiveColors);
            }
        }

        // Only the startup load asks for graph history and builds the initial graph data.
        LoadBrainData(true);
    }

    /// <summary>
    /// Requests data for the interval starting at mNextIntervalBegining and then moves that mark on
    /// by one interval. Update starts the next load when the real clock reaches the new mark; in
    /// the example above that happens at 10:45, and that load requests 10:45.
    /// </summary>
    private void LoadBrainData(bool isStartup = false)
    {
        Request loadReq = new Request
        {
            Background = false,
            DisableCache = true,
            DisableCacheSpecified = true,
            WidgetType = WidgetType.SCREENSAVER_BRAIN,
            WidgetTypeSpecified = true,
            Name = "ScreenSaverBrainDataControl",
            Params = new List<Param>
            {
                new Param { Key = "CurrentTime", Value = GetTimestampFromDateTime(mNextIntervalBegining) },
                new Param { Key = "IncludeGraphHistory", Value = isStartup.ToString(System.Globalization.CultureInfo.InvariantCulture) }
            }
        };

        // Any load still running is aborted and joined before a new one starts, so at most one
        // worker exists at a time.
        if (mSingleLoadingThread != null && mSingleLoadingThread.IsAlive)
        {
            mSingleLoadingThread.Abort();
            mSingleLoadingThread.Join();
        }

        mSingleLoadingThread = new System.Threading.Thread(LoadBrainDataAsync);
        // The parameterised thread start takes a single object, so the request and the startup
        // flag travel together as one pair.
        mSingleLoadingThread.Start(new KeyValuePair<Request, bool>(loadReq, isStartup));

        mNextIntervalBegining += mIntervalLength;
    }

    /// <summary>
    /// Runs on the worker thread. It fills the shared maps and marks that Update reads, and it
    /// hands graph history over through mReadyForGraphInit rather than touching widgets itself.
    /// </summary>
    private void LoadBrainDataAsync(object loadOpt)
    {
        var loadPair = (KeyValuePair<Request, bool>)loadOpt;

        var requestFacade = TinyIoCContainer.Current.Resolve<IRequestFacade>();
        var widgetContents = requestFacade.GetResult(loadPair.Key);

        // Only the first item of the first widget of the first content is used. If any level is
        // empty the maps stay unchanged, but a startup load still builds graph data from whatever
        // they already hold.
        if (widgetContents.Count > 0
            && widgetContents[0].Response.Widget.Count > 0
            && widgetContents[0].Response.Widget[0].Items.Count > 0)
        {
            ApplyDataToDictionaries((ScreenSaverBrainData)widgetContents[0].Response.Widget[0].Items[0]);
        }

        if (loadPair.Value)
        {
            BuildDataForGraph();

            mReadyForGraphInit = true;
        }

        mSingleLoadingThread = null;
    }

    /// <summary>
    /// Merges the data into the maps. An entry with an index that is already present overwrites the
    /// old one, and a timestamp that cannot be parsed throws, ending that load.
    /// </summary>
    private void ApplyDataToDictionaries(ScreenSaverBrainData data)
    {
        // Only city data raises the second mark, so with no city items it becomes 0. The minute
        // mark starts from its previous value and can only grow.
        int maxSecondIndex = 0;
        long maxMinuteIndex = mLastAvailableMinute;

        foreach (var item in data.LpuData.Cast<ScreenSaverTimeItem>())
        {
            int requestedSecondIndex = GetSecondIndexFromTimestamp(item.TimeStamp);

            LpuChannelMap values;

            if (!mLpuSecondsMap.TryGetValue(requestedSecondIndex, out values))
            {
                values = new LpuChannelMap();

                mLpuSecondsMap[requestedSecondIndex] = values;
            }

            values[item.ID] = ScreenSaverTimeItemToValueList(item);
        }

        foreach (var item in data.CityData.Cast<ScreenSaverTimeItem>())
        {
            int requestedSecondIndex = GetSecondIndexFromTimestamp(item.TimeStamp);

            mCitySecondsMap[requestedSecondIndex] = ScreenSaverTimeItemToValueList(item);

            if (requestedSecondIndex > maxSecondIndex)
            {
                maxSecondIndex = requestedSecondIndex;
            }
        }

        foreach(var item in data.GraphData.Cast<ScreenSaverTimeItem>())
        {
            DateTime dataTime = GetDateTimeFromTimestamp(item.TimeStamp);
            // Same absolute minute index as GetMinuteIndexFromDateTime: one minute is 600,000,000
            // ticks.
            long requestedMinuteIndex = dataTime.Ticks / TimeSpan.TicksPerSecond / 60;

            mCityMinutesMap[requestedMinuteIndex] = new KeyValuePair<DateTime, List<float>>(dataTime, ScreenSaverTimeItemToValueList(item));

            if (requestedMinuteIndex > maxMinuteIndex)
            {
                maxMinuteIndex = requestedMinuteIndex;
            }
        }

        mLastAvailableSecond = maxSecondIndex;
        mLastAvailableMinute = maxMinuteIndex;
    }

    /// <summary>
    /// Collects the minutes from mMinuteIndex - mFallbackInterval up to and including mMinuteIndex,
    /// oldest first, and skips minutes with no data. For example, a fallback of 60 gives up to 61
    /// points.
    /// </summary>
    private void BuildDataForGraph()
    {
        mGraphInitData = new List<KeyValuePair<DateTime, List<float>>>();
        for (long minuteIter = mMinuteIndex - mFallbackInterval; minuteIter <= mMinuteIndex; minuteIter++)
        {
            KeyValuePair<DateTime, List<float>> value;
            if (mCityMinutesMap.TryGetValue(minuteIter, out value))
            {
                mGraphInitData.Add(value);
            }
        }
    }

    private void SetHystoryDataToGraph()
    {
        foreach (var graph in mColumnDiagrams.ToList())
        {
            if (graph.Value.IsAlive)
            {
                ((ScreenSaverGraphControl)graph.Value.Target).SetValues(mGraphInitData);
            }
            else
            {
                mColumnDiagrams.Remove(graph.Key);
            }
        }
    }

    void Update()
    {
        DateTime dtNow = DateTime.Now;

        // Loads are scheduled by the real clock, while playback below uses the delayed clock.
        if (dtNow >= mNextIntervalBegining)
        {
            LoadBrainData();
        }

        if (mReadyForGraphInit)
        {
            SetHystoryDataToGraph();
            mReadyForGraphInit = false;
        }

        DateTime offsetTime = dtNow - mLocalTimeOffset;

        int secondIndex = (int)Math.Floor(offsetTime.TimeOfDay.TotalSeconds);
        long minuteIndex = offsetTime.Ticks / (TimeSpan.TicksPerSecond * 60);

        // The second-of-day index wraps at midnight, from 86399 back to 0. The cursor then
        // restarts at 0 and the rating lists are cleared. The maps are not cleared, so a new day's
        // entries overwrite the old ones second by second.
        if (secondIndex < mSecondIndex)
        {
            mSecondIndex = 0;

            ResetControls();
        }

        // Catch-up loop: every second strictly below the current one is replayed in order, so a
        // long frame replays several seconds at once. The cursor never passes the last loaded
        // second.
        while (secondIndex > mSecondIndex && mSecondIndex <= mLastAvailableSecond)
        {
            // check lpu data
            LpuChannelMap lpuValues = null;
            if (mLpuSecondsMap.TryGetValue(mSecondIndex, out lpuValues))
            {
                PushLpuValues(lpuValues);
                PushRatingValues(lpuValues);
            }

            // check city data
            List<float> cityValues = null;
            if (mCitySecondsMap.TryGetValue(mSecondIndex, out cityValues))
            {
                RaiseCounterEvents(cityValues);
                PushRingValues(cityValues);
            }

            mSecondIndex++;
        }

        // The same catch-up rule is applied to graph points, at minute resolution and against
        // absolute minute indices.
        while ((minuteIndex > mMinuteIndex) && (mMinuteIndex <= mLastAvailableMinute))
        {
            KeyValuePair<DateTime, List<float>> graphValue;
            if (mCityMinutesMap.TryGetValue(mMinuteIndex, out graphValue))
            {
                PushGraphValues(graphValue);
            }

            mMinuteIndex++;
        }
    }

    /// <summary>
    /// Only the rating lists are reset at midnight; the columns, rings and graphs keep their last
    /// values.
    /// </summary>
    private void ResetControls()
    {
        foreach (var rating in mRaitings)
        {
            if (rating.Value.IsAlive)
            {
                ((FlatRatingControlScript)rating.Value.Target).ClearLines();
            }
        }
    }

    /// <summary>
    /// LPU IDs without a registered column are ignored, and columns that have been collected are
    /// removed from the registry.
    /// </summary>
    private void PushLpuValues(LpuChannelMap values)
    {
        foreach (var lpu in values)
        {
            WeakReference col = null;
            if (mColumns.TryGetValue(lpu.Key, out col))
            {
                if (col.IsAlive)
                {
                    ((ScreenSaverMapColumnControlScript)col.Target).ColumnValues = lpu.Value;
                }
                else
                {
                    mColumns.Remove(lpu.Key);
                }
            }
        }
    }

    private void PushRatingValues(LpuChannelMap values)
    {
        FlatRatingControlScript queueRaiting = null;
        FlatRatingControlScript untappedRaiting = null;

        WeakReference raitingHolder = null;

        // A rating that is missing or dead stays null, and its lines are skipped below.
        if (mRaitings.TryGetValue(Element.QueueRaitingID, out raitingHolder) && raitingHolder.IsAlive)
        {
            queueRaiting = (FlatRatingControlScript)raitingHolder.Target;
        }

        if (mRaitings.TryGetValue(Element.UntappedDemandRaitingId, out raitingHolder) && raitingHolder.IsAlive)
        {
            untappedRaiting = (FlatRatingControlScript)raitingHolder.Target;
        }

        foreach (var lpu in values)
        {
            // For the values [2, 3, 1, 4], the queue value is 2 + 3 + 1 = 6 and the untapped value
            // is 4.
            float queueValue = lpu.Value.Take(mQueueParamsCountMinusOne).Sum();
            float untappedValue = lpu.Value[mQueueParamsCountMinusOne];

            // The title comes from the column registered under the same ID; it is empty if there
            // is no such column.
            string lpuName = GetLpuName(lpu.Key);

            if (queueRaiting != null)
            {
                queueRaiting.AddLine(new TitleValuePair { Id = lpu.Key, Title = lpuName, Value = queueValue });
            }

            if (untappedRaiting != null)
            {
                untappedRaiting.AddLine(new TitleValuePair { Id = lpu.Key, Title = lpuName, Value = untappedValue });
            }
        }
    }

    private void PushRingValues(List<float> values)
    {
        // ToList copies the registry so that dead entries can be removed while it is being looped
        // over. Every live ring receives the same list instance.
        foreach (var ring in mRings.ToList())
        {
            if (ring.Value.IsAlive)
            {
                ((FlatRingDiagramControlScript)ring.Value.Target).Values = values;
            }
            else
            {
                mRings.Remove(ring.Key);
            }
        }
    }

    private void RaiseCounterEvents(List<float> values)
    {
        // The bound i is min(values, counters), and j walks the first i counters, giving each one
        // its own value.
        for (int i = Math.Min(values.Count, Element.CounterEvents.Count), j = 0; j < i; j++)
        {
            Element.CounterEvents[j].Params = new List<Param>
            {
                new Param
                {
                    Key = "value",
                    Value = values[j].ToString(System.Globalization.CultureInfo.InvariantCulture)
                }
            };

            Raise(Element.CounterEvents[j]);
        }


        // The last counter then carries the sum, with each value truncated before adding: [2.7,
        // 3.2] gives 2 + 3 = 5. When there are no more counters than values, this last counter is
        // raised twice, first with its own value and then with the sum.
        Event sumCounter = Element.CounterEvents.LastOrDefault();
        if (sumCounter != null)
        {
            sumCounter.Params = new List<Param>
            {
                new Param
                {
                    Key = "value",
                    Value = values.Sum(v => (int)v).ToString(System.Globalization.CultureInfo.InvariantCulture)
                }
            };

            Raise(sumCounter);
        }
    }

    private void PushGraphValues(KeyValuePair<DateTime, List<float>> data)
    {
        foreach (var graph in mColumnDiagrams.ToList())
        {
            if (graph.Value.IsAlive)
            {
                ((ScreenSaverGraphControl)graph.Value.Target).AddValue(data, true, true, true);
            }
            else
            {
                mColumnDiagrams.Remove(graph.Key);
            }
        }
    }

    /// <summary>
    /// Replaces the contents of every live graph with the given list and prunes dead graphs, as the
    /// push methods do.
    /// </summary>
    private void SetGraphValues(List<KeyValuePair<DateTime, List<float>>> datas)
    {
        foreach (var graph in mColumnDiagrams.ToList())
        {
            if (graph.Value.IsAlive)
            {
                ((ScreenSaverGraphControl)graph.Value.Target).SetValues(datas);
            }
            else
            {
                mColumnDiagrams.Remove(graph.Key);
            }
        }
    }

    private string GetLpuName(string lpuCode)
    {
        WeakReference colHolder = null;
        if (mColumns.TryGetValue(lpuCode, out colHolder) && colHolder.IsAlive)
        {
            return ((ScreenSaverMapColumnControlScript)colHolder.Target).Element.Name;
        }
        else
        {
            return string.Empty;
        }
    }

    #endregion

    #region COMPUTATIONALS

    private int mQueueParamsCountMinusOne;
    /// <summary>
    /// Maps a second of the day to LPU ID to four channel values.
    /// </summary>
    private Dictionary<int, LpuChannelMap> mLpuSecondsMap;
    private Dictionary<int, List<float>> mCitySecondsMap;
    /// <summary>
    /// Maps an absolute minute index to the parsed timestamp and its four values. This pairing is
    /// the point format the graphs take.
    /// </summary>
    private Dictionary<long, KeyValuePair<DateTime, List<float>>> mCityMinutesMap;
    /// <summary>
    /// Built on the worker thread during the startup load and read on the main thread once
    /// mReadyForGraphInit is set.
    /// </summary>
    private List<KeyValuePair<DateTime, List<float>>> mGraphInitData;

    private List<Color> mEffectiveColors;

    /// <summary>
    /// Creates the maps that the worker and Update share, and publishes this instance for
    /// registration. OnSetupView later resets the cursors to the delayed clock.
    /// </summary>
    private void Awake()
    {
        Instance = this;
        Initialized = true;

        DateTime now = DateTime.Now;

        mSecondIndex = GetSecondIndexFromDateTime(now);
        mMinuteIndex = GetMinuteIndexFromDateTime(now);

        mLpuSecondsMap  = new Dictionary<int, LpuChannelMap>();
        mCitySecondsMap = new Dictionary<int, List<float>>();
        mCityMinutesMap = new Dictionary<long, KeyValuePair<DateTime, List<float>>>();
    }

    /// <summary>
    /// Only the static instance flags are cleared; the registries keep their weak entries.
    /// </summary>
    void OnDestroy()
    {
        Initialized = false;
        Instance = null;
    }

    private int mSecondIndex;
    private int mLastAvailableSecond;
    private long mMinuteIndex;
    private long mLastAvailableMinute;
    /// <summary>
    /// The display delay: playback runs this far behind the real clock.
    /// </summary>
    private TimeSpan mLocalTimeOffset;
    private DateTime mNextIntervalBegining;
    private TimeSpan mIntervalLength;
    private int mFallbackInterval; // the interval lengths to display
    /// <summary>
    /// Set by the worker after a startup load and cleared by Update once the history has been
    /// pushed to the graphs.
    /// </summary>
    private bool mReadyForGraphInit;
    private System.Threading.Thread mSingleLoadingThread; // worker thread to perform widget loading operations

    #endregion

    #region HELPERS

    private int GetSecondIndexFromTimestamp(string timestamp)
    {
        return GetSecondIndexFromDateTime(GetDateTimeFromTimestamp(timestamp));
    }

    /// <summary>
    /// The result is in the range 0 to 86399; the date part is dropped.
    /// </summary>
    private int GetSecondIndexFromDateTime(DateTime datetime)
    {
        return (int)Math.Floor(datetime.TimeOfDay.TotalSeconds);
    }

    private long GetMinuteIndexFromTimestamp(string timestamp)
    {
        return GetMinuteIndexFromDateTime(GetDateTimeFromTimestamp(timestamp));
    }

    private long GetMinuteIndexFromDateTime(DateTime datetime)
    {
        return datetime.Ticks / TimeSpan.TicksPerSecond / 60;
    }

    /// <summary>
    /// Inverse of GetMinuteIndexFromDateTime: it rebuilds the DateTime at the start of that minute.
    /// </summary>
    private DateTime GetDateTimeFromMinutes(long minutes)
    {
        return new DateTime(minutes * 60 * TimeSpan.TicksPerSecond);
    }

    /// <summary>
    /// The timestamp must match the format exactly; a null provider means the current culture is
    /// used. A mismatch throws FormatException instead of returning a default date.
    /// </summary>
    private DateTime GetDateTimeFromTimestamp(string timestamp)
    {
        DateTime result;
        string format = "yyyy-MM-dd HH:mm:ss";
        if (!DateTime.TryParseExact(timestamp, format, null, System.Globalization.DateTimeStyles.None, out result))
        {
            throw new FormatException(string.Format("Can't parse {0} with format {1}", timestamp, format));
        }
        return result;
    }

    private string GetTimestampFromDateTime(DateTime dt)
    {
        return dt.ToString("yyyy-MM-dd HH:mm:ss");
    }

    private List<float> ScreenSaverTimeItemToValueList(ScreenSaverTimeItem item)
    {
        return new List<float>
        {
            item.ctoCount,
            item.internetCount,
            item.infomatCount,
            item.untappedCount
        };
    }

    #endregion

    /// <summary>
    /// Keyed by LPU ID; each list holds the four channel values in colour order.
    /// </summary>
    private class LpuChannelMap : Dictionary<string, List<float>> { }
}
