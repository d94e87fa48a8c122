/*
 * Runs a request through an ordered list of load filters, where each filter receives the response
 * produced so far and may replace it. Results are kept per request key in a dictionary that this
 * class never clears, so the list returned grows with every request this instance loads. Filters
 * get the chain itself and can call Load again for nested requests. The lock is a Monitor, so the
 * same thread can re-enter it while those nested calls run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Mobile.Presentation;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Chains
{
    public class LoadFilterChain : ILoadFilterChain
    {
        private readonly List<ILoadFilter> filters;
        private readonly ILog log;
        private Dictionary<string, LoaderResult> results = new Dictionary<string, LoaderResult>();
        private object locker = new object();

        public LoadFilterChain(IEnumerable<ILoadFilter> filters, ILog log)
        {
            this.filters = filters.ToList();
            this.log = log;
        }

        /// <summary>
        /// Builds the key from ID, then Name, then the parameters sorted by key, so parameter order
        /// does not matter. For example, ID "7", Name "home" and params {b=2, a=1} give
        /// "7home|a=1;b=2". Without parameters the "|" part is left out.
        /// </summary>
        public static string GetRequestKey(Request request)
        {
            return request.ID + request.Name + (request.Params != null && request.Params.Count > 0 ? "|" + string.Join(";", request.Params.OrderBy(c => c.Key).Select(c => c.Key + "=" + c.Value).ToArray()) : string.Empty);
        }

        public List<LoaderResult> Load(Request request)
        {
            Response response = null;
            lock (locker)
            {
                var key = LoadFilterChain.GetRequestKey(request);
                // The entry is registered before any filter runs, so nested loads see it. A
                // request with the same key overwrites the earlier entry.
                results[key] = new LoaderResult
                {
                    Request = request,
                    Response = response
                };
                foreach (var filter in filters)
                {
                    try
                    {
                        response = filter.Load(request, response, this);

                        // When a filter throws, the chain logs the error and goes on with the last
                        // good response instead of stopping.
                        results[key].Response = response;
                    }
                    catch (Exception ex)
                    {
                        log.Error(string.Format("LoadFilterChain key: {0}. Exception: {1}", key, ex));
                    }
                }
                return results.Values.Select(c => c).ToList();
            }
        }
    }
}
