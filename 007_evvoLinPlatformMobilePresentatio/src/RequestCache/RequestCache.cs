/*
 * Size-bounded in-memory response cache guarded by a single lock. The key is the string hash of
 * the request serialized with only Name and Params, so ID, type and other fields do not affect
 * lookups. Save adds entries and tracks their total size. It triggers eviction once the cleanup
 * interval has passed or the budget is exceeded. Get refreshes an entry's Date, which makes
 * eviction run by last access.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;

namespace evvoLin.Platform.Mobile.Presentation.RequestCache
{
    public class RequestCache : ICache
    {
        private readonly ISerializer serializer;
        private readonly ISettings settings;
        private readonly ILog log;
        private DateTime lastCleanup = DateTime.Now;



        private readonly long maximumCacheSize;
        private long cacheSize;

        private readonly IDictionary<int, CacheValue> cache = new Dictionary<int, CacheValue>();
        private readonly object locker = new object();

        public RequestCache(ISerializer serializer, ISettings settings, ISystemInfo systemInfo, ILog log)
        {
            this.serializer = serializer;
            this.settings = settings;
            this.log = log;
            log.Info("Start " + systemInfo.SystemMemorySize);
            // Integer arithmetic, for example 8000 memory units at 25 percent gives a budget of
            // 2000.
            maximumCacheSize = systemInfo.SystemMemorySize * settings.MemoryCachePercent / 100;
        }

        private Request Clone(Request request)
        {
            return new Request
            {
                Name = request.Name,
                Params = request.Params
            };
        }

        public void Save(Request request, Response response)
        {
            lock (locker)
            {
                var key = this.serializer.Serialize<Request>(this.Clone(request)).GetHashCode();

                // The old entry's size is subtracted before it is replaced, so cacheSize stays the
                // sum of the stored sizes.
                if (cache.ContainsKey(key))
                {
                    cacheSize -= cache[key].Size;
                    cache.Remove(key);
                }

                // A zero Size is filled in with the serialized length. This changes the caller's
                // response object.
                if (response.Size == 0)
                {
                    response.Size = CalcSize(response);
                }

                cache[key] = new CacheValue
                {
                    Date = DateTime.Now,
                    Response = response,
                    Size = response.Size,
                    Key = key
                };

                cacheSize += response.Size;

                if (lastCleanup < DateTime.Now.Subtract(settings.MemoryCleanupInterval) || maximumCacheSize < cacheSize)
                {
                    CleanUp();
                }
            }
        }

        private int CalcSize(Response instanse)
        {
            var serialized = this.serializer.Serialize<Response>(instanse);
            return serialized != null ? serialized.Length : 0;
        }

        /// <summary>
        /// First removes entries older than MemoryCacheTime, then removes oldest-first until the
        /// overage is covered.
        /// </summary>
        private void CleanUp()
        {
            lastCleanup = DateTime.Now;
            var values = cache.Values.ToList();
            values.Sort(new DateTimeComparer());

            var maximumAge = DateTime.Now.Subtract(settings.MemoryCacheTime);
            var oldest = values.Where(c => c.Date < maximumAge);
            foreach (var key in oldest.Select(c => c.Key).ToArray())
            {
                if (cache.ContainsKey(key))
                {
                    cacheSize -= cache[key].Size;
                    cache.Remove(key);
                }
            }

            if (cacheSize > maximumCacheSize)
            {
                var sizeToDeletes = cacheSize - maximumCacheSize;

                var toDeletes = new List<int>();

                foreach (var value in values)
                {
                    // The loop stops only once the remainder is negative, so hitting exactly zero
                    // removes one more entry. For example, an overage of 30 with sizes 10, 20 and
                    // 5 removes all three.
                    if (sizeToDeletes < 0)
                    {
                        break;
                    }
                    toDeletes.Add(value.Key);
                    sizeToDeletes -= value.Size;
                }

                foreach (var key in toDeletes)
                {
                    if (cache.ContainsKey(key))
                    {
                        cacheSize -= cache[key].Size;
                        cache.Remove(key);
                    }
                }
            }
            log.Info("Cleanup memory: " + cacheSize);
        }

        public Response Get(Request request)
        {
            lock (locker)
            {
                var key = this.serializer.Serialize<Request>(this.Clone(request)).GetHashCode();
                if (cache.ContainsKey(key))
                {
                    var value = cache[key];
                    value.Date = DateTime.Now;
                    return value.Response;
                }
                return null;
            }
        }

        /// <summary>
        /// Empties the cache and resets the size count, but leaves lastCleanup as it was.
        /// </summary>
        public void Cleanup()
        {
            lock (locker)
            {
                cache.Clear();
                cacheSize = 0;
            }
        }
    }
}
