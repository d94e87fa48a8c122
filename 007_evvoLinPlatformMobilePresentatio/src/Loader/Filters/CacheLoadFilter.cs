using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation.RequestCache;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters
{
    /// <summary>
    /// First filter of the load chain and first of the save chain: answers from the memory cache
    /// and keeps every saved response there. Both are off when the CacheLoader setting is false;
    /// a request with DisableCache is neither read from nor written to the cache.
    /// </summary>
    public class CacheLoadFilter : ILoadFilter, ISaveFilter, IRequestFilter
    {
        private readonly ICache cache;
        private readonly ISettings settings;

        public CacheLoadFilter(ICache cache, ISettings settings)
        {
            this.cache = cache;
            this.settings = settings;
        }

        public Response Load(Request request, Response response, ILoadFilterChain chain)
        {
            if (response != null || request.DisableCache || !settings.CacheLoader)
            {
                return response;
            }

            return cache.Get(request);
        }

        public void Save(Request request, Response response)
        {
            if (response == null || request.DisableCache || !settings.CacheLoader)
            {
                return;
            }

            cache.Save(request, response);
        }
    }
}
