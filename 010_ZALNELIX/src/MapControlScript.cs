/*
 * Drives a map view: Awake creates a MapMaster with fixed zoom limits and display area, and this
 * control forwards platform commands to the map items it has registered by ID. After child views
 * are built, OnAfterChildren registers each item and placer again, replays the remembered fact,
 * LPU and level commands, and applies point states from MapStateControlScript. Clicks on items go
 * through MapStateControlScript.FallDownIfPossible and store an action that Update runs only once
 * the camera fly animation is over. Update also handles wheel zoom, the eased fly, a one-time
 * import of region polygons from a task started in Awake, and the route manager. Instance, the
 * polygon and border tables and mMap are set in Awake, so the other members rely on it having run.
 */
using Assets.Platform.Scripts.Animation;
using DaMap;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Presentation;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Color = UnityEngine.Color;

public class MapControlScript : ControlElementView<global::evvoLin.Platform.Entity.MapControl>
{
    /// <summary>
    /// Command names matched in Command; a name not listed here falls to the default branch, which
    /// still forwards it to every registered item.
    /// </summary>
    private const string BackCommand = "back";

    private const string MapFactCommand = "fact";

    private const string LevelCommand = "level";

    private const string ResetLevelCommand = "resetlevel";

    private const string MoveCommand = "move";

    private const string SetLpuCommand = "setLpu";

    private const string SelectCommand = "select";

    private const string SelectAllCommand = "selectall";

    private const string DeselectAllCommand = "deselectall";

    private const string SelectTagCommand = "selectTag";

    private const string DeselectCommand = "deselect";

    /// <summary>
    /// The command named "set" only switches the FastBlur component found among the children.
    /// </summary>
    private const string SetBlurCommand = "set";

    private const string SetColorRangeCommand = "setcolorrange";
    [SerializeField]
    private Camera mCamera;
    /// <summary>
    /// Registered items keyed by IMapItem.ID; every entry carries the three event subscriptions
    /// added by AddMapItem and removed by RemoveMapItem.
    /// </summary>
    private Dictionary<string, IMapItem> mMapItems = new Dictionary<string, IMapItem>();
    private MapRouteManager mRouteManager;
    private MapMaster mMap;
    private List<ILocatable> mLocatableList = new List<ILocatable>();
    /// <summary>
    /// Last fact and LPU received through Command, resent to items rebuilt in OnAfterChildren; the
    /// fact also decides which event the click handlers pick.
    /// </summary>
    private string mMapFact = string.Empty;
    private string mSelectedLpu = string.Empty;

    /// <summary>
    /// Maps a polygon's Ref from the region dump to the code used as key in mPolygons and mBorders;
    /// Update looks up with the indexer, so a Ref not listed here throws.
    /// </summary>
    private static readonly Dictionary<string, string> mOSMRefToCode = new Dictionary<string, string> { { "ЦАО", "0100" }, { "САО", "0200" }, { "СВАО", "0300" }, { "ВАО", "0400" }, { "ЮВАО", "0500" }, { "ЮАО", "0600" }, { "ЮЗАО", "0700" }, { "ЗАО", "0800" }, { "СЗАО", "0900" }, { "ЗелАО", "1000" }, { "НАО", "1100" }, { "ТАО", "1200" } };

    /// <summary>
    /// Action stored by the click handlers, which also turn input off; Update runs it once after
    /// the fly animation is over.
    /// </summary>
    private MapControlScript.DoAfterFlyEventHandler mDoAfterFlyDelegate;
    /// <summary>
    /// Map center read back after the first setup, used as the fly target when the current area is
    /// "city" or "city1".
    /// </summary>
    private MercatorCoord mCityCenter;
    private bool mIsLocateAnimationInProgress;
    /// <summary>
    /// Start and end values of the fly; UpdateAnimation blends between them while mAnimCurrentTime
    /// goes from 0 to mAnimDuration, which Awake sets to 1.
    /// </summary>
    private float mAnimStartZoom;
    private float mAnimEndZoom;
    private MercatorCoord mAnimStartPosition;
    private MercatorCoord mAnimEndPosition;
    private float mAnimCurrentTime;
    private float mAnimDuration;
    /// <summary>
    /// Smooths wheel zoom: Update raises its target from the wheel, and values are written through
    /// ZoomAtCursor around the mouse position.
    /// </summary>
    private AnimatedFloat mUserZoomAnimation;
    /// <summary>
    /// Set by ReInit; the next Update frames the camera on the current area's points and clears it.
    /// </summary>
    private bool mIsLocateCameraNeeded;
    /// <summary>
    /// Flipped by each level command and cleared by resetlevel; when set, items rebuilt in
    /// OnAfterChildren get the level command again.
    /// </summary>
    private bool mIsParamEnabled;
    /// <summary>
    /// Viewport rect of the first camera seen, kept across setups so the non-widescreen viewport y
    /// stays the first one.
    /// </summary>
    private Rect? mRect;
    private static MapControlScript mInstance;
    private static Dictionary<string, DaMap.IMapPolygon> mPolygons;
    private static Dictionary<string, DaMap.IMapBorder> mBorders;
    /// <summary>
    /// Polygon parse started in Awake; Update polls it each frame and consumes its result once.
    /// </summary>
    private static OsmPolygonExtractor.Task mPolygonTask;
    /// <summary>
    /// Guards the one-time center and zoom setup at the end of OnSetupView.
    /// </summary>
    private bool mInitialized;

    public DaMap.MapMaster Map
    {
        get
        {
            return this.mMap;
        }
    }

    public MapStateControlScript MapStateControlScript
    {
        get;
        set;
    }

    public static MapControlScript Instance
    {
        get
        {
            return MapControlScript.mInstance;
        }
    }

    public bool LocateAnimation
    {
        get
        {
            return this.mIsLocateAnimationInProgress;
        }
    }

    /// <summary>
    /// Also toggles the MapMaster's game object, so hiding the control hides the map; relies on
    /// Awake having created mMap.
    /// </summary>
    public override bool Visibility
    {
        set
        {
            this.mMap.gameObject.SetActive(value);
            base.Visibility = value;
        }
    }

    /// <summary>
    /// Dispatches by name; most branches pass the command to every registered item through
    /// CommandToItems, and base.Command runs last for all names except selectall with a missing or
    /// empty value, which returns early.
    /// </summary>
    public override void Command(evvoLin.Platform.Entity.Command command)
    {
        string vAreaCode;
        switch (command.Name)
        {
            case MapControlScript.BackCommand:
                this.MapStateControlScript.GoUpIfPossible();
                break;
            case MapControlScript.MoveCommand:
                vAreaCode = command.Params.First(x => x.Key == "MapAreaID").Value;
                // Relocation is skipped while MapStateControlScript is not assigned.
                if (this.MapStateControlScript != null)
                {
                    this.MapStateControlScript.Relocate(vAreaCode);
                }
                break;
            case MapControlScript.ResetLevelCommand:              
                CommandToItems(command);
                // resetlevel always leaves level display off, while level flips it, so two level
                // commands in a row restore the earlier state.
                mIsParamEnabled = false;
                break;
            case MapControlScript.LevelCommand:
                CommandToItems(command);
                mIsParamEnabled = !mIsParamEnabled;
                break;
            case MapControlScript.MapFactCommand:
                // Remembered so OnAfterChildren can resend it; the values "near" and "provision"
                // change how clicks are handled.
                this.mMapFact = command.Params.FirstOrDefault(x => x.Key == "MapFact").Value;
                CommandToItems(command);
                break;
            case MapControlScript.SetLpuCommand:
                this.mSelectedLpu = command.Params.FirstOrDefault(x => x.Key == "LpuID").Value;
                CommandToItems(command);
                break;
            case MapControlScript.SelectCommand:
            case MapControlScript.DeselectCommand:
                CommandToItems(command);
                break;
            case MapControlScript.SelectTagCommand:
                CommandToItems(command);
                break;
            case MapControlScript.DeselectAllCommand:
                CommandToItems(command);
                break;
            case MapControlScript.SetColorRangeCommand:
                CommandToItems(command);
                break;
            case MapControlScript.SelectAllCommand:                
                // A value such as "3,7" is split into "3" and "7", and each becomes a separate
                // select command with RatingSelectedID set to that code; the selectall command
                // itself is never sent to the items.
                var ratingCodes = command.Params.FirstOrDefault(x => x.Key == "RatingSelected");
                if (ratingCodes == null || String.IsNullOrEmpty(ratingCodes.Value))
                    return;
                    
                string[] codes = ratingCodes.Value.Split(new char[] { ',' });

                foreach(var code in codes)
                {
                    var cmd = new Command() { Name = MapControlScript.SelectCommand, Params = new List<Param>() {new Param {Key = "RatingSelectedID", Value = code}} };
                    CommandToItems(cmd);
                }
                
                break;
            case MapControlScript.SetBlurCommand:
                var blur = command.Params.FirstOrDefault(c => c.Key == "Blur");
                if (blur != null)
                {
                    var blurOn = false;
                    // TryParse leaves blurOn false for any text that is not a boolean, so such a
                    // value turns blur off.
                    Boolean.TryParse(blur.Value, out blurOn);
                    GetComponentInChildren<FastBlur>().SwitchBlur(blurOn);
                }
                break;
            default:             
                CommandToItems(command);
                break;
        }
        base.Command(command);
    }

    /// <summary>
    /// Applies changed states to items at once and leaves camera framing to the next Update.
    /// </summary>
    public void ReInit()
    {
        this.RefreshStates();
        this.mIsLocateCameraNeeded = true;
    }

    /// <summary>
    /// Returns null for an unknown code and until Update has consumed the polygon task; keys are
    /// the codes from mOSMRefToCode.
    /// </summary>
    public DaMap.IMapPolygon GetPolygon(string id)
    {
        DaMap.IMapPolygon iMapPolygon = null;
        MapControlScript.mPolygons.TryGetValue(id, out iMapPolygon);
        return iMapPolygon;
    }

    public DaMap.IMapBorder GetBorder(string id)
    {
        DaMap.IMapBorder iMapBorder = null;
        MapControlScript.mBorders.TryGetValue(id, out iMapBorder);
        return iMapBorder;
    }

    /// <summary>
    /// Елемент коллекции, содержащей IMapItem-елементы.
    /// </summary>
    /// <param name="id">Идентификатор запрашиваемого елемента.</param>
    /// <returns>Елемент коллекции.</returns>
    public IMapItem GetMapItem(string id)
    {
        IMapItem mapObject = null;
        this.mMapItems.TryGetValue(id, out mapObject);
        return mapObject;
    }

    /// <summary>
    /// On every call sizes the child cameras and rebuilds or drops the route manager; the map
    /// center and zoom are set only on the first call.
    /// </summary>
    protected override void OnSetupView(global::evvoLin.Platform.Entity.MapControl element)
    {
        base.transform.localPosition = Vector3.zero;
        Camera[] cameras = base.transform.GetComponentsInChildren<Camera>();
        for (int i = 0; i < cameras.Length; i++)
        {
            Camera camera = cameras[i];
            if (!this.mRect.HasValue)
            {
                this.mRect = camera.rect;
            }
            Vector3 placeHolderSize = ((ElementView)SceneScript.Instance.PlaceHolder).ActualSize;
            float viewportY = Element.IsWideScreen ? 0.2f : this.mRect.Value.y;
            // With an 800 by 600 view in a 1600 by 1200 placeholder the rect gets width 0.5 and
            // height 0.5 + 0.01 = 0.51; x is kept, and y is 0.2 on wide screens, otherwise the
            // saved y.
            camera.rect = new Rect(camera.rect.x, viewportY, this.ActualSize.x / placeHolderSize.x, this.ActualSize.y / placeHolderSize.y + 0.01f);
        }
        Resources.UnloadUnusedAssets();
        if (element.Route != null && element.Route.Count > 0)
        {
            if (this.mRouteManager == null)
            {
                this.mRouteManager = new MapRouteManager(this);
            }
            // InitSpline runs on every setup that has a route, also on a reused manager.
            this.mRouteManager.InitSpline();
        }
        else
        {
            this.mRouteManager = null;
        }
        if (this.mInitialized)
        {
            return;
        }
        // Latitude, longitude and zoom come as invariant-culture strings, so "55.7" parses the
        // same on any locale; the start zoom is 80% of the given level, so 12 gives 9.6.
        this.mMap.CenterWGS84 = new GeoCoord(double.Parse(Element.Latitude, NumberFormatInfo.InvariantInfo), double.Parse(Element.Longitude, NumberFormatInfo.InvariantInfo));
        // Read back in Mercator after setting WGS84, so later flights to the center use the map's
        // own converted value.
        this.mCityCenter = this.mMap.CenterMercator;
        this.mMap.Zoom = float.Parse(Element.ZoomLevel, NumberFormatInfo.InvariantInfo) * 0.8f;
        this.mMap.ShowReflections = Element.ShowReflections;
        this.mInitialized = true;
    }

    protected override void OnBeforeChildren()
    {
        this.Visibility = Element.Visible;
    }

    /// <summary>
    /// Removing before adding drops old subscriptions so none are doubled; each item then gets
    /// fact, LPU and reset, a stored state if MapStateControlScript knows its point, level if
    /// active, and finally SetupForMap places it on the map.
    /// </summary>
    protected override void OnAfterChildren()
    {
        var factCommand = new Command
        {
            Name = MapFactCommand, Params =  new List<Param> { new Param { Key = "MapFact", Value = this.mMapFact } } };
        var setLpuCommand = new Command
        {
            Name = SetLpuCommand,
            Params = new List<Param> { new Param { Key = "LpuID", Value = this.mSelectedLpu } }
        };
        var levelCommand = new Command { Name = MapControlScript.LevelCommand };             
        var resetLevelCommand = new Command { Name = ResetLevelCommand };

        foreach (IElementView current in base.Children)
        {
            MapItemControlScript mapItemControlScript = current as MapItemControlScript;
            if (mapItemControlScript != null)
            {
                IMapItem mapItem = mapItemControlScript.MapItem;
                this.RemoveMapItem(mapItem.ID);
                this.AddMapItem(mapItem);
                mapItem.Command(factCommand);                
                mapItem.Command(setLpuCommand);
                // Reset always comes before the optional level command, so an item ends with level
                // display only when mIsParamEnabled is set.
                mapItem.Command(resetLevelCommand);

                if (this.MapStateControlScript != null)
                {
                    MapPoint mapPoint = this.MapStateControlScript.FindMapPointById(mapItemControlScript.ID);
                    if (mapPoint != null)
                    {
                        mapItem.SetState(mapPoint.State);
                    }
                }

                if (mIsParamEnabled)
                {
                    mapItem.Command(levelCommand);
                }
                mapItem.SetupForMap();
            }
            
            MapPlacerControlScript mapPlacerControlScript = current as MapPlacerControlScript;
            if (mapPlacerControlScript != null)
            {
                this.RemoveMapItem(mapPlacerControlScript.ID);
                this.AddMapItem(mapPlacerControlScript);                
                mapPlacerControlScript.Command(factCommand);                
                mapPlacerControlScript.Command(setLpuCommand);
                mapPlacerControlScript.Command(resetLevelCommand);

                if (this.MapStateControlScript != null)
                {
                    MapPoint pointById = this.MapStateControlScript.FindMapPointById(mapPlacerControlScript.ID);
                    if (pointById != null)
                    {
                        mapPlacerControlScript.SetState(pointById.State);
                    }
                }

                if (mIsParamEnabled)
                {
                    mapPlacerControlScript.Command(levelCommand);
                }
                mapPlacerControlScript.SetupForMap();
            }
        }

        // ProcessLpuTitles runs after the next map update, when markers have positions;
        // OnAfterMapUpdate detaches itself so it runs once per call here.
        this.mMap.AfterUpdate += new Action(this.OnAfterMapUpdate);
    }

    /// <summary>
    /// Creates the MapMaster with fixed layers, zoom limits and a latitude and longitude box,
    /// registers this camera and its drag handlers with InputMaster, and starts the polygon task
    /// that Update polls.
    /// </summary>
    private void Awake()
    {
        MapControlScript.mInstance = this;
        mPolygonTask = OsmPolygonExtractor.ExtractFromStringAsync(Resources.Load<TextAsset>("osm_regions_dump.xml").text);
        MapControlScript.mPolygons = new Dictionary<string, DaMap.IMapPolygon>();
        MapControlScript.mBorders = new Dictionary<string, DaMap.IMapBorder>();
        this.mCamera.transparencySortMode = TransparencySortMode.Orthographic;
        this.mMap = base.gameObject.AddComponent<DaMap.MapMaster>();
        this.mMap.Camera = this.mCamera;
        this.mMap.VisibleTiles = 3.8;
        this.mMap.CameraHeight = 20f;
        this.mMap.PrimaryLayer = 12;
        this.mMap.SecondaryLayer = 30;
        this.mMap.DisplayArea.MinimumLatitude = 55.075480999999996;
        this.mMap.DisplayArea.MaximumLatitude = 56.225799999999999;
        this.mMap.DisplayArea.MinimumLongitude = 36.473316;
        this.mMap.DisplayArea.MaximumLongitude = 38.494799999999998;
        this.mMap.MinimumZoom = 9.7f;
        this.mMap.MaximumZoom = 13.99f;
        InputMaster.Instance.Cameras.Add(this.mCamera);
        InputMaster.Instance.AddPointDragCameraEventHandler(this.mCamera, new InputMaster.PointDragCameraEventHandler(this.OnPointDragCamera));
        InputMaster.Instance.AddDoublePointDragCameraEventHandler(this.mCamera, new InputMaster.DoublePointDragCameraEventHandler(this.OnDoublePointDragCamera));
        this.mAnimDuration = 1f;
        // The getter and setter let the animation read the current zoom and write new values by
        // zooming at the mouse position.
        this.mUserZoomAnimation = new AnimatedFloat(() => this.mMap.Zoom, v => this.mMap.ZoomAtCursor(v, Input.mousePosition));
        this.mUserZoomAnimation.TargetAnimationTime = 0.1f;
    }

    /// <summary>
    /// Undoes the three InputMaster registrations made for the camera in Awake.
    /// </summary>
    private void OnDestroy()
    {
        InputMaster.Instance.RemovePointDragCameraHandler(this.mCamera);
        InputMaster.Instance.RemoveDoublePointDragCameraHandler(this.mCamera);
        InputMaster.Instance.RemoveCamera(this.mCamera);
    }

    /// <summary>
    /// A duplicate ID is ignored, so each ID is subscribed at most once and the first registered
    /// instance stays.
    /// </summary>
    private void AddMapItem(IMapItem mapItem)
    {
        if (this.mMapItems.ContainsKey(mapItem.ID))
        {
            return;
        }
        this.mMapItems.Add(mapItem.ID, mapItem);
        mapItem.MapItemDestroyed += new MapItemDestroyedHandler(this.OnMapItemDestroyed);
        mapItem.ItemClicked += new Action<string>(this.OnMapItemClicked);
        mapItem.BarClicked += new Action<string>(this.OnMapItemBarClicked);
    }

    /// <summary>
    /// Removing with new delegate instances works because delegate removal matches by target and
    /// method.
    /// </summary>
    private void RemoveMapItem(string itemId)
    {
        IMapItem mapObject;
        if (!this.mMapItems.TryGetValue(itemId, out mapObject))
        {
            return;
        }
        mapObject.MapItemDestroyed -= new MapItemDestroyedHandler(this.OnMapItemDestroyed);
        mapObject.ItemClicked -= new Action<string>(this.OnMapItemClicked);
        mapObject.BarClicked -= new Action<string>(this.OnMapItemBarClicked);
        this.mMapItems.Remove(mapObject.ID);
    }

    /// <summary>
    /// The dictionary is enumerated, so an item must not add or remove map items while handling the
    /// command.
    /// </summary>
    private void CommandToItems(evvoLin.Platform.Entity.Command command)
    {
        foreach (KeyValuePair<string, IMapItem> current in this.mMapItems)
        {
            current.Value.Command(command);
        }
    }

    /// <summary>
    /// Needs MapStateControlScript; changed points whose key has no registered item are skipped.
    /// </summary>
    private void RefreshStates()
    {
        foreach (var mapPoint in MapStateControlScript.GetStatesChanging())
        {
            IMapItem mapItem;
            this.mMapItems.TryGetValue(mapPoint.Key, out mapItem);
            if (mapItem != null)
            {
                mapItem.SetState(mapPoint.Value.State);
            }
        }
    }

    /// <summary>
    /// Checks each pair of items once, e.g. 10 pairs for 5 items; targets no farther apart than 1.5
    /// times the map scale at zoom 13 overlap, and IntersectionFound is called on the one with the
    /// larger z, or on the later item when z is equal, passing the other.
    /// </summary>
    private void ProcessLpuTitles()
    {
        float overlapDistance = 1.5f * this.mMap.GetScaleForZoom(13f);
        List<IMapItem> list = this.mMapItems.Values.ToList<IMapItem>();
        for (int i = 0; i < list.Count - 1; i++)
        {
            GameObject targetGameObject = list[i].GetTargetGameObject();
            if (!(targetGameObject == null))
            {
                Vector3 position = targetGameObject.transform.position;
                for (int j = i + 1; j < list.Count; j++)
                {
                    GameObject targetGameObject2 = list[j].GetTargetGameObject();
                    if (!(targetGameObject2 == null))
                    {
                        Vector3 position2 = targetGameObject2.transform.position;
                        if (Vector3.Distance(position, position2) <= overlapDistance)
                        {
                            if (position.z > position2.z)
                            {
                                list[i].IntersectionFound(list[j]);
                            }
                            else
                            {
                                list[j].IntersectionFound(list[i]);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Fits the view to the targets, replaces it with the stored city center and configured zoom in
    /// the city areas, and starts the fly only when start and end differ; an empty list does
    /// nothing.
    /// </summary>
    private void LocateCameraTo(IEnumerable<ILocatable> targetObjects)
    {
        if (!targetObjects.Any<ILocatable>())
            return;
        this.mAnimEndZoom = Mathf.Min(this.mAnimEndZoom, float.Parse(Element.ZoomLevel, CultureInfo.InvariantCulture.NumberFormat));
        this.mMap.FindViewParameters(targetObjects, out this.mAnimEndZoom, out this.mAnimEndPosition);
        this.mAnimStartZoom = this.mMap.Zoom;
        this.mAnimStartPosition = this.mMap.CenterMercator;

        var areaID = this.MapStateControlScript.CurrentMapArea.ID;
        if (areaID == "city1" || areaID == "city")
        {
            this.mAnimEndPosition = this.mCityCenter;
            this.mAnimEndZoom = float.Parse(Element.ZoomLevel, System.Globalization.CultureInfo.InvariantCulture.NumberFormat);
        }


        // Exact equality means the camera is already there, so no fly starts and a pending
        // after-fly action runs on the next Update.
        if (this.mAnimStartZoom == this.mAnimEndZoom && this.mAnimStartPosition == this.mAnimEndPosition)
            return;
        // Resetting the time restarts the fly from the current zoom and center even if one was
        // running.
        this.mAnimCurrentTime = 0.0f;
        this.mIsLocateAnimationInProgress = true;
    }

    private void OnMapItemDestroyed(IMapItem item)
    {
        this.RemoveMapItem(item.ID);
    }

    /// <summary>
    /// FallDownIfPossible is called for any registered item; only the "provision" fact yields a bar
    /// event, and only an event with at least one param is raised, after the fly ends.
    /// </summary>
    private void OnMapItemBarClicked(string id)
    {
        IMapItem mapObject = null;
        if (!this.mMapItems.TryGetValue(id, out mapObject))
            return;
        MapPoint mapPoint = this.MapStateControlScript.FallDownIfPossible(mapObject);
        evvoLin.Platform.Entity.Event selectEvent = mapPoint != null ? (this.mMapFact == "provision" ? mapPoint.MapPointBarHandleClick.FirstOrDefault<evvoLin.Platform.Entity.Event>() : null) : null;
        if (mapPoint == null || selectEvent == null || selectEvent.Params.Count == 0)
            return;
        InputMaster.Instance.InputEnabled = false;
        this.mDoAfterFlyDelegate = () =>
       {
            InputMaster.Instance.InputEnabled = true;
            mapObject.Raise(selectEvent);
       };
    }

    private void OnMapItemClicked(string id)
    {
        IMapItem mapObject = null;
        if (!this.mMapItems.TryGetValue(id, out mapObject))
            return;

        MapPoint mapPoint = this.MapStateControlScript.FallDownIfPossible(mapObject);
        evvoLin.Platform.Entity.Event selectEvent;
        
        if (mapPoint != null)
        {
            // With LPU A selected and fact "near", clicking A uses its select event, and clicking
            // B uses its near event, falling back to select when B has none.
            bool isNear = (mMapFact == "near" && this.mSelectedLpu != mapPoint.ControlID);

            selectEvent = isNear ?
                                mapPoint.MapPointHandleNear.FirstOrDefault() ?? mapPoint.MapPointHandleSelect.FirstOrDefault()
                                : mapPoint.MapPointHandleSelect.FirstOrDefault();
        }
        else
        {
            selectEvent = null; 
        }

        if (mapPoint == null || selectEvent == null || selectEvent.Params.Count == 0)
            return;
        // Input stays off until Update runs the action, which turns input back on before raising
        // the event on the item.
        InputMaster.Instance.InputEnabled = false;
        this.mDoAfterFlyDelegate = () =>
       {
            InputMaster.Instance.InputEnabled = true;
            mapObject.Raise(selectEvent);
       };
    }

    /// <summary>
    /// Pans by the ground-plane offset between the current and previous pointer positions; the
    /// center moves opposite to that offset, converted to meters, so the map follows the pointer.
    /// </summary>
    private void OnPointDragCamera(Camera sCamera, InputMaster.PointerDragArgs args)
    {
        if (!(sCamera != null))
            return;
        MercatorCoord centerMercator = this.mMap.CenterMercator;
        Ray ray1 = sCamera.ScreenPointToRay(args.ScreenPosition);
        Ray ray2 = sCamera.ScreenPointToRay(args.ScreenPosition - args.ScreenPositionDelta);
        Vector3 groundPoint = GeometryHelper.PlaneIntersect(this.mCamera, ray1);
        Vector3 previousGroundPoint = GeometryHelper.PlaneIntersect(this.mCamera, ray2);
        Vector3 dragDelta = groundPoint - previousGroundPoint;
        this.mMap.CenterMercator = new MercatorCoord(centerMercator.X - this.mMap.UnitsToMeters(dragDelta.x), centerMercator.Y - this.mMap.UnitsToMeters(dragDelta.z));
    }

    private void OnDoublePointDragCamera(Camera cam, InputMaster.DoublePointerDragArgs args)
    {
        // Two-finger drags go straight to the map's pinch zoom with both positions and deltas.
        this.mMap.ZoomFromFingers(args.ScreenPosition1, args.ScreenPosition2, args.ScreenPositionDelta1, args.ScreenPositionDelta2);
    }

    private void OnAfterMapUpdate()
    {
        this.ProcessLpuTitles();
        this.mMap.AfterUpdate -= new Action(this.OnAfterMapUpdate);
    }

    /// <summary>
    /// Each frame, in this order: camera framing or wheel smoothing, wheel input, the fly or the
    /// after-fly action, the one-time polygon import, and the route update.
    /// </summary>
    private void Update()
    {
        if (this.mIsLocateCameraNeeded)
        {
            this.mLocatableList.Clear();
            // Active points are preferred; enabled points are used only when no active point gave
            // a locatable.
            this.FillLocatableList(MapPointState.Active);
            if (this.mLocatableList.Count == 0)
            {
                this.FillLocatableList(MapPointState.Enable);
            }
            this.LocateCameraTo(this.mLocatableList);
            this.mIsLocateCameraNeeded = false;
        }
        else
        {
            this.mUserZoomAnimation.Update();
        }
        if (this.mCamera.pixelRect.Contains(Input.mousePosition))
        {
            float axis = Input.GetAxis("Mouse ScrollWheel");
            if (axis != 0f)
            {
                // Only while the pointer is over this camera; the target moves by 1.5 times the
                // axis value, so 0.1 adds 0.15 to the zoom target.
                this.mUserZoomAnimation.TargetValue += axis * 1.5f;
            }
        }
        if (this.mIsLocateAnimationInProgress)
        {
            // A frame of 0.2 s or more leaves the time unchanged, so a stall does not jump the
            // camera; the fly goes on next frame.
            if (Time.deltaTime < 0.2f)
            {
                this.mAnimCurrentTime += Time.deltaTime;
                if (this.mAnimCurrentTime >= this.mAnimDuration)
                {
                    // Ending with exactly 1 puts the camera on the end values before the flag
                    // clears.
                    this.UpdateAnimation(1f);
                    this.mIsLocateAnimationInProgress = false;
                }
                else
                {
                    this.UpdateAnimation(this.mAnimCurrentTime / this.mAnimDuration);
                }
            }
        }
        else if (this.mDoAfterFlyDelegate != null)
        {
            // Cleared after running so the action fires once.
            this.mDoAfterFlyDelegate();
            this.mDoAfterFlyDelegate = null;
        }
        if (mPolygonTask != null && mPolygonTask.IsCompleted)
        {
            // The finally clears the task even when a lookup or an Add throws, so the result is
            // never processed twice.
            try
            {
                foreach (PolygonDescription polygonDescription in mPolygonTask.Result)
                {
                    string vAreaCode = mOSMRefToCode[polygonDescription.Ref];

                    IMapPolygon mapPolygon = this.mMap.AddPolygon(polygonDescription);
                    // Polygons are filled with the map's background tint; borders get a fixed
                    // colour and width 3.
                    mapPolygon.Colour = this.Map.BackgroundTint;
                    IMapBorder mapBorder = this.mMap.AddBorder(polygonDescription);
                    mapBorder.Colour = new Color(0.4f, 0.498039216f, 0.584313750f);
                    mapBorder.Width = 3f;
                    MapControlScript.mPolygons.Add(vAreaCode, mapPolygon);
                    MapControlScript.mBorders.Add(vAreaCode, mapBorder);
                }
            }
            finally
            {
                mPolygonTask = null;
            }
        }
        if (this.mRouteManager == null)
            return;
        this.mRouteManager.Update(Time.deltaTime);
    }

    /// <summary>
    /// Appends without clearing, so Update clears the list first; points without a registered item
    /// are skipped, and items without a locatable only log a warning.
    /// </summary>
    private void FillLocatableList(MapPointState stateToSearch)
    {
        int index = 0;
        for (int count = this.MapStateControlScript.CurrentMapArea.MapPoint.Count; index < count; ++index)
        {
            MapPoint mapPoint = this.MapStateControlScript.CurrentMapArea.MapPoint[index];
            if (mapPoint.State == stateToSearch && this.mMapItems.ContainsKey(mapPoint.ControlID))
            {
                ILocatable iLocatable = this.mMapItems[mapPoint.ControlID].Locatable;
                if (iLocatable != null)
                    this.mLocatableList.Add(iLocatable);
                else
                    Debug.LogWarning(ExtensionHelpers.WithArgs("Locatable is null for {0}", mapPoint.ControlID));
            }
        }
    }

    /// <summary>
    /// Cosine easing: 0.25 becomes (1 - cos(π/4)) / 2 ≈ 0.146 and 0.5 stays 0.5, so the fly starts
    /// and ends slowly; center and zoom share the eased t.
    /// </summary>
    private void UpdateAnimation(float t)
    {
        t = (float)(1.0 - Mathf.Cos(t * 3.141593f)) * 0.5f;
        MercatorCoord a = MercatorCoord.Lerp(this.mAnimStartPosition, this.mAnimEndPosition, t);
        float zoom = Mathf.Lerp(this.mAnimStartZoom, this.mAnimEndZoom, t);
        this.mMap.CenterMercator = a;
        this.mMap.Zoom = zoom;
    }

    /// <summary>
    /// Shape of the after-fly action: no arguments and no result.
    /// </summary>
    private delegate void DoAfterFlyEventHandler();
}
