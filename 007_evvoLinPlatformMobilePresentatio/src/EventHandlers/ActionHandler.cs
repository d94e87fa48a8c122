/*
 * A composite handler that forwards each event action to every wrapped IEventAction, in array
 * order.
 */
using System;
using System.Collections.Generic;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.EventHandlers
{
    public class ActionHandler : WidgetHandler
    {
        private readonly List<IEventAction> actions;

        public ActionHandler(
            IElementView view,
            ILog log, 
            IEventAction[] actions)
            : base(view, log)
        {
            // Copies the array, so later changes to it do not affect this handler.
            this.actions = new List<IEventAction>(actions);
        }

        public override void ProcessHandler(Event e, EventHandlerAction eventHandlerAction)
        {
            foreach (var action in actions)
            {
                // Each call is guarded on its own, so a failing action is logged and the rest
                // still run.
                try
                {
                    action.ProcessHandler(e, eventHandlerAction);
                }
                catch (Exception ex)
                {
                    log.Error(ex.ToString());
                }
            }
        }
    }
}
