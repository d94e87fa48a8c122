/*
 * Contracts for processing an event, running a handler action for an event, and executing a
 * request; ScenePresenter is the request executor.
 */
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.EventHandlers
{
    public interface IEventHandler
    {
        void Process(Event e);
    }

    public interface IEventAction
    {
        void ProcessHandler(Event e, EventHandlerAction action);
    }

    public interface IRequestExecutor
    {
        void ProcessRequest(Request request);
    }
}
