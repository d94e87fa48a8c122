/*
 * Runs Lua-driven binding over a copy of a response tree: it walks the nodes, evaluates their
 * conditions and executes instruction nodes (bind, declare, source code, collection, data source,
 * include, debugger) against a MoonSharp Script. Scripts are pooled per request name. The
 * constructor takes one from the pool or builds a new one, and Dispose strips request-specific
 * globals and hands it back, so the expected order is construct, Run, then Dispose. Compiled
 * chunks are cached per script by the hash of their text. Static source code is also run on every
 * other registered script and recorded so that scripts created later replay it. A shared global
 * Lua table lets Lua code pass tables between scripts, and timings per label are collected when
 * Lua logging is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting;
using System.Text;
using JsonFx.Json;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop.BasicDescriptors;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation.Builder;
using evvoLin.Platform.Updater;
using EventHandler = evvoLin.Platform.Entity.EventHandler;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters.Binding
{
    public class Preprocess : IDisposable
    {
        /// <summary>
        /// The pooled script this instance evaluates everything against; it is set inside the
        /// dispatcher delegate or taken from the pool, which is why it cannot be readonly.
        /// </summary>
        private Script _lua;
        private readonly Request _request;
        /// <summary>
        /// Idle scripts for this request's name, shared through the cacheLuaScript dictionary; all
        /// reads and writes happen under _locker.
        /// </summary>
        private readonly List<Script> _scriptList;
        /// <summary>
        /// Holds the caches that seed new scripts (luaFunctionCache, luaStringSourceCodeCache,
        /// luaStringFunctionCache); its globals also decide which keys survive Dispose.
        /// </summary>
        private readonly Script _initLua;
        private readonly Table _globalLuaTable;

        /// <summary>
        /// Lua table of every script built by CreateNewScript, stored as userdata; static source
        /// code is replayed on each entry.
        /// </summary>
        private readonly Table _cacheAllLuaScript;

        private readonly IRequestFacade _requestFacade;
        private readonly ISerializer _serializer;
        private readonly IUserContext _userContext;
        private readonly ILog _log;
        private readonly ProductInfo _productInfo;
        private readonly ISettings _settings;
        private readonly StringBuilder _logBuilder;
        private readonly PreprocessStatistic _statistic;
        /// <summary>
        /// Reads the Lua global usePairsCollection at call time, so a value set by Lua code during
        /// processing decides how the next collection is iterated.
        /// </summary>
        private readonly Closure _usePairsCollectionFunction;
        /// <summary>
        /// This script's luaFunctionCache, keyed by the string hash of the expression or chunk
        /// text; conditions, binds and source code share it.
        /// </summary>
        private readonly Dictionary<int, Closure> _functions;
        /// <summary>
        /// Both lock objects come from the constructor arguments: _locker is the globalLua script
        /// and _lockerLuaTable is the shared table, so every instance built from the same globalLua
        /// contends on the same two locks.
        /// </summary>
        private readonly object _locker;
        private readonly object _lockerLuaTable;

        /// <summary>
        /// Reads the shared caches stored as userdata in globalLua's globals, then borrows a script
        /// under the global lock before picking up that script's own caches.
        /// </summary>
        public Preprocess(IRequestFacade requestFacade, ISerializer serializer, IUserContext userContext, ILog log, IDispatcher dispatcher
            , ProductInfo productInfo, ISettings settings, Script globalLua, StringBuilder logBuilder, Request request)
        {
            _statistic = new PreprocessStatistic(settings.LuaLogEnabled);
            _statistic.Start("Constructor :");
            _requestFacade = requestFacade;
            _serializer = serializer;
            _userContext = userContext;
            _log = log;
            _productInfo = productInfo;
            _settings = settings;
            _logBuilder = logBuilder;
            _locker = globalLua;
            _request = request;
            // These globals must already be present in globalLua; a missing one would make the
            // userdata or table access fail here.
            _initLua = (Script) globalLua.Globals.Get("initLua").UserData.Object;
            var cacheLuaScript = (Dictionary<string, List<Script>>) globalLua.Globals.Get("cacheLuaScript").UserData.Object;
            _cacheAllLuaScript = globalLua.Globals.Get("cacheAllLuaScript").Table;
            _globalLuaTable = globalLua.Globals.Get("globalLuaTable").Table;
            _lockerLuaTable = _globalLuaTable;

            lock (_locker)
            {
                // The first request with a given name creates an empty pool list for that name.
                if (!cacheLuaScript.TryGetValue(request.Name, out _scriptList))
                {
                    _scriptList = new List<Script>();
                    cacheLuaScript[request.Name] = _scriptList;
                }

                if (_scriptList.Count == 0)
                {
                    // The code after the lock reads _lua straight away, so the delegate must have
                    // run by the time Invoke returns; it is executed while _locker is held.
                    dispatcher.Invoke(() =>
                    {
                        _lua = CreateNewScript();
                    });
                }
                else
                {
                    // Removing the script from the list keeps any other instance from taking it
                    // until Dispose puts it back.
                    _lua = _scriptList.First();
                    _scriptList.Remove(_lua);
                }
            }

            _functions = (Dictionary<int, Closure>) _lua.Globals.Get("luaFunctionCache").UserData.Object;
            // Compiled once per instance and called with no arguments by ProcessCollection.
            _usePairsCollectionFunction = _lua.LoadFunction("function () return usePairsCollection end").Function;

            _statistic.End("Constructor :");
        }

        /// <summary>
        /// Builds a fresh script: it registers the helper userdata and an empty function cache,
        /// adds the script to the all-scripts table, then loads the chunks recorded in initLua's
        /// caches. An exception is logged and the partly initialised script is still returned.
        /// </summary>
        private Script CreateNewScript()
        {
            _statistic.Start("CreateNewScript :");
            var newLua = new Script();
            try
            {
                var helper = UserData.Create(new Helper());
                var dateHelper = UserData.Create(new DateHelper());
                newLua.Globals.Set("helper", helper);
                newLua.Globals.Set("datehelper", dateHelper);

                //запись функций времени выполнения
                var cache = new Dictionary<int, Closure>();
                newLua.Globals["luaFunctionCache"] = cache;

                //добавление в список всех скриптов
                var dynValue = UserData.Create(newLua);
                // The script is registered before the replay, so static code that
                // GetSourceCodeFunction runs later also reaches this script.
                _cacheAllLuaScript.Append(dynValue);

                //генерация функций на основе строк исходного кода, полученных в начале сессии
                var functionsCache = (Dictionary<int, TablePair>) _initLua.Globals.Get("luaStringSourceCodeCache").UserData.Object;
                // Each entry pairs the chunk text with a flag. GetSourceCodeFunction records
                // static chunks with the flag true, so running the flagged ones brings the new
                // script's globals to the state the older scripts already reached.
                foreach (var pair in functionsCache)
                {
                    var function = newLua.LoadString(pair.Value.Key.String).Function;
                    cache[pair.Key] = function;
                    if (pair.Value.Value.Boolean)
                    {
                        function.Call();
                    }
                }

                //генерация функций на основе строк "return (выражение)", полученных в начале сессии
                var functionsCacheString = (Dictionary<int, string>) _initLua.Globals.Get("luaStringFunctionCache").UserData.Object;
                // These expression functions are only loaded, not called. Their keys share the
                // cache with the source-code entries above, so a key present in both ends up
                // holding this function.
                foreach (var pair in functionsCacheString)
                {
                    var function = newLua.LoadFunction(pair.Value).Function;
                    cache[pair.Key] = function;
                }
            }
            catch (Exception ex)
            {
                _log.Error("CreateNewScript exception: " + ex);
            }
            finally
            {
                _statistic.End("CreateNewScript :");
            }

            return newLua;
        }

        /// <summary>
        /// A response that carries templates is returned as a clone without any Lua processing.
        /// Otherwise the clone is walked with the context table filled first.
        /// </summary>
        public Response Run(Response response)
        {
            if (response.Template != null && response.Template.Count > 0)
            {
                return (Response) (response.Clone());
            }

            _statistic.Start("Serialize: ");
            var result = response.Clone();
            _statistic.End("Serialize: ");

            // The callbacks are delegates bound to this instance, so each Run rebinds them on the
            // pooled script for whichever instance currently holds it.
            _lua.Globals["ClearGlobalLuaTable"] = new Action(ClearGlobalLuaTable);
            _lua.Globals["AddToGlobalLuaTable"] = new Action<string, string>(AddToGlobalLuaTable);
            _lua.Globals["GetFromGlobalLuaTable"] = new Action<string, string>(GetFromGlobalLuaTable);
            _lua.Globals["GetFromGlobalLuaTableAndRemove"] = new Action<string, string>(GetFromGlobalLuaTableAndRemove);
            _lua.Globals["RemoveGlobalLuaTable"] = new Action<string>(RemoveGlobalLuaTable);
            var context = JsonHelper.CreateLuaTable();
            _lua.Globals["context"] = context;

            // Request parameters go in first; the fixed environment values written next overwrite
            // any request parameter with the same key, for example a request param "Role" is
            // replaced by the user's role.
            foreach (var param in _request.Params)
            {
                context[param.Key] = param.Value;
            }

            var newParams = new[]
            {
                new Param {Key = "Aspect", Value = _userContext.ScreenAspect},
                new Param {Key = "Role", Value = _userContext.Role},
                new Param {Key = "ServerUrl", Value = _settings.ServerUrl},
                new Param {Key = "BindingSide", Value = "Client"},
                new Param {Key = "ProductCode", Value = _productInfo.ProductCode},
                new Param {Key = "OS", Value = _productInfo.OS}
            };

            foreach (var param in newParams)
            {
                context[param.Key] = param.Value;
            }

            // The root has no parent; a collection instruction placed directly under the root
            // would need one, because it clones into and removes from that parent.
            ProcessNodeRecursive(result, null);

            var processedResponse = (Response) result;

            // Timings and the serialized response are appended to the shared log builder only when
            // Lua logging is on.
            if (_settings.LuaLogEnabled)
            {
                _statistic.ToStringBuilder(_logBuilder);
                _logBuilder.AppendLine("Response : " + _serializer.Serialize(processedResponse));
            }

            return processedResponse;
        }

        /// <summary>
        /// Processes the children of node in snapshot order; parent is node's own container, which
        /// collections use to insert per-item copies of node.
        /// </summary>
        private void ProcessNodeRecursive(Bindable node, Bindable parent)
        {
            // A snapshot is taken because conditions and instructions remove children from node,
            // and collection items add siblings, while the loop runs.
            var children = node.GetChildrenElements().ToList();

            foreach (var child in children)
            {
                if (child == null)
                {
                    continue;
                }

                // A failed condition removes the child from node; a passed one clears the child's
                // Condition, so copies made later by a collection do not evaluate it again.
                if (String.IsNullOrEmpty(child.GetCondition()) || ProcessCondition(child, node))
                {
                    var forChildCopy = false;
                    try
                    {
                        var instruction = child as Instruction;

                        //если это не инструкция
                        if (instruction == null)
                        {
                            ProcessNodeRecursive(child, node);
                            continue;
                        }

                        // Instructions are removed before they run, so none of them remain in the
                        // output. It also means a collection's per-item clones of node no longer
                        // contain the collection instruction.
                        node.Remove(instruction);

                        var bind = instruction as Bind;
                        if (bind != null)
                        {
                            ProcessBind(bind, node);
                            continue;
                        }

                        var declare = instruction as Declare;
                        if (declare != null)
                        {
                            ProcessDeclare(declare);
                            continue;
                        }

                        var sourceCode = instruction as SourceCode;
                        if (sourceCode != null)
                        {
                            ProcessSourceCode(sourceCode);
                            continue;
                        }

                        var collection = instruction as Collection;
                        if (collection != null)
                        {
                            ProcessCollection(collection, node, parent);
                            // ProcessCollection has already replaced node with processed per-item
                            // clones and removed node from parent. Children after the collection
                            // are therefore handled inside each clone, not here. Children before
                            // it were already applied once to node, and each clone inherits their
                            // result.
                            forChildCopy = true;
                        }


                        var dataSource = instruction as DataSource;
                        if (dataSource != null)
                        {
                            ProcessDataSource(dataSource, node);
                            continue;
                        }

                        var include = instruction as Include;
                        if (include != null)
                        {
                            ProcessInclude(include, node);
                            continue;
                        }

                        var debug = instruction as Debugger;
                        if (debug != null)
                        {
                            ProcessDebugger(debug);
                            continue;
                        }

                        // Stops walking the original node once a collection has replaced it.
                        if (forChildCopy)
                        {
                            break;
                        }
                    }
                    catch (Exception ex)
                    {
                        // The recursive calls run inside this try, so an exception thrown deep in
                        // the tree is logged once at every enclosing level before it propagates.
                        _log.Error(ex.ToString());
                        throw;
                    }
                }
            }
        }

        /// <summary>
        /// Compiles a whole chunk into the current script's cache. When isStatic is true, it also
        /// runs the chunk on every other registered script and on initLua, and records the text so
        /// that scripts created later replay it. The caller still has to call the returned function
        /// to run it on the current script.
        /// </summary>
        private Closure GetSourceCodeFunction(string expression, bool isStatic)
        {
            int hashCode = expression.GetHashCode();

            Closure function;
            if (!_functions.TryGetValue(hashCode, out function))
            {
                function = _lua.LoadString(expression).Function;
                _functions[hashCode] = function;
            }

            if (isStatic)
            {
                // Taken under the global lock so the all-scripts table and initLua's caches are
                // not changed while they are being walked.
                lock (_locker)
                {
                    Closure cachedFunction;
                    var existedScripts = _cacheAllLuaScript.Values.ToList();
                    foreach (var value in existedScripts)
                    {
                        var script = (Script) value.UserData.Object;
                        // The current script is skipped because the caller runs the returned
                        // function on it.
                        if (script.Equals(_lua))
                        {
                            continue;
                        }

                        var currentFunctionsCash = (Dictionary<int, Closure>) script.Globals.Get("luaFunctionCache").UserData.Object;
                        if (!currentFunctionsCash.TryGetValue(hashCode, out cachedFunction))
                        {
                            cachedFunction = script.LoadString(expression).Function;
                            currentFunctionsCash[hashCode] = cachedFunction; //заносим по ключу в словарь новую lua-функцию
                        }

                        // Each other script compiles the chunk on demand into its own cache, then
                        // runs it.
                        cachedFunction.Call();
                    }

                    //занесение скомпилированной функции (по хеш коду) в кэш _initLua (по сути в кэшь на всех) и согласно статическому условию заносим функцию в строковый кэш
                    var globalFunctionsCash = (Dictionary<int, Closure>) _initLua.Globals.Get("luaFunctionCache").UserData.Object;
                    if (!globalFunctionsCash.TryGetValue(hashCode, out cachedFunction))
                    {
                        cachedFunction = _initLua.LoadString(expression).Function;
                        globalFunctionsCash[hashCode] = cachedFunction; //заносим по ключу в словарь новую lua-функцию
                    }

                    cachedFunction.Call();

                    var sourceCodeCache = (Dictionary<int, TablePair>) _initLua.Globals.Get("luaStringSourceCodeCache").UserData.Object;
                    // Only the first recording of a chunk is kept, stored with flag true so
                    // CreateNewScript calls it.
                    if (!sourceCodeCache.ContainsKey(hashCode))
                    {
                        sourceCodeCache[hashCode] = new TablePair(DynValue.NewString(expression), DynValue.NewBoolean(true));
                    }
                }
            }

            return function;
        }

        /// <summary>
        /// Turns a wrapped expression into a cached zero-argument function returning its value. For
        /// example, "(x + 1)" becomes "function () return x + 1 end ". Globals are read when the
        /// function is called, not when it is compiled, so one cached closure serves every
        /// evaluation.
        /// </summary>
        private Closure GetFunction(string expression)
        {
            // The key is the hash of the inner text, so the same expression with different outer
            // characters reuses one function.
            string innerInstruction = SkipBracets(expression);
            int hashCode = innerInstruction.GetHashCode();

            Closure function;
            if (!_functions.TryGetValue(hashCode, out function))
            {
                string luaFunction = string.Format("function () return {0} end ", innerInstruction);
                function = _lua.LoadFunction(luaFunction).Function;
                _functions[hashCode] = function;
            }

            return function;
        }

        /// <summary>
        /// Evaluates the node's condition in the current script. On false it removes the node from
        /// parent when there is one, and it always clears the Condition property after a successful
        /// evaluation.
        /// </summary>
        private bool ProcessCondition(Bindable bindable, Bindable parent)
        {
            _statistic.Start("ProcessCondition: ");
            string expression = string.Empty;
            try
            {
                expression = bindable.GetCondition();
                DynValue result = GetFunction(expression).Call();
                bool condition = result.Boolean;
                bindable.SetProperty("Condition", null);
                if (!condition && parent != null)
                {
                    parent.Remove(bindable);
                }

                _statistic.End("ProcessCondition: ");
                return condition;
            }
            catch (ScriptRuntimeException ex)
            {
                // A Lua runtime error is logged with the expression and rethrown; the timing for
                // this label is not closed in that case.
                _log.Error(String.Format("ProcessCondition expression: {0} exception: {1}", expression, ex.DecoratedMessage));
                throw;
            }
        }

        /// <summary>
        /// Builds a background data-source request. The address is the data source's own Address,
        /// or the server URL when that is empty, followed by "/" and Code.
        /// </summary>
        private Request GetDataSourceRequest(DataSource dataSource)
        {
            var columns = dataSource.Column;
            var filters = dataSource.Filter;
            string address = string.Format("{0}/{1}", String.IsNullOrEmpty(dataSource.Address) ? _settings.ServerUrl : dataSource.Address, dataSource.Code);
            var request = new Request
            {
                Address = address,
                Background = true,
                RequestType = RequestType.DataSource,
                DisableCache = false,
                Name = dataSource.Name
            };

            // The request keeps its default Method unless the data source names one.
            request.Method = !String.IsNullOrEmpty(dataSource.Method) ? dataSource.Method : request.Method;

            // Columns are sent as one comma-joined parameter, for example columns Id and Name give
            // Columns=Id,Name.
            if (columns.Count > 0)
            {
                request.Params.Add(new Param {Key = "Columns", Value = string.Join(",", columns.Select(c => c.Name).ToArray())});
            }

            // Without a Columns parameter each filter becomes its own parameter (Type=1, Year=2).
            // When Params already holds Columns, the filters are folded into one
            // Filters=Type=1,Year=2 parameter.
            if (filters.Count > 0)
            {
                if (request.Params.Count == 0)
                {
                    foreach (var filter in filters)
                    {
                        request.Params.Add(new Param {Key = filter.Name, Value = filter.Value});
                    }
                }
                else
                {
                    request.Params.Add(new Param {Key = "Filters", Value = string.Join(",", filters.Select(c => c.Name + "=" + c.Value).ToArray())});
                }
            }

            return request;
        }

        /// <summary>
        /// Builds a cache key from ID, Name and the parameters sorted by key. For a request named
        /// Orders with params B=2 and A=1, the key ends in "Orders|A=1;B=2", whatever order the
        /// params were added in.
        /// </summary>
        public static string GetRequestKey(Request request)
        {
            return request.ID + request.Name + (request.Params != null && request.Params.Count > 0
                ? "|" + string.Join(";", request.Params.OrderBy(c => c.Key).Select(c => c.Key + "=" + c.Value).ToArray())
                : String.Empty);
        }

        /// <summary>
        /// Fetches a data source and exposes its JSON data as a Lua table global named after the
        /// data source. Only Lua runtime errors are logged here; other failures propagate without a
        /// log entry.
        /// </summary>
        private void ProcessDataSource(DataSource dataSource, Bindable parent)
        {
            _statistic.Start("ProcessDataSource :");
            try
            {
                // The data source's own child instructions run first, so binds can set its
                // properties before the request is built from them.
                ProcessNodeRecursive(dataSource, parent);

                var statisticKey = "DataSource: " + dataSource.Name + " time:";
                _statistic.Start(statisticKey);
                Request request = GetDataSourceRequest(dataSource);
                List<LoaderResult> loaderResult = _requestFacade.GetResult(request);
                _statistic.End(statisticKey);

                // The loaded result is saved unless the data source disables caching.
                if (!dataSource.DisableCache)
                {
                    _requestFacade.Save(loaderResult);
                }

                var result = loaderResult.FirstOrDefault();

                // Only the first result, its first widget and that widget's first
                // DataSourceControl are read; any other results are ignored.
                var control = result.Response.Widget.FirstOrDefault().Children.OfType<DataSourceControl>().FirstOrDefault();
                _lua.Globals[dataSource.Name] = JsonToLua(control.Data.Value);
            }
            catch (ScriptRuntimeException ex)
            {
                _log.Error("ProcessDataSource exception: " + ex.DecoratedMessage);
                throw;
            }

            _statistic.End("ProcessDataSource :");
        }

        private Table JsonToLua(string json)
        {
            _statistic.Start("JsonToLua: ");
            try
            {
                return JsonHelper.JsonToLua(json);
            }
            finally
            {
                _statistic.End("JsonToLua: ");
            }
        }

        /// <summary>
        /// Lets Lua publish one of its globals into the shared table under another name. A
        /// non-table global is ignored, and the timing is left open in that case.
        /// </summary>
        public void AddToGlobalLuaTable(string localTableName, string globalTableName)
        {
            _statistic.Start("AddToGlobalLuaTable: ");
            var dynValue = _lua.Globals.Get(localTableName);
            if (dynValue.Type != DataType.Table)
            {
                return;
            }

            var table = dynValue.Table;
            // A table bound to a script is deep-copied into a table with no owner script, which is
            // what gets stored for other scripts to read.
            if (table.OwnerScript != null)
            {
                table = new Table(null);
                ConvertTable(dynValue.Table, table);
            }

            lock (_lockerLuaTable)
            {
                _globalLuaTable[globalTableName] = table;
            }

            _statistic.End("AddToGlobalLuaTable: ");
        }

        /// <summary>
        /// The shared table object itself is assigned to the local global; no copy is made here, so
        /// Lua changes to it are seen through the shared table. A missing or non-table entry leaves
        /// the local global untouched.
        /// </summary>
        public void GetFromGlobalLuaTable(string globalTableName, string localTableName)
        {
            _statistic.Start("GetFromGlobalLuaTable: ");
            var dynValue = _globalLuaTable.Get(globalTableName);
            if (dynValue.Type != DataType.Table)
            {
                return;
            }

            _lua.Globals[localTableName] = dynValue;
            _statistic.End("GetFromGlobalLuaTable: ");
        }

        /// <summary>
        /// This method and the inner GetFromGlobalLuaTable use the same timing label, so both
        /// durations are added into that one entry.
        /// </summary>
        public void GetFromGlobalLuaTableAndRemove(string globalTableName, string localTableName)
        {
            _statistic.Start("GetFromGlobalLuaTable: ");
            GetFromGlobalLuaTable(globalTableName, localTableName);
            RemoveGlobalLuaTable(globalTableName);
            _statistic.End("GetFromGlobalLuaTable: ");
        }

        /// <summary>
        /// Only table entries are removed; any other value under that name stays.
        /// </summary>
        public void RemoveGlobalLuaTable(string globalTableName)
        {
            var dynValue = _globalLuaTable.Get(globalTableName);
            if (dynValue.Type != DataType.Table)
            {
                return;
            }

            lock (_lockerLuaTable)
            {
                _globalLuaTable.Remove(globalTableName);
            }
        }

        /// <summary>
        /// Counts every key/value pair, not just the Lua sequence part, so {1, 2, x = 3} gives 3.
        /// </summary>
        private int GetTableLength(Table table)
        {
            var length = table.Pairs.Count();
            return length;
        }

        /// <summary>
        /// Clears the table shared by every script, not just this one's entries.
        /// </summary>
        public void ClearGlobalLuaTable()
        {
            lock (_lockerLuaTable)
            {
                _globalLuaTable.Clear();
            }
        }

        /// <summary>
        /// Copies recursively. Nested tables get the destination's owner, which is null on the path
        /// from AddToGlobalLuaTable. Other values go through ToObject and back into the destination
        /// table.
        /// </summary>
        private void ConvertTable(Table fromTable, Table toTable)
        {
            foreach (var pair in fromTable.Pairs)
            {
                if (pair.Value.Type == DataType.Table)
                {
                    var newToTable = new Table(toTable.OwnerScript);
                    ConvertTable(pair.Value.Table, newToTable);
                    toTable[pair.Key] = newToTable;
                }
                else
                {
                    toTable[pair.Key] = pair.Value.ToObject();
                }
            }
        }

        /// <summary>
        /// Loads the template named by Path for client-side or unspecified binding and merges its
        /// results into parent. The loaded results are always saved, unlike data sources, which can
        /// disable caching.
        /// </summary>
        private void ProcessInclude(Include include, Bindable parent)
        {
            _statistic.Start("ProcessInclude: ");
            try
            {
                if (include.BindingSide == BindingSideType.Client || include.BindingSide == BindingSideType.None)
                {
                    _statistic.Start("ProcessTemplate Request: ");
                    var request = new Request
                    {
                        Background = true,
                        DisableCache = false,
                        Name = include.Path,
                        Params = new List<Param>(),
                        RequestType = RequestType.Template,
                        BindingSide = BindingSideType.Client
                    };
                    List<LoaderResult> loaderResults = _requestFacade.GetResult(request);
                    _requestFacade.Save(loaderResults);
                    var loaderResult = loaderResults.FirstOrDefault();
                    _statistic.End("ProcessTemplate Request: ");

                    if (loaderResult != null && loaderResult.Response.Template != null && loaderResult.Response.Template.Count > 0)
                    {
                        _statistic.Start("ProcessTemplate CloneNode: ");
                        // Each template is cloned before processing, and its resulting children
                        // are moved into parent by ProcessTemplate.
                        foreach (Template template in loaderResult.Response.Template)
                        {
                            var cloneTemplate = (Template) template.Clone();
                            ProcessTemplate(cloneTemplate, parent);
                        }

                        _statistic.End("ProcessTemplate CloneNode: ");
                    }

                    if (loaderResult != null && loaderResult.Response.Widget != null && loaderResult.Response.Widget.Count > 0)
                    {
                        foreach (Widget widget in loaderResult.Response.Widget)
                        {
                            var cloneWidget = widget.Clone();
                            ProcessNodeRecursive(cloneWidget, parent);
                            // A processed widget is attached only when parent is an Element;
                            // otherwise it is processed and dropped.
                            var parentElement = parent as Element;
                            if (parentElement != null)
                            {
                                parentElement.Items.Add(cloneWidget);
                            }
                        }
                    }
                }
            }
            finally
            {
                _statistic.End("ProcessInclude: ");
            }
        }

        /// <summary>
        /// Processes the template's children, then hands the survivors to parent. Event handlers go
        /// to a Widget parent; for an Element parent, instructions go to Instructions and controls
        /// to Items. Anything else is not attached.
        /// </summary>
        private void ProcessTemplate(Template template, Bindable parent)
        {
            ProcessNodeRecursive(template, parent);
            var parentWidget = parent as Widget;
            var parentElement = parent as Element;
            foreach (Bindable child in template.GetChildrenElements())
            {
                if (parentWidget != null && child is EventHandler)
                {
                    parentWidget.EventHandler.Add((EventHandler) child);
                }
                else if (parentElement != null)
                {
                    var instruction = child as Instruction;
                    if (instruction != null)
                    {
                        parentElement.Instructions.Add(instruction);
                    }
                    else
                    {
                        if (child is Control)
                        {
                            parentElement.Items.Add(child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Evaluates the wrapped Value expression and writes its printed form into the parent's
        /// property called Name, so a Lua number 3 is written as "3".
        /// </summary>
        private void ProcessBind(Bind bind, Bindable parent)
        {
            _statistic.Start("ProcessBind get from _lua: ");
            string name = bind.Name;
            string value = bind.Value;
            try
            {
                DynValue result = GetFunction(value).Call();
                _statistic.End("ProcessBind get from _lua: ");

                _statistic.Start("ProcessBind attribute: ");
                parent.SetProperty(name, result.ToPrintString());
                _statistic.End("ProcessBind attribute: ");
            }
            catch (ScriptRuntimeException ex)
            {
                _log.Error("ProcessBind name: " + name + " Value: " + value);
                _log.Error(ex.DecoratedMessage);
                throw;
            }
        }

        /// <summary>
        /// Assigns a Lua global: Name "total" with Value "(a+b)" builds the chunk "total=a+b". It
        /// runs as non-static source code, so only the current script sees it.
        /// </summary>
        private void ProcessDeclare(Declare declare)
        {
            _statistic.Start("ProcessDeclare: ");
            string name = declare.Name;
            string value = declare.Value;
            try
            {
                string chunk = string.Format("{0}={1}", name, SkipBracets(value));
                Closure function = GetSourceCodeFunction(chunk, false);
                function.Call();
            }
            catch (ScriptRuntimeException ex)
            {
                _log.Error("ProcessDeclare name: " + name + " Value: " + value);
                _log.Error(ex.DecoratedMessage);
                throw;
            }

            _statistic.End("ProcessDeclare: ");
        }

        /// <summary>
        /// Evaluates the wrapped message, keeps the result in the debugMessage global and logs it;
        /// a Lua error here is not caught locally.
        /// </summary>
        private void ProcessDebugger(Debugger debugger)
        {
            string message = debugger.Message;
            _lua.Globals["debugMessage"] = GetFunction(message).Call();
            _log.Info(string.Format("Template Debug: {0}", _lua.Globals["debugMessage"]));
        }

        /// <summary>
        /// Runs the raw text as a Lua chunk, without stripping outer characters, for client-side or
        /// unspecified binding only. Other sides are dropped silently, because the walker has
        /// already removed the instruction.
        /// </summary>
        private void ProcessSourceCode(SourceCode sourceCode)
        {
            _statistic.Start("ProcessSourceCode: ");
            string expression = string.Empty;
            try
            {
                if (sourceCode.BindingSide == BindingSideType.Client || sourceCode.BindingSide == BindingSideType.None)
                {
                    // Static chunks are also pushed to every other script and remembered for
                    // future ones.
                    bool isStatic = sourceCode.Static;
                    expression = sourceCode.Text.Value;
                    Closure function = GetSourceCodeFunction(expression, isStatic);
                    function.Call();
                }
            }
            catch (ScriptRuntimeException e)
            {
                _log.Error(String.Format("ProcessSourceCode expression: {0} exception: {1}", expression, e.DecoratedMessage));
                throw;
            }

            _statistic.End("ProcessSourceCode: ");
        }

        /// <summary>
        /// Replaces forCopy, the element that held the collection instruction, with one processed
        /// clone per list item, inserted into parent; an empty list leaves no copy at all.
        /// </summary>
        private void ProcessCollection(Collection collection, Bindable forCopy, Bindable parent)
        {
            string name = string.Empty;
            string list = string.Empty;
            
            try
            {
                name = collection.Name;
                list = collection.List;
                Closure closure = GetFunction(list);
                Table table = closure.Call().Table;
                DynValue usePairsValue = _usePairsCollectionFunction.Call();
                string indexName = string.Format("{0}_index", name);
                // With usePairsCollection nil or false, items 1 to the table's Lua length are
                // visited in order. Otherwise every value is visited in the table's pair order
                // with its own counter.
                if (usePairsValue.IsNil() || !usePairsValue.Boolean)
                {
                    int length = table.Length;
                    for (int i = 1; i < length + 1; i++)
                    {
                        // For Name "row" and a list {a, b, c}, each clone sees row_index = 1, 2, 3
                        // and row = a, b, c. Both globals keep the last item's values until
                        // Dispose removes them.
                        _lua.Globals[indexName] = i;
                        _lua.Globals.Set(name, table.Get(i));
                        ProcessCollectionItem(forCopy, parent);
                    }
                }
                else
                {
                    int index = 1;
                    foreach (DynValue value in table.Values)
                    {
                        _lua.Globals[indexName] = index++;
                        _lua.Globals.Set(name, value);
                        ProcessCollectionItem(forCopy, parent);
                    }
                }

                // The original, which no longer holds the collection instruction, is removed once
                // all clones exist.
                parent.Remove(forCopy);
            }
            catch (ScriptRuntimeException ex)
            {
                _log.Error(String.Format("ProcessCollection name: {0} list: {1} exception: {2}", name, list, ex.DecoratedMessage));
                throw;
            }
        }

        /// <summary>
        /// Clones the element for the current item, places the clone in parent and walks the clone.
        /// A collection inside the clone inserts next to the clone and then removes it from parent,
        /// so the clone has to be in parent before it is walked.
        /// </summary>
        public void ProcessCollectionItem(Bindable bindable, Bindable parent)
        {
            string statisticKey = "ProcessCollectionItem CloneNode: ";
            try
            {
                _statistic.Start(statisticKey);
                Bindable cloneNode = bindable.Clone();
                // AddAfter appends each clone to the parent's list, so the clones keep the item
                // order.
                parent.AddAfter(bindable, cloneNode);
                _statistic.End(statisticKey);

                ProcessNodeRecursive(cloneNode, parent);
            }
            catch (ScriptRuntimeException ex)
            {
                _log.Error("ProcessCollectionItem exception: " + ex.DecoratedMessage);
                throw;
            }
        }

        /// <summary>
        /// Drops the first and last character, for example "(a.b)" gives "a.b"; a string shorter
        /// than two characters makes Substring throw ArgumentOutOfRangeException.
        /// </summary>
        private static string SkipBracets(string expression)
        {
            return expression.Substring(1, expression.Length - 2);
        }

        /// <summary>
        /// Removes every global whose key resolves to null in initLua's globals, such as context,
        /// declared variables and data-source tables. It then returns the script to the pool.
        /// Without a call here, the script never goes back and the next request builds a new one.
        /// </summary>
        public void Dispose()
        {
            _statistic.Start("Dispose :");

            // The pairs are listed first because the table is changed while iterating.
            foreach (var global in _lua.Globals.Pairs.ToList())
            {
                if (_initLua.Globals[global.Key] == null)
                {
                    _lua.Globals.Remove(global.Key);
                }
            }

            lock (_locker)
            {
                _scriptList.Add(_lua);
            }

            _statistic.End("Dispose :");
        }

        /// <summary>
        /// Accumulates elapsed milliseconds per label; when disabled, every method is a no-op.
        /// </summary>
        private class PreprocessStatistic
        {
            private readonly bool _enabled;
            private readonly SortedDictionary<string, double> _statistics = new SortedDictionary<string, double>();
            private readonly Dictionary<string, DateTime> _execute = new Dictionary<string, DateTime>();

            public PreprocessStatistic(bool enabled)
            {
                _enabled = enabled;
            }

            public void Start(string name)
            {
                if (!_enabled)
                {
                    return;
                }

                var now = DateTime.Now;
                _execute[name] = now;
            }

            /// <summary>
            /// Adds the time since the last Start of the same label. Starting "X" and ending it
            /// after 5 ms, then again after 3 ms, gives X = 8. With timing enabled, ending a label
            /// that was never started throws KeyNotFoundException.
            /// </summary>
            public void End(string name)
            {
                if (!_enabled)
                {
                    return;
                }

                var now = DateTime.Now;
                var startDate = _execute[name];
                var result = (now - startDate).TotalMilliseconds;
                double sum;
                if (!_statistics.TryGetValue(name, out sum))
                {
                    sum = 0;
                }

                _statistics[name] = (sum + result);
            }

            /// <summary>
            /// Writes one line per label in sorted order, the label followed directly by its total,
            /// for example "ProcessBind: 8".
            /// </summary>
            public void ToStringBuilder(StringBuilder builder)
            {
                foreach (var kv in _statistics)
                {
                    builder.AppendLine(kv.Key + kv.Value);
                }
            }
        }
    }
}
