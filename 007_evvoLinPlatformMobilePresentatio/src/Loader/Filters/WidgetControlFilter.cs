/*
 * Expands Widget responses that already exist by finding embedded WidgetControl elements and
 * loading each one as its own Widget request through the same chain. The nested results are stored
 * in the chain's result dictionary. This filter returns the response unchanged and ignores what
 * chain.Load returns.
 */
using System;
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters
{
    public class WidgetControlFilter : ILoadFilter, IRequestFilter
    {
        private readonly ILog log;


        public WidgetControlFilter(ILog log)
        {
            this.log = log;
        }

        public Response Load(Request request, Response response, ILoadFilterChain chain)
        {
            if (response == null || response.Widget == null || !response.Widget.Any() || request.RequestType != RequestType.Widget)
            {
                return response;
            }

            foreach (var widget in response.Widget)
            {
                SearchRequest(widget, (r) =>
                {
                    chain.Load(r);
                });
            }

   
            return response;
        }

        /// <summary>
        /// Depth-first walk over the element tree. A WidgetControl is turned into a request and its
        /// children are not visited. Any other element is searched through its children.
        /// </summary>
        private void SearchRequest(IElement element, Action<Request> action)
        {
            var control = element as WidgetControl;

            if (control != null)
            {
                var r = new Request
                {
                    ID = control.ID,
                    Name = control.Name,
                    Params = control.Params,
                    BindingSide = control.BindingSide,
                    RequestType = RequestType.Widget,
                    DisableCache = control.DisableCache
                };

                action(r);
            }
            else
            {
                foreach (var child in element.Children)
                {
                    SearchRequest(child, action);
                }
            }
        }
    }
}
