/*
 * Turns scene loads and view events into rendered element trees. A load tags its request as root
 * and registers the view's placeholder under that id. ProcessRequest fetches results through the
 * request facade inside a response builder, renders each response on the dispatcher into the
 * placeholder matching the request id, then saves the results. Rendering replaces the
 * placeholder's children and registers widget controls as placeholders for later requests. Cache
 * and settings elements are acted on rather than shown, and queued commands are finally delivered
 * to controls. A locked counter keeps progress on while foreground requests are pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Exceptions;
using evvoLin.Platform.Mobile.Presentation.AppCommands;
using evvoLin.Platform.Mobile.Presentation.Builder;
using evvoLin.Platform.Mobile.Presentation.CommandQueue;
using evvoLin.Platform.Mobile.Presentation.EventHandlers;
using evvoLin.Platform.Mobile.Presentation.Loader;
using evvoLin.Platform.Mobile.Presentation.RequestCache;

namespace evvoLin.Platform.Mobile.Presentation
{
    public class ScenePresenter : IRequestExecutor
    {
        /// <summary>
        /// Fixed id for the scene's top-level request; ProcessLoad maps it to the view's
        /// placeholder.
        /// </summary>
        private const string Root = "root";
        /// <summary>
        /// Guards requestCount, which the builder callbacks and dispatched actions change.
        /// </summary>
        private readonly object locker = new object();
        private readonly ISceneView view;
        private readonly ILog log;
        private readonly IDispatcher dispatcher;
        private readonly IElementViewProvider provider;
        private readonly BuilderContext builderContext;
        private readonly IWidgetClient client;
        private readonly IWidgetRepository widgetRepository;
        private readonly ICache cacheProvider;
        private readonly ISerializer serializer;
        private readonly ICommandQueue commandQueue;
        private readonly IRequestFacade requestFacade;
        private readonly ISettings settings;
        private readonly ILogService logService;
        private readonly ILogServiceContext logServiceContext;
        /// <summary>
        /// Count of non-background requests in flight. Progress is on while it is above zero, and
        /// it is clamped back to zero whenever a decrement reaches zero or below.
        /// </summary>
        private int requestCount;
        /// <summary>
        /// Maps a request id to the view its response renders into: root to the scene placeholder,
        /// plus one entry per widget control id met while building.
        /// </summary>
        private readonly Dictionary<string, IElementView> placeHolders = new Dictionary<string, IElementView>();

        public ScenePresenter(ISceneView view, ILog log, IRequestFacade requestFacade, IElementViewProvider provider,
            IDispatcher dispatcher, BuilderContext builderContext, IWidgetClient client, IWidgetRepository widgetRepository,
            ICache cacheProvider, ISerializer serializer, ICommandQueue commandQueue, ISettings settings,
            IAppCommand appCommand, ILogService logService, ILogServiceContext logServiceContext)
        {
            this.settings = settings;
            this.view = view;
            this.log = log;
            this.provider = provider;
            this.builderContext = builderContext;
            this.dispatcher = dispatcher;
            this.client = client;
            this.widgetRepository = widgetRepository;
            this.cacheProvider = cacheProvider;
            this.serializer = serializer;
            this.commandQueue = commandQueue;
            this.requestFacade = requestFacade;
            this.logService = logService;
            this.logServiceContext = logServiceContext;
            // View loads go through ProcessLoad, which tags them as root before processing.
            this.view.Load += this.ProcessLoad;

            // Each event is logged as an action unless its sender wraps a Widget. It is then
            // handled by a new ElementHandler with this presenter as request executor, and a
            // transition is recorded afterwards.
            this.view.Event += (IElementView sender, Event e) => {
                if (!(sender.Element is Widget))
                {
                    this.logService.Action(new LogAction
                    {
                        Category = "Event",
                        Action = e.Name
                    });
                }

                new ElementHandler(sender, commandQueue, this, this.log, settings, serializer, appCommand, this.logServiceContext, this.logService).Process(e);
                this.logService.Transition();
            };
        }

        private void ProcessLoad(Request request)
        {
            // Overwriting the id ties the response to the root placeholder in Build. A later load
            // replaces the root entry with the current placeholder.
            request.ID = Root;
            this.placeHolders[request.ID] = view.PlaceHolder;
            // The log context's widget is built from the request's name and parameters.
            this.logServiceContext.Widget = new Widget
            {
                Name = request.Name,
                Params = request.Params
            };
            this.ProcessRequest(request);
        }

        /// <summary>
        /// Cache requests are prefetched instead of rendered. Other requests run through a builder:
        /// Refresh counts the request, Run loads results once, Result renders and saves them, and
        /// Error logs and releases the count.
        /// </summary>
        public void ProcessRequest(Request request)
        {
            var cacheRequest = request as Cache;

            if (cacheRequest != null)
            {
                ProcessCache(new[] { cacheRequest });
                return;
            }

            // A new builder per request keeps Loaded, Shown and Data separate for each request.
            var builder = new ResponseBuilder(builderContext);

            builder.Refresh(() =>
            {
                lock (locker)
                {
                    // Background requests never touch the counter or progress. The first
                    // foreground request switches progress on, so two in flight take the count 0
                    // to 1 (progress on) and then 1 to 2.
                    if (!request.Background)
                    {
                        if (requestCount == 0)
                        {
                            this.view.Progress = true;
                        }

                        requestCount++;
                    }
                }
            });

            var loader = requestFacade;
            builder.Run(() =>
            {
                // Loaded stops the step from loading again once results exist. A null or empty
                // list leaves Loaded false, which the Result step treats as nothing to show.
                if (!builder.Loaded)
                {
                    builder.Data = loader.GetResult(request);
                    builder.Loaded = null != builder.Data && builder.Data.Count > 0;
                }
            });

            builder.Result(data =>
            {
                // Null data ends the step with nothing rendered or saved.
                if (data == null)
                {
                    return;
                }

                // Shown lets rendering happen at most once per builder. The list is copied before
                // it goes to the dispatcher, so the queued render works on its own snapshot.
                if (builder.Loaded && !builder.Shown)
                {
                    builder.Shown = true;
                    var copyData = data.ToList();
                    this.dispatcher.InvokeAsync(
                        () =>
                        {
                            // Loaded is false while responses are built. It is set true by a
                            // second dispatched action, queued only after Build has queued its own
                            // widget actions.
                            this.view.Loaded = false;
                            foreach (var loaderResult in copyData)
                            {
                                // Null responses are skipped, and an exception from one Build is
                                // logged so the remaining results still render.
                                if (loaderResult.Response != null)
                                {
                                    try
                                    {
                                        this.Build(loaderResult.Request, loaderResult.Response);
                                    }
                                    catch (Exception ex)
                                    {
                                        this.log.Error(ex.ToString());
                                    }
                                }
                            }

                            // Releases the count on the rendered path. With one foreground request
                            // in flight the count falls from 1 to 0 and progress switches off.
                            lock (locker)
                            {
                                if (!request.Background)
                                {
                                    requestCount--;
                                    if (requestCount <= 0)
                                    {
                                        this.view.Progress = false;
                                        requestCount = 0;
                                    }
                                }
                            }

                            this.dispatcher.InvokeAsync(
                            () =>
                            {
                                this.view.Loaded = true;
                            });
                        });
                }
                else
                {

                    // Results that did not load, or were already shown, still release the count
                    // here.
                    lock (locker)
                    {
                        if (!request.Background)
                        {
                            requestCount--;
                            if (requestCount <= 0)
                            {
                                this.view.Progress = false;
                                requestCount = 0;
                            }
                        }
                    }
                }

                // Non-null data is saved whether or not it was rendered.
                loader.Save(data);
            });

            // On failure, the error goes to both logs, the foreground count is released and the
            // view is told it has loaded.
            builder.Error(ex =>
            {
                this.logService.Error(ex.GetType().Name, ex.ToString());
                this.log.Error(ex.ToString());

                lock (locker)
                {
                    if (!request.Background)
                    {
                        requestCount--;
                        if (requestCount <= 0)
                        {
                            this.view.Progress = false;
                            requestCount = 0;
                        }
                    }
                }

                this.dispatcher.InvokeAsync(() => { this.view.Loaded = true; });
            });

            builder.Execute();
        }

        /// <summary>
        /// Each widget of the response gets its own dispatched action that clears the placeholder
        /// registered for the request id and rebuilds it from that widget. With two widgets, the
        /// second rebuild therefore replaces the first.
        /// </summary>
        private void Build(Request request, Response response)
        {
            foreach (var widget in response.Widget)
            {
                this.dispatcher.InvokeAsync(
                    () =>
                    {
                        // The lookup runs at dispatch time, so placeholders registered by earlier
                        // builds are found; an id with no placeholder is dropped.
                        if (!this.placeHolders.ContainsKey(request.ID))
                        {
                            return;
                        }

                        var parent = this.placeHolders[request.ID];
                        // Children are snapshotted before deletion so removal does not walk the
                        // live collection.
                        var children = parent.Children.ToList();
                        foreach (var child in children)
                        {
                            parent.Delete(child);
                        }
                        this.BuildElementTree(request, parent, widget);
                        // Invalidation runs after the whole tree is added. Pending commands are
                        // then delivered, so they reach the newly built controls.
                        parent.InvalidateChildren();
                        this.DispatchPendingCommands(parent);
                    });
            }
        }

        /// <summary>
        /// Prefetches cache requests on one builder with one step per request. A step loads and
        /// saves results only when the cache has no response for that request. Null or empty input
        /// does nothing.
        /// </summary>
        private void ProcessCache(IEnumerable<Cache> cacheRequests)
        {
            if (cacheRequests == null || !cacheRequests.Any())
            {
                return;
            }

            var builder = new ResponseBuilder(builderContext);
            foreach (var cacheRequest in cacheRequests)
            {
                this.log.Info("ProcessCache: " + cacheRequest.Name);
                // Each Run closure captures its own request through this local.
                var request = cacheRequest;
                builder.Run(() =>
                {
                    if (null != this.cacheProvider.Get(request))
                    {
                        return;
                    }

                    var result = this.requestFacade.GetResult(request);
                    this.requestFacade.Save(result);
                });
            }

            builder.Execute();
        }

        /// <summary>
        /// Applies server settings by key. Null values are logged and skipped. A key that is not a
        /// SettingCode name makes Enum.Parse throw, which is logged before the loop moves on.
        /// Numeric values that do not parse as integers are ignored.
        /// </summary>
        private void ProcessSettings(evvoLin.Platform.Entity.Settings element)
        {
            foreach (var setting in element.Setting)
            {
                if (setting.Value == null)
                {
                    this.log.Error(string.Format("Setting {0} is null.", setting.Key));
                    continue;
                }

                try
                {
                    switch ((evvoLin.Platform.Mobile.BL.Settings.SettingCode)Enum.Parse(typeof(evvoLin.Platform.Mobile.BL.Settings.SettingCode), setting.Key))
                    {
                        case evvoLin.Platform.Mobile.BL.Settings.SettingCode.STARTINFORMER:
                            this.settings.StartInformer = setting.Value;
                            break;
                        case evvoLin.Platform.Mobile.BL.Settings.SettingCode.MAXREQUESTCOUNT:
                            int maxRequestCount;
                            if (int.TryParse(setting.Value, out maxRequestCount))
                                this.settings.MaxRequestCount = maxRequestCount;
                            break;
                        case evvoLin.Platform.Mobile.BL.Settings.SettingCode.VERSION:
                            this.log.Warning("Settings.Version: " + this.settings.Version);
                            this.log.Warning("Server.Version: " + setting.Value);
                            // A server version different from the stored one clears the widget
                            // repository and the response cache, then stores the new version. A
                            // repeated identical version leaves both caches alone.
                            if (this.settings.Version != setting.Value)
                            {
                                this.log.Warning("Clean cache.");
                                this.widgetRepository.Cleanup();
                                this.cacheProvider.Cleanup();
                                this.settings.Version = setting.Value;
                            }
                            break;
                        case evvoLin.Platform.Mobile.BL.Settings.SettingCode.CACHEPERCENT:
                            int memoryCachePercent;
                            if (int.TryParse(setting.Value, out memoryCachePercent))
                                this.settings.MemoryCachePercent = memoryCachePercent;
                            break;
                        case evvoLin.Platform.Mobile.BL.Settings.SettingCode.UPDATERFULLREDIRECT:
                            this.settings.UpdaterFullRedirect = setting.Value;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    this.log.Error(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Builds recursively. Cache-control and settings elements are acted on and produce no
        /// view, and a null view from the provider drops the element and its subtree. A failing
        /// child is logged while its siblings still build. Config runs on each view only after all
        /// of its children are added.
        /// </summary>
        private void BuildElementTree(Request request, IElementView parent, IElement element)
        {
            if (element is CacheControl)
            {
                this.ProcessCache((element as CacheControl).Cache);
                return;
            }

            if (element is evvoLin.Platform.Entity.Settings)
            {
                this.ProcessSettings(element as evvoLin.Platform.Entity.Settings);
                return;
            }

            var elementView = this.provider.Create(element);

            if (elementView == null)
            {
                return;
            }

            parent.Add(elementView);

            var widgetControl = element as WidgetControl;
            if (widgetControl != null)
            {
                // Later requests whose ID equals this control's ID render into this view. A
                // duplicate id overwrites the earlier entry.
                this.placeHolders[widgetControl.ID] = elementView;
            }

            foreach (var child in element.Children)
            {
                try
                {
                    this.BuildElementTree(request, elementView, child);
                }
                catch (Exception ex)
                {
                    this.log.Error(ex.ToString());
                }
            }
            elementView.Config();
        }

        /// <summary>
        /// Walks depth-first, children before their parent. Each control view with a non-empty id
        /// receives the commands dequeued for that id, in list order. An exception from a child
        /// subtree is logged so the walk continues.
        /// </summary>
        private void DispatchPendingCommands(IElementView elementView)
        {
            Control controlElement = elementView.Element as Control;
            IControlView controlView = elementView as IControlView;

            foreach (var child in elementView.Children)
            {
                try
                {
                    DispatchPendingCommands(child);
                }
                catch (Exception ex)
                {
                    this.log.Error(ex.ToString());
                }
            }

            if (controlElement != null && controlView != null && !string.IsNullOrEmpty(controlElement.ID))
            {
                var commands = this.commandQueue.Dequeue(controlElement.ID);
                foreach (var command in commands)
                {
                    controlView.Command(command);
                }
            }
        }
    }
}
