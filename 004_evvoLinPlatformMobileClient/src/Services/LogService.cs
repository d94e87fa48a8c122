namespace evvoLin.Platform.Mobile.Client.Services
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    using evvoLin.Platform.Common.LogProvider;
    using evvoLin.Platform.Entity;
    using evvoLin.Platform.Mobile.BL;
    using evvoLin.Platform.Mobile.Dal;
    using evvoLin.Platform.Mobile.Entity.Domain;

    /// <summary>
    /// Records errors, page transitions and user actions as LogItem rows (each row's Data is the
    /// serialized LogModelBase) while IsStatisticEnabled is set. Once LogServiceBufferSize rows
    /// are waiting, they are sent through the log client on a pool thread and deleted once it took
    /// them, a buffer at a time while full buffers wait (also those filled during a send); when
    /// sending fails they stay for the next try. A transition is recorded only when the
    /// page's Url differs from the last one recorded.
    /// </summary>
    public class LogService : ILogService
    {
        private readonly ILogItemRepository repository;
        private readonly ILogServiceContext context;
        private readonly ISettings settings;
        private readonly ILogClient client;
        private readonly ISerializer serializer;
        private readonly ILog log;
        private readonly object locker = new object();
        private string lastUrl;
        private bool sending;

        public LogService(ILogItemRepository repository, ILogServiceContext context, ISettings settings, ILogClient client, ISerializer serializer, ILog log)
        {
            this.repository = repository;
            this.context = context;
            this.settings = settings;
            this.client = client;
            this.serializer = serializer;
            this.log = log;
        }

        public void Error(string code, string details)
        {
            this.Add(new LogModelBase { Type = "Error", Action = code, Value = details });
        }

        public void Transition()
        {
            var url = this.context.Url;
            lock (this.locker)
            {
                if (url == this.lastUrl)
                {
                    return;
                }
                this.lastUrl = url;
            }
            this.Add(new LogModelBase { Type = "Transition" });
        }

        public void Action(LogAction action)
        {
            this.Add(new LogModelBase { Type = "Action", Category = action.Category, Action = action.Action, Name = action.Name, Value = action.Value });
        }

        private void Add(LogModelBase model)
        {
            try
            {
                if (!this.settings.IsStatisticEnabled)
                {
                    return;
                }

                model.DateTime = DateTime.Now;
                model.Title = this.context.Title;
                model.Url = this.context.Url;
                this.repository.Save(new LogItem { Type = model.Type, DateTime = model.DateTime, Data = this.serializer.Serialize(model) });

                lock (this.locker)
                {
                    if (this.sending)
                    {
                        return;
                    }
                    this.sending = true;
                }
                ThreadPool.QueueUserWorkItem(c => this.Send());
            }
            catch (Exception ex)
            {
                this.log.Error(ex.ToString());
            }
        }

        private void Send()
        {
            try
            {
                var size = this.settings.LogServiceBufferSize;
                while (true)
                {
                    List<LogItem> items;
                    // Checked under the lock: an entry saved after this check finds sending off and starts a send itself.
                    lock (this.locker)
                    {
                        items = this.repository.Take(size);
                        this.sending = items.Count > 0 && items.Count >= size;
                        if (!this.sending)
                        {
                            return;
                        }
                    }
                    this.client.Send(items.Select(c => this.serializer.Deserialize<LogModelBase>(c.Data)).ToList());
                    foreach (var item in items)
                    {
                        this.repository.Delete(item.ID);
                    }
                }
            }
            catch (Exception ex)
            {
                lock (this.locker)
                {
                    this.sending = false;
                }
                this.log.Error(ex.ToString());
            }
        }

        public void Dispose()
        {
        }
    }
}
