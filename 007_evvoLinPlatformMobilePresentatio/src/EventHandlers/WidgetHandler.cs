/*
 * A base for widget event handlers. Process copies the event's parameters into the widget's
 * runtime params, then collects the actions of every widget event handler whose name matches the
 * event. Each action goes to the subclass's ProcessHandler.
 */
using System;
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.EventHandlers
{
    public abstract class WidgetHandler : IEventHandler, IEventAction
    {
        protected readonly IElementView sender;
        protected readonly ILog log;

        /// <summary>
        /// The cast throws if the element is not a Widget. Process checks this before using it.
        /// </summary>
        protected Widget Widget
        {
            get { return (Widget) sender.Element; }
        }

        protected WidgetHandler(IElementView sender, ILog log)
        {
            this.sender = sender;
            this.log = log;
        }

        public virtual void Process(Event e)
        {
            // Views without a Widget element are ignored entirely, so neither parameters nor
            // actions are handled.
            if (sender == null || sender.Element == null || !(sender.Element is Widget)) return;
            var widget = Widget;
            
            // A null list is replaced on the event itself, so later handlers reading e.Params get
            // a list.
            if (e.Params == null)
            {
                e.Params = new System.Collections.Generic.List<Param>();
            }

            // Existing keys are overwritten, including every duplicate runtime entry, and new keys
            // are appended. For example, runtime {A=1} with event {A=2, B=3} becomes {A=2, B=3}.
            foreach (var param in e.Params)
            {
                var isExist = false ;
                foreach (var runtimeParam in widget.RuntimeParams)
                {
                    if (runtimeParam.Key == param.Key)
                    {
                        isExist = true;
                        runtimeParam.Value = param.Value;
                    }                   
                }

                if (!isExist)
                {
                    widget.RuntimeParams.Add(new Param()
                                                           {
                                                               Key = param.Key,
                                                               Value = param.Value
                                                           });
                }            
            }

            if (widget.EventHandler == null)
            {
                return;
            }

            // Every handler with a matching name contributes its actions in order. Handlers whose
            // Items is null are skipped.
            var items = widget.EventHandler ==
                        null? null : widget.EventHandler.Where(c => c.Name == e.Name)
                        .Where(c => c.Items != null).SelectMany(c => c.Items);
                    if (items == null) return;
                    foreach (var action in from c in items select c)
                    {
                        // A failing action is logged, and the remaining actions still run.
                        try
                        {
                            ProcessHandler(e, action);
                        }
                        catch (Exception exception)
                        {
                            log.Error(exception.ToString());
                        }
                    }
        
        }

        public abstract void ProcessHandler(Event e, EventHandlerAction action);
    }
}
