/*
 * Contracts for a staged builder. As ScenePresenter uses one, callbacks are registered through
 * Refresh, Run and Error before Execute is called, and the context supplies a dispatcher and the
 * application controller.
 */
using System;

namespace evvoLin.Platform.Mobile.Presentation.Builder
{
    public interface IDispatcher
    {
        void Invoke(Action action);

        void InvokeAsync(Action action);
    }

    public interface IBuilderContext
    {
        IDispatcher Dispatcher { get; }

        IApplicationController Application { get; }
    }

    public interface IBuilder : IDisposable
    {
        IBuilderContext Context { get; }

        void Error(Action<Exception> action);

        void Run(Action action);

        void Refresh(Action action);

        void Cancel();

        void Execute();
    }
}
