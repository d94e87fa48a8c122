/*
 * Acts as the Unity host for the platform: one MonoBehaviour implements the logging, system info,
 * URL encoding, dispatcher, navigation and view interfaces, and Start registers it in a TinyIoC
 * container alongside an OS-specific updater, a SQLite repository and a cached setting provider.
 * Start then copies inspector values into the resolved settings, resolves the scene presenter and
 * application controller, and either starts the controller or runs a test fixture named after an
 * XML file. Work from other threads reaches the main thread through a locked action queue that
 * Update drains each frame. Created element views are tracked by control ID, and static controls
 * keep their GameObjects in a cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using evvoLin.Platform.Mobile.Presentation;
using evvoLin.Platform.Mobile.Presentation.Base;
using evvoLin.Platform.Mobile.Presentation.Loader;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Settings;
using evvoLin.Platform.Mobile.Client;
using evvoLin.Platform.Mobile.Client.Services;
using evvoLin.Platform.Mobile.Dal;
using evvoLin.Platform.Mobile.Dal.SQLite;
using evvoLin.Platform.Mobile.Presentation.Builder;
using evvoLin.Platform.Updater;
using evvoLin.Platform.Updater.Updaters;
using TinyIoC;
using UnityEngine;
using Debug = UnityEngine.Debug;
using IElementView = evvoLin.Platform.Mobile.Presentation.IElementView;
using Screen = UnityEngine.Screen;

public class SceneScript : MonoBehaviour, ISystemInfo, ILog, IUrlEncoder, IUpdaterApplication, IElementViewProvider, IWindowMinimizer
														  , IDispatcher, INavigations
														  , ISceneView, IView, IProgressView
{
	/// <summary>
	/// When true, Start takes widget definitions and the fixture list from the Tests folder instead
	/// of Widgets, and OnGUI draws the fixture picker.
	/// </summary>
	public bool TestMode = true;
	public bool FileLoader = true;
	public bool CacheLoader = true;
	public bool DatabaseLoader = true;
	public bool ServiceLoader = true;
	/// <summary>
	/// Start replaces this with buildProductCode when that is non-empty; the result names the
	/// product's database file and goes into ProductInfo.
	/// </summary>
	public string ProductCode = string.Empty;
	string buildProductCode = string.Empty;
	/// <summary>
	/// Start replaces this with buildRole when that is non-empty, then hands it to the user
	/// context.
	/// </summary>
	public string Role = string.Empty;
	private string buildRole = string.Empty;
	/// <summary>
	/// For ServerUrl, Proxy, Tenant and StartInformer, a non-empty field wins over the stored
	/// setting; an empty field keeps the stored value, and DefaultParams is used only when that is
	/// empty too.
	/// </summary>
	public string ServerUrl = string.Empty;
	public string Proxy = string.Empty;
	public string Tenant = string.Empty;
	/// <summary>
	/// Applied only when GZipCompressOverride is set; otherwise DefaultParams.GZipCompress goes
	/// into the settings.
	/// </summary>
	public bool GZipCompress = true;
	public string StartInformer = string.Empty;
	/// <summary>
	/// Gates Info only; Warning and Error log regardless.
	/// </summary>
	public bool LogEnabled = true;

	string TestFixture = string.Empty;
	Vector2 ScrollPosition = Vector2.zero;
	bool ShowTestSelection = true;
	string[] TestNames;
	/// <summary>
	/// Index into TestNames of the selected fixture; OnGUI compares it with the grid's result to
	/// detect a new pick.
	/// </summary>
	int TestNumber = 0;
	/// <summary>
	/// Set in Start when a single command-line argument names the fixture; it hides the picker and
	/// makes Loaded take a screenshot and quit.
	/// </summary>
	bool CommandLineMode = false;

	private string TestsPath
	{
		get
		{
			return Application.dataPath + "/StreamingAssets/Tests";
		}
	}
	/// <summary>
	/// Read once when the component is constructed, so ScreenAspect keeps reporting that value.
	/// </summary>
	private string mScreenAspect = Assets.Platform.ScreenMaster.Aspect.ToString();

	public GameObject Cache;
	public Camera MainCamera;
	public IElementView PlaceHolder { get; private set; }

	private IApplicationController controller;
	ISettings settings = null;

	public event LoadHandler Load;
	public event ElementViewHandler Event;
	public event System.EventHandler Refresh;

	/// <summary>
	/// Draws a toggle and a one-column grid of fixture names. The scroll view is capped at the
	/// screen height minus 50, e.g. 40 fixtures at 30 pixels need 1200, so on a 768-pixel screen
	/// 718 show and the rest scroll.
	/// </summary>
	void OnGUI()
	{
		if (!TestMode)
		{
			return;
		}
		if (CommandLineMode)
		{
			return;
		}
		bool show = GUI.Toggle(new Rect(10, 10, 100, 30), ShowTestSelection, "show tests");
		if (!show)
		{
			ShowTestSelection = false;
			return;
		}
		// Turning the toggle back on rescans the folder, so fixtures added meanwhile appear.
		if (!ShowTestSelection)
		{
			ShowTestSelection = true;
			TestNames = GetTestNames(TestsPath);
		}
		ScrollPosition = GUI.BeginScrollView(new Rect(10, 40, 220, Mathf.Min(TestNames.Length * 30, Screen.height - 50)), ScrollPosition, new Rect(0, 0, 200, TestNames.Length * 30));
		int newNumber = GUI.SelectionGrid(new Rect(0, 0, 200, TestNames.Length * 30), TestNumber, TestNames, 1);
		GUI.EndScrollView(true);

		// An index outside the list, as with no fixtures, is ignored.
		if (newNumber < 0 || newNumber >= TestNames.Length)
		{
			return;
		}
		string testFixture = TestNames[newNumber];
		// The test runs only when the selection changes, so the per-frame redraw does not restart
		// it.
		if ((newNumber != TestNumber) || (testFixture != TestFixture))
		{
			TestNumber = newNumber;
			TestFixture = testFixture;
			RunTest(TestFixture);
		}
	}

	/// <summary>
	/// Returns the names without extension of the .xml files directly in the folder; subfolders are
	/// not searched.
	/// </summary>
	private string[] GetTestNames(string testsPath)
	{
		string[] files = Directory.GetFiles(testsPath, "*.xml");
		string[] result = files.Select(fileName => Path.GetFileNameWithoutExtension(fileName)).ToArray();
		return result;
	}

	/// <summary>
	/// Setting true in command-line mode queues, for the main thread, a screenshot named after the
	/// first argument after the executable path, saved in a Screenshot folder two levels above the
	/// data path, and then quits.
	/// </summary>
	public bool Loaded
	{
		set
		{
			InvokeAsync(() =>
			{
				if (CommandLineMode && value)
				{
					DirectoryInfo current = Directory.GetParent(Application.dataPath);
					DirectoryInfo parent = Directory.GetParent(current.FullName);
					string screenshotPath = Path.Combine(parent.FullName, "Screenshot");
					if (!Directory.Exists(screenshotPath))
					{
						Directory.CreateDirectory(screenshotPath);
					}
					Application.CaptureScreenshot(Path.Combine(screenshotPath, Environment.GetCommandLineArgs()[1] + ".png"));
					Application.Quit();
				}
			});
		}
	}

	/// <summary>
	/// Order matters: the plain setting provider is registered by name and resolved before the
	/// caching wrapper takes the unnamed registration, and every interface the presenter and
	/// controller need is registered before they are resolved.
	/// </summary>
	void Start()
	{
		// Allow user to rotate from standart orientation to upside-down and to nearest landscape
		Win8Autorotate.SetAllowedOrientations(Win8Autorotate.Orientation.AutoRotation);
		if (!string.IsNullOrEmpty(buildProductCode))
		{
			ProductCode = buildProductCode;
		}
		if (!string.IsNullOrEmpty(buildRole))
		{
			Role = buildRole;
		}

		int maxWorkerThreads;
		int maxCompletionPortThreads;
		ThreadPool.GetMaxThreads(out maxWorkerThreads, out maxCompletionPortThreads);
		// Doubles both thread pool limits, e.g. 100 workers become 200.
		ThreadPool.SetMaxThreads(maxWorkerThreads * 2, maxCompletionPortThreads * 2);

		// Начало обратной компоновки скрипта
		Instance = this;
		PlaceHolder = GetComponent<WidgetScript>();
		// Lays out for a fixed height of 900 units with width following the screen's aspect, e.g.
		// 1920x1080 gives 1600 by 900.
		Vector3 size = new Vector3(900f / Screen.height * Screen.width, 900f, 10f);
		((WidgetScript)PlaceHolder).Measure(size);

		#region base classes registration
		var dependencyContainer = Bootstrapper.Initialize();
		// In test mode widgets load from the same folder the fixture list comes from.
		string localWidgetsPath = Application.dataPath + (TestMode ? "/StreamingAssets/Tests" : "/StreamingAssets/Widgets") ;
		DefaultParams.Register(dependencyContainer);
		dependencyContainer.Register<ISerializerSettings, SerializerSettings>().AsSingleton();
		dependencyContainer.Register<ISerializer, Serializer>().AsSingleton();
		dependencyContainer.Register<ILog>(this);
		dependencyContainer.Register<IUrlEncoder>(this);
		dependencyContainer.Register<IUpdaterApplication>(this);
		dependencyContainer.Register<ISystemInfo>(this);
		dependencyContainer.Register<IElementViewProvider>(this);
		dependencyContainer.Register<IWindowMinimizer>(this);

		// The editor name is set after the updater is chosen, so the macOS editor still gets the
		// Mac updater, the Windows editor falls to the Windows updater through the last branch,
		// and any unmatched platform leaves the name empty, which ProductInfo reports as win.
		string OSName = string.Empty;
		if (Application.platform == RuntimePlatform.WindowsPlayer)
		{
			OSName = "win";
			dependencyContainer.Register<IUpdater, WindowsUpdater>().AsSingleton();
		}
		else if (Application.platform == RuntimePlatform.OSXEditor || Application.platform == RuntimePlatform.OSXPlayer)
		{
			OSName = "macos";
			dependencyContainer.Register<IUpdater, MacUpdater>().AsSingleton();
		}
		else if (Application.platform == RuntimePlatform.LinuxPlayer)
		{
			OSName = "linux";
			dependencyContainer.Register<IUpdater, LinuxUpdater>().AsSingleton();
		}
		else if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			OSName = "ios";
			dependencyContainer.Register<IUpdater, iOSUpdater>().AsSingleton();
		}
		else if (Application.platform == RuntimePlatform.Android)
		{
			OSName = "android";
			dependencyContainer.Register<IUpdater, AndroidUpdater>().AsSingleton();
		}
		else
		{
            dependencyContainer.Register<IUpdater, WindowsUpdater>().AsSingleton();
		}
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor)
		{
			OSName = "editor";
		}
		ProductInfo productInfo = new ProductInfo()
						{
							OS = String.IsNullOrEmpty(OSName) ? "win" : OSName,
							ProductCode = ProductCode,
							CurrentVersion = DefaultParams.Version
						};
		dependencyContainer.Register<ProductInfo>(productInfo);
		dependencyContainer.Register<IProductInfo>(productInfo);

		if (TestMode)
		{
			TestNames = GetTestNames(TestsPath);
			if (TestNames.Length > 0)
			{
				TestFixture = TestNames[0];
			}
		}

		// An empty ProductCode gives evvoLin-Platform.db3; code "X" gives evvoLin-Platform-X.db3,
		// so each product keeps its own database.
		string dateBaseName = string.Format("evvoLin-Platform{0}.db3",
			string.IsNullOrEmpty(ProductCode) ? string.Empty : "-" + ProductCode);

		string dateBasePath = string.Empty;
		dateBasePath = System.IO.Path.Combine(Application.persistentDataPath, dateBaseName);

		var repositoryContext = new evvoLin.Platform.Mobile.Dal.SQLite.RepositoryContext(this, dateBasePath);
		dependencyContainer.Register<IRepositoryContext>(repositoryContext);
		#region Setting Provider

		dependencyContainer.Register<evvoLin.Platform.Mobile.BL.ISettingProvider, SettingProvider>("settings").AsSingleton();

		// The wrapper takes the named concrete provider, and the unnamed registration below then
		// makes it the one other components resolve.
		CachedSettingProvider settingProvider = new CachedSettingProvider(dependencyContainer.Resolve<evvoLin.Platform.Mobile.BL.ISettingProvider>("settings"), dependencyContainer.Resolve<ILog>());
		dependencyContainer.Register<evvoLin.Platform.Mobile.BL.ISettingProvider>(settingProvider);

		#endregion
		dependencyContainer.Register<IDispatcher>(this);
		dependencyContainer.Register<IElementViewProvider>(this);
		dependencyContainer.Register<INavigations>(this);

		IUserContext userContext = dependencyContainer.Resolve<IUserContext>();

		userContext.Role = Role;

		// Inspector switches overwrite the stored loader flags on every start.
		settings = dependencyContainer.Resolve<ISettings>();
		settings.CacheLoader = CacheLoader;
		settings.DatabaseLoader = DatabaseLoader;
		settings.FileLoader = FileLoader;
		settings.Proxy = !string.IsNullOrEmpty(Proxy) ? Proxy :
						 !string.IsNullOrEmpty(settings.Proxy) ? settings.Proxy :
						 DefaultParams.Proxy;
		settings.ServiceLoader = ServiceLoader;
		settings.Tenant = !string.IsNullOrEmpty(Tenant) ? Tenant :
						  !string.IsNullOrEmpty(settings.Tenant) ? settings.Tenant :
						  DefaultParams.Tenant;
		settings.StartInformer = !string.IsNullOrEmpty(StartInformer) ? StartInformer :
								 !string.IsNullOrEmpty(settings.StartInformer) ? settings.StartInformer :
								 DefaultParams.StartInformer;
		settings.ServerUrl = !string.IsNullOrEmpty(ServerUrl) ? ServerUrl :
							 !string.IsNullOrEmpty(settings.ServerUrl) ? settings.ServerUrl :
							 DefaultParams.ServerUrl;
		settings.GZipCompress = this.GZipCompressOverride ? GZipCompress : DefaultParams.GZipCompress;
		settings.LocalWidgetsPath = localWidgetsPath;

		// Resolved for its effect of binding this scene as the view; the instance is not kept
		// here.
		dependencyContainer.Resolve<ScenePresenter>(new NamedParameterOverloads()
			{
				{ "view", this },
				{ "startStopMode", this.StartStopMode }
			});

		#endregion

		controller = dependencyContainer.Resolve<IApplicationController>();

		#region Test run
		// An empty fixture, as when TestMode is off or the Tests folder has no XML files, starts
		// the application normally.
		if (string.IsNullOrEmpty(TestFixture))
		{
			controller.Start(StartStopMode);
		}
		else
		{
			// Exactly one command-line argument replaces the first fixture with the named one and
			// turns on command-line mode.
			if (TestMode && Environment.GetCommandLineArgs().Length == 2)
			{
				CommandLineMode = true;
				TestFixture = Environment.GetCommandLineArgs()[1];
				RunTest(TestFixture);
			}
			else
			{
				RunTest(TestFixture);
			}
		}
		#endregion

		// Коррекция трансформа камеры для отображения PlaceHolder'а
		MainCamera.orthographicSize = size.y * 0.5f;
		Vector2 offset = Vector2.zero;
		if (SystemInfo.graphicsDeviceVersion.StartsWith("Direct3D"))
		{
			// это хакерский способ скорректировать смещение камеры, чтобы выравнять её со смещением тестуры от 
			offset = new Vector2(0.5f, -0.5f);
		}
		MainCamera.transform.position = new Vector3(size.x * 0.5f + offset.x, size.y * 0.5f + offset.y, MainCamera.transform.position.z);

		Skinner.ParseSkins("skins.xml");

		InputMaster.Initialize();
		InputMaster.Instance.AddCamera(gameObject.GetComponentInChildren<Camera>());
		Debug.Log("ScreenAspect: " + this.ScreenAspect);
		Debug.Log("IsWideScreen: " + Assets.Platform.ScreenMaster.IsWideScreen);

		// The tile bundle is optional; when present it is created from the file's bytes, and
		// Update publishes it as TileBundle once the request is done.
		string mapTilesBundlePath = Application.streamingAssetsPath + "/map_tiles.unity3d";
		if (System.IO.File.Exists(mapTilesBundlePath))
		{
			byte[] assetBundleBytes = System.IO.File.ReadAllBytes(mapTilesBundlePath);
			this.mBundleRequest = AssetBundle.CreateFromMemory(assetBundleBytes);
		}

		// Pinch zoom is added only on devices whose model name starts with iPhone.
		if (SystemInfo.deviceModel.StartsWith("iPhone"))
		{
			gameObject.AddComponent<ScreenZoom>().Init();
		}
	}

	/// <summary>
	/// Runs a fixture through the same Load event as any dispatched request, with an empty
	/// parameter list.
	/// </summary>
	private void RunTest(string testFixture)
	{
		this.Start(new Request() { Name = testFixture, Params = new System.Collections.Generic.List<Param>() });
	}

	#region SceneScript

	/// <summary>
	/// Does nothing while InputMaster.Instance is null, so queued actions wait until it is set.
	/// </summary>
	void Update()
	{
		if (InputMaster.Instance != null)
		{
			InputMaster.Instance.Update();

			// Actions run while the lock is held; C# locks are reentrant, so an action that calls
			// InvokeAsync adds to the queue and its new action runs in the same pass.
			lock (locker)
			{
				while (queue.Count > 0)
				{
					var action = queue.Dequeue();
					action();
				}
			}

			// The flag is cleared before the restart, so one logout request causes one relogin.
			if (this.settings.IsLogoutNeeded)
			{
				this.Error("IsLogoutNeeded. Start relogin.");
				this.settings.IsLogoutNeeded = false;
				controller.Start(StartStopMode);
			}

			if (AutoRefreshMode)
			{
				if (controller != null)
				{
					updateTimer -= UnityEngine.Time.deltaTime;
					if (updateTimer <= 0)
					{
						updateTimer = defaultUpdateTimer;
					}
				}
			}

			// Moves the finished bundle to TileBundle once and drops the request so this check
			// stops.
			if (this.mBundleRequest != null && this.mBundleRequest.isDone)
			{
				this.TileBundle = this.mBundleRequest.assetBundle;
				this.mBundleRequest = null;
			}
		}
	}

	/// <summary>
	/// Queues the action for the next Update; actions run in the order they were queued.
	/// </summary>
	public void InvokeAsync(System.Action action)
	{
		lock (locker)
		{
			queue.Enqueue(action);
		}
	}

	/// <summary>
	/// Blocks the caller until Update has run the action; the finally sets the event even when the
	/// action throws, so the caller is released.
	/// </summary>
	public void Invoke(System.Action action)
	{
		ManualResetEvent manualReset = new ManualResetEvent(false);
		manualReset.Reset();
		this.InvokeAsync(() =>
		{
			try
			{
				action();
			}
			finally
			{
				/// Установить сигнал после действия
				manualReset.Set();
			}
		});

		/// Дождаться сработывания сигнала
		manualReset.WaitOne();
	}

	#endregion

	#region ISystemInfo members

	/// <summary>
	/// Unity reports megabytes; the long multiplication gives bytes without int overflow, e.g. 2048
	/// becomes 2147483648.
	/// </summary>
	public long SystemMemorySize
	{
		get
		{
			return 1024L * 1024 * SystemInfo.systemMemorySize;
		}
	}

	public string ScreenAspect
	{
		get
		{
			return mScreenAspect;
		}
	}

	public string DeviceID
	{
		get
		{
			return SystemInfo.deviceUniqueIdentifier;
		}
	}

	public string ScreenResolution
	{
		get
		{
			// Formatted as width x height, e.g. 1280x720.
			return string.Format("{0}x{1}", Assets.Platform.ScreenMaster.Width.ToString(), Assets.Platform.ScreenMaster.Height.ToString());
		}
	}

	#endregion

	#region IElementViewProvider methods

	/// <summary>
	/// Builds a view from a Resources prefab named after the element's type, or an empty GameObject
	/// of that name, then gets or adds the component named type name plus Script. Static controls
	/// reuse a cached object, reactivated, keyed by type name plus ID, e.g. Button with ID ok gives
	/// Buttonok. Any exception is logged and yields null.
	/// </summary>
	public IElementView Create(IElement element)
	{
		try
		{
			string className = element.GetType().Name;
			string elementId = element.GetType().Name + (element as Control != null ? (element as Control).ID : string.Empty);

			bool isStatic = element as Control != null && (element as Control).Static;

			GameObject go = null;
			if (isStatic && cached.TryGetValue(elementId, out go))
			{
				go.SetActive(true);
			}
			// Unity's bool conversion treats a destroyed object as false, so a destroyed cached
			// object is rebuilt and replaces the cache entry.
			if (!go)
			{
				GameObject prefab = Resources.Load(className) as GameObject;
				go = prefab == null ? new GameObject(className) : (GameObject)Instantiate(prefab);
				if (!go)
				{
					return null;
				}

				if (isStatic)
				{
					cached[elementId] = go;
				}
			}

			string typeName = className + "Script";
			// Type.GetType with a bare name finds only namespace-less types in the calling
			// assembly or the core library.
			Component component = (go.GetComponent(typeName) ?? go.AddComponent(Type.GetType(typeName)));

			// view is null when the component is not an ElementView; Init then throws and the
			// catch returns null.
			ElementView view = component as ElementView;
			view.Init(element);
			this.AddElement(view);
			return view;
		}
		catch (Exception error)
		{
			UnityEngine.Debug.LogError(error);
			return null;
		}
	}

	/// <summary>
	/// Forgets every static view and destroys each child of the Cache object, from the last child
	/// back.
	/// </summary>
	public void CleanCache()
	{
		cached.Clear();
		int count = Cache.transform.childCount;
		for (int i = count - 1; i >= 0; --i)
		{
			Destroy(Cache.transform.GetChild(i).gameObject);
		}
	}

	#endregion

	#region IDispatcher methods

	/// <summary>
	/// Passes the request to Load subscribers; with none it is dropped.
	/// </summary>
	public void Start(Request request)
	{
		if (Load != null)
		{
			Load(request);
		}
	}

	#endregion

	#region ILog methods

	public void Info(string message)
	{
		if (this.LogEnabled)
		{
			Debug.Log(message);
		}
	}

	public void Warning(string message)
	{
		Debug.LogWarning(message);
	}

	public void Error(string message)
	{
		Debug.LogError(message);
	}

	public void Lock(string messsage)
	{
	}

	public void Unlock()
	{
	}

	#endregion

	#region ViewBase methods

	/// <summary>
	/// true, чтобы показать.
	/// false, чтобы скрыть.
	/// </summary>
	public bool Progress
	{
		set
		{
			if (blockProgressChanging)
			{
				return;
			}
			if (value)
			{
				if (StandbyScreen.Instance != null)
				{
					StandbyScreen.Instance.Show();
				}
			}
			else
			{
				if (StandbyScreen.Instance != null)
				{
					StandbyScreen.Instance.Hide();
				}
			}
			InputMaster.Instance.InputEnabled = !value;
		}
	}

	public bool Transfer { set { } }

	/// <summary>
	/// true, Если контрол был обновлен.
	/// </summary>
	public bool Refreshed
	{
		set
		{
			// Не используется в unity3d
		}
	}

	/// <summary>
	/// true, Если это первый запрос виджета.
	/// </summary>
	public bool FirstLoad
	{
		set
		{
			// Не используется в unity2d
		}
	}

	#endregion

	/// <summary>
	/// Percent-escapes through Unity's WWW helper.
	/// </summary>
	public string Encode(string url)
	{
		return WWW.EscapeURL(url);
	}

	public void OpenURL(string url)
	{
		// Queued so the Unity call runs during Update on the main thread.
		InvokeAsync(()=> 
		{
            Application.OpenURL(url);
		});
	}

	public void Exit()
	{
		InvokeAsync(()=> 
		{
            Application.Quit();
		});
	}

	/// <summary>
	/// Null, empty and unknown ids all return null.
	/// </summary>
	public evvoLin.Platform.Mobile.Presentation.IElementView GetElementByID(string id)
	{
		if (string.IsNullOrEmpty(id))
		{
			return null;
		}
		if (elements.ContainsKey(id))
			return elements[id];
		return null;
	}

	/// <summary>
	/// Only views whose element is a Control with a non-empty ID are tracked, so anything else is
	/// ignored here and in AddElement.
	/// </summary>
	public void RemoveElement(evvoLin.Platform.Mobile.Presentation.IElementView elementView)
	{
		if (elementView == null)
			return;
		if (!(elementView.Element is Control))
			return;
		if (string.IsNullOrEmpty((elementView.Element as Control).ID))
			return;
		string id = (elementView.Element as Control).ID;
		if (elements.ContainsKey(id))
			elements.Remove(id);
	}

	public void AddElement(evvoLin.Platform.Mobile.Presentation.IElementView elementView)
	{
		if (elementView == null)
			return;
		if (!(elementView.Element is Control))
			return;
		if (string.IsNullOrEmpty((elementView.Element as Control).ID))
			return;
		string id = (elementView.Element as Control).ID;
		// A second view with the same ID replaces the first.
		elements[id] = elementView;
	}

	public void Minimize()
	{
		WindowMinimizerMaximizer.Minimize();
	}

	/// <summary>
	/// Forwards element events to Event subscribers; with none they are dropped.
	/// </summary>
	public void Raise(IElementView sender, evvoLin.Platform.Entity.Event e)
	{
		if (Event != null)
		{
			Event(sender, e);
		}
	}

    #region Fields
    /// <summary>
    /// Set at the start of Start.
    /// </summary>
    public static SceneScript Instance;

	/// <summary>
	/// Загрузчик в фоновом режиме для бандла карты.
	/// </summary>
	private AssetBundleCreateRequest mBundleRequest;

	/// <summary>
	/// Загруженный бандл тайлов карты.
	/// </summary>
	public global::UnityEngine.AssetBundle TileBundle { get; private set; }

	private bool blockProgressChanging;

	/// <summary>
	/// Static control GameObjects keyed by type name plus control ID.
	/// </summary>
	private Dictionary<string, GameObject> cached = new Dictionary<string, GameObject>();
	/// <summary>
	/// Views keyed by control ID for GetElementByID.
	/// </summary>
	private Dictionary<string, evvoLin.Platform.Mobile.Presentation.IElementView> elements = new Dictionary<string, evvoLin.Platform.Mobile.Presentation.IElementView>();

	/// <summary>
	/// Guards queue, which InvokeAsync fills from any thread and Update drains.
	/// </summary>
	private readonly object locker = new object();
	private readonly Queue<System.Action> queue = new Queue<System.Action>();

	/// <summary>
	/// Passed to the presenter and to every controller.Start call.
	/// </summary>
	public bool StartStopMode;

	public bool AutoRefreshMode;

	/// <summary>
	/// Seconds the auto-refresh countdown restarts from.
	/// </summary>
	public float defaultUpdateTimer = 5f;
	private float updateTimer = 5.0f;

	public bool GZipCompressOverride;
	#endregion
}
