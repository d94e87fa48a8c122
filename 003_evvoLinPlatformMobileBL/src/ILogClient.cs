/*
 * Disposable client that sends a whole batch of log entries in one call.
 */
using System;
using System.Collections.Generic;

namespace evvoLin.Platform.Mobile.BL
{
    public interface ILogClient : IDisposable
    {
        void Send(List<LogModelBase> data);
    }
}
