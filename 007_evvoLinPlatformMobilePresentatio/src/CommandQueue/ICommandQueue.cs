/*
 * Queue of commands keyed by string id. Dequeue returns the list for one id, and ScenePresenter
 * passes control ids.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.CommandQueue
{
    public interface ICommandQueue
    {
        List<Command> Dequeue(string id);

        void Enqueue(Command command);

        void Clear();
    }
}
