/*
 * Runs server-side binding on a loaded widget response through Preprocess, which is given the Lua
 * script and a shared log buffer, and then marks the widgets as client-bound. Load returns the
 * response unchanged when there is nothing to bind. The finally block always disposes Preprocess
 * and logs the elapsed time with the URL from GetUrl. When LuaLogEnabled is set, it also writes
 * out the buffered log.
 */
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation.Builder;
using evvoLin.Platform.Mobile.Presentation.Loader.Filters.Binding;
using evvoLin.Platform.Updater;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Loaders;
using System;
using System.Linq;
using System.Text;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters
{
    public class BindingLoadFilter : ILoadFilter, IRequestFilter
    {
        private readonly IRequestFacade requestFacade;
        private readonly ISerializer serializer;
        private readonly IUserContext userContext;
        private readonly ILog _log;
        private readonly ProductInfo productInfo;
        private readonly ISettings settings;
        private readonly Script lua;

        private readonly IDispatcher dispatcher;

        public BindingLoadFilter(
            IRequestFacade requestFacade,
			ISerializer serializer,
            IDispatcher dispatcher,
            IUserContext userContext,
            ILog log,
            ProductInfo productInfo,
            ISettings settings,
            Script lua
			)
		{
            this.requestFacade = requestFacade;
			this.serializer = serializer;
            this.userContext = userContext;
            this._log = log;
            this.productInfo = productInfo;
            this.settings = settings;
            this.lua = lua;

            this.dispatcher = dispatcher;
		}

        public Response Load(Request request, Response response, ILoadFilterChain chain)
        {
            // Skips a null response or widget list, a client-side request with no widgets, a
            // non-empty template, or a list whose first widget is already client-bound.
            if (response == null || response.Widget == null || (request.BindingSide == BindingSideType.Client && !response.Widget.Any()) || (response.Template != null && response.Template.Any()) || (response.Widget.Any() && response.Widget.First().BindingSide == BindingSideType.Client))
			{
				return response;
            }

            var bldr = new StringBuilder(2000);
            bldr.AppendLine();

            var dtStart = DateTime.Now;
            var url = GetUrl(request);

            var prepr = new Preprocess(requestFacade
				, serializer
                , userContext
                , _log
                , dispatcher
				, productInfo
                , settings
                , lua
                , bldr
                , request);
			try
			{
                response = prepr.Run(response);
				if (response.Widget.Any())
				{
					// Marking every widget as Client makes the guard above return early on a later
					// pass.
					response.Widget.ForEach(c => c.BindingSide = BindingSideType.Client);
                }
				return response;
			}
			finally
			{
                // This runs even if Run throws, so failures are timed and logged too.
                prepr.Dispose();
                var ms = (DateTime.Now - dtStart).TotalMilliseconds;
                var logResult = string.Format("End PREPROCESS Time: {1} Start at: {2} url: {0} ", url , ms, dtStart.ToString("T"));
                this._log.Info(logResult);
                if (this.settings.LuaLogEnabled)
                {
                    // Puts the summary line ahead of the buffer, which starts with an empty line.
                    bldr.Insert(0, logResult);
                    this._log.Warning(bldr.ToString());
                }
            }
		}

		#region Private methods

		protected string GetUrl(Request r)
		{
			var param = string.Empty;
			if (r.Params != null && r.Params.Count > 0)
			{
				// Parameters with null values are dropped: {a=1, b=null} gives "a=1".
				param += string.Join("&", r.Params.Where(c => c.Value != null).Select(c => c.Key + "=" + c.Value).ToArray());
			}

			// An explicit Address takes precedence, and "?" is added even when there are no
			// parameters.
			if (string.IsNullOrEmpty(r.Address))
			{
                // With ServerUrl S, ProductCode P, type Form and name "Main", this gives
                // "SP/form/main?a=1". No separator is inserted between S and P.
                return string.Format("{0}{1}/{2}/{3}?{4}", settings.ServerUrl, productInfo.ProductCode, r.RequestType.ToString().ToLower(), r.Name.ToLower(), param);
            }
			else
				return r.Address + "?" + param;
		}

		#endregion
	}
}
