/*
 * Handles LogAction actions from a widget event by passing them to the log service, and ignores
 * other action types.
 */
using System;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation.AppCommands;

namespace evvoLin.Platform.Mobile.Presentation.EventHandlers
{
    public class LogActionHandler : WidgetHandler
    {
        private readonly ILogService logService;
        public LogActionHandler(IElementView sender, ILog log, ILogService logService) : base(sender, log)
        {
            this.logService = logService;
        }

        public override void ProcessHandler(Event e, EventHandlerAction action)
        {
            if (!(action is LogAction))
            {
                return;
            }

            var logAction = (LogAction)action;
            // Unlike the command and animate handlers, no parameter filling happens here. The
            // action goes to the log service as defined, after the base class has recorded the
            // event's params.
            logService.Action(logAction);
        }       
    }
}
