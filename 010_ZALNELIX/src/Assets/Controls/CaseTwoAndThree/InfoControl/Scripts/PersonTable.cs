/*
 * Builds a Unity info panel under a root object and keeps it in step with an
 * InfoPersonTableControl. The panel shows a header text, a free-ticket count, a coloured image and
 * two columns of group rows, one for local groups and one for replace groups, whose item rows can
 * be shown or hidden. The constructor stores the root, and SetupLayout creates the fixed widgets,
 * the four group dictionaries and the click handlers. UpdateData must run after InfoPerson and
 * ActualSize are set; it destroys the old group rows, rebuilds them and calls UpdateLayout. A
 * click on the button or its label flips mIsCollapsed, raises Expand or Collapse, and lays the
 * panel out again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

using evvoLin.Platform.Entity;
using Color = UnityEngine.Color;

namespace Assets.Controls.CaseTwoAndThree.InfoControl.Scripts
{
    /// <summary>
    /// Holds no data of its own; each widget is a NineRect created under mRoot, and the group rows
    /// are tracked in the dictionaries so they can be destroyed and rebuilt.
    /// </summary>
    class PersonTable
    {
        public delegate void CollapseEventHandler();
        public delegate void ExpandEventHandler();

        #region Constants.

        /// <summary>
        /// Размер обыч. шрифта
        /// </summary>
        private const int STextSize = 8;
        /// <summary>
        /// Размер X шрифта
        /// </summary>
        private const int XSTextSize = 7;
        /// <summary>
        /// Размер XX шрифта
        /// </summary>
        private const int XXSTextSize = 6;
        #endregion

        #region Fields

        /// <summary>
        /// Starts true, so before the first click the item rows stay hidden and UpdateLayout fixes
        /// the background at 185 high.
        /// </summary>
        private bool mIsCollapsed = true;
        /// <summary>
        /// Backing stores for the Collapse and Expand events; they are invoked in
        /// OnCollapseButtonClick.
        /// </summary>
        private CollapseEventHandler mCollapseDelegate;
        private ExpandEventHandler mExpandDelegate;
        
        /// <summary>
        /// Максимально допустимый коэффициент расширения объекта
        /// </summary>
        private float mMaxExpand;
        /// <summary>
        /// Корень
        /// </summary>
        private GameObject mRoot;

        /// <summary>
        /// Задний фон
        /// </summary>
        private NineRect mBackground;
        /// <summary>
        /// Изображение
        /// </summary>
        private NineRect mImage;
        /// <summary>
        /// Спрайт - кнопка коллапса
        /// </summary>
        private NineRect mCollapseButton;
        /// <summary>
        /// Текст - Участковый врач
        /// </summary>
        private NineRect mDocText;
        /// <summary>
        /// Текст - ФИО врача
        /// </summary>
        private NineRect mDocNameText;
        /// <summary>
        /// Текст - Свободные талоны
        /// </summary>
        private NineRect mFreeTickets;
        /// <summary>
        /// Текст - Количество свободных талонов
        /// </summary>
        private NineRect mFreeTicketsCount;
        /// <summary>
        /// Текстовые поля - информация
        /// </summary>
        private Dictionary<NineRect, List<NineRect>> mLocalGroups;
        /// <summary>
        /// Maps each replace group header row to its item rows, in the order they were built.
        /// </summary>
        private Dictionary<NineRect, List<NineRect>> mReplaceGroups;
        /// <summary>
        /// Keyed by header text, so group names must differ within each type, because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private Dictionary<string, NineRect> mLocalCounts;
        private Dictionary<string, NineRect> mReplaceCounts;
        #endregion

        #region Constructors

        /// <summary>
        /// InfoPerson is not set yet, so the panel shows only its placeholders until UpdateData is
        /// called.
        /// </summary>
        public PersonTable(GameObject root)
        {
            mRoot = root;
            SetupLayout();
        }

        #endregion

        #region Events.

        /// <summary>
        /// Событие - collapse объекта
        /// </summary>
        public event CollapseEventHandler Collapse
        {
            add
            {
                mCollapseDelegate += value;
            }
            remove
            {
                mCollapseDelegate -= value;
            }
        }

        /// <summary>
        /// Событие - Expand (расширение) объекта
        /// </summary>
        public event ExpandEventHandler Expand
        {
            add
            {
                mExpandDelegate += value;
            }
            remove
            {
                mExpandDelegate -= value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Описание информации о талонах и участках
        /// </summary>
        public InfoPersonTableControl InfoPerson { get; set; }
        /// <summary>
        /// Актуальный размер
        /// </summary>
        public Vector3 ActualSize { get; set; }
        /// <summary>
        /// Обновление информации
        /// </summary>
        public void UpdateData()
        {
            //Участковый врач
            var info = InfoPerson.InfoGroup.FirstOrDefault(c => c.Type == InfoGroupType.Header);
            // Uses the first Header group, if any; its Name fills the yellow label and its first
            // value fills the name line.
            mDocText.Text = info == null ? string.Empty : info.Name;
            //Имя врача
            var name = info == null || info.InfoValue.FirstOrDefault() == null ? string.Empty : info.InfoValue.FirstOrDefault().Value;
            mDocNameText.Text = name;
            //Свободные талоны
            var tickets = InfoPerson.InfoGroup.FirstOrDefault(c => c.Type == InfoGroupType.FreeTickets);
            mFreeTickets.Text = tickets == null ? string.Empty : ExtensionHelpers.ReplaceNToNewLine(tickets.Name);
            // Shows only the first value of the FreeTickets group and leaves the text empty when
            // there is no group or no value.
            mFreeTicketsCount.Text = tickets == null || tickets.InfoValue == null || tickets.InfoValue.Count == 0 ? string.Empty : tickets.InfoValue[0].Value;
            //Изображение
            var skinName = string.Format("ZALNELIX_DocTable_{0}", StaticHelpers.GetColorName(InfoPerson.ColorIndex));
            // The skin name ends with the colour name for InfoPerson.ColorIndex, which replaces
            // the gray image set in SetupLayout.
            mImage.Skin = Skinner.GetSkin(skinName);

            /* Обновление групп информации */
            var locals = InfoPerson.InfoGroup.Where(c => c.Type == InfoGroupType.Local);
            var replaces = InfoPerson.InfoGroup.Where(c => c.Type == InfoGroupType.Replace);
            // One row counter is shared by headers and items, and each takes a 25-unit row; the
            // positions set here are temporary, because UpdateLayout sets the final ones.
            var index = 0;

            // Destroys the rows from the previous call first, so calling UpdateData again does not
            // stack a second set of widgets.
            mLocalGroups.ForEach(group => {
                GameObject.Destroy(group.Key.gameObject);
                group.Value.ForEach(rect => GameObject.Destroy(rect.gameObject));
            });
            mLocalGroups.Clear();
            mLocalCounts.ForEach(item =>
            {
                // Skips entries whose text object or GameObject is already gone.
                if (item.Value != null && item.Value.gameObject != null)
                    GameObject.Destroy(item.Value.gameObject);
            });
            mLocalCounts.Clear();

            foreach (var child in locals)
            {
                var rect = GetRegionObject(child.Name, new IntSize(120, 25), new Vector3(20, 145 + 25 * index, -0.2f), mRoot);
                // The post-increment moves the counter on only after the header and its count have
                // used the same row.
                var countObject = NineUI.CreateText(new IntSize(80,25), child.Count.ToString(), new Vector3(155, 145 + 25 * index++, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, STextSize, mRoot);
                mLocalGroups.Add(rect, new List<NineRect>());
                child.InfoValue.ForEach(c =>
                {
                    mLocalGroups[rect].Add(GetRegionObject(c.Value, new IntSize(330, 25),new Vector3(20, 170 + 25 * index++, -0.2f), mRoot));
                });
                // Keyed by the header's text so UpdateLayout can find the count row that belongs
                // to each header.
                mLocalCounts.Add(rect.Text, countObject);
            }

            // Resets the counter so the replace column starts again at the top row, beside the
            // local column.
            index = 0;
            mReplaceGroups.ForEach(group =>
            {
                GameObject.Destroy(group.Key.gameObject);
                group.Value.ForEach(rect => GameObject.Destroy(rect.gameObject));
            });
            mReplaceGroups.Clear();
            mReplaceCounts.ForEach(item =>
            {
                if (item.Value != null && item.Value.gameObject != null)
                    GameObject.Destroy(item.Value.gameObject);
            });
            mReplaceCounts.Clear();
            foreach (var child in replaces)
            {
                var rect = GetRegionObject(child.Name, new IntSize(280, 25), new Vector3(205, 145 + 25 * index, -0.2f), mRoot);
                var countObject = NineUI.CreateText(new IntSize(80,25), child.Count.ToString(), new Vector3(350, 145 + 25 * index++, -0.2f), HorizontalAlignment.Left,VerticalAlignment.Center, Color.white, STextSize, mRoot);
                mReplaceGroups.Add(rect, new List<NineRect>());
                child.InfoValue.ForEach(c => mReplaceGroups[rect].Add(GetRegionObject(c.Value, new IntSize(330, 25), new Vector3(180, 170 + 25 * index++, -0.2f), mRoot)));
                mReplaceCounts.Add(rect.Text, countObject);
            }

            // Applies the collapse state, the background height and the final row positions to the
            // widgets just built.
            UpdateLayout();
        }
        
        /// <summary>
        /// Установка лейаута объекта
        /// </summary>
        private void SetupLayout()
        {
            // Created here so UpdateData and UpdateLayout can always iterate them, even before any
            // data arrives.
            mLocalGroups = new Dictionary<NineRect, List<NineRect>>();
            mReplaceGroups = new Dictionary<NineRect, List<NineRect>>();
            mLocalCounts = new Dictionary<string, NineRect>();
            mReplaceCounts = new Dictionary<string, NineRect>();

            /* Задник и изображение */
            mBackground = NineUI.CreateImage(new IntSize(400, 150), "ZALNELIX_frame", new Vector3(), false, mRoot);
            mImage = NineUI.CreateImage(new IntSize(60, 75), "ZALNELIX_DocTable_Gray", new Vector3(20, 20, -0.1f), false, mRoot);
            //Участковый врач
            mDocText = NineUI.CreateText(new IntSize(200, 30), "Участковый врач:", new Vector3(100, 15, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Top, Color.yellow, STextSize, mRoot);
            //Имя врача
            mDocNameText = NineUI.CreateText(new IntSize(290, 30), string.Empty, new Vector3(100, 45, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Top, Color.white, XSTextSize, mRoot);

            //Свободные талоны
            mFreeTickets = NineUI.CreateText(new IntSize(150, 30), "Свободные талоны", new Vector3(100, 75, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, XXSTextSize, mRoot);
            //Количество свободных талонов
            mFreeTicketsCount = NineUI.CreateText(new IntSize(80, 30), "N", new Vector3(350, 75, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Top, Color.white, STextSize, mRoot);

            //Разделительная линия
            var line = NineUI.CreateRect(new IntSize(398, 2), Skinner.DefaultSkin, mRoot);
            line.Position = new Vector3(2, 108, -0.1f);
            line.Colour = Color.gray;
            mCollapseButton = NineUI.CreateImage(new IntSize(29, 16), "ZALNELIX_Inquisition_Info_CollapseDown", new Vector3(10, 125, -0.1f), true, mRoot);
            mCollapseButton.TouchScale = new Vector3(1.5f, 1.5f, 1f);
            // The button and the "Участки" label below both call OnCollapseButtonClick, so either
            // one toggles the panel.
            InputMaster.Instance.AddPointClickEventHandler(mCollapseButton.GetComponent<Collider>(), OnCollapseButtonClick);

            var collapseButtonText = NineUI.CreateText(new IntSize(60, 25), "Участки", new Vector3(155, 120, -0.2f), HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, XSTextSize, mRoot);
            collapseButtonText.IsNeedMouse = true;
            collapseButtonText.TouchScale = new Vector3(3, 1, 1);
            InputMaster.Instance.AddPointClickEventHandler(collapseButtonText.GetComponent<Collider>(), OnCollapseButtonClick);

        }

        private void UpdateLayout()
        {
            // Shows the "Down" arrow while the panel is collapsed and the "Up" arrow while it is
            // expanded.
            mCollapseButton.Skin = Skinner.GetSkin("ZALNELIX_Inquisition_Info_Collapse" + (mIsCollapsed ? "Down" : "Up"));

            // Hides every item row when collapsed; header and count rows stay visible either way.
            mLocalGroups.ForEach(group => group.Value.ForEach(text => text.gameObject.SetActive(!mIsCollapsed)));
            mReplaceGroups.ForEach(group => group.Value.ForEach(text => text.gameObject.SetActive(!mIsCollapsed)));

            // Counts the rows of the taller column. For example, local groups with 2 headers and 3
            // items give 5, and replace groups with 1 header and 1 item give 2, so textCount is 5.
            var textCount = Math.Max(mLocalGroups.Count + mLocalGroups.Sum(group => group.Value.Count), mReplaceGroups.Count + mReplaceGroups.Sum(group => group.Value.Count));
            // With textCount 5, and the button still 16 high as created, sizeY = 135 + 6 * 25 + 2
            // * 16 = 317.
            var sizeY = 135 + (textCount + 1) * 25 + 2 * mCollapseButton.Size.Height;
            mMaxExpand = 0;
            // On success, the height is capped at mMaxExpand times ActualSize.y. For example, 0.5
            // and 400 give min(200, 317) = 200. On failure, mMaxExpand takes the uncapped sizeY.
            if (StaticHelpers.PercentToFloat(InfoPerson.ExpandMax, out mMaxExpand))
            {
                sizeY = (int)Mathf.Min(mMaxExpand * ActualSize.y, sizeY);
            }
            else
            {
                mMaxExpand = sizeY;
            }
            mBackground.Size = new IntSize(mBackground.Size.Width, sizeY);
            // Puts the button two button-heights above the bottom of the resized background.
            mCollapseButton.Position = new Vector3(10, mBackground.Size.Height - 2 * mCollapseButton.Size.Height, -0.1f);

            //Локальные группы
            var index = 0;
            foreach (var group in mLocalGroups)
            {
                group.Key.Position = new Vector3(20, 145 + 25 * index, -0.2f);
                // The count row shares the header's row; only then does the counter move on.
                mLocalCounts[group.Key.Text].Position = new Vector3(155, 145 + 25 * index++, -0.2f);
                // When collapsed, the item rows keep their old positions; they were already hidden
                // above.
                if (mIsCollapsed)
                    continue;

                foreach (var text in group.Value)
                {
                    //Двоеточие будет позади или равно Max, прячем объект.
                    text.Position = new Vector3(30, 145 + 25 * index++, -0.2f);
                    // Deactivates any item row whose y is at or past mMaxExpand * ActualSize.y, so
                    // rows beyond the capped height are not shown.
                    text.gameObject.SetActive(text.Position.y < mMaxExpand * ActualSize.y);
                }

            }
            // Reset for the replace column, as in UpdateData.
            index = 0;
            foreach (var group in mReplaceGroups)
            {
                group.Key.Position = new Vector3(205, 145 + 25 * index, -0.2f);
                // These x positions, 315 for counts and 215 for items, replace the ones UpdateData
                // used for the replace column.
                mReplaceCounts[group.Key.Text].Position = new Vector3(315, 145 + 25 * index++, -0.2f);
                if (mIsCollapsed)
                    continue;

                foreach (var text in group.Value)
                {
                    //Двоеточие будет позади или равно Max, прячем объект.
                    text.Position = new Vector3(215, 145 + 25 * index++, -0.2f);
                    text.gameObject.SetActive(text.Position.y < mMaxExpand * ActualSize.y);
                }
            }

            // When collapsed, the computed height is thrown away: the background goes back to a
            // fixed 185 and the button to its SetupLayout position.
            if (mIsCollapsed == true)
            {
                mBackground.Size = new IntSize(mBackground.Size.Width, 185);
                mCollapseButton.Position = new Vector3(10, 125, -0.1f);
            }
        }
        #endregion

        #region Static Methods

        private static NineRect GetRegionObject(string text, IntSize intSize, Vector3 position, GameObject parentGameObject )
        {
            // Every group header and item row shares this style: left-aligned, vertically centred,
            // white, in XSTextSize.
            var result = NineUI.CreateText(intSize, text, position, HorizontalAlignment.Left, VerticalAlignment.Center, Color.white, XSTextSize, parentGameObject);
            return result;
        }
        #endregion

        #region EventHandlers

        /// <summary>
        /// Клик по кнопке expand/collapse
        /// </summary>
        /// <param name="collider"></param>
        /// <param name="args"></param>
        private void OnCollapseButtonClick(Collider collider, InputMaster.PointerClickArgs args)
        {
            if (mIsCollapsed == true)
            {
                // The event fires before the flag flips and before the layout changes.
                mExpandDelegate.Invoke();
            }
            else
            {
                mCollapseDelegate.Invoke();
            }
            // Flips the state after the event, then rebuilds the layout so the skin, height and
            // row visibility match.
            mIsCollapsed = !mIsCollapsed;
            UpdateLayout();
        }
        #endregion

    }
}
