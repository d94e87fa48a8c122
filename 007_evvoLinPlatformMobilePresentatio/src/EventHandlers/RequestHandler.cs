/*
 * Fills a Request action's parameters and hands it to the request executor.
 */
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.EventHandlers
{
	public class RequestHandler : WidgetHandler
	{
		private readonly IRequestExecutor requestExecutor;

		public RequestHandler(IElementView sender, IRequestExecutor requestExecutor, ILog log)
			: base(sender, log)
		{
			this.requestExecutor = requestExecutor;
		}

		public override void ProcessHandler(Event e, EventHandlerAction action)
		{
			if(!(action is Request))
				return;

			var widget = Widget;
			var request = (Request) action;

			foreach (var param in request.Params)
			{
				// Each param takes the event's value for its key, else the widget's runtime value,
				// else keeps its own; values are written into the action's Param objects
				// themselves.
				var eventParam = e.Params.FirstOrDefault(c => c.Key == param.Key);

				if (eventParam == null)
				{
					var p = widget.RuntimeParams.FirstOrDefault(c => c.Key == param.Key);

					if(p != null) {
						param.Value = p.Value;	
					}

					continue;
				}

				param.Value = eventParam.Value;
			}

			requestExecutor.ProcessRequest(request);
		}
	}
}
