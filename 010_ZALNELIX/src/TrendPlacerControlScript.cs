/*
 * Drives a two-sided 3D panel that holds a front and a back trend table and flips between them.
 * OnSetupView copies the bound element's events, captions and colored-button list onto paired
 * front and back controls, and fits the root to the view's size. It relies on Awake having run
 * first, because Recreate uses the button lists that the option strips' Initialize creates.
 * Command then toggles the compare selection or sets a target flip angle. Update advances that
 * angle each frame, and OnAngleChanged applies it to the root's rotation.
 */
using UnityEngine;
using System.Linq;
using evvoLin.Platform.Entity;

public class TrendPlacerControlScript : ControlElementView<TrendPlacerControl>
{
	public GameObject mRoot;
	public GameObject mFrontRoot;
	public GameObject mBackRoot;

	public TrendPlacerToggleButton mFrontSelectButton;
	public TrendPlacerToggleButton mBackSelectButton;
	[SerializeField] private TrendTableButton mFrontHeaderButton;
	[SerializeField] private TrendTableButton mBackHeaderButton;
	[SerializeField] private GameObject mFrontArrow;
	[SerializeField] private GameObject mBackArrow;
	public TrendTableButton mFrontPDFButton;
	public TrendTableButton mBackPDFButton;
	public TrendTableButton mReturnButton;
	public TrendTableText mFrontCaption;
	public TrendTableText mBackCaption;

	[SerializeField] private TrendPlacerOptionButtons mFrontOption;
	[SerializeField] private TrendPlacerOptionButtons mBackOption;

	public GameObject mSizeMesh;
	private Assets.Platform.Scripts.Animation.AnimatedFloat mAngle;
	private bool mCanCompare;

	/// <summary>
	/// Setting this enables or disables both compare buttons together. A disabled
	/// TrendPlacerToggleButton returns to its rest position and shows its normal texture with grey
	/// text, whatever its selected state.
	/// </summary>
	public bool CanCompare
	{
		get { return mCanCompare; }
		set
		{
			mCanCompare = value;
			mFrontSelectButton.IsEnabled = mCanCompare;
			mBackSelectButton.IsEnabled = mCanCompare;
		}
	}

	void Awake()
	{
		// The angle starts at 0, the value showFront targets, so the front face is shown first.
		// OnAngleChanged receives each value the animation produces.
		mAngle = new Assets.Platform.Scripts.Animation.AnimatedFloat(null, OnAngleChanged) { TargetAnimationTime = 0.5f, InitialValue = 0 };

		// Each button records its rest position and registers its input handlers here. This must
		// happen before CanCompare, IsSelected or Blocked move the buttons, since they all fall
		// back to that recorded position.
		mFrontSelectButton.Initilize();
		mBackSelectButton.Initilize();
		mFrontHeaderButton.Initilize();
		mBackHeaderButton.Initilize();
		mFrontPDFButton.Initilize();
		mBackPDFButton.Initilize();
		mReturnButton.Initilize();
		mFrontOption.Initialize();
		mBackOption.Initialize();

	}

	void OnDestroy()
	{
		// Removes the collider handlers that the buttons registered in Awake.
		mFrontSelectButton.Deinitialize();
		mBackSelectButton.Deinitialize();
		mFrontHeaderButton.Deinitialize();
		mBackHeaderButton.Deinitialize();
		mFrontPDFButton.Deinitialize();
		mBackPDFButton.Deinitialize();
		mReturnButton.Deinitialize();
	}

	void Update()
	{
		mAngle.Update();
	}

	protected override void OnSetupView(TrendPlacerControl element)
	{
		// Front and back buttons share one TrendTableRaisableEvent instance per action, so a press
		// on either face raises the same wrapped element event.
		mFrontSelectButton.ButtonClickEvent = mBackSelectButton.ButtonClickEvent = new TrendTableRaisableEvent(element.TrendPlacerCompareClick.Event, this);
		mFrontSelectButton.Caption = mBackSelectButton.Caption = element.CompareText;
		mFrontPDFButton.ButtonClickEvent = mBackPDFButton.ButtonClickEvent = new TrendTableRaisableEvent(element.TrendPlacerPrintClick.Event, this);
		mFrontPDFButton.Visible = mBackPDFButton.Visible = element.ShowPrintButton;
		// A title button is blocked when the element has no title-click event. Blocked buttons
		// ignore press, release and click, and the arrow icons are shown only for unblocked ones.
		mFrontHeaderButton.Blocked = mBackHeaderButton.Blocked = element.TrendPlacerTitleClick.Event == null;
		mFrontHeaderButton.ButtonClickEvent = mBackHeaderButton.ButtonClickEvent = new TrendTableRaisableEvent(element.TrendPlacerTitleClick.Event, this);
		mFrontArrow.SetActive(!mFrontHeaderButton.Blocked);
		mBackArrow.SetActive(!mBackHeaderButton.Blocked);
		mFrontHeaderButton.FitText = mBackHeaderButton.FitText = true;
		mReturnButton.ButtonClickEvent = new TrendTableRaisableEvent(element.TrendPlacerBackClick.Event, this);
		mReturnButton.Caption = element.BackText;

		// Scales the root uniformly so the reference mesh's bounds fit inside ActualSize. For
		// example, a 2×1 mesh in a 400×300 view gives min(200, 300) = 200. The root is centred at
		// half of ActualSize.
		var size = mSizeMesh.GetComponent<MeshFilter>().mesh.bounds.size;
		float scale = Mathf.Min(ActualSize.x / size.x, ActualSize.y / size.y);
		mRoot.transform.localPosition = ActualSize * 0.5f;
		mRoot.transform.localScale = new Vector3(scale, scale, scale);

		mFrontOption.Visible = element.ColoredButtonsEnabled;
		mBackOption.Visible = element.ColoredButtonsEnabled;
		// Builds one creation record per colored button, then reverses the list. Recreate places
		// the first record at x = 0, so the element's last colored button ends up there. Both
		// strips get the same list.
		var data = element.ColoredButton.Select(btn => new TrendPlacerOptionButtons.ButtonCreationData()
		{
			mColor = btn.ColorARGB.ToColor(),
			mKey = btn.Key,
			mIsSum = btn.Type == TrendColoredButtonType.Sum,
			Event = new TrendTableRaisableEvent(btn.Event, this)
		}).ToList();
		data.Reverse();
		mFrontOption.Recreate(data);
		mBackOption.Recreate(data);
		// Only the first button flagged Selected is applied. If none is flagged, SelectedButtonKey
		// is not set.
		var selectedButton = element.ColoredButton.FirstOrDefault(btn => btn.Selected);
		if (selectedButton != null)
		{
			mFrontOption.SelectedButtonKey = selectedButton.Key;
			mBackOption.SelectedButtonKey = selectedButton.Key;
		}
	}

	/// <summary>
	/// Reparents a child table under the back or front root according to its IsBackSide flag. It
	/// zeroes the table's local rotation and position so the table sits at that face's origin, and
	/// gives it that face's caption text. A null table is ignored.
	/// </summary>
	public void TuneMe(TrendTableControlScript childTable)
	{
		if (childTable != null)
		{
			if (childTable.Element.IsBackSide)
			{
				childTable.gameObject.SetParent(mBackRoot, true);
				childTable.gameObject.transform.localEulerAngles = Vector3.zero;
				childTable.gameObject.transform.localPosition = Vector3.zero;
				childTable.Caption = mBackCaption;
			}
			else
			{
				childTable.gameObject.SetParent(mFrontRoot, true);
				childTable.gameObject.transform.localEulerAngles = Vector3.zero;
				childTable.gameObject.transform.localPosition = Vector3.zero;
				childTable.Caption = mFrontCaption;
			}
		}
	}

	public override void Command(evvoLin.Platform.Entity.Command command)
	{
		// "compare" inverts both select buttons, so they stay in step only if they started equal.
		// "resetcompare" clears both and disables comparing. The show commands set the target x
		// angle to 0 or 180. Every command, handled or not, is then passed to the base class.
		switch (command.Name)
		{
			case "compare":
				mFrontSelectButton.IsSelected = !mFrontSelectButton.IsSelected;
				mBackSelectButton.IsSelected = !mBackSelectButton.IsSelected;
				break;

			case "resetcompare":
				mFrontSelectButton.IsSelected = false;
				mBackSelectButton.IsSelected = false;
				CanCompare = false;
				break;

			case "showFront":
				mAngle.TargetValue = 0f;
				break;

			case "showBack":
				mAngle.TargetValue = 180;
				break;
		}
		base.Command(command);
	}

	private void OnAngleChanged(float angle)
	{
		// The y rotation is held at 180 while x carries the flip: 0 shows the front and 180 shows
		// the back.
		mRoot.transform.localEulerAngles = new Vector3(angle, 180, 0);
	}

}
