/*
 * Dispatches a UI event from the element that raised it up through each of its ancestors. At every
 * level whose element is a Widget, the event runs through a fresh ActionHandler built over five
 * actions for that view, and a failure there is logged without stopping the climb. Views of type
 * View also publish themselves as the current widget for logging and, when saving is switched on,
 * store their name and runtime parameters as the serialized start request.
 */
using System;
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation.AppCommands;
using evvoLin.Platform.Mobile.Presentation.CommandQueue;

namespace evvoLin.Platform.Mobile.Presentation.EventHandlers
{
	public class ElementHandler : IEventHandler
	{
		private readonly IElementView sender;
		private readonly ICommandQueue commandQueue;
		private readonly IRequestExecutor requestExecutor;
		private readonly ILog log;
		private readonly ISettings settings;
		private readonly ISerializer serializer;
		private readonly IAppCommand appCommand;
		private readonly ILogServiceContext logServiceContext;
		private readonly ILogService logService;

		public ElementHandler(IElementView sender,
		                       ICommandQueue commandQueue,
		                       IRequestExecutor requestExecutor,
		                       ILog log,
		                       ISettings settings,
		                       ISerializer serializer,
		                       IAppCommand appCommand,
		                       ILogServiceContext logServiceContext,
		                       ILogService logService)
		{
			this.sender = sender;
			this.commandQueue = commandQueue;
			this.requestExecutor = requestExecutor;
			this.log = log;
			this.settings = settings;
			this.serializer = serializer;
			this.appCommand = appCommand;
			this.logServiceContext = logServiceContext;
			this.logService = logService;
		}

		public void Process(Event e)
		{
			// Writes one line per event, e.g. name Tap with params b=2 and a=1 gives Event:
			// Tap|a=1;b=2; keys are sorted so the same params always log identically.
			log.Info(string.Format("Event: {0}{1}", e.Name, e.Params != null && e.Params.Count > 0 ? "|" + string.Join(";", e.Params.OrderBy(c => c.Key).Select(c => c.Key + "=" + c.Value).ToArray()) : string.Empty));

			ProcessRecursive(sender, e);
		}

		private void ProcessRecursive(IElementView view, Event e)
		{
			// Non-widget elements get no handling, but the walk still continues to their parent.
			var widget = view.Element as Widget;

			if (widget != null)
			{
				//Eventhandlerlar
				var handler = new ActionHandler(view,
				                                log,
				                                new IEventAction[]
				                                {
					                                new ParamsHandler(view, log),
					                                new AnimateHandler(view, log),
					                                new CommandHandler(view, commandQueue, log, appCommand),
					                                new RequestHandler(view, requestExecutor, log),
					                                new LogActionHandler(view, log, logService)
				                                });
				try
				{
					handler.Process(e);
				}
				catch (Exception ex)
				{
					// Swallowed so that one failing action does not keep the ancestors from seeing
					// the event.
					log.Error(ex.ToString());
				}

				//RuntimeParams
				if (widget.WidgetType == WidgetType.View)
				{
					if (settings.SaveInformerRequest)
					{
						settings.StartStopRequest = serializer.Serialize(new Request { Name = widget.Name, Params = widget.RuntimeParams });
					}
					
					logServiceContext.Widget = widget;
				}
			}

			if (view.Parent != null)
			{
				ProcessRecursive(view.Parent, e);
			}
		}
	}
}
