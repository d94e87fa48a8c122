/*
 * Passes one request and response to every save filter in registration order. There is no catch,
 * so an exception from one filter stops the filters after it.
 */
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Chains
{
    public class SaveFilterChain : ISaveFilterChain
    {
        private readonly List<ISaveFilter> filters;

        public SaveFilterChain(IEnumerable<ISaveFilter> filters)
        {
            this.filters = filters.ToList();
        }

        public void Save(Request request, Response response)
        {
            foreach (var filter in filters)
            {
                filter.Save(request, response);
            }
        }
    }
}
