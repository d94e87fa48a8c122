/*
 * View contracts for presenters: a progress base that can lock with a message, a refreshable view
 * with load flags, and a typed view that writes one response type.
 */
using System;

namespace evvoLin.Platform.Mobile.Presentation.Base
{
    public interface IProgressView
    {
        bool Progress { set; }

        bool Transfer { set; }

        void Lock(string messsage);

        void Unlock();
    }

    public interface IView : IProgressView
    {
        event EventHandler Refresh;

        bool Refreshed { set; }

        bool FirstLoad { set; }
    }

    public interface IView<TResponse> :  IView, IProgressView
    {
        void Write(TResponse response);
    }
}
