/*
 * Handles Command actions from a widget event and also serves as the ICommandContext given to
 * application commands. Parameters are filled from the event or the widget's runtime params, and
 * the command is logged with EncryptKey masked. A command with ID "application" goes to the
 * injected app command. Any other ID goes straight to matching control views, or into the command
 * queue when none match or the command asks to be queued.
 */
using System.Linq;
using System.Text;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation.AppCommands;
using System.Collections.Generic;
using evvoLin.Platform.Mobile.Presentation.CommandQueue;

namespace evvoLin.Platform.Mobile.Presentation.EventHandlers
{
    public class CommandHandler : WidgetHandler, ICommandContext
    {
        private readonly ICommandQueue commandQueue;
        /// <summary>
        /// Hides the inherited log field, and both are set from the same constructor argument.
        /// </summary>
        private readonly evvoLin.Platform.Common.LogProvider.ILog log;
        private readonly IAppCommand appCommand;

        /// <summary>
        /// Exposes the base class's protected Widget as a public property.
        /// </summary>
        public Widget Widget
        {
            get { return base.Widget; }
        }

        public ICommandQueue CommandQueue
        {
            get
            {
                return commandQueue;
            }
        }

        public CommandHandler(
            IElementView sender,
            ICommandQueue commandQueue,           
            ILog log,
            IAppCommand appCommand)
            : base(sender, log)
        {
            this.commandQueue = commandQueue;        
            this.log = log;
            this.appCommand = appCommand;
        }

        public override void ProcessHandler(Event e, EventHandlerAction action)
        {
            if (!(action is Command))
            {
                return;
            }

            var command = (Command) action;
            foreach (var param in command.Params)
            {
                // An event value wins, then a runtime value, and otherwise the value is left
                // unchanged. The values are written into the Command object itself.
                var evParam = e.Params.FirstOrDefault(c => c.Key == param.Key);
                if (evParam == null)
                {
                    var runtimeParam = Widget.RuntimeParams.FirstOrDefault(c => c.Key == param.Key);
                    if (runtimeParam != null)
                    {
                        param.Value = runtimeParam.Value;
                    }
                }
                else
                {
                    param.Value = evParam.Value;
                }   
            }

            var stringBuilder = new StringBuilder(string.Format("COMMAND: {0} {1};", command.ID, command.Name));
            foreach (var param in command.Params)
            {
                // Only the EncryptKey value is masked, and every other value is logged as is.
                var loggedValue = param.Key == "EncryptKey" ? "***" : param.Value;
                stringBuilder.Append(string.Format("ParamKey: {0}, ParamValue: {1};", param.Key, loggedValue));
            }

            log.Info(stringBuilder.ToString());

            if (command.ID == "application")
            {
                // Passing this handler gives the app command the sender and the queue. For
                // example, ClearContextCommand walks up from Sender and then clears CommandQueue.
                appCommand.Process(this, command);
            }
            else
            {
                var elementViewList = new List<IElementView>();
                sender.FindControlByID(command.ID, elementViewList);
                var controls = elementViewList.OfType<IControlView>();
                // Queue forces queuing even when matching controls exist. A queued command waits
                // until something dequeues it by its ID.
                if (controls.Any() && !command.Queue)
                {
                    foreach (var control in controls)
                    {
                        control.Command(command);
                    }
                }
                else
                {
                    commandQueue.Enqueue(command);
                }
            }
        }

        /// <summary>
        /// The view that raised the event, which application commands use as their starting point.
        /// </summary>
        public IElementView Sender
        {
            get { return sender; }
        }
    }
}
