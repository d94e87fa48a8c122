/*
 * Builds a radio-button panel from skinned rectangles: the options sit in one row and, when the
 * bound control allows choosing all, its last item is drawn as an extra option below the row.
 * Layout is computed in a space 230 units high whose width keeps the control's aspect ratio, then
 * the finished tree is aligned into the control's bounds. Each option gets a box collider mapped
 * to its Event, and a click forwards that Event through Raise. A hidden glow per item ID waits in
 * mSelectors, and SelectedKey, set on setup or by a "select" command, shows the chosen one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;
using Event = evvoLin.Platform.Entity.Event;

public class OptionBracedControlScript: ControlElementView<OptionBracedControl>
{
	GameObject mRoot;
	IntSize ZALNELIX_Radio_Top;
	IntSize ZALNELIX_Radio_Circle;
	IntSize ZALNELIX_Radio_SelectorO;

	/// <summary>
	/// Collider-to-Event map whose keys are also registered with InputMaster, so it is emptied only
	/// through ClearCollidersDictionary, which unregisters them.
	/// </summary>
	Dictionary<Collider, Event> mCollidersEventsDictionary;
	Dictionary<string, GameObject> mSelectors;

	string mSelectedKey;

	public string SelectedKey
	{
		get { return mSelectedKey; }
		// Hides the previous key's glow before showing the new key's; null or an ID with no glow
		// leaves none shown.
		set
		{
			if (mSelectedKey != null && mSelectors.ContainsKey(mSelectedKey))
			{
				mSelectors[mSelectedKey].SetActive(false);
			}
			mSelectedKey = value;
			if (mSelectedKey != null && mSelectors.ContainsKey(mSelectedKey))
			{
				mSelectors[mSelectedKey].SetActive(true);
			}
		}
	}

	/// <summary>
	/// These skin sizes drive every position computed in RecreateList, so they are cached before
	/// any setup.
	/// </summary>
	void Awake()
	{
		ZALNELIX_Radio_Top = Skinner.GetSkin("ZALNELIX_Radio_Top").Size;
		ZALNELIX_Radio_Circle = Skinner.GetSkin("ZALNELIX_Radio_Circle").Size;
		ZALNELIX_Radio_SelectorO = Skinner.GetSkin("ZALNELIX_Radio_SelectorO").Size;
		mCollidersEventsDictionary = new Dictionary<Collider, Event>();
		mSelectors = new Dictionary<string, GameObject>();
	}

	void OnDestroy()
	{
		ClearCollidersDictionary();
	}

	protected override void OnSetupView(OptionBracedControl bindingElement)
	{
		// With ChooseAllAvailable the last item becomes the extra option and the rest form the
		// row; the list must then hold at least one item because Last throws on an empty list, and
		// with exactly one item the row is empty and nothing is built.
		if (bindingElement.ChooseAllAvailable)
		{
			RecreateList(bindingElement.OptionBracedItem.Take(bindingElement.OptionBracedItem.Count - 1).ToList(), bindingElement.OptionBracedItem.Last());
		}
		else
		{
			RecreateList(bindingElement.OptionBracedItem, null);
		}

		var item = bindingElement.OptionBracedItem.FirstOrDefault(e => e.Selected);
		if (item != null)
			SelectedKey = item.ID;
	}

	void RecreateList(List<OptionBracedItem> elements, OptionBracedItem elementAll)
	{
		// Drops the old handlers, glows and root first, so repeated setups do not stack trees or
		// click handlers.
		ClearCollidersDictionary();
		mSelectors.Clear();
		if (mRoot != null)
			UnityEngine.Object.Destroy(mRoot);
		if (elements.Count == 0)
			return;
		mRoot = new GameObject("RadioButtonHome");

		var stuff = new GameObject("Stuff");
		stuff.SetParent(mRoot, true);
		var frontline = new GameObject("Frontline");
		frontline.SetParent(mRoot, true);
		var selectorUs = new List<GameObject>();

		const int kAllHeight = 230;
		// Keeps the control's aspect at height 230, e.g. ActualSize 400 by 200 gives 230 / 200 *
		// 400 = 460.
		int kAllWidth = (int)(kAllHeight / ActualSize.y * ActualSize.x);
		// Width left for the options after n + 1 separator columns and a 6-unit margin on each
		// side, e.g. 460 - 20 * 4 - 12 = 368 for three options with separators 20 wide.
		int tWidth = kAllWidth - ZALNELIX_Radio_Top.Width * (elements.Count + 1) - 6 - 6; 

		var optionWidths = new int[elements.Count];
		var circleOffset = new int[elements.Count];
		
		// Splits tWidth into integer widths that add up exactly, giving the remainder to earlier
		// options: 368 over three gives 122 to the last, then 123 and 123.
		for (int i = optionWidths.Length; i > 0; i--)
		{
			int val = tWidth / i;
			tWidth -= val;
			optionWidths[i - 1] = val;
		}
		{ // side
			// Centres each circle in its option's gap, which starts after the left separator: gap
			// 123 and circle 30 wide put the first circle at 26 + 46 = 72.
			int x = 6 + ZALNELIX_Radio_Top.Width;
			for (int i = 0; i < optionWidths.Length; i++)
			{
				circleOffset[i] = x + ((optionWidths[i] - ZALNELIX_Radio_Circle.Width) >> 1);
				x += ZALNELIX_Radio_Top.Width + optionWidths[i];
			}
		}
		{ // top
			var x = 6;
			var y = 7;
			CreateNRElement(new IntRect(x, y, ZALNELIX_Radio_Top.Width, ZALNELIX_Radio_Top.Height), "ZALNELIX_Radio_Top", stuff);
			for (int i = 0; i < optionWidths.Length; i++)
			{
				x += ZALNELIX_Radio_Top.Width + optionWidths[i];
				CreateNRElement(new IntRect(x, y, ZALNELIX_Radio_Top.Width, ZALNELIX_Radio_Top.Height), "ZALNELIX_Radio_Top", stuff);
			}
		}
		{ // bottom left-right
			var x = 6;
			var y = 7 + ZALNELIX_Radio_Top.Height;
			if (elementAll == null)
			{
				CreateNRElement(new IntRect(x, y, circleOffset[0] - x, 105 - y), "ZALNELIX_Radio_Left", stuff);
			}
			else
			{
				CreateNRElement(new IntRect(x, y, circleOffset[0] - x, 108 - y), "EMAS_Radio_LeftCross", stuff);
			}
			// x steps through the centre lines of the inner separators; each stretch between
			// neighbouring circles is drawn as one piece from circle i to that centre and one from
			// the centre to circle i + 1.
			x = 6 + (ZALNELIX_Radio_Top.Width >> 1);
			for (int i = 0; i < optionWidths.Length - 1; i++)
			{
				x += ZALNELIX_Radio_Top.Width + optionWidths[i];
				CreateNRElement(new IntRect(circleOffset[i] + ZALNELIX_Radio_Circle.Width, y, x - circleOffset[i] - ZALNELIX_Radio_Circle.Width, 105 - y), "ZALNELIX_Radio_BottomCrossL", stuff);
				CreateNRElement(new IntRect(x, y, circleOffset[i + 1] - x, 105 - y), "ZALNELIX_Radio_BottomCrossR", stuff);
			}
			x = circleOffset[circleOffset.Length - 1] + ZALNELIX_Radio_Circle.Width;
			if (elementAll == null)
			{
				CreateNRElement(new IntRect(x, y, kAllWidth - x - 6, 105 - y), "ZALNELIX_Radio_Right", stuff);
			}
			else
			{
				CreateNRElement(new IntRect(x, y, kAllWidth - x - 6, 108 - y), "ZALNELIX_Radio_RightCross", stuff);
			}
		}
		{ // bottom circles
			var y = 74;
			for (int i = 0; i < circleOffset.Length; i++)
			{
				CreateNRElement(new IntRect(circleOffset[i], y, ZALNELIX_Radio_Circle.Width, ZALNELIX_Radio_Circle.Height), "ZALNELIX_Radio_Circle", stuff);
			}
		}
		{ // text
			// Each label spans from the centre of its left separator to the centre of its right
			// one, so neighbouring labels meet without overlapping.
			var x = 6 + (ZALNELIX_Radio_Top.Width >> 1);
			var y = 7;
			for (int i = 0; i < optionWidths.Length; i++)
			{
				CreateNRText(new IntRect(x, y, ZALNELIX_Radio_Top.Width + optionWidths[i], 80 - y), elements[i].Title, stuff);
				x += ZALNELIX_Radio_Top.Width + optionWidths[i];
			}
		}
		{ // hiding cols
			var x = 6 + (ZALNELIX_Radio_Top.Width >> 1);
			var y = 7;
			for (int i = 0; i < optionWidths.Length; i++)
			{
				int w = ZALNELIX_Radio_Top.Width + optionWidths[i];
				int h = 74 + ZALNELIX_Radio_Circle.Height - y;
				GameObject newObj = new GameObject("Col"); //Create the GameObject
				newObj.SetParent(frontline, true);
				// A BoxCollider is centred on its GameObject, so the object sits at the rect's
				// centre; y is negated because layout y grows downward while local y grows upward.
				newObj.transform.localPosition = new Vector3(x + w * 0.5f, -y - h * 0.5f, 0);
				var col = newObj.AddComponent<BoxCollider>();
				col.size = new Vector3(w, h, 0);
				AddColiderToDictionary(col, elements[i].Event);
				x += w;
			}
		}
		{ // selectorUs
			// Each glow frames its option from 3 units outside the left separator to 3 units past
			// the right one, plus a ring centred on the option's circle.
			int x = 3;
			int y = 4;
			for (int i = 0; i < optionWidths.Length; i++)
			{
				var glow = new GameObject("Glow");
				glow.SetParent(frontline, true);
				CreateNRElement(new IntRect(x, y, (ZALNELIX_Radio_Top.Width + 3) * 2 + optionWidths[i], 108 - y), "ZALNELIX_Radio_SelectorU", glow);
				selectorUs.Add(glow.transform.GetChild(0).gameObject);
				CreateNRElement(new IntRect(circleOffset[i] + ((ZALNELIX_Radio_Circle.Width - ZALNELIX_Radio_SelectorO.Width) >> 1), 74 + ((ZALNELIX_Radio_Circle.Height - ZALNELIX_Radio_SelectorO.Height) >> 1), ZALNELIX_Radio_SelectorO.Width, ZALNELIX_Radio_SelectorO.Height), "ZALNELIX_Radio_SelectorO", glow);
				glow.SetActive(false);
				mSelectors[elements[i].ID] = glow;
				x += ZALNELIX_Radio_Top.Width + optionWidths[i];
			}
		}
		if (elementAll != null)
		{
			// The extra option's circle is centred horizontally at y 137, with lines from each
			// margin to the circle and its title filling the space below it to the bottom edge.
			var x = (kAllWidth - ZALNELIX_Radio_Circle.Width) >> 1;
			var y = 108;
			CreateNRElement(new IntRect(6, y, x - 6, 168 - y), "ZALNELIX_Radio_Left", stuff);
			x += ZALNELIX_Radio_Circle.Width;
			CreateNRElement(new IntRect(x, y, kAllWidth - x - 6, 168 - y), "ZALNELIX_Radio_Right", stuff);

			y = 137;
			CreateNRElement(new IntRect(x - ZALNELIX_Radio_Circle.Width, y, ZALNELIX_Radio_Circle.Width, ZALNELIX_Radio_Circle.Height), "ZALNELIX_Radio_Circle", stuff);

			y = 137 + ZALNELIX_Radio_Circle.Height;
			CreateNRText(new IntRect(0, y, kAllWidth, kAllHeight - y), elementAll.Title, stuff);
			// Its clickable area spans the full inner width from the bottom of the row circles,
			// where the row's areas end, to the bottom edge.
			y = 74 + ZALNELIX_Radio_Circle.Height;
			var h = kAllHeight - y;
			{
				var newObj = new GameObject("Col"); //Create the GameObject
				newObj.SetParent(mRoot, true);
				newObj.transform.localPosition = new Vector3(kAllWidth * 0.5f, -y - h * 0.5f, 0);
				var col = newObj.AddComponent<BoxCollider>();
				col.size = new Vector3(kAllWidth - 6 - 6, h, 0);
				AddColiderToDictionary(col, elementAll.Event);
			}
			{ // selectorUs
				int xx = 3;
				int yy = 4;
				var glow = new GameObject("Glow");
				glow.SetParent(frontline, true);
				CreateNRElement(new IntRect(xx, yy, kAllWidth - xx * 2, 171 - yy), "ZALNELIX_Radio_SelectorU", glow);
				selectorUs.Add(glow.transform.GetChild(0).gameObject);
				CreateNRElement(new IntRect(x - ZALNELIX_Radio_Circle.Width + ((ZALNELIX_Radio_Circle.Width - ZALNELIX_Radio_SelectorO.Width) >> 1), 137 + ((ZALNELIX_Radio_Circle.Height - ZALNELIX_Radio_SelectorO.Height) >> 1), ZALNELIX_Radio_SelectorO.Width, ZALNELIX_Radio_SelectorO.Height), "ZALNELIX_Radio_SelectorO", glow);
				glow.SetActive(false);
				mSelectors[elementAll.ID] = glow;
			}
		}

		mRoot.SetParent(gameObject, true);
		mRoot.AlignToBounds(new Bounds(ActualSize / 2, ActualSize), true, AlignType.Center, AlignType.Center, AlignType.Bottom);

		// Depth is set after alignment because it is expressed in mRoot's local units using
		// mRoot.transform.localScale as it stands then; glow frames sit halfway into the control's
		// depth and the static layer is pushed back by the full depth less one frontline unit.
		foreach (var selectorU in selectorUs)
		{
			var localPos = selectorU.transform.localPosition;
			localPos.z = ActualSize.z / mRoot.transform.localScale.z * 0.5f;
			selectorU.transform.localPosition = localPos;
		}
		stuff.transform.localPosition = new Vector3(0, 0, ActualSize.z / mRoot.transform.localScale.z - 1.0f * frontline.transform.localScale.z);
	}

	void AddColiderToDictionary(Collider col, Event e)
	{
		mCollidersEventsDictionary[col] = e;
		InputMaster.Instance.AddPointClickEventHandler(col, OnColliderClick);
	}

	void ClearCollidersDictionary()
	{
		// When InputMaster is already gone the handlers are not removed, but the map is still
		// emptied.
		if (InputMaster.Instance != null)
		{
			foreach (var col in mCollidersEventsDictionary.Keys)
			{
				InputMaster.Instance.RemovePointClickHandler(col);
			}
		}
		mCollidersEventsDictionary.Clear();
	}

	private void OnColliderClick(Collider col, InputMaster.PointerClickArgs args)
	{
		if (mCollidersEventsDictionary.ContainsKey(col))
		{
			Raise(mCollidersEventsDictionary[col]);
		}
	}

	public override void Command(Command command)
	{
		switch (command.Name)
		{
			case "select":
				{
					// base.Command still runs after every command, handled or not.
					SelectedKey = command.GetParamValue(Element.SelectIDKey);
				}
				break;
			case "deselect":
				break;
		}
		base.Command(command);
	}

	void CreateNRElement(IntRect rect, string skin, GameObject parent)
	{
		var nr = NineUI.CreateRect(new IntSize(rect.Width, rect.Height), skin, parent);
		// Layout y grows downward, so it is negated here; drawn rects do not take the mouse,
		// clicks come through the box colliders instead.
		nr.transform.localPosition = new Vector3(rect.X, -rect.Y, 0);
		nr.IsNeedMouse = false;
	}

	void CreateNRText(IntRect rect, string text, GameObject parent)
	{
		var nr = NineUI.CreateRect(new IntSize(rect.Width, rect.Height), Skinner.DefaultSkin, parent);
		nr.transform.localPosition = new Vector3(rect.X, -rect.Y, 0);
		nr.IsNeedMouse = false;
		nr.IsBackgroundVisible = false;
		nr.Text = text;
		nr.TextHorizontalAlignment = HorizontalAlignment.Center;
		nr.TextVerticalAlignment = VerticalAlignment.Center;
		nr.TextSize = 14;
	}
}
