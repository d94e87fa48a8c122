using System.Collections.Generic;
using DaMap;
using evvoLin.Platform.Entity;
using UnityEngine;

/// <summary>
/// Путевые заметки для карты
/// </summary>
internal class MapRouteManager
{
    /// <summary>
    /// Элемент
    /// </summary>
    private MapControlScript mOwner;
    /// <summary>
    /// Сплайны
    /// </summary>
    private List<TrackInterval> mIntervals;
    /// <summary>
    /// Общее время при проигрывании
    /// </summary>
    private float mTotalTime;
    /// <summary>
    /// Счетчик для времени проигрывания
    /// </summary>
    private float mTimeCounter;
    /// <summary>
    /// Текущий интервал при проигрывании
    /// </summary>
    private int mIntervalIndex;

    /// <summary>
    /// Класс инкапсулирует механизм управления точками маршрута и плавным изменением
    /// параметров карты со временем.
    /// </summary>
    public MapRouteManager(MapControlScript owner)
    {
        mOwner = owner;
        mIntervals = new List<TrackInterval>();
        mIntervalIndex = 0;
        mTotalTime = 0;
    }

    /// <summary>
    /// Инициализация сплайнов
    /// </summary>
    public void InitSpline()
    {
        BuildSplines();
    }

    /// <summary>
    /// Изменить позиции в соответствии с временем
    /// </summary>
    /// <param name="time">Прошло с последнего вызова</param>
    public void Update(float time)
    {
        if (mIntervals.Count > 0 && mTotalTime > 0)
        {
            float nextTimeCounter = mTimeCounter + time;
            // Carries overflow across interval boundaries, so a large time step can skip several
            // intervals; the index wraps, so the route loops forever. A zero TimeLength with a
            // positive total just moves on, but all-zero offsets never get here because mTotalTime
            // stays 0.
            while (nextTimeCounter > (mIntervals[mIntervalIndex].TimeLength))
            {
                nextTimeCounter -= mIntervals[mIntervalIndex].TimeLength;
                mIntervalIndex = (mIntervalIndex + 1) % mIntervals.Count;
            }
            mTimeCounter = nextTimeCounter;
            TrackInterval currInterval = mIntervals[mIntervalIndex];
            // Progress runs from 0 to 1 within the current interval; the Bezier indexer clamps it
            // anyway.
            float progress =  mTimeCounter / currInterval.TimeLength;

            // Every camera parameter is driven from the same progress value, so position, zoom and
            // angles arrive at each route point together.
            mOwner.Map.CenterMercator = new MercatorCoord(
                currInterval.CenterX[progress],
                currInterval.CenterY[progress]);
            mOwner.Map.Zoom = (float)currInterval.Zoom[progress];
            mOwner.Map.CameraAzimuth = (float)currInterval.Azimuth[progress];
            mOwner.Map.CameraAngle = (float)currInterval.Angle[progress];
        }
    }

    /// <summary>
    /// Строит сплайны для точек маршрута
    /// </summary>
    private void BuildSplines()
    {
        mTotalTime = 0;
        mIntervalIndex = 0;
        mIntervals.Clear();

        // Route points are converted to Mercator once, so the spline is built in projected
        // coordinates rather than in latitude and longitude.
        int segmentCount = mOwner.Element.Route.Count;
        List<MapRoutePoint> points = mOwner.Element.Route;

        MercatorCoord[] mercatorPoints = new MercatorCoord[segmentCount];
        for (int i = 0; i < segmentCount; ++i)
        {
            mercatorPoints[i] = GeoHelper.ToMercator(new GeoCoord(points[i].Latitude, points[i].Longitude));
        }

        // Each point starts one interval, and neighbours wrap around, so the route is closed: with
        // 4 points the last interval runs from point 3 to point 0, using points 2 and 1 as its
        // outer neighbours.
        for (int i = 0, l = points.Count; i < l; ++i)
        {
            int i0 = (i + points.Count - 1) % points.Count;
            int i1 = i;
            int i2 = (i + 1) % points.Count;
            int i3 = (i + 2) % points.Count;

            MapRoutePoint p0 = points[i0];
            MapRoutePoint p1 = points[i1];
            MapRoutePoint p2 = points[i2];
            MapRoutePoint p3 = points[i3];

            // BuildSplines clears mIntervals first, so calling InitSpline again replaces the
            // previous set of intervals.
            mIntervals.Add(new TrackInterval
                {
                    CenterX = CreateData(mercatorPoints[i0].X, mercatorPoints[i1].X, mercatorPoints[i2].X, mercatorPoints[i3].X),
                    CenterY = CreateData(mercatorPoints[i0].Y, mercatorPoints[i1].Y, mercatorPoints[i2].Y, mercatorPoints[i3].Y),
                    Zoom = CreateData(p0.ZoomLevel, p1.ZoomLevel, p2.ZoomLevel, p3.ZoomLevel),
                    Angle = CreateData(p0.Angle, p1.Angle, p2.Angle, p3.Angle),
                    Azimuth = CreateData(p0.Azimuth, p1.Azimuth, p2.Azimuth, p3.Azimuth),
                    TimeLength = p2.TimeOffset
                });

            mTotalTime += p2.TimeOffset;
        }
    }

    /// <summary>
    /// Создает сплайн
    /// </summary>
    /// <param name="prev">предыдущая точка</param>
    /// <param name="begin">точка на которой начинается движение</param>
    /// <param name="end">точка на которой заканчивается движение</param>
    /// <param name="next">следующая точка</param>
    /// <returns></returns>
    private BezierData CreateData(double prev, double begin, double end, double next)
    {
        // Catmull-Rom tangents turned into Bezier handles: begin + (end - prev)/6 and end - (next
        // - begin)/6. For prev=0, begin=1, end=2, next=3 the handles are 4/3 and 5/3, giving
        // straight uniform motion.
        double d0 = (end - prev) / 6.0f;
        double d1 = (begin - next) / 6.0f;

        return new BezierData
            {
                P0 = begin,
                P1 = begin + d0,
                P2 = end + d1,
                P3 = end
            };
    }

    /// <summary>
    /// Сплайн
    /// </summary>
    private struct BezierData
    {
        /// <summary>
        /// Начальная точка
        /// </summary>
        public double P0;
        /// <summary>
        /// Контрольная точка
        /// </summary>
        public double P1;
        /// <summary>
        /// Контрольная точка
        /// </summary>
        public double P2;
        /// <summary>
        /// Конечная точка
        /// </summary>
        public double P3;

        /// <summary>
        /// Получить точку
        /// </summary>
        public double this[float t]
        {
            get
            {
                // Cubic Bernstein form; t is clamped so values outside 0..1 return the end points
                // instead of extrapolating.
                float ct = Mathf.Clamp01(t);
                float ctt = ct * ct;
                float cttt = ctt * ct;
                float it = 1.0f - ct;
                float itt = it * it;
                float ittt = itt * it;

                double Px = ittt * P0 +
                            3 * ct * itt * P1 +
                            3 * ctt * it * P2 +
                            cttt * P3;

                return Px;
            }
        }
    }

    /// <summary>
    /// Сплайн: данные
    /// </summary>
    private class TrackInterval
    {
        public BezierData CenterX;
        public BezierData CenterY;
        public BezierData Zoom;
        public BezierData Angle;
        public BezierData Azimuth;

        /// <summary>
        /// Время движения по сплайну
        /// </summary>
        public float TimeLength;
    }
}
