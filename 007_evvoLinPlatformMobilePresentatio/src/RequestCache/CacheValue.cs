/*
 * Cache entry holding a key, a last-used time, a size and a response. The comparer sorts entries
 * by Date ascending, so the oldest comes first.
 */
using System;
using System.Collections.Generic;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;

namespace evvoLin.Platform.Mobile.Presentation.RequestCache
{
    public class CacheValue
    {
        public int Key { get; set; }
        public DateTime Date { get; set; }
        public long Size { get; set; }
        public Response Response { get;set;}
    }

    public class DateTimeComparer : IComparer<CacheValue>
    {
        public int Compare(CacheValue x, CacheValue y)
        {
            return x.Date.CompareTo(y.Date);
        }
    }
}
