/*
 * A horizontally scrolling strip of OrganumButton items with a fixed visible length. Init must run
 * first: it sets the slot width to length / visibleCount, creates the root that scrolls, and
 * places the arrows; AddItem then appends buttons slot by slot. Setting Move shifts the root,
 * toggles the arrows and clips each button to the visible window by squeezing its x scale, and
 * Select marks one button as clicked.
 */
using System.Collections.Generic;
using System.Linq;
using evvoLin.Platform.Entity;
using UnityEngine;
using System;
using Event = evvoLin.Platform.Entity.Event;
using Transform = UnityEngine.Transform;

public class OrganumAxle: MonoBehaviour
{
	public OrganumButton ButtonPrefab;
	public GameObject ArrowLeft;
	public GameObject ArrowRight;

	public float Move
	{
		set
		{
			var rootPos = mRoot.localPosition;
			rootPos.x = value;
			mRoot.localPosition = rootPos;
			mMove = value;
			// Left arrow shows once more than half a slot is scrolled off; right arrow while the
			// strip's end, count * mSize + Move, lies beyond mLength.
			ArrowLeft.SetActive(mMove + mSize * 0.5f < 0.0f);
			ArrowRight.SetActive(mMove > -mButtons.Count * mSize + mLength);

			foreach (var button in mButtons)
			{
				bool visible = button.transform.localPosition.x + value + mSize * 0.5f > 0.0f && button.transform.localPosition.x + value - mSize * 0.5f < mLength;
				button.Obj.gameObject.SetActive(visible);
				if (visible || mForceUpdate)
				{
					var trans = button.transform;
					var localScale = trans.localScale;
					// Slot p spans offset - mSize to offset in window units; right trims what lies
					// left of 0, left what lies past mLength. E.g. mSize 2, mLength 10, Move -1,
					// position 0: offset 1, width 1, centre 1.5 in root units, 0.5 in the window.
					var offset = value + (button.Position + 1) * mSize;
					var right = Mathf.Clamp(offset, 0.0f, mSize);
					var left = Mathf.Clamp(offset - mLength, 0.0f, mSize);
					var pos = new Vector3(offset - value - (right + left) * 0.5f, 0.0f, 0.0f);
					localScale.x = right - left;
					trans.localScale = localScale;
					trans.localPosition = pos;
					if (localScale.x == 0.0f)
					{
						button.Obj.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	int mIndex = -1;

	public void Select(int index)
	{
		if (mIndex != -1)
		{
			mButtons[mIndex].Clicked = false;
		}
		mButtons[index].Clicked = true;
		mIndex = index;
	}

	float mSize;
	float mLength;
	float mCount;
	float mMove;
	Action<Event> mRaiser;
	Transform mRoot;
	List<OrganumButton> mButtons;


	public void Init(int visibleCount, float offset, float length, Action<Event> raiser)
	{
		mSize = length / visibleCount;
		mLength = length;
		mCount = visibleCount;
		mRaiser = raiser;
		var root = new GameObject("root");
		root.SetParent(gameObject, true);
		root.transform.localPosition = new Vector3(0, -offset, 0);
		mRoot = root.transform;
		mButtons = new List<OrganumButton>();
		var t = ArrowLeft.transform;
		t.localPosition = new Vector3(0.0f, -offset, 0.0f);
		t.localScale = Vector3.one * mSize;
		t = ArrowRight.transform;
		t.localPosition = new Vector3(visibleCount * mSize, -offset, 0.0f);
		t.localScale = Vector3.one * mSize;
	}

	public void ApplyOrder(List<int> orderList)
	{
		orderList.ForEach((i, j) => mButtons[i].Position = j);
		// mForceUpdate makes Move recompute every button, not only those visible at their old
		// positions.
		mForceUpdate = true;
		Move = mMove;
		mForceUpdate = false;
	}

	bool mForceUpdate;

	public void AddItem(string caption, Event clickEvent)
	{
		var button = (OrganumButton)Instantiate(ButtonPrefab);
		button.gameObject.SetParent(mRoot, true);
		// Colour alternates white and gray by insertion order; the Position setter then picks a
		// material by position parity.
		button.Init(caption, mButtons.Count % 2 == 0 ? LSDCell.CellColor.White : LSDCell.CellColor.Gray, clickEvent, mRaiser);
		button.Position = mButtons.Count;
		button.Obj.gameObject.SetActive(mButtons.Count < mCount);
		var t = button.transform;
		t.localPosition = new Vector3((mButtons.Count + 0.5f) * mSize, 0.0f, 0.0f);
		t.localScale = Vector3.one * mSize;
		mButtons.Add(button);
	}
}
