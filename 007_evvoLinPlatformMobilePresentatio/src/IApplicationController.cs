/*
 * Application-level contract for starting, logging off, clearing caches and reporting whether an
 * exception was handled.
 */
using System;

namespace evvoLin.Platform.Mobile.Presentation
{
    public interface IApplicationController
    {
        void Logoff();

        void Start(bool startStopMode);

        void CacheCleanup();

        bool ProcessException(Exception exception);
    }
}
