/*
 * Builds a row of colored toggle buttons by cloning a template object and spacing the copies along
 * x. It tracks one selected button, marked by a selector object moved onto it. Initialize must be
 * called before Recreate or SelectedButtonKey, since both use the list it creates. Recreate
 * destroys the previous copies before adding new ones.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TrendPlacerOptionButtons : MonoBehaviour
{
	[SerializeField] private GameObject mSampleButton;
	[SerializeField] private GameObject mSelector;
	[SerializeField] private float mButtonOffset;


	private TrendPlacerColorToggleButton mSelectedButton;
	private List<TrendPlacerColorToggleButton> mButtons;

	public string SelectedButtonKey
	{
		get
		{
			return SelectedButton != null ? SelectedButton.Key : null;								   
		}
		set
		{
			// If no button has the given key, the result is null, which hides the selector and
			// deselects every button.
			SelectedButton = mButtons.FirstOrDefault(b => b.Key == value);
		}
	}

	public bool Visible
	{
		get
		{
			return this.gameObject.activeSelf;
		}
		set
		{
			this.gameObject.SetActive(value);
		}
	}

	public TrendPlacerColorToggleButton SelectedButton
	{
		get { return mSelectedButton; }
		set
		{
			if (mSelectedButton != value)
			{
				SelectButton(value);
			}
		}
	}

	public void Initialize()
	{
		mButtons = new List<TrendPlacerColorToggleButton>();
	}

	public void Recreate(IEnumerable<ButtonCreationData> buttons)
	{
		DestroyOldButtons();
		float offset = 0;
		foreach (var btnData in buttons)
		{
			AddButton(btnData, offset);
			// Each button sits one mButtonOffset further along x than the one before, because
			// AddButton negates this running offset. With an offset of 0.3 the positions are 0,
			// 0.3 and 0.6.
			offset -= mButtonOffset;
		}
	}

	private void SelectButton(TrendPlacerColorToggleButton button)
	{
		mSelectedButton = button;
		mSelector.SetActive(button != null);
		if (mSelectedButton != null)
		{
			var pos = mSelectedButton.gameObject.transform.localPosition;
			// The selector takes the button's x and y but keeps its own z depth.
			pos.z = mSelector.transform.localPosition.z;
			mSelector.transform.localPosition = pos;
		}
		foreach (var b in mButtons)
		{
			b.IsSelected = b == button; 
		}
	}

	private void DestroyOldButtons()
	{
		foreach (var b in mButtons)
		{
			GameObject.Destroy(b.gameObject);
		}
		mButtons.Clear();
	}


	private void AddButton(ButtonCreationData data, float offset)
	{
		var inst = (GameObject)GameObject.Instantiate(mSampleButton);
		// Copies are placed under the template's parent and activated, while the template object
		// itself is left as it is.
		inst.SetParent(mSampleButton.transform.parent.gameObject, true);
		inst.SetActive(true);
		var pos = inst.transform.localPosition;
		pos.x = -offset;
		inst.transform.localPosition = pos;

		var control = inst.GetComponent<TrendPlacerColorToggleButton>();
		control.Initilize(data.mKey);
		control.IsSum = data.mIsSum;
		control.IsEnabled = true;
		// Sum buttons keep the template's color; only the other buttons get the supplied color.
		if (!data.mIsSum)
		{
			control.ComponentColor = data.mColor;
		}
		control.ButtonClickEvent = data.Event;

		mButtons.Add(control);
	}

	public struct ButtonCreationData
	{
		public bool mIsSum;
		public Color mColor;
		public TrendTableRaisableEvent Event;
		public string mKey;
	}
}
