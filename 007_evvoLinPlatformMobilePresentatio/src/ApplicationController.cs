/*
 * Starts the application and manages session and cache lifetime. Start first compares the device's
 * screen aspect with the stored one. Then it either replays a saved start request or builds a
 * fresh one and saves it for the next start-stop launch. A NotLoggedException passed to
 * ProcessException logs the user off. CacheCleanup clears the request cache and the widget
 * repository together.
 */
using System;
using System.Collections.Generic;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Exceptions;
using evvoLin.Platform.Mobile.Presentation.AppCommands;
using evvoLin.Platform.Mobile.Presentation.RequestCache;

namespace evvoLin.Platform.Mobile.Presentation
{
    public class ApplicationController : IApplicationController
    {
        private readonly INavigations navigations;
        private readonly ISettings settings;
        private readonly IUserContext userContext;
        private readonly IWidgetRepository widgetRepository;
        private readonly ICache cache;
        private readonly ILog log;
        private readonly ISerializer serializer;
        private readonly ISystemInfo systemInfo;

        public ApplicationController(INavigations navigations, ISettings settings, IUserContext userContext, IWidgetRepository widgetRepository, ILog log, ISerializer serializer,
            IAppCommand command, ICache cache, ISystemInfo systemInfo)
        {
            this.navigations = navigations;
            this.settings = settings;
            this.userContext = userContext;
            this.widgetRepository = widgetRepository;
            this.cache = cache;
            this.log = log;
            this.serializer = serializer;
            this.systemInfo = systemInfo;
        }

        public void Start(bool startStopMode)
        {
            // A changed screen aspect clears the whole widget repository and stores the new
            // aspect. An unchanged aspect only drops expired entries.
            if (this.systemInfo.ScreenAspect != this.settings.ScreenAspect)
            {
                this.settings.ScreenAspect = this.systemInfo.ScreenAspect;
                this.widgetRepository.Cleanup();
            }
            else
            {
                widgetRepository.CleanupExpired();
            }

            // The replay path needs start-stop mode on and a previously serialized request in
            // settings. It clears both caches before deserializing and starting the saved request.
            if (startStopMode && !string.IsNullOrEmpty(settings.StartStopRequest))
            {
                CacheCleanup();

                Request request = this.serializer.Deserialize<Request>(settings.StartStopRequest);
                this.navigations.Start(request);
            }
            else
            {
                // The fresh request names the configured start informer, bypasses the cache and
                // binds client-side only. It carries today's date as a Date parameter formatted
                // year-month-day with four, two and two digits.
                var request = new Request
                {
                    Name = settings.StartInformer,
                    DisableCache = true,
                    BindingSide = BindingSideType.ClientOnly,
                    Params = new List<Param> {
                        new Param {Key = "Date", Value = DateTime.Today.ToString("yyyy-MM-dd")}
                    }
                };

                // Saved before navigating, so a later start in start-stop mode can replay this
                // exact request.
                settings.StartStopRequest = serializer.Serialize<Request>(request);
                this.navigations.Start(request);
            }
        }

        public void Logoff()
        {
            // Logging off is done by reinitializing the user context with null.
            this.userContext.Initialize(null);
        }

        /// <summary>
        /// Returns true only for NotLoggedException, after logging off. Every other exception
        /// returns false and is left to the caller.
        /// </summary>
        public bool ProcessException(Exception exception)
        {
            if (exception is NotLoggedException)
            {
                this.Logoff();
                return true;
            }

            return false;
        }

        public void CacheCleanup()
        {
            this.cache.Cleanup();
            this.widgetRepository.Cleanup();
        }
    }
}
