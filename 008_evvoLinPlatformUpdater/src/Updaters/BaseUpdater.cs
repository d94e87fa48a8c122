/*
 * Runs an updater's work as a queue of steps on a BackgroundWorker, undoing completed work when a
 * step fails. Subclasses implement Check, Download and Install and call Step to enqueue actions.
 * The first Step on an empty queue with an idle worker starts the worker, which dequeues steps in
 * order, records each in history and runs it. A cancel request or UpdaterCancelException empties
 * the queue and sets Cancelled. Any other exception is logged and stored, then rollbacks run
 * before the status becomes Error. Every status change is logged and raised through StatusChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using evvoLin.Platform.Common.Exceptions;
using evvoLin.Platform.Common.LogProvider;

namespace evvoLin.Platform.Updater.Updaters
{
    /// <summary>
    /// A step throws this to stop the remaining queue. The status becomes Cancelled and no rollback
    /// runs.
    /// </summary>
    public class UpdaterCancelException : BusinessException
    {
        public UpdaterCancelException(string message) : base(message)
        {
        }
    }

    public abstract class BaseUpdater : IUpdater
    {
        protected readonly IUpdaterClient client;
        protected readonly IUpdaterApplication _application;
        protected readonly ProductInfo info;
        /// <summary>
        /// Set on the worker thread when a step throws anything other than UpdaterCancelException.
        /// It is exposed read-only through Exception.
        /// </summary>
        private Exception exception;
        
        protected readonly ILog log;

        public UpdaterStatusCode Status { get; private set; }
        public event EventHandler StatusChanged;
        public string NewVersion { get; protected set; }
        public string CurrentVersion { get; protected set; }
        public DownloadInfo DownloadInfo { get; protected set; }
        public Exception Exception
        {
            get { return exception; }
        }
        public virtual bool CanDownload { get { return true; } }
        public virtual bool CanInstall { get { return true; } }

        public ProductInfo NewProductInfo { get; protected set; }

        protected readonly BackgroundWorker backgroundWorker = new BackgroundWorker();
        private readonly object locker = new object();
        /// <summary>
        /// Filled under the lock in Step and drained under the same lock on the worker thread.
        /// </summary>
        protected readonly Queue<UpdaterStep> queue = new Queue<UpdaterStep>();
        /// <summary>
        /// Each step is added before it runs, so a failing step's own rollback is included when
        /// rolling back.
        /// </summary>
        protected readonly List<UpdaterStep> history = new List<UpdaterStep>();

        protected BaseUpdater(IUpdaterClient client, ProductInfo info, ILog log, IUpdaterApplication application)
        {
            this.client = client;
            this.info = info;
            this.log = log;
            _application = application;
            CurrentVersion = info.CurrentVersion;

            SetStatus(UpdaterStatusCode.NotChecked);

            // CancelAsync in Cancel depends on this flag. Without it, BackgroundWorker throws
            // InvalidOperationException.
            backgroundWorker.WorkerSupportsCancellation = true;
            backgroundWorker.DoWork += delegate(object sender, DoWorkEventArgs e)
                {
                    while (queue.Count != 0)
                    {
                        // Cancellation is checked only between steps, so a running step is never
                        // interrupted.
                        if (e.Cancel || backgroundWorker.CancellationPending)
                        {
                            e.Cancel = true;
                            lock (locker) queue.Clear();
                            SetStatus(UpdaterStatusCode.Cancelled);

                            return;
                        }
                        UpdaterStep step;
                        lock (locker) step = queue.Dequeue();
                        history.Add(step);

                        try
                        {
                            step.RunAction();
                        }

                        catch (UpdaterCancelException)
                        {
                            SetStatus(UpdaterStatusCode.Cancelled);
                            // Emptying the queue ends the while loop. Cancelled steps get no
                            // rollback.
                            lock (locker) queue.Clear(); 
                        }
                        catch (Exception ex)
                        {
                          
                            log.Error(ex.ToString());
                            exception = ex;
                            SetStatus(UpdaterStatusCode.RollbackUpdates);
                            // Rollbacks run newest first. Example: steps A, B and C, where A and C
                            // have rollbacks and C throws; C's rollback runs, then A's.
                            history.Where(c => c.RollbackAction != null).Reverse().ToList().ForEach(c => c.RollbackAction());

                            SetStatus(UpdaterStatusCode.Error);
                            lock (locker) queue.Clear();
                            break;
                        }
                    }
                };
        }

        protected void Step(Action run, Action rollback = null)
        {
            lock (locker)
            {
                // Emptiness is read before enqueuing. If the worker is already busy, its loop
                // picks up the new step.
                bool isEmpty = queue.Count == 0;
                queue.Enqueue(new UpdaterStep
                    {
                        RunAction = run,
                        RollbackAction = rollback
                    });

                if (isEmpty && !backgroundWorker.IsBusy)
                {
                    backgroundWorker.RunWorkerAsync();
                }
            }
        }

        protected void SetStatus(UpdaterStatusCode status)
        {
            log.Info("Updater set status: " + status.ToString());
            Status = status;
            // Handlers run on the thread that set the status, which is often the BackgroundWorker
            // thread.
            if (StatusChanged != null)
                StatusChanged(this, new EventArgs());
        }

        public abstract void Check();

        /// <summary>
        /// Only requests cancellation, which takes effect at the next step boundary. It does
        /// nothing while the worker is idle.
        /// </summary>
        public void Cancel()
        {
            if (backgroundWorker.IsBusy)
            {
                backgroundWorker.CancelAsync();
            }
        }

        public abstract void Download();
        public abstract void Install();

        public void Dispose()
        {
        }
    }
}
