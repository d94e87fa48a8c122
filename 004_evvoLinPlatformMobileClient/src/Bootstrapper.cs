/*
 * Builds the application's TinyIoC registrations once and exposes the container through
 * CommonServiceLocator. Initialize points the locator at the current container on every call, but
 * it runs Register only the first time, guarded by a lock and a flag. Register wires the services:
 * certificate checking, user context and settings singletons, and a MoonSharp script preloaded
 * with helper objects and cache tables. It also registers the repositories, named load and save
 * filters gathered into chains by factories, and named app commands that the unnamed AppCommand
 * dispatches to by name.
 */
namespace evvoLin.Platform.Mobile.Client
{
    using System.Collections.Generic;
    using System.Net;
    using System.Security.Cryptography.X509Certificates;

    using CommonServiceLocator;
    using MoonSharp.Interpreter;

    using evvoLin.Platform.Mobile.BL;
    using evvoLin.Platform.Mobile.BL.Settings;
    using evvoLin.Platform.Mobile.Client.Services;
    using evvoLin.Platform.Mobile.Dal.SQLite;
    using evvoLin.Platform.Mobile.Presentation;
    using evvoLin.Platform.Mobile.Presentation.AppCommands;
    using evvoLin.Platform.Mobile.Presentation.Builder;
    using evvoLin.Platform.Mobile.Presentation.CommandQueue;
    using evvoLin.Platform.Mobile.Presentation.Loader;
    using evvoLin.Platform.Mobile.Presentation.Loader.Chains;
    using evvoLin.Platform.Mobile.Presentation.Loader.Filters;
    using evvoLin.Platform.Mobile.Presentation.RequestCache;
    using evvoLin.Platform.Updater;
    using evvoLin.Platform.Updater.Clients;

    using TinyIoC;


    /// <summary>Класс Bootstrapper.</summary>
    public static class Bootstrapper
    {
        /// <summary>The initialized.</summary>
        private static bool initialized;
        /// <summary>
        /// Guards the check and set of initialized so that concurrent first calls run Register only
        /// once.
        /// </summary>
        private static readonly object locker = new object();

        /// <summary>Initializes this instance.</summary>
        /// <returns>TinyIoCContainer.</returns>
        public static TinyIoCContainer Initialize()
        {
            TinyIoCContainer container = TinyIoCContainer.Current;
            // The provider is replaced on every call, even after registration is done, and it
            // always wraps the same current container.
            ServiceLocator.SetLocatorProvider(() => new TinyIoCServiceLocator(container));

            lock (locker)
            {
                // initialized is set only after Register returns, so if Register throws, a later
                // call runs it again.
                if (!initialized)
                {
                    Register(container);
                    initialized = true;
                }
            }

            return container;
        }

        /// <summary>Registers the specified container.</summary>
        /// <param name="container">The container.</param>
        private static void Register(TinyIoCContainer container)
        {
            // Added to the process-wide handler, this accepts a server certificate only when
            // validation reported no policy errors.
            ServicePointManager.ServerCertificateValidationCallback += delegate(
                object sender, X509Certificate certificate, X509Chain chain, System.Net.Security.SslPolicyErrors policyErrors)
                {
                    return policyErrors == System.Net.Security.SslPolicyErrors.None;
                };

            // As singletons, each resolve of these interfaces returns the same instance for the
            // life of the container.
            container.Register<IUserContext, UserContext>().AsSingleton();
            container.Register<ICache, RequestCache>().AsSingleton();
            container.Register<IEncryptService, EncryptService>().AsSingleton();
            container.Register<ISettings, Settings>().AsSingleton();

            
            // REGION: LUA

            // инициализация кешей
            // глобальный кэш скриптов - для быстрого выполнения скриптов на первых итерациях (списки)
            Script s = new Script();
            // Both tables are created for script s, the script whose globals hold them.
            Table cacheAllLuaScript = new Table(s);
            Table globalLuaTable = new Table(s);
            s.Globals["globalLuaTable"] = globalLuaTable;

            // стандартные типы/функции которые понадобятся для работы
            UserData.RegisterType<evvoLin.Platform.Mobile.Presentation.Loader.Filters.Binding.Helper>(MoonSharp.Interpreter.InteropAccessMode.Default);
            UserData.RegisterType<evvoLin.Platform.Mobile.Presentation.Loader.Filters.Binding.DateHelper>(MoonSharp.Interpreter.InteropAccessMode.Default);
            // These CLR types are registered before instances of them are put into script globals
            // below, so that MoonSharp can wrap them as userdata.
            UserData.RegisterType<Dictionary<int, string>>(MoonSharp.Interpreter.InteropAccessMode.Default);
            UserData.RegisterType<Dictionary<int, Closure>>(MoonSharp.Interpreter.InteropAccessMode.Default);
            UserData.RegisterType<Dictionary<int, TablePair>>(MoonSharp.Interpreter.InteropAccessMode.Default);
            UserData.RegisterType<Dictionary<string, List<Script>>>(MoonSharp.Interpreter.InteropAccessMode.Default);

            // инициализация дополнительных функций для lua
            DynValue helper = UserData.Create(new evvoLin.Platform.Mobile.Presentation.Loader.Filters.Binding.Helper());
            DynValue datehelper = UserData.Create(new evvoLin.Platform.Mobile.Presentation.Loader.Filters.Binding.DateHelper());

            // Script itself is registered as userdata because initLua, which is a Script, is
            // stored in the globals of s.
            UserData.RegisterType<Script>(InteropAccessMode.Default);
            Script initLua = new Script();
            initLua.Globals.Set("helper", helper);
            initLua.Globals.Set("datehelper", datehelper);
            // The three dictionaries start empty; their keys are ints and their values are
            // closures, strings and table pairs.
            initLua.Globals["luaFunctionCache"] = new Dictionary<int, Closure>();
            initLua.Globals["luaStringFunctionCache"] = new Dictionary<int, string>();
            initLua.Globals["luaStringSourceCodeCache"] = new Dictionary<int, TablePair>();

            // The outer script exposes the helper script, a per-name list of scripts, and the
            // shared table cacheAllLuaScript to Lua code.
            s.Globals["initLua"] = initLua;
            s.Globals["cacheLuaScript"] = new Dictionary<string, List<Script>>();
            s.Globals["cacheAllLuaScript"] = cacheAllLuaScript;

            // Registers the prepared instance s itself, so every resolve of Script returns this
            // one script with its globals and caches.
            container.Register<Script>(s);


            // LOCAL CACHE (DB)
            container.Register(typeof(evvoLin.Platform.Mobile.Dal.IRepository<>), typeof(BaseRepository<>)).AsMultiInstance();

            // The open generic registration maps any IRepository<T> to BaseRepository<T>, and
            // these closed registrations take precedence for Request, Setting and LogItem. Each
            // repository class is registered under two interfaces with a multi-instance lifetime,
            // so each resolve builds a new object and the two interfaces never share one.
            container.Register<evvoLin.Platform.Mobile.Dal.IRequestRepository, RequestRepository>().AsMultiInstance();
            container.Register<evvoLin.Platform.Mobile.Dal.IRepository<evvoLin.Platform.Mobile.Entity.Domain.Request>, RequestRepository>().AsMultiInstance();

            container.Register<evvoLin.Platform.Mobile.Dal.ISettingRepository, SettingRepository>().AsMultiInstance();
            container.Register<evvoLin.Platform.Mobile.Dal.IRepository<evvoLin.Platform.Mobile.Entity.Domain.Setting>, SettingRepository>().AsMultiInstance();

            container.Register<evvoLin.Platform.Mobile.Dal.ILogItemRepository, LogItemRepository>().AsMultiInstance();
            container.Register<evvoLin.Platform.Mobile.Dal.IRepository<evvoLin.Platform.Mobile.Entity.Domain.LogItem>, LogItemRepository>().AsMultiInstance();

            // The queue and the widget repository are shared singletons, unlike the repositories
            // above.
            container.Register<ICommandQueue, CommandQueue>().AsSingleton();
            container.Register<IWidgetRepository, WidgetRepository>().AsSingleton();

            container.Register<IUrlNavigationService, UrlNavigationService>().AsSingleton();

            // The controller and the builder context are rebuilt on every resolve.
            container.Register<IApplicationController, ApplicationController>().AsMultiInstance();
            container.Register<IBuilderContext, BuilderContext>().AsMultiInstance();

            container.Register<IWidgetClient, WidgetClient>().AsMultiInstance();
            container.Register<IUpdaterClient, UpdaterClient>();

            // Each load filter is registered under a name, and the chain factory below asks
            // ResolveAll for named registrations only, so every filter registered here joins the
            // chain.
            container.Register<ILoadFilter, CacheLoadFilter>("cache");
            container.Register<ILoadFilter, DatabaseLoadFilter>("database");
            container.Register<ILoadFilter, WidgetServiceLoadFilter>("widgetservice");
            container.Register<ILoadFilter, DataSourceLoadFilter>("datasource");
            container.Register<ILoadFilter, FileLoadFilter>("file");
            container.Register<ILoadFilter, BindingLoadFilter>("binding");
            container.Register<ILoadFilter, WidgetControlFilter>("widgetcontrol");

            // This is a factory registration: a new LoadFilterChain with the resolved filters and
            // logger is built on each resolve of ILoadFilterChain.
            container.Register<ILoadFilterChain>((p, o) => new LoadFilterChain(
                    container.ResolveAll<ILoadFilter>(false), 
                    container.Resolve<Common.LogProvider.ILog>()));

            // The cache and database filter classes also serve as save filters, and only these two
            // take part in saving.
            container.Register<ISaveFilter, CacheLoadFilter>("cache");
            container.Register<ISaveFilter, DatabaseLoadFilter>("database");
            // Like the load chain, the save chain is built anew on each resolve from the named
            // save filters.
            container.Register<ISaveFilterChain>((p, o) => new SaveFilterChain(container.ResolveAll<ISaveFilter>(false)));

            container.Register<IRequestFacade, RequestFacade>();

            // The unnamed registration is the dispatcher that resolves a named command by
            // Command.Name, so the names below are the command names it can reach.
            container.Register<IAppCommand, AppCommand>().AsSingleton();
            container.Register<IAppCommand, ExitAppCommand>("exit");
            container.Register<IAppCommand, LogoutCommand>("logout");
            container.Register<IAppCommand, RoleCommand>("role");
            container.Register<IAppCommand, EncryptKeyCommand>("encryptkey");
            container.Register<IAppCommand, ClearContextCommand>("clearcontext");
            container.Register<IAppCommand, SettingCommand>("setting");
            container.Register<IAppCommand, CleanDatabaseCommand>("cleandatabase");
            container.Register<IAppCommand, OpenUrlCommand>("openurl");
            container.Register<IAppCommand, PermissionUpdateCommand>("updatepermission");
            container.Register<IAppCommand, LogConfigCommand>("logconfig");
            container.Register<IAppCommand, WindowMinimizeCommand>("minimizewindow");

            // Among the logging services, the client uses the default lifetime, while the service
            // and its context are singletons.
            container.Register<ILogClient, LogClient>();
            container.Register<ILogService, LogService>().AsSingleton();
            container.Register<ILogServiceContext, LogServiceContext>().AsSingleton();
        }
    }
}
