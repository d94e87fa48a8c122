/*
 * Builds a dial picker with one prefix drum and three digit drums (hundreds, tens, ones), each a
 * BarabanItem whose plus and minus buttons call back into this view. Each turn of a drum rebuilds
 * the three-digit code and the current prefix and looks up a lookup entry that matches both. The
 * submit button is enabled only when an entry is found and the control is active, and clicking it
 * raises that entry's event. OnSetupView copies prefixes and lookups from the bound element and
 * builds the UI; it must run before Update, whose first pass fills in the texts and shows the
 * first selection. The "setactive" and "resetlevel" commands toggle activity or set every drum
 * back to zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using evvoLin.Platform.Entity;
using Assets.Platform.Scripts.Core;
using Event = evvoLin.Platform.Entity.Event;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class BarabanControlScript : ControlElementView<BarabanControl>
{
    /// <summary>
    /// Prefix names in the order of BarabanPrefixes; the prefix drum steps through them by the
    /// index mSelectedPrefix.
    /// </summary>
    private List<string> mPrefixes = new List<string>();
    /// <summary>
    /// One entry per lookup, with Number parsed to an int; a Number that fails to parse becomes
    /// code 0, because int.TryParse writes 0 on failure.
    /// </summary>
    private List<LpuLookupEntry> mEntries = new List<LpuLookupEntry>();
    /// <summary>
    /// The order is fixed: index 0 is the prefix drum, then hundreds, tens and ones.
    /// SelectionChanged relies on this order.
    /// </summary>
    private BarabanItem[] mItems = null;
    /// <summary>
    /// Parent of everything created here, so the whole layout can be scaled and shifted as one.
    /// </summary>
    private GameObject mRoot = null;

    class LpuLookupEntry
    {
        public int Code { get; set; }
        public string TypePrefix { get; set; }
        public Event Event { get; set; }
    }

    NineRect mFrame = null;
    NineRect mCaption = null;
    NineButton mSubmit = null;

    /// <summary>
    /// Digits as [hundreds, tens, ones], each kept in 0..9 by the wrap-around arithmetic below.
    /// </summary>
    private int[] mSelectedCode = new int[] { 0, 0, 0 };
    public enum DigitPosition
    {
        Hundred,
        Ten,
        One,
    }


    /// <summary>
    /// The entry that matches the current dial, or null; submit raises its Event.
    /// </summary>
    LpuLookupEntry selectedEntry = null;
    private bool mIsActive = false;
    /// <summary>
    /// The setter refreshes the submit button, the drum buttons and the caption together, so it can
    /// only be used once OnSetupView has created them.
    /// </summary>
    public bool IsActive
    {
        get
        {
            return mIsActive;
        }
        set
        {
            mIsActive = value;
            CheckUIEnabledState();
        }
    }

    public override Vector3 MinimumSize
    {
        get
        {
            // Fits the layout below: on wide screens the submit button ends at 155 + 8 + 32 = 195,
            // and the frame ends at 12 + 288 = 300.
            return new Vector3(314, 195, 1);
        }
    }

    /// <summary>
    /// Sets the field directly and not the property, because the UI the setter touches does not
    /// exist yet; OnSetupView later replaces this value with the element's Active flag.
    /// </summary>
    void Awake()
    {
        mIsActive = true;
    }

    protected override void OnSetupView(BarabanControl bindingElement)
    {
        // Clears children from any earlier setup so that the UI is not built twice.
        foreach (Transform child in transform)
            Destroy(child.gameObject);

        mRoot = new GameObject();

        mRoot.SetParent(gameObject, true);

        // Only depth is scaled, to a fifth of the view's depth; x and y stay in layout units.
        mRoot.transform.localScale = new Vector3(1, 1, ActualSize.z / 5);

        mPrefixes = bindingElement.BarabanPrefixes.Select((x) => x.Name).ToList();
        // Parses each Number once here, so lookups later compare ints: "007" and "7" both become
        // 7.
        mEntries = bindingElement.BarabanLookups.Select(x =>
            {
                int code;
                int.TryParse(x.Number, out code);
                return new { code = code, prefix = x.Prefix, x.Event };
            }).Select(item =>
                        new LpuLookupEntry { Code = item.code, TypePrefix = item.prefix, Event = item.Event }
                     ).ToList();

        // Wide screens get a taller caption, and everything below the caption moves down 8 units.
        int captionFontSize = Assets.Platform.ScreenMaster.IsWideScreen ? 23 : 20;
        int yShift = Assets.Platform.ScreenMaster.IsWideScreen ? 8 : 0;

        // Заголовок про то, что надо выбрать ЛПУ
        mCaption = NineUI.CreateRect(new IntSize(249, captionFontSize), Skinner.DefaultSkin, mRoot);
        mCaption.TextSize = (Assets.Platform.ScreenMaster.IsWideScreen ? 10 : 8);
        mCaption.IsBackgroundVisible = false;
        mCaption.Position = new Vector3(11, 10, 5);

        // Рамочка для битсы
        mFrame = NineUI.CreateRect(new IntSize(288, 116), "ZALNELIX_frame_map_end_lpu", mRoot);
        mFrame.IsNeedMouse = false;
        mFrame.Position = new Vector3(12, 36 + yShift, 2);

        // Кнопка подтверждения
        mSubmit = NineUI.CreateButton(new IntSize(254, 32), "ZALNELIX_btn_darkblu", mRoot);
        mSubmit.TextSize = 8;
        mSubmit.TextHorizontalAlignment = HorizontalAlignment.Center;
        mSubmit.TextVerticalAlignment = VerticalAlignment.Center;
        mSubmit.Position = new Vector3(28, 155 + yShift, 5);
        // Does nothing unless the dial matches an entry that carries an event.
        mSubmit.Click += (btn) =>
        {
            // тут клики по кнопке электронного талона
            if (selectedEntry != null && selectedEntry.Event != null)
                Raise(selectedEntry.Event);
        };

        // Only the prefix drum uses the wide layout (84 units against 55), since prefix names are
        // longer than single digits.
        mItems = new BarabanItem[]
		{
			new BarabanItem(transform.localScale, true) {
                UpAction = () => IncreasePrefix(),
                DownAction = () => DecreasePrefix()
            },
			new BarabanItem(transform.localScale, false) {
                UpAction = () => IncreaseDigit(DigitPosition.Hundred),
                DownAction = () => DecreaseDigit(DigitPosition.Hundred)
            },
			new BarabanItem(transform.localScale, false) {
                UpAction = () => IncreaseDigit(DigitPosition.Ten),
                DownAction = () => DecreaseDigit(DigitPosition.Ten)
            },
			new BarabanItem(transform.localScale, false) {
                UpAction = () => IncreaseDigit(DigitPosition.One),
                DownAction = () => DecreaseDigit(DigitPosition.One)
            }
		};

        Vector3 pos = new Vector3(29, 41 + yShift, 2);
        // Drums are placed left to right: prefix at x 29, hundreds at 29 + 85 = 114, tens at 170,
        // ones at 226. Each step is one unit more than the previous drum's width.
        for (int i = 0; i < mItems.Length; i++)
        {
            if (i == 1)
                pos += 85 * Vector3.right;
            else if (i > 1)
                pos += 56 * Vector3.right;

            mItems[i].SetPosition(pos);
            mItems[i].SetParent(mRoot);
        }

        // Adds the view height to the y of every child of mRoot. This runs after all positions are
        // set, so the offset is applied only once.
        foreach (Transform child in mRoot.transform)
            child.localPosition += new Vector3(0, ActualSize.y, 0);

        // Must come after the submit button, drums and caption exist, because the setter writes to
        // them.
        IsActive = bindingElement.Active;

        // Makes the next Update do its first-time text and selection pass.
        mInitialize = false;
    }

    #region Extra

    public override void Command(Command command)
    {
        // If the parameter does not parse, the state is left unchanged; base.Command still runs
        // for every command name.
        if (command.Name == "setactive")
        {
            bool state;
            if (Boolean.TryParse(command.GetParamValue(Element.SetActiveKey), out state))
            {
                IsActive = state;
            }
        }
        else if (command.Name == "resetlevel")
        {
            ResetSelection();
        }

        base.Command(command);
    }

    /// <summary>
    /// Submit, like SelectionChanged sets it, is enabled only while active and the dial matches an
    /// entry.
    /// </summary>
    void CheckUIEnabledState()
    {
        mSubmit.IsEnabled = mIsActive && selectedEntry != null;
        mSubmit.TextColor = mSubmit.IsEnabled ? new Color(0.768628f, 0.768628f, 0.768628f) : new Color(0.164706f, 0.164706f, 0.168627f);
        // Drum buttons follow the control's state whether or not an entry is selected.
        foreach (var item in mItems)
            item.IsActive = IsActive;
        mCaption.Text = mIsActive ? Element.Caption : Element.InactiveCaption;
    }

    private bool mInitialize = false;

    void Update()
    {
        // Runs only on the first Update after setup, when Element and the widgets are ready; it
        // then flips the flag so later frames only animate.
        if (!mInitialize)
        {
            mCaption.Text = (mIsActive ? Element.Caption : Element.InactiveCaption);
            mSubmit.Text = Element.Submit;
            UpdateSelection();
            mInitialize = !mInitialize;
        }

        foreach (var item in mItems)
            item.UpdateAnimation(Time.deltaTime);
    }

    /// <summary>
    /// Index into mPrefixes. UpdateSelection resets it to 0 if it is out of range.
    /// </summary>
    int mSelectedPrefix = 0;
    private void IncreasePrefix()
    {
        if (mPrefixes.Count == 0)
            return;

        // Wraps forward: with 3 prefixes, index 2 goes to 0.
        mSelectedPrefix = (mSelectedPrefix + 1) % mPrefixes.Count;
        UpdateSelection();
    }

    private void DecreasePrefix()
    {
        if (mPrefixes.Count == 0)
            return;

        // Count is added before subtracting because C# % keeps the sign of the left operand: with
        // 3 prefixes, index 0 goes to (0 + 3 - 1) % 3 = 2 and not to -1.
        mSelectedPrefix = (mSelectedPrefix + mPrefixes.Count - 1) % mPrefixes.Count;
        UpdateSelection();
    }

    private int SelectedCode
    {
        get
        {
            // For example, digits {3, 0, 7} give 307.
            return mSelectedCode[0] * 100 + mSelectedCode[1] * 10 + mSelectedCode[2];
        }
    }

    private void IncreaseDigit(DigitPosition pos)
    {
        switch (pos)
        {
            case DigitPosition.Hundred:
                // Wraps 9 back to 0.
                mSelectedCode[0] = (mSelectedCode[0] + 1) % 10;
                break;
            case DigitPosition.Ten:
                mSelectedCode[1] = (mSelectedCode[1] + 1) % 10;
                break;
            case DigitPosition.One:
                mSelectedCode[2] = (mSelectedCode[2] + 1) % 10;
                break;
            default:
                // Only reached by a value cast to DigitPosition outside the three named members.
                throw new System.ComponentModel.InvalidEnumArgumentException();
        }

        UpdateSelection();
    }

    private void DecreaseDigit(DigitPosition pos)
    {
        switch (pos)
        {
            case DigitPosition.Hundred:
                // Adding 9 mod 10 steps back by one without going negative: 0 goes to 9.
                mSelectedCode[0] = (mSelectedCode[0] + 9) % 10;
                break;
            case DigitPosition.Ten:
                mSelectedCode[1] = (mSelectedCode[1] + 9) % 10;
                break;
            case DigitPosition.One:
                mSelectedCode[2] = (mSelectedCode[2] + 9) % 10;
                break;
            default:
                throw new System.ComponentModel.InvalidEnumArgumentException();
        }

        UpdateSelection();
    }

    /// <summary>
    /// Called for "resetlevel"; the final UpdateSelection animates the drums back and refreshes
    /// submit.
    /// </summary>
    private void ResetSelection()
    {
        mSelectedPrefix = 0;
        mSelectedCode[0] = 0;
        mSelectedCode[1] = 0;
        mSelectedCode[2] = 0;

        UpdateSelection();
    }

    private void UpdateSelection()
    {
        // With no prefixes nothing is looked up, so selectedEntry and the drums keep their current
        // state.
        if (mPrefixes.Count == 0)
            return;

        // Guards against the index outliving a shorter prefix list set by a later setup.
        if (mPrefixes.Count <= mSelectedPrefix)
            mSelectedPrefix = 0;

        int code = SelectedCode;
        string prefix = mPrefixes[mSelectedPrefix];
        // Both prefix and code must match. If several entries match, List.Find returns the first;
        // if none match, it returns null and submit is disabled.
        LpuLookupEntry entry = mEntries.Find(e => e.TypePrefix == prefix && e.Code == code);

        SelectionChanged(entry, prefix, code);
    }

    private void SelectionChanged(LpuLookupEntry entry, string prefix, int code)
    {
        selectedEntry = entry;

        // Submit is only enabled while active and when the dial matches an entry.
        mSubmit.IsEnabled = mIsActive && entry != null;
        mSubmit.TextColor = mSubmit.IsEnabled ? new Color(0.768628f, 0.768628f, 0.768628f) : new Color(0.164706f, 0.164706f, 0.168627f);

        // Splits the code back into digits for each drum: 307 gives "3", "0" and "7". Each drum
        // animates only if its own text changes.
        mItems[0].AnimateChange(prefix);
        mItems[1].AnimateChange((code / 100).ToString());
        mItems[2].AnimateChange((code / 10 % 10).ToString());
        mItems[3].AnimateChange((code % 10).ToString());
    }

    #endregion
}
