/*
 * Stores widget responses in a repository and reads them back, serving as both a load filter and a
 * save filter, switched on by the DatabaseLoader setting. Load and Save build the same repository
 * key: the request name plus its parameters sorted by key. A response saved for one request is
 * therefore found by a later Load of an equivalent request. Load tags each response it returns
 * with a "Database" source, and Save uses that tag to skip writing back a response that came from
 * the repository.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters
{
    public class DatabaseLoadFilter : ILoadFilter, ISaveFilter, IRequestFilter
    {
        private readonly IWidgetRepository repository;
        private readonly ISettings settings;
        private readonly ILog log;


        public DatabaseLoadFilter(IWidgetRepository repository, ISettings settings, ILog log)
        {
            this.repository = repository;
            this.settings = settings;
            this.log = log;
        }

        public Response Load(Request request, Response response, ILoadFilterChain chain)
        {
            // A response already produced earlier in the chain is passed on untouched, so the
            // repository is consulted only when nothing has loaded yet.
            if (response != null || !settings.DatabaseLoader)
            {
                return response;
            }

            var Params = new List<Param>();

            if (request.Params != null)
            {
                Params = request.Params.ToList();
            }

            // Sorting by key makes parameters given as (b, a) and (a, b) produce the same key.
            var req = new WidgetRequest
            {
                Name = request.Name,
                Params = Params.OrderBy(c => c.Key).ToList()
            };
            if (!request.DisableCache)
            {
                response = repository.Get<Response>(req);
            }

            if (response == null)
            {
                // On a miss, response-bound requests fall back to the entry stored under the name
                // with an empty parameter list.
                if (request.BindingSide == BindingSideType.Response || request.BindingSide == BindingSideType.Both)
                {
                    req = new WidgetRequest
                    {
                        Name = request.Name,
                        Params = new List<Param>()
                    };

                    response = repository.Get<Response>(req);
                }
            }

            if (response != null)
            {
                // An expired widget returns no response, so later filters load it afresh and Save
                // writes a fresh copy over it later.
                if (response.Widget != null && response.Widget.Any(c => c.ExpireDate > DateTime.MinValue && c.ExpireDate <= DateTime.Now))
                {
                    return null;
                }
                
                // The check keeps the tag from being added twice.
                if (!response.Source.Contains("Database"))
                {
                    response.Source.Add("Database");
                }
            }
            return response;
        }


        public void Save(Request request, Response response)
        {
            if (response == null || !settings.DatabaseLoader)
            {
                return;
            }

            if (request.DisableCache)
            {
                return;
            }

            // A response that came from the repository is not saved again.
            if (response.Source.Contains("Database"))
            {
                return;
            }

            var Params = new List<Param>();

            if (request.Params != null)
            {
                Params = request.Params.ToList();
            }

            var req = new WidgetRequest
            {
                Name = request.Name,
                Params = Params.OrderBy(c => c.Key).ToList()
            };

            repository.Save(req, response);
            // Tagging after saving makes any further Save of the same response return early.
            response.Source.Add("Database");
        }
    }
}
