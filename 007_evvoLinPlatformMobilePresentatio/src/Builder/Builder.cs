/*
 * Queues actions and runs them in registration order on one BackgroundWorker thread, then hands
 * results to the UI through the context's dispatcher. Callers register steps with Run or the
 * Refresh, Success and Error helpers, then call Execute. Because the helpers check the shared
 * exception field only when their turn comes, the order of registration decides which failures
 * they see.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using evvoLin.Platform.Mobile.Presentation.Loader;

namespace evvoLin.Platform.Mobile.Presentation.Builder
{
    public class Builder : IBuilder, IDisposable
    {
        /// <summary>
        /// Holds the latest failure from any queued action. A later failure overwrites it, and
        /// nothing in this class resets it between runs.
        /// </summary>
        protected Exception exception;
        private readonly IBuilderContext _context;
        public IBuilderContext Context
        {
            get { return _context; }
        }   
        
        private readonly BackgroundWorker _backgroundWorker = new BackgroundWorker();
        private readonly List<Action> _actions = new List<Action>();

        public Builder(IBuilderContext context)
        {
            _context = context;
            _backgroundWorker.WorkerSupportsCancellation = true;
            _backgroundWorker.DoWork += (sender, e) => _actions.ForEach(c =>
                                      {
                                          // Cancellation is checked only before each action
                                          // starts. An action already running when Cancel is
                                          // called finishes, and every later one is skipped.
                                          if (e.Cancel || _backgroundWorker.CancellationPending)
                                          {
                                              return;
                                          }

                                          // A failing action does not stop the chain. Its
                                          // exception is recorded, and the next action still runs.
                                          try
                                          {
                                              c.Invoke();
                                          }
                                          catch (Exception ex)
                                          {
                                              exception = ex;
                                          }
                                      });
        }

        public void Cancel()
        {
            _backgroundWorker.CancelAsync();
        }

        public void Dispose()
        {
            Cancel();
        }

        /// <summary>
        /// Register every step before calling this. List.ForEach throws if the list changes while
        /// running, and RunWorkerAsync throws if the worker is still busy.
        /// </summary>
        public virtual void Execute()
        {
            _backgroundWorker.RunWorkerAsync();
        }

        public virtual void Refresh(Action action)
        {
            Run(() =>
            {       
                _context.Dispatcher.InvokeAsync(action);
            });
        }

        /// <summary>
        /// Only failures from steps registered before this one can suppress it.
        /// </summary>
        public virtual void Success(Action action)
        {
            Run(() =>
            {
                if (exception != null)
                {
                    return;
                }

                _context.Dispatcher.InvokeAsync(action);
            });
        }

        /// <summary>
        /// Receives the exception stored when its step runs, which is the latest failure from an
        /// earlier step.
        /// </summary>
        public void Error(Action<Exception> action)
        {
            Run(() =>
            {
                if (exception == null)
                {
                    return;
                }             

                _context.Dispatcher.InvokeAsync(() => action.Invoke(exception));
            });
        }

        public void Run(Action action)
        {
            _actions.Add(action);
        }
    }
}
