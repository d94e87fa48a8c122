/*
 * Declares what a command handler receives (the sending view, a widget and the shared command
 * queue) and how it processes one command.
 */
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation.CommandQueue;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public interface ICommandContext
    {
        IElementView Sender { get; }

        Widget Widget { get; }

        ICommandQueue CommandQueue { get; }
    }

    public interface IAppCommand
    {
        void Process(ICommandContext context, Command command);
    }
}
