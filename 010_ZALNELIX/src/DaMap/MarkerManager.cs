/*
 * Tracks marker objects under MarkersRoot, each with a Mercator origin. Update moves them to their
 * offset from the map center in scene units, with Mercator Y on the scene z axis. It does this
 * only when center or zoom differ from the last pass. Add forces the next pass by setting the
 * remembered zoom to -1, which the clamped map zoom cannot equal unless the minimum is set that
 * low. Markers in ConstantWorld mode are rescaled by powers of two as zoom changes; ConstantScreen
 * markers keep scale one.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DaMap
{
    public class MarkerManager
    {
        /// <summary>
        /// The manager reads and writes mTransform and mOrigin directly, so these are public
        /// fields.
        /// </summary>
        private class Marker : ILocatable, IMapMarker
        {
            private MarkerScaleMode mScaleMode;

            public Transform        mTransform;
            public MercatorCoord    mOrigin;

            public GeoCoord         Position { 
                get
                {
                    return GeoHelper.ToWGS84(mOrigin);
                }
                set
                {
                    mOrigin = GeoHelper.ToMercator(value);
                }
            }
            public Vector3          UnityPosition { get { return mTransform.localPosition; } }
            public MarkerScaleMode  ScaleMode
            {
                get
                {
                    return mScaleMode;
                }
                set
                {
                    mScaleMode = value;
                    // Update never changes the scale in ConstantScreen mode, so it is reset to one
                    // here.
                    if (mScaleMode == MarkerScaleMode.ConstantScreen) {
                        mTransform.localScale = Vector3.one;
                    }
                }
            }
            public float            ReferenceZoom { get; set; }

        }

        private MapMaster   mMap;

        private List<Marker> mMarkers;

        private MercatorCoord mPrevCenter;
        private float       mPrevZoom;

        public MarkerManager(MapMaster map)
        {
            mMap = map;
            mMarkers = new List<Marker>();
        }

        public void Update()
        {
            double x                                = mMap.CenterMercator.X;
            double y                                = mMap.CenterMercator.Y;
            float zoom                              = mMap.Zoom;

            // The whole list is skipped when the view is unchanged; a moved center or zoom
            // repositions every marker.
            if (x != mPrevCenter.X || y != mPrevCenter.Y || mMap.Zoom != mPrevZoom) {
                for (int i = 0, cnt = mMarkers.Count; i < cnt; i++) {
                    Marker m                        = mMarkers[i];
                    MercatorCoord pos               = m.mOrigin;

                    double xd                       = pos.X - x;
                    double yd                       = pos.Y - y;
                    // A marker 600 m east of the center at 100 meters per unit lands at x = 6.
                    m.mTransform.localPosition      = new Vector3(mMap.MetersToUnits(xd), 0f, mMap.MetersToUnits(yd));

                    if (m.ScaleMode == MarkerScaleMode.ConstantWorld) {
                        // At zoom 14 with reference zoom 12 the object is drawn four times its
                        // authored size, so it keeps its ground size as the map scales.
                        float scale                = Mathf.Pow(2f, zoom - m.ReferenceZoom);
                        m.mTransform.localScale     = new Vector3(scale, scale, scale);
                    }
                }

                mPrevZoom                           = zoom;
                mPrevCenter                         = mMap.CenterMercator;
            }
        }

        public IMapMarker Add(MercatorCoord coord, GameObject obj)
        {
            // The object is reparented keeping its world pose, until the next Update overwrites
            // its local position.
            obj.SetParent(mMap.MarkersRoot, true);
            Marker m                                = new Marker() { mOrigin = coord, mTransform = obj.transform };
            mMarkers.Add(m);

            // Force position refresh on next update cycle
            mPrevZoom                               = -1f;
            
            return m;
        }

        public void Remove(IMapMarker imarker)
        {
            // Throws InvalidCastException for IMapMarker objects not created by Add. It only drops
            // the marker from the list, so its GameObject stays under MarkersRoot at its last
            // position.
            mMarkers.Remove((Marker)imarker);
        }

        public MercatorMinMax GetBounds(IMapMarker imarker)
        {
            Marker m                                = (Marker)imarker;
            // A zero-size box at the origin, which MapMaster widens to at least 1 m when fitting
            // the view.
            return new MercatorMinMax() { Min = m.mOrigin, Max = m.mOrigin };
        }
    }
}
