/*
 * Holds the map view state as a Unity component: center in Mercator meters, zoom, and the camera's
 * tilt, azimuth and height. Each LateUpdate it clamps that state, orbits the camera around the map
 * origin, and lets the tile, polygon, marker, border and reflection managers refresh. It then
 * renders the secondary layer into a tint texture. The managers are built in Awake with a
 * reference back to this object and read center, zoom and unit conversions from it. Conversions
 * rely on the metrics that UpdateMetrics fills in, which happens only when Zoom or VisibleTiles
 * changes while Camera is assigned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DaMap
{
    public class MapMaster : MonoBehaviour
    {
        private TileManager     mTileManager;
        private PolygonManager  mPolygonManager;
        private MarkerManager   mMarkerManager;
        private BorderManager   mBorderManager;
        private ReflectionManager mReflectionManager;

        /// <summary>
        /// mMainLayer is the only layer the camera culls to after each frame's tint pass; mRttLayer
        /// holds polygons and borders, which are drawn only into mTintTexture.
        /// </summary>
        private int             mMainLayer;
        private int             mRttLayer;

        private MercatorCoord   mCenter;
        /// <summary>
        /// mHeightUnits and mWidthUnits are the view extents, in scene units, at distance
        /// CameraHeight from the camera, as set by UpdateMetrics.
        /// </summary>
        private double          mHeightUnits;
        private double          mWidthUnits;
        /// <summary>
        /// Number of tiles that fit in the view height; it sets the scale between scene units and
        /// Mercator meters.
        /// </summary>
        private double          mNumberOfTiles;
        private double          mUnitsPerTile;
        private double          mMetersPerUnit;
        /// <summary>
        /// Same ratio as mMetersPerUnit, but using the integer level CurrentLevel instead of the
        /// fractional zoom.
        /// </summary>
        private double          mMetersPerUnitAtCurrentLevel;
        private bool            mShowReflections;

        private float           mZoom                   = 1f;
        private float           mMinimumZoom            = 1f;
        private float           mMaximumZoom            = 18f;
        private float           mAngle                  = 90f;

        private RenderTexture   mTintTexture            = null;
        private GameObject      mTilesRoot              = null;
        private GameObject      mPolygonsRoot           = null;
        private GameObject      mMarkersRoot            = null;
        private GameObject      mBordersRoot            = null;
        private BoxCollider     mBackBox                = null;

        private GeoRegion       mDisplayArea            = null;
        private Vector3[]       mIntersections          = null;

        public event Action     AfterUpdate;

        public Camera           Camera                  { get; set; }
        public float            CameraHeight            { get; set; }
        public float            CameraAngle             
        { 
            get { 
                return mAngle; 
            } 
            set { 
                mAngle = value; 
            }
        }
        public float            CameraAzimuth           { get; set; }
        public GeoCoord         CenterWGS84
        {
            get
            {
                return GeoHelper.ToWGS84(mCenter);
            }
            set
            {
                CenterMercator = GeoHelper.ToMercator(value);
            }
        }
        public MercatorCoord    CenterMercator
        {
            get
            {
                return mCenter;
            }
            set
            {
                mCenter = value;
            }
        }
        public float            Zoom
        {
            get
            {
                return mZoom;
            }
            set
            {
                float oldZoom = mZoom;
                // The clamp runs before the change test, so setting 20 with a maximum of 18 stores
                // 18 and recomputes only if the zoom was not already 18.
                mZoom = Mathf.Clamp(value, mMinimumZoom, mMaximumZoom);
                if (mZoom != oldZoom) {
                    UpdateMetrics();
                }
            }
        }
        public float            MinimumZoom { 
            get {
                return mMinimumZoom;
            }
            set {
                // A value not strictly below the maximum is ignored silently; raising the minimum
                // above the current zoom drags the zoom up through the Zoom setter so metrics are
                // recomputed.
                if (value < mMaximumZoom) {
                    mMinimumZoom = value;
                    if (mZoom < mMinimumZoom) {
                        Zoom = value;
                    }
                }
            }
        }
        public float            MaximumZoom {
            get {
                return mMaximumZoom;
            }
            set {
                // Mirror of MinimumZoom: only a value strictly above the minimum is taken, and a
                // current zoom above it is pulled down.
                if (value > mMinimumZoom) {
                    mMaximumZoom = value;
                    if (mZoom > mMaximumZoom) {
                        Zoom = value;
                    }
                }
            }
        }
        /// <summary>
        /// Floors the fractional zoom, so 12.7 gives level 12.
        /// </summary>
        public int              CurrentLevel { get { return Mathf.FloorToInt(mZoom); } }
        public double           VisibleTiles { get { return mNumberOfTiles; } set { mNumberOfTiles = value; UpdateMetrics(); } }
        public double           UnitsPerTile { get { return mUnitsPerTile; } }
        public double           MetersPerUnit { get { return mMetersPerUnit;  } }
        public double           MetersPerUnitAtCurrentLevel { get { return mMetersPerUnitAtCurrentLevel; } }
        public bool             ShowReflections 
        { 
            get
            {
                return mShowReflections;
            }
            set
            {
                mShowReflections = value;
                // Needs Awake to have created the managers, since both are called directly.
                mTileManager.RefreshShaders();
                mReflectionManager.SetActive(value);
            }
        }
        public GameObject       TilesRoot { get { return mTilesRoot; } }
        public GameObject       PolygonsRoot { get { return mPolygonsRoot; } }
        public GameObject       MarkersRoot { get { return mMarkersRoot; } }
        public GameObject       BordersRoot { get { return mBordersRoot; } }
        public int              PrimaryLayer 
        { 
            get
            {
                return mMainLayer;
            }
            set
            {
                mMainLayer = value;
                gameObject.layer = value;
                // Only the map object, tiles and markers move here; polygons and borders stay on
                // the secondary layer used for the tint pass.
                mTilesRoot.MoveToLayer(value);
                mMarkersRoot.MoveToLayer(value);
            }
        }
        public int              SecondaryLayer 
        { 
            get 
            { 
                return mRttLayer; 
            }
            set
            {
                mRttLayer = value;
                mPolygonsRoot.MoveToLayer(value);
                mBordersRoot.MoveToLayer(value);
            }
        }
        public Color            BackgroundTint  { get; set; }
        public RenderTexture    TintTexture { get { return mTintTexture; } }
        public RenderTexture    ReflectionTexture { get { return mReflectionManager.ReflectionTexture; } }
        public GeoRegion        DisplayArea { get { return mDisplayArea; } }
        public Vector3[]        Intersections { get { return mIntersections; } }

        public IMapMarker AddMarker(GeoCoord coord, GameObject obj)
        {
            // Converts WGS84 to Mercator first; the marker is stored by its Mercator origin.
            return mMarkerManager.Add(GeoHelper.ToMercator(coord), obj);
        }
        public IMapMarker AddMarker(MercatorCoord coord, GameObject obj)
        {
            return mMarkerManager.Add(coord, obj);
        }
        public IMapPolygon AddPolygon(PolygonDescription desc)
        {
            return mPolygonManager.Add(desc);
        }
        public IMapBorder AddBorder(BorderDescription desc)
        {
            return mBorderManager.Add(desc);
        }
        public IMapLine AddLine(GeoCoord from, GeoCoord to)
        {
            return mBorderManager.Add(GeoHelper.ToMercator(from), GeoHelper.ToMercator(to));
        }
        public IMapLine AddLine(MercatorCoord from, MercatorCoord to)
        {
            return mBorderManager.Add(from, to);
        }

        public void Remove(IMapMarker marker)
        {
            mMarkerManager.Remove(marker);
        }
        public void Remove(IMapPolygon polygon)
        {
            mPolygonManager.Remove(polygon);
        }
        public void Remove(IMapBorder border)
        {
            mBorderManager.Remove(border);
        }
        public void Remove(IMapLine line)
        {
            mBorderManager.Remove(line);
        }

        public void FindViewParameters(MercatorMinMax bounds, out float zoom, out MercatorCoord center)
        {
            // Explicit bounds get no margin, while single items and collections below get a margin
            // of 0.15 of their largest dimension.
            GetValuesFromBounds(bounds, out zoom, out center, 0.0);
        }
        public void FindViewParameters(ILocatable item, out float zoom, out MercatorCoord center)
        {
            GetValuesFromBounds(GetBounds(item), out zoom, out center, 0.15);
        }
        public void FindViewParameters(IEnumerable<ILocatable> items, out float zoom, out MercatorCoord center)
        {
            // First throws on an empty sequence. The sequence is enumerated twice, once here and
            // once through Skip.
            MercatorMinMax bounds = GetBounds(items.First());

            foreach (ILocatable item in items.Skip(1)) {
                bounds.Encapsulate(GetBounds(item));
            }

            GetValuesFromBounds(bounds, out zoom, out center, 0.15);
        }

        public void ZoomAtCursor(float newZoom, Vector3 mousePosition)
        {
            // The ray's hit on the ground plane serves as the cursor's offset from the map center
            // in scene units, with x along Mercator X and z along Mercator Y.
            Ray ray                                 = Camera.ScreenPointToRay(mousePosition);
            Vector3 cameraIntersect                 = Camera.PlaneIntersect(ray);
            // Must be computed before Zoom changes, because UnitsToMeters uses the current
            // mMetersPerUnit.
            MercatorCoord oldPos                    = new MercatorCoord(
                                                        mCenter.X + UnitsToMeters(cameraIntersect.x), 
                                                        mCenter.Y + UnitsToMeters(cameraIntersect.z)
                                                      );

            // Setting Zoom refreshes mMetersPerUnit. The same unit offset then spans fewer or more
            // meters, and the center shifts to compensate. For example, a hit at x = 2 with meters
            // per unit going from 100 to 50 moves the center 200 - 100 = 100 m along X, so the
            // point under the cursor stays put.
            Zoom                                    = newZoom;
            CenterMercator
                                                    = new MercatorCoord(
                                                        oldPos.X - UnitsToMeters(cameraIntersect.x),
                                                        oldPos.Y - UnitsToMeters(cameraIntersect.z)
                                                        );
        }

        /// <summary>
        /// Pinch zoom. The zoom changes by log2 of the ratio of the finger gaps on the ground
        /// plane, and the first finger's old ground point is kept under its new screen position.
        /// </summary>
        public void ZoomFromFingers(Vector3 position1, Vector3 position2, Vector3 delta1, Vector3 delta2)
        {
            Vector3 oldScreen1                      = position1 - delta1;
            Vector3 oldScreen2                      = position2 - delta2;
            Vector3 oldGround1                      = Camera.PlaneIntersect(Camera.ScreenPointToRay(oldScreen1));
            Vector3 oldGround2                      = Camera.PlaneIntersect(Camera.ScreenPointToRay(oldScreen2));
            Vector3 newGround1                      = Camera.PlaneIntersect(Camera.ScreenPointToRay(position1));
            Vector3 newGround2                      = Camera.PlaneIntersect(Camera.ScreenPointToRay(position2));

            // Gaps are measured on the ground plane in scene units, so camera tilt is included.
            float    oldDist                        = (oldGround2 - oldGround1).magnitude;
            float    newDist                        = (newGround2 - newGround1).magnitude;
            
            MercatorCoord oldPos                    = new MercatorCoord(
                                                        mCenter.X + UnitsToMeters(oldGround1.x),
                                                        mCenter.Y + UnitsToMeters(oldGround1.z)
                                                      );
            
            // A ground gap growing from 4 to 8 units gives log2(0.5) = -1, so the zoom rises by
            // one. A zero new gap gives an infinite log and the zoom clamps to the minimum; a zero
            // old gap clamps it to the maximum.
            Zoom                                    = mZoom - Mathf.Log(oldDist / newDist, 2f);
            // Uses the new screen position of the first finger with the refreshed scale, so the
            // map also pans with that finger.
            CenterMercator
                                                    = new MercatorCoord(
                                                        oldPos.X - UnitsToMeters(newGround1.x),
                                                        oldPos.Y - UnitsToMeters(newGround1.z)
                                                      );
        }

        public float MetersToUnits(double meters)
        {
            // Inverse of UnitsToMeters; both use the scale at the fractional zoom, not at
            // CurrentLevel.
            return (float)(meters / mMetersPerUnit);
        }
        public double UnitsToMeters(float units)
        {
            return units * mMetersPerUnit;
        }
        public float GetScaleForZoom(float referenceZoom)
        {
            // Doubles per zoom step above the reference: zoom 14 against reference 12 gives 4, and
            // zoom 11 gives 0.5.
            return Mathf.Pow(2f, mZoom - referenceZoom);
        }

        private void Awake()
        {
            // Written to the field directly, so no metrics are computed here; Camera may not be
            // assigned yet.
            mNumberOfTiles = 8;

            CameraHeight = 50f;
            // Sized to the screen at creation time with a 24-bit depth buffer. An antiAliasing
            // quality setting of 0 becomes 1, the lowest sample count a RenderTexture accepts.
            mTintTexture = new RenderTexture(Screen.width, Screen.height, 24);
            mTintTexture.antiAliasing = QualitySettings.antiAliasing > 0 ? QualitySettings.antiAliasing : 1;

            mTilesRoot = new GameObject("[Tiles]");
            mPolygonsRoot = new GameObject("[Polygons]");
            mMarkersRoot = new GameObject("[Markers]");
            mBordersRoot = new GameObject("[Borders]");

            mTilesRoot.SetParent(transform, true);
            mPolygonsRoot.SetParent(transform, true);
            mMarkersRoot.SetParent(transform, true);
            mBordersRoot.SetParent(transform, true);
            
            // Layer 31 is the default render-to-texture layer until SecondaryLayer is set.
            mRttLayer = 31;
            mPolygonsRoot.layer = 31;
            mBordersRoot.layer = 31;
            
            mTileManager = new TileManager(this);
            mPolygonManager = new PolygonManager(this);
            mMarkerManager = new MarkerManager(this);
            mBorderManager = new BorderManager(this);
            mReflectionManager = new ReflectionManager(this);
            
            // Black with alpha 190/255 is the background colour of the tint pass, so unpolygoned
            // areas come out as a partly transparent dark tint.
            BackgroundTint = new Color(0f, 0f, 0f, 190f/255f);
            // An invisible box on the map object catches clicks on empty ground; LateUpdate
            // resizes it each frame.
            mBackBox = gameObject.AddComponent<BoxCollider>();
            InputMaster.Instance.AddPointClickEventHandler(mBackBox, OnBackClicked);

            // The latitude limits of ±85 stay just inside the poles, which Mercator cannot reach.
            mDisplayArea = new GeoRegion { MinimumLatitude = -85, MaximumLatitude = 85, MinimumLongitude = -180, MaximumLongitude = 180 };
        }

        private void LateUpdate()
        {
            // Uses the camera's pose from before this frame's rotation and position are applied
            // below.
            mIntersections  = Camera.FindIntersections();
            
            // Angle and center are coerced before the camera is placed and the managers update, so
            // everything this frame sees the clamped values.
            CoerceCameraAngle();
            CoerceCenterToDisplayArea();

            Quaternion rotation                     = Quaternion.Euler(mAngle, CameraAzimuth, 0f);
            Camera.transform.localRotation          = rotation;
            // Places the camera CameraHeight units back along its view direction, so it always
            // looks at the map object's origin; an angle of 90 looks straight down.
            Camera.transform.localPosition          = rotation * Vector3.back * CameraHeight;

            mTileManager.Update();
            mPolygonManager.Update();
            mMarkerManager.Update();
            mBorderManager.Update();
            mReflectionManager.Update();

            // render to texture with polygons only with solid backcolor and no culling mask on non polygon meshes
            Color oldBackgroundColor                = Camera.backgroundColor;
            Rect oldRect                            = Camera.rect;
            Camera.rect                             = new Rect(0f, 0f, 1f, 1f);
            Camera.backgroundColor                  = BackgroundTint;
            Camera.cullingMask                      = 1 << mRttLayer;
            Camera.targetTexture                    = mTintTexture;
            // Keeps the tint image framed like the main view. A 1920×1080 texture with a viewport
            // half the screen wide gives 1920×0.5/1080 ≈ 0.89.
            Camera.aspect                           = (mTintTexture.width * oldRect.width) / mTintTexture.height / oldRect.height;
            Camera.Render();
            Camera.targetTexture                    = null;
            // The mask is set to the main layer alone rather than restored to its previous value.
            Camera.cullingMask                      = 1 << mMainLayer;
            Camera.backgroundColor                  = oldBackgroundColor;
            Camera.rect                             = oldRect;
            Camera.ResetAspect();

            // A default Bounds starts as a zero-size box at the origin, so the box always includes
            // the map center as well as the intersection points.
            Bounds bb                               = new Bounds();

            foreach (Vector3 v in mIntersections) {
                bb.Encapsulate(v);
            }

            // Grows the box by 1% so points on the edge of the view still hit it.
            mBackBox.size                           = bb.size * 1.01f;
            mBackBox.center                         = bb.center;

            if (AfterUpdate != null) {
                AfterUpdate();
            }
        }

        private bool CoerceCenterToDisplayArea()
        {
            // Uses the untilted view extents from UpdateMetrics, converted to meters at the
            // fractional zoom.
            double viewWidthMeters = mWidthUnits * mMetersPerUnit;
            double viewHeightMeters = mHeightUnits * mMetersPerUnit;

            MercatorCoord min = GeoHelper.ToMercator(new GeoCoord(DisplayArea.MinimumLatitude, DisplayArea.MinimumLongitude));
            MercatorCoord max = GeoHelper.ToMercator(new GeoCoord(DisplayArea.MaximumLatitude, DisplayArea.MaximumLongitude));
            
            // Shrinks the allowed range by half a view on each side so the view edges stay inside
            // the display area.
            double minX = min.X + (viewWidthMeters / 2);
            double maxX = max.X - (viewWidthMeters / 2);
            double minY = min.Y + (viewHeightMeters / 2);
            double maxY = max.Y - (viewHeightMeters / 2);

            // When the view is wider than the area, the range collapses to the area's midpoint.
            // For a 1000 m area and a 1500 m view, minX = min + 750 is above maxX = max - 750, so
            // the center is fixed at min + 500.
            if (minX > maxX) {
                minX = maxX = min.X + (max.X - min.X) / 2;
            }
            if (minY > maxY) {
                minY = maxY = min.Y + (max.Y - min.Y) / 2;
            }

            MercatorCoord oldCenter = mCenter;
            mCenter = new MercatorCoord(Clamp(CenterMercator.X, minX, maxX), Clamp(CenterMercator.Y, minY, maxY));
            return oldCenter != mCenter;
        }

        private bool CoerceCameraAngle()
        {
            float oldAngle = mAngle;
            // With a 60° field of view the tilt is kept between 40° and 90°, keeping the lower
            // frustum edge 10° off the horizon.
            float minAngle = Camera.fieldOfView / 2 + 10;
            mAngle = Mathf.Clamp(mAngle, minAngle, 90f);
            return !(oldAngle == mAngle);
        }

        private double Clamp(double val, double min, double max)
        {
            // A value below min, or NaN, gives min; a value above max gives max.
            return val > min ? val < max ? val : max : min;
        }

        private void UpdateMetrics()
        {
            if (Camera != null) {
                // Half the vertical field of view in radians. tan of it times 2×CameraHeight is
                // the view height at that distance: 60° and height 50 give about 57.7 units, or
                // 7.2 units per tile with 8 tiles.
                double visAngle                         = Camera.fieldOfView / 2f * Math.PI / 180.0;
                mHeightUnits                            = Math.Tan(visAngle) * 2.0 * CameraHeight;
                mWidthUnits                             = mHeightUnits * Camera.aspect;
                mUnitsPerTile                           = mHeightUnits / mNumberOfTiles;

                // A tile's ground size in meters at the fractional zoom, divided by its size in
                // units, gives meters per scene unit.
                double tileSize                         = GeoHelper.TileSize * GeoHelper.MetersPerPixel(mZoom);
                double tileSizeCurrent                  = GeoHelper.TileSize * GeoHelper.MetersPerPixel(CurrentLevel);
                mMetersPerUnit                          = tileSize / mUnitsPerTile;
                mMetersPerUnitAtCurrentLevel            = tileSizeCurrent / mUnitsPerTile;
            }
        }

        private void OnBackClicked(Collider col, InputMaster.PointerClickArgs args)
        {
            // Clicks on the background box are passed to the polygon manager as a world-space hit
            // point.
            mPolygonManager.ProcessClick(args.HitPoint);
        }

        private MercatorMinMax GetBounds(ILocatable item)
        {
            IMapMarker m                            = item as IMapMarker;
            IMapPolygon p                           = item as IMapPolygon;
            IMapBorder b                            = item as IMapBorder;

            // The first matching interface wins. An item matching none throws ArgumentException,
            // and a null item throws a NullReferenceException from GetType.
            if (m != null)
                return mMarkerManager.GetBounds(m);
            
            if (p != null)
                return mPolygonManager.GetBounds(p);
            
            if (b != null)
                return mBorderManager.GetBounds(b);
            
            throw new ArgumentException(string.Format("ILocatable `{0}` is not supported", item.GetType().Name), "item");
        }

        private void GetValuesFromBounds(MercatorMinMax bounds, out float zoom, out MercatorCoord center, double marginScale = 0.15)
        {
            // The margin is added once to the full span, not on each side.
            double margin                           = bounds.MaxDimension * marginScale;
            // At least 1 m per axis keeps a single marker's zero-size bounds from asking for an
            // unlimited zoom. The center is then taken from Min plus half of that, not from the
            // midpoint of the box.
            double needX                            = Math.Max(bounds.dX, 1);
            double needY                            = Math.Max(bounds.dY, 1);

            center                                  = new MercatorCoord(bounds.Min.X + needX / 2, bounds.Min.Y + needY / 2);
            double zoomY                            = GeoHelper.ZoomForMeterPerPixel((needY + margin) / mNumberOfTiles / GeoHelper.TileSize);
            // Along X the view holds aspect times as many tiles, so the needed meters per pixel
            // are divided by the aspect.
            double zoomX                            = GeoHelper.ZoomForMeterPerPixel((needX + margin) / mNumberOfTiles / GeoHelper.TileSize / Camera.aspect);
            // Taking the smaller zoom lets the axis that needs more room decide, so both axes fit.
            zoom                                    = (float)Math.Min(zoomY, zoomX);
            zoom                                    = Mathf.Clamp(zoom, mMinimumZoom, mMaximumZoom);
        }
    }
}
