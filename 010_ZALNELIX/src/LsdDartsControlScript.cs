/*
 * Draws a circular schedule dial: hour labels on two rings and coloured arc sectors for each ring
 * of the current ring group, and turns clicks on its parts into events raised on the bound
 * element. OnSetupView takes the first ring group, builds labels and sectors, then wires the click
 * handlers; the day/night button swaps in another group and repeats the same rebuild. Ring sizes,
 * depth and the label and sector lists are set up once in Awake, so Awake must run before any
 * rebuild. Sector items are stacked into non-overlapping levels, trimmed to leave gaps and
 * converted from hours to angles, where the full circle equals the group's hour-sector count.
 */
using UnityEngine;

using evvoLin.Platform.Entity;
using System.Collections.Generic;
using System.Linq;
using System;

using Assets.Controls.LsdDartsControl.Scripts;
using Assets.Platform.Scripts.Core;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

/// <summary>
/// Элемент управления круговой диаграммы расписания
/// </summary>
public class LsdDartsControlScript : ControlElementView<LsdDartsControl>
{
    /// <summary>
    /// Круг выбора
    /// </summary>
    public LsdDartsSelection LsdDartsSelection;

    /// <summary>
    /// Коллайдер на кнопке развертывания (нужно в случае, когда панель накрывает все окно)
    /// </summary>
    public Collider LsdCollider;

    /// <summary>
    /// Корневой объект на панели на котором находится все (для позиционирования)
    /// </summary>
    public GameObject LsdDartsRoot;

    /// <summary>
    /// Объект панели
    /// </summary>
    public GameObject DartsTop;

    /// <summary>
    /// Центральный кружок
    /// </summary>
    public GameObject CenterCircleOut;

    /// <summary>
    /// Круги для встроенных расписаний
    /// </summary>
    public GameObject ScheduleCircleIn, ScheduleCircleOut;

    /// <summary>
    /// Круги для записей
    /// </summary>
    public GameObject AppointmentCircleIn, AppointmentCircleOut;

    /// <summary>
    /// Круги для ресепшена
    /// </summary>
    public GameObject ReceptionCircleIn, ReceptionCircleOut;

    /// <summary>
    /// Цифры панели
    /// </summary>
    public GameObject InnerNumbers, OuterNumbers;

    /// <summary>
    /// Рут для текста
    /// </summary>
    public GameObject TextRoot;

    /// <summary>
    /// Рут для всей переодики у сектора. Заполнение внутренностей сектора
    /// </summary>
    public GameObject SectorRoot;

    /// <summary>
    /// Центральный кружок в обертке
    /// </summary>
    public GameObject CenterCircle;

    /// <summary>
    /// Кнопка смены дня/ночи
    /// </summary>
    public GameObject ButtonDayNight;

    /// <summary>
    /// Список секторов панели (их периодики)
    /// </summary>
    public List<GameObject> Sectors;

    /// <summary>
    /// Ring group currently drawn; labels, sectors and hour-sector handlers are all rebuilt from it
    /// whenever it changes.
    /// </summary>
    private LsdRingGroup mCurrentRingGroup;
    /// <summary>
    /// Словарь всех отрисованных секторов (время + периодичность)
    /// </summary>
    private Dictionary<string, List<LsdDartsSector>> mDartsSectors;
    /// <summary>
    /// Список размеров колец
    /// </summary>
    private List<Vector2> mRingSizeList;

    /// <summary>
    /// Список текстов часов внутренних
    /// </summary>
    private List<GameObject> mInnerTextList;

    /// <summary>
    /// Список текстов часов внешних
    /// </summary>
    private List<GameObject> mOuterTextList;

    /// <summary>
    /// Distance of DartsTop from its parent's origin, measured in Awake and passed to every sector
    /// as its depth.
    /// </summary>
    private float mDepth;
    /// <summary>
    /// Отступ разделения между секторами
    /// </summary>
    public float GapWidth = 0.5f;

    /// <summary>
    /// Множитель размера для мультилайн зоны
    /// </summary>
    public float MultilineSize = 0.9f;

    /// <summary>
    /// Смещение первой секции
    /// </summary>
    public float FirstSectorOffset = 240;

    /// <summary>
    /// Ключ выбранного сектора
    /// </summary>
    private string mSelectedSectorKey;

    /// <summary>
    /// Picks the first ring group, draws it and wires clicks, then tilts the root by -45 degrees on
    /// X when zoomed or -90 otherwise and aligns it inside ActualSize. The selection circle starts
    /// hidden, so the first hour click shows it without animation.
    /// </summary>
    protected override void OnSetupView(LsdDartsControl bindingElement)
    {
        this.mCurrentRingGroup = bindingElement.LsdRingGroup.First();
        this.UpdateHoursText();
        this.UpdateSectors();
        this.SubscribeToEvents();
        this.SubscribeHourSectors();
        
        LsdDartsRoot.transform.localRotation = Quaternion.Euler(Element.Zoomed ? -45 : -90, 0, 0);
        LsdDartsRoot.AlignToBounds(new Bounds(ActualSize / 2, ActualSize), true, AlignType.Center, AlignType.Center, Element.Zoomed ? AlignType.Center : AlignType.Middle);

        // When zoomed, the expand collider is switched off, so a click on it can no longer raise
        // the zoom-in event.
        this.LsdCollider.enabled = !Element.Zoomed;
        this.LsdDartsSelection.gameObject.SetActive(false);
    }

    /// <summary>
    /// A click on the centre deselects, a click on the expand collider raises the first zoom-in
    /// event, and the day/night button switches ring group.
    /// </summary>
    private void SubscribeToEvents()
    {
        var meshCollider = CenterCircle.GetComponent<MeshCollider>();
        InputMaster.Instance.AddPointClickEventHandler(meshCollider, (col, args) => { this.DeselectSector(); });
        InputMaster.Instance.AddPointClickEventHandler(this.LsdCollider, (col, args) => { this.Raise(Element.LsdDartsHandleZoomIn.First()); });
        InputMaster.Instance.AddPointClickEventHandler(
            this.ButtonDayNight.GetComponent<Collider>(),
            (col, args) =>
            {
                // Takes the first group that is not the current one; with two groups this
                // alternates between them, and with a single group the click does nothing.
                var group = this.Element.LsdRingGroup.FirstOrDefault(g => g != this.mCurrentRingGroup);
                if (group == null)
                    return;

                // Labels, sectors and hour handlers must all be rebuilt because each depends on
                // the group's hour count and sectors.
                this.mCurrentRingGroup = group;
                this.UpdateHoursText();
                this.UpdateSectors();
                this.SubscribeHourSectors();

                // Keeps the selection across the switch when the new group has an hour sector with
                // the same key; otherwise the selection is cleared.
                var hourSector = this.mCurrentRingGroup.LsdHourSector.FirstOrDefault(s => s.SectorKey == this.mSelectedSectorKey);
                if (hourSector != null)
                    Raise(hourSector.Event);
                else
                    DeselectSector();
            });

    }

    /// <summary>
    /// Hides the selection circle and raises the first click event of the element, which stands for
    /// "nothing selected".
    /// </summary>
    private void DeselectSector()
    {
        LsdDartsSelection.gameObject.SetActive(false);
        Raise(Element.LsdDartsHandleClick.First());
    }

    /// <summary>
    /// Binds each hour sector of the current group to the sector object at the same position in
    /// Sectors. This runs again after every group switch.
    /// </summary>
    private void SubscribeHourSectors()
    {
        // Обработка сегментов часов выпадашки
        mCurrentRingGroup.LsdHourSector.ZipDo(Sectors, (lsdSector, sectorObject) =>
        {
            var meshCollider = sectorObject.GetComponent<MeshCollider>();
            // Drops the handler registered for this collider by an earlier call, so the new
            // handler, bound to the current group's sector, takes its place.
            InputMaster.Instance.RemovePointClickHandler(meshCollider);
            InputMaster.Instance.AddPointClickEventHandler(meshCollider, (col, args) =>
            {
                mSelectedSectorKey = lsdSector.SectorKey;

                // The selection circle is turned to the sector object's Y rotation plus 90
                // degrees.
                float angle = sectorObject.transform.localRotation.eulerAngles.y + 90;

                bool animate = true;
                // If the circle was hidden it is shown and placed at once; only moves between
                // sectors are animated.
                if (!LsdDartsSelection.gameObject.activeSelf)
                {
                    animate = false;
                    LsdDartsSelection.gameObject.SetActive(true);
                }


                LsdDartsSelection.RotateTo(angle, animate);
                Raise(lsdSector.Event);
            });
        });
    }

    /// <summary>
    /// Removes the old labels, then places one label per hour boundary, spaced 360 / hour count
    /// degrees apart (15 degrees for 24 hours), starting at FirstSectorOffset + 180.
    /// </summary>
    private void UpdateHoursText()
    {
        mOuterTextList.ForEach(Destroy);
        mOuterTextList.Clear();
        mInnerTextList.ForEach(Destroy);
        mInnerTextList.Clear();


        var titles = GetTitles();
        int hoursCount = mCurrentRingGroup.LsdHourSector.Count;
        float hoursAngle = 360f / hoursCount;
        float angle = FirstSectorOffset + 180;

        foreach (var title in titles)
        {
            if (title.Contains("/"))
            {
                // A title of the form "left / right" is split on slashes, spaces and line breaks;
                // with exactly two parts the left one goes 8 degrees ahead of the boundary and the
                // right one 8 degrees behind it, on the outer ring. With any other part count
                // nothing is placed on the outer ring for this boundary.
                var times = title.Split(new[] { '/', ' ', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (times.Length == 2)
                {
                    mOuterTextList.Add(CreateNumbersText(times[0], angle + 8, 0.04f, OuterNumbers.transform.localPosition));
                    mOuterTextList.Add(CreateNumbersText(times[1], angle - 8, 0.04f, OuterNumbers.transform.localPosition));
                }
            }
            else
                mOuterTextList.Add(CreateNumbersText(title, angle, 0.04f, OuterNumbers.transform.localPosition));

            // The inner ring always gets the full title, slash form included, at the boundary
            // angle.
            mInnerTextList.Add(CreateNumbersText(title, angle, 0.01f, InnerNumbers.transform.localPosition));

            angle += hoursAngle;
        }
    }

    /// <summary>
    /// Yields one title per boundary by pairing each sector's TitleLeft with the TitleRight of the
    /// sector before it. The right titles are the list rotated by one, so with four sectors they
    /// come from s3, s0, s1, s2. Equal titles give one label; different ones give "left / right" on
    /// three lines.
    /// </summary>
    private IEnumerable<string> GetTitles()
    {
        var titlesCount = mCurrentRingGroup.LsdHourSector.Count - 1;
        var titlesLeft = mCurrentRingGroup.LsdHourSector.Select(sector => sector.TitleLeft);
        var titlesRight = mCurrentRingGroup.LsdHourSector.Skip(titlesCount).Concat(mCurrentRingGroup.LsdHourSector.Take(titlesCount)).Select(sector => sector.TitleRight);

        return titlesLeft.Zip(titlesRight, (left, right) => left == right ? left : string.Format("{0}\n  /\n   {1}", left, right));
    }

    /// <summary>
    /// Создание текста
    /// </summary>
    /// <param name="text">Какой текст</param>
    /// <param name="angle">В каком угле</param>
    /// <param name="textSize">Размер текста</param>
    /// <param name="numberPosition">Изначальная позиция текста</param>
    /// <returns></returns>
    private GameObject CreateNumbersText(string text, float angle, float textSize, Vector3 numberPosition)
    {
        var options = new TextOptions3D()
        {
            Size = textSize,
            ExtrudeDepth = textSize / 20,
            LineSpacing = 0.3f,
            Color = Color.white,
            Alignment = TextAlignment.Left,
            Anchor = TextAnchor.MiddleCenter,
            Material = "LsdDartsUnlitMaterial",
        };
        // Rotates the template position about the vertical axis by the angle, so each label sits
        // on the same radius as its ring's number template; the Euler(90, 0, 0) rotation passed
        // below lays the text flat on the dial.
        var quat = Quaternion.AngleAxis(angle, Vector3.up);
        var numberPositionRotate = quat * numberPosition;

        var goText = TextFactory.GetText(text, numberPositionRotate, Quaternion.Euler(90f, 0f, 0f), options, false);
        goText.SetParent(TextRoot);
        return goText;
    }

    /// <summary>
    /// Builds the sectors of every ring of the current group into a new dictionary, then destroys
    /// the old sector objects and swaps in the new set.
    /// </summary>
    private void UpdateSectors()
    {
        var ringSizeEnumerator = mRingSizeList.GetEnumerator();
        int ringIndex = 0;
        Dictionary<string, List<LsdDartsSector>> newSectors = new Dictionary<string, List<LsdDartsSector>>();
        foreach (var ring in mCurrentRingGroup.LsdRing)
        {
            // Ring order must match mRingSizeList: index 2 is the schedule ring, whose line
            // sectors are drawn a third as tall, and index 3 is the centre, which gets no gaps.
            var centerCircle = ringIndex == 3;
            var scheduleCircle = ringIndex == 2;
            ringIndex++;

            // Each ring takes the next size from mRingSizeList: x is its inner radius and y its
            // thickness.
            if (!ringSizeEnumerator.MoveNext())
                return;

            // Only FullSector and MultilineSector items are drawn; full sectors cover the whole
            // ring thickness, while line sectors share it in levels.
            var fullSectors = ring.LsdTimeSectorItem.Where(item => item.Type == LsdItemType.FullSector).ToList();
            var multiSectors = ring.LsdTimeSectorItem.Where(item => item.Type == LsdItemType.MultilineSector).ToList();

            List<LsdTimeSectorItem> sortedItems;
            switch (ring.SortType)
            {
                case LsdSectorSortType.ByHeightAsc:
                    sortedItems = multiSectors.OrderBy(sectorItem => sectorItem.End - sectorItem.Start).ToList();
                    break;
                case LsdSectorSortType.BySortOrder:
                    sortedItems = multiSectors.OrderBy(sectorItem => sectorItem.SortOrder).ToList();
                    break;
                default:
                    sortedItems = multiSectors;
                    break;
            }

            // The sort order decides which items claim the lower levels first, because FillLevels
            // places them greedily in that order.
            var levels = FillLevels(sortedItems);

            if (!centerCircle)
                InsertGaps(levels, fullSectors);

            foreach (var level in levels)
                level.Sort((s1, s2) => s1.Start.CompareTo(s2.Start));
            
            fullSectors.Sort((s1, s2) => s1.Start.CompareTo(s2.Start));

            // Ring thickness is split evenly between levels: thickness 3 with 2 levels gives 1.5
            // per level. With no levels the division is never used.
            float multilineHeight = ringSizeEnumerator.Current.y / levels.Count;

            // The earliest start in a group is the base for the sectors' appearance delays.
            float fullSectorStart = fullSectors.Any() ? fullSectors.First().Start : 0;
            var ringFullSectors = fullSectors.Select((item) => CreateSector(item, ringSizeEnumerator.Current.y, ringSizeEnumerator.Current.x, fullSectorStart));
            var ringMultiline = levels.SelectMany((level, levelId) =>
            {
                float multilineSectorStart = level.Any() ? level.First().Start : 0;
                // Level n starts at inner radius + n × level height and is drawn at MultilineSize
                // of that height (0.33 of it more on the schedule ring). With height 1.5, level 1
                // starts 1.5 above the inner radius and is 1.35 tall.
                return level.Select((item) => CreateSector(item, multilineHeight * MultilineSize * (scheduleCircle ? 0.33f : 1 ), ringSizeEnumerator.Current.x + multilineHeight * levelId, multilineSectorStart));
            });

            // CreateSector runs here, while the lazy queries are enumerated: full sectors first,
            // then line sectors level by level. A ring without items gets no dictionary entry.
            foreach (var item in ringFullSectors.Concat(ringMultiline))
            {
                if (!newSectors.ContainsKey(ring.RingKey))
                    newSectors[ring.RingKey] = new List<LsdDartsSector>();
                newSectors[ring.RingKey].Add(item);
            }
        }

        // Old objects are destroyed only after the new ones exist.
        mDartsSectors.ForEach(list => list.Value.ForEach(sector => Destroy(sector.gameObject)));
        mDartsSectors.Clear();

        mDartsSectors = newSectors;
    }

    /// <summary>
    /// Greedy first-fit: each item goes into the first level where it intersects no item, otherwise
    /// it opens a new level. For example, items at 1–3, 2–4 and 5–6 give two levels, with 5–6
    /// joining the first.
    /// </summary>
    private List<List<LsdTimeSectorItem>> FillLevels(List<LsdTimeSectorItem> sortedItems)
    {
        List<List<LsdTimeSectorItem>> levels = new List<List<LsdTimeSectorItem>>();

        foreach (var lsdTimeSectorItem in sortedItems)
        {
            var level = levels.FirstOrDefault(l => l.All(s => !lsdTimeSectorItem.Intersects(s)));
            if (level == null)
            {
                level = new List<LsdTimeSectorItem>();
                levels.Add(level);
            }
            level.Add(lsdTimeSectorItem);
        }
        return levels;
    }

    /// <summary>
    /// Runs over each level merged with the full sectors, then over the full sectors alone, so full
    /// sectors take part in every pass. Each pass pairs every item with the one before it in start
    /// order, the first wrapping to the last around the circle.
    /// </summary>
    private void InsertGaps(List<List<LsdTimeSectorItem>> levels, List<LsdTimeSectorItem> fullSectors)
    {
        var hoursCount = mCurrentRingGroup.LsdHourSector.Count;

        foreach (var items in levels
            .Select(level => level.Concat(fullSectors))
            .Concat(new List<LsdTimeSectorItem>[] { fullSectors }))
        {
            var sortedItems = items.OrderBy(item => item.Start).ToList();

            if (sortedItems.Count <= 1)
                continue;

            var cnt = sortedItems.Count - 1;
            var sortedPrev = sortedItems.Skip(cnt).Concat(sortedItems.Take(cnt)).ToList();

            sortedItems.ZipDo(sortedPrev, (sector, prevSector) =>
            {
                // Hours become degrees: with 24 hours, hour 6 is 90 degrees. DeltaAngle gives the
                // signed shortest turn from the previous end to this start.
                var start = sector.Start / hoursCount * 360;
                var end = prevSector.End / hoursCount * 360;
                var d = Mathf.DeltaAngle(end, start);

                // A negative turn means the two overlap, and overlapping items are left as they
                // are.
                if (d < 0)
                    return;

                var threshold = d - GapWidth;

                // The gap is narrower than GapWidth, so the missing width is shared between the
                // two items in proportion to their lengths in degrees; an item of zero length is
                // not moved.
                if (threshold < 0)
                {
                    var endOfCurrent = sector.End / hoursCount * 360;
                    var startOfPrev = prevSector.Start / hoursCount * 360;

                    var pullLeft = Mathf.Repeat(Mathf.DeltaAngle(start, endOfCurrent), 360);
                    var pullRight = Mathf.Repeat(Mathf.DeltaAngle(startOfPrev, end), 360);

                    // The shortfall is converted back to hours and is negative: with 24 hours,
                    // touching items and GapWidth 0.5 it is -0.5 / 360 × 24 ≈ -0.033 h. Equal
                    // lengths then move this Start about 0.017 h later and the previous End about
                    // 0.017 h earlier.
                    var shift = threshold / 360 * hoursCount;

                    if (pullLeft > 0)
                        sector.Start -= pullLeft / (pullLeft + pullRight) * shift;
                    if (pullRight > 0)
                        prevSector.End += pullRight / (pullLeft + pullRight) * shift;
                }
            });
        }
    }

    /// <summary>
    /// Создание одного сектора графика
    /// </summary>
    /// <param name="sector">ItemSector</param>
    /// <param name="height">Высота диаграммы</param>
    /// <param name="bottom">Нижнее окончание диаграммы</param>
    /// <param name="firstSectorStart">Начало первого сектора</param>
    /// <returns></returns>
    private LsdDartsSector CreateSector(LsdTimeSectorItem sector, float height, float bottom, float firstSectorStart)
    {
        // Maps the item onto the dial: x is the start angle, width the angular length, y the inner
        // radius and height the radial thickness. With 24 hours and an item from 6 to 9, start is
        // 240 + 90 = 330 and length 45 degrees.
        var hoursCount = mCurrentRingGroup.LsdHourSector.Count;

        var start = FirstSectorOffset + sector.Start * 360f / hoursCount;
        var length = (sector.End - sector.Start) * 360 / hoursCount;
        var rect = new Rect(start, bottom, length, height);

        var sectorItem = new GameObject("Sector Item");

        sectorItem.SetParent(SectorRoot);

        var ls = sectorItem.AddComponent<LsdDartsSector>();
        var color = sector.ColorARGB.ToColor();
        ls.SetData(rect, mDepth, 3f, color, sector.Striped);
        // The delay is the fraction of the circle between the group's first start and this start:
        // starts at 2 and 6 out of 24 give (6 − 2) / 24 ≈ 0.167.
        ls.Delay = (sector.Start - firstSectorStart) / hoursCount;
        return ls;
    }
    // Use this for initialization
    void Awake()
    {
        // Each size is (distance of the inner marker, distance of the outer marker minus the inner
        // one); the centre spans from 0 to its marker. Their order is the ring index order
        // UpdateSectors relies on.
        mRingSizeList = new List<Vector2>
            {
                new Vector2(this.ReceptionCircleIn.transform.localPosition.magnitude, this.ReceptionCircleOut.transform.localPosition.magnitude - this.ReceptionCircleIn.transform.localPosition.magnitude),
                new Vector2(this.AppointmentCircleIn.transform.localPosition.magnitude, this.AppointmentCircleOut.transform.localPosition.magnitude - this.AppointmentCircleIn.transform.localPosition.magnitude),
                new Vector2(this.ScheduleCircleIn.transform.localPosition.magnitude, this.ScheduleCircleOut.transform.localPosition.magnitude - this.ScheduleCircleIn.transform.localPosition.magnitude),
                new Vector2(0, this.CenterCircleOut.transform.localPosition.magnitude)
            };

        // The collections are created here because every rebuild clears or destroys their contents
        // before filling them again.
        mDartsSectors = new Dictionary<string, List<LsdDartsSector>>();
        mInnerTextList = new List<GameObject>();
        mOuterTextList = new List<GameObject>();

        this.mDepth = this.DartsTop.transform.localPosition.magnitude;
    }
}
