/*
 * Builds a page indicator: one round button per page of the bound element, with left and right
 * arrows that wrap around. The selected page's dot gets a filled skin and no click action. Every
 * other dot, and both arrows, raise a page's Event through closures made by MakeAction. A "select"
 * command calls SelectPage, which unsubscribes the stored handlers and rebinds the dots and arrows
 * around the new page.
 */
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;

public class PageControlScript : ControlElementView<PageControl>
{
	NineButton mButtonLeft;
	NineButton.NineButtonClickEventHandler mButtonLeftAction;
	List<NineButton> mButtonPoint;
	/// <summary>
	/// This list lines up index for index with mButtonPoint and Element.Page. A null entry marks a
	/// dot that has no click handler.
	/// </summary>
	List<NineButton.NineButtonClickEventHandler> mButtonPointActions;
	NineButton mButtonRight;
	NineButton.NineButtonClickEventHandler mButtonRightAction;
	int mItemsCount;
	int indexSelectedPage;

	public string Name { get; set; }

	public override Vector3 MinimumSize
	{
		get
		{
			return new Vector3(205.8f, 35.5f, 1);
		}
	}

	protected override void OnSetupView (PageControl bindingElement)
	{

		mButtonPoint = new List<NineButton>();
		mButtonPointActions = new List<NineButton.NineButtonClickEventHandler>();

		var size = new Vector2(ActualSize.x, ActualSize.y);
		mItemsCount = Element.Page.Count;

		// Dots are spread evenly over the width, leaving 15 units for each arrow. With width 205.8
		// and 3 pages, offset is 175.8 / 4 = 43.95. Dot i then centres at 15 + 43.95·(i+1), and 7
		// is subtracted because the button is 14 wide.
		var offset = (size.x - 30) / (mItemsCount + 1);

		for(int i = 0; i < mItemsCount; i++)
		{
			var btn = NineUI.CreateButton(new IntSize(14, 14), Skinner.DefaultSkin, gameObject);
			btn.Position = new Vector3(15 + offset * (i+1) - 7, ((size.y - 14) * 0.5f) - ActualSize.y, 0);
			btn.TouchScale = new Vector3(2.5f, 2.5f, 2.5f);
			if(Element.Page[i].Selected)
			{
				btn.Skin = Skinner.GetSkin("ZALNELIX_circle_fill");
				// If several pages are marked Selected, the last one wins. If none is, the index
				// keeps its default of 0.
				indexSelectedPage = i;
				mButtonPointActions.Add(null);
			}
			else
			{
				btn.Skin = Skinner.GetSkin("ZALNELIX_circle_stroke");
				Page page = Element.Page[i]; 
				var onClick = MakeAction(page);
				btn.Click += onClick;
				mButtonPointActions.Add(onClick);
			} 
			mButtonPoint.Add(btn);
		}
		mButtonLeft = NineUI.CreateButton(new IntSize(15, 18), "ZALNELIX_circle_triangle_left", gameObject);
		// mItemsCount is added before subtracting so the modulo stays non-negative. With the
		// selected page 0 of 4, (0+3) % 4 = 3 gives the last page.
		var leftPageIndex = (indexSelectedPage + mItemsCount - 1) % mItemsCount;
		{
			Page page = Element.Page[leftPageIndex]; 
			var onClick = MakeAction(page);
			mButtonLeft.Click += onClick;
			mButtonLeftAction = onClick;
		}
		mButtonLeft.Position = new Vector3(0, ((size.y - 18) * 0.5f) - ActualSize.y, 0);
		mButtonLeft.TouchScale = new Vector3(3.1f, 3.1f, 3.1f);

		mButtonRight = NineUI.CreateButton(new IntSize(15, 18), "ZALNELIX_circle_triangle_right", gameObject);
		var rightPageIndex = (indexSelectedPage + 1) % mItemsCount;
		{
			Page page = Element.Page[rightPageIndex]; 
			var onClick = MakeAction(page);
			mButtonRight.Click += onClick;
			mButtonRightAction = onClick;
		}
		mButtonRight.Position = new Vector3(size.x -15, ((size.y - 18) * 0.5f) - ActualSize.y, 0);
		mButtonRight.TouchScale = new Vector3(2.5f, 2.5f, 2.5f);
	}

	public override void Command(Command command)
	{
		switch(command.Name)
		{
		case "select":
			// If the parameter is absent, pageID is null.
			var pageID = command.GetParamValue(Element.PageIDKey, null);
			SelectPage(pageID);
			break;
		}
		base.Command(command);
	}

	void SelectPage(string pageID)
	{
		// If no page ID matches, dot 0 is drawn filled, every dot gets a click handler, and the
		// arrows keep their previous targets.
		var selectedIndex = 0;
		for(int i = 0, l = Element.Page.Count; i < l; i++)
		{
			Page page = Element.Page[i];
			// The old handler is removed first so that repeated selections do not stack duplicate
			// handlers on a dot.
			if(mButtonPointActions[i] != null)
			{
				mButtonPoint[i].Click -= mButtonPointActions[i];
				mButtonPointActions[i] = null;
			}
			if(page.ID == pageID)
			{
				selectedIndex = i;
				int prevIndex = (i + l - 1) % l;
				int nextIndex = (i + 1) % l;

				Page prevPage = Element.Page[prevIndex]; 
				Page nextPage = Element.Page[nextIndex]; 
				var prevOnClick = MakeAction(prevPage);
				var nextOnClick = MakeAction(nextPage);
				// Delegates are removed by reference, which is why each handler made by MakeAction
				// is stored in a field.
				mButtonLeft.Click -= mButtonLeftAction;
				mButtonRight.Click -= mButtonRightAction;
				mButtonLeft.Click += prevOnClick;
				mButtonRight.Click += nextOnClick;
				mButtonLeftAction = prevOnClick;
				mButtonRightAction = nextOnClick;
			} 
			else
			{
				var onClick = MakeAction(page);
				mButtonPoint[i].Click += onClick;
				mButtonPointActions[i] = onClick;
			}
		}
		for(int i = 0, l = mButtonPoint.Count; i < l; i++)
		{
			mButtonPoint[i].Skin = Skinner.GetSkin(selectedIndex == i ? "ZALNELIX_circle_fill" : "ZALNELIX_circle_stroke");
		}
	}

	NineButton.NineButtonClickEventHandler MakeAction(Page page)
	{
		// The closure captures the Page object itself, so a click raises that page's Event.
		return (s) =>
		{
			Raise(page.Event);
		};
	}
}
