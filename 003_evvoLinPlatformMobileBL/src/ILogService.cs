/*
 * Disposable log service with entry points for coded errors, transitions and LogAction events.
 */
using System;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.BL
{
    public interface ILogService : IDisposable
    {
        void Error(string code, string details);
        void Transition();
        void Action(LogAction action);
    }
}
