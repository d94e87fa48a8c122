/*
 * Fetches Widget requests from the widget service client when no earlier filter produced a
 * response and the ServiceLoader setting is on. Some fetched responses are also saved through the
 * request facade, under the request name with an empty parameter list.
 */
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters
{
    public class WidgetServiceLoadFilter : ILoadFilter, IRequestFilter
    {
        private readonly IWidgetClient client;
        private readonly IRequestFacade requestFacade;
        private readonly ISettings settings;
        private readonly ILog log;
        private readonly ISerializer serializer;

        public WidgetServiceLoadFilter(IWidgetClient client, IRequestFacade requestFacade, ISettings settings, ILog log, ISerializer serializer)
        {
            this.client = client;
            this.requestFacade = requestFacade;
            this.settings = settings;
            this.log = log;
            this.serializer = serializer;
        }

        public Response Load(Request request, Response response, ILoadFilterChain chain)
        {
            if (response != null || !settings.ServiceLoader || request.RequestType != RequestType.Widget)
            {
                return response;
            }

            var Params = new List<Param>();

            if (request.Params != null)
            {
                Params = request.Params.ToList();
            }

            // Unlike DatabaseLoadFilter, the parameters are passed in their original order, not
            // sorted.
            var req = new WidgetRequest
            {
                Name = request.Name,
                Params = Params
            };

            response = client.Get(req);
            if (response != null)
            {
                // Because && binds tighter than ||, the response is saved when it has any
                // template, or when it has widgets and the first one binds on Response or Both.
                if (response.Template != null && response.Template.Any() ||
                    response.Widget != null && response.Widget.Any() && (response.Widget.FirstOrDefault().BindingSide == BindingSideType.Response || response.Widget.FirstOrDefault().BindingSide == BindingSideType.Both))
                {
                    // The saved request has no parameters, which matches the name-only fallback
                    // lookup in DatabaseLoadFilter.
                    requestFacade.Save(new List<LoaderResult>(new LoaderResult[] { new LoaderResult { Request = new Request { ID = request.ID, Name = request.Name, Params = new List<Param>(), RequestType = request.RequestType }, Response = response } }));
                }
            }
            return response;
        }
    }
}
