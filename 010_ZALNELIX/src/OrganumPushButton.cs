/*
 * A 3D push button whose icon depends on its type and whose child object slides between two
 * positions. Init picks and tints the icon and registers pointer-down and pointer-up handlers on
 * the first child collider. Pointer-down sets IsPushed, and pointer-up swaps the scale icons for
 * Scale buttons and then runs the callback. IsPushed is not cleared on release, so the button
 * stays down until outside code sets it to false, as the graph's DeselectSortButtons does. Update
 * eases the child toward ToPosition while pushed and back toward FromPosition otherwise.
 */
using UnityEngine;

public class OrganumPushButton: MonoBehaviour
{
	public enum ButtonIconType
	{
		SortAsc,
		SortDesc,
		Scale
	}

	public Renderer SortIconRenderer;
	public Renderer ScaleInIconRenderer;
	public Renderer ScaleOutIconRenderer;
	public Color PushedColor;
	public float FromPosition;
	public float ToPosition;
	public Vector3 Axis;
	public float Duration;
	public Transform Obj;
	public AnimationCurve Curve;
	public bool IsPushed;

	private float mElapsedTime;
	private System.Action mRaiser;
	private ButtonIconType mButtonIconType;

	public void Init(Color color, ButtonIconType buttonIconType, System.Action raiser)
	{
		mRaiser = raiser;
		mButtonIconType = buttonIconType;

		switch (buttonIconType)
		{
			case ButtonIconType.SortAsc:
				ScaleInIconRenderer.gameObject.SetActive(false);
				ScaleOutIconRenderer.gameObject.SetActive(false);
				// One sort mesh serves both directions: SortAsc mirrors it vertically with a y
				// scale of -1, and SortDesc sets the scale back to 1.
				SortIconRenderer.transform.localScale = new Vector3(1, -1, 1);
				SortIconRenderer.material.color = color;
				break;
			case ButtonIconType.SortDesc:
				ScaleInIconRenderer.gameObject.SetActive(false);
				ScaleOutIconRenderer.gameObject.SetActive(false);
				SortIconRenderer.transform.localScale = new Vector3(1, 1, 1);
				SortIconRenderer.material.color = color;
				break;
			case ButtonIconType.Scale:
				// A Scale button starts with only the scale-in icon visible.
				ScaleOutIconRenderer.gameObject.SetActive(false);
				SortIconRenderer.gameObject.SetActive(false);
				ScaleInIconRenderer.material.color = color;
				ScaleOutIconRenderer.material.color = color;
				break;
		}

		// OnDestroy uses the same GetComponentInChildren lookup to remove these handlers.
		InputMaster.Instance.AddPointDownEventHandler(GetComponentInChildren<Collider>(), OnMouseDownEvent);
		InputMaster.Instance.AddPointUpEventHandler(GetComponentInChildren<Collider>(), OnMouseUpEvent);
	}

	void OnMouseDownEvent(Collider col, InputMaster.PointerDownArgs args)
	{
		IsPushed = true;
	}

	void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
	{
		if (mButtonIconType == ButtonIconType.Scale)
		{
			// Init leaves exactly one of the two icons active, so flipping both on each release
			// makes them alternate.
			ScaleOutIconRenderer.gameObject.SetActive(!ScaleOutIconRenderer.gameObject.activeSelf);
			ScaleInIconRenderer.gameObject.SetActive(!ScaleInIconRenderer.gameObject.activeSelf);
		}
		mRaiser();
	}

	void OnDestroy()
	{
		InputMaster.Instance.RemovePointDownHandler(GetComponentInChildren<Collider>());
		InputMaster.Instance.RemovePointUpHandler(GetComponentInChildren<Collider>());
	}

	void Update()
	{
		bool needUpdate = false;
		// mElapsedTime moves between 0 and Duration. With Duration 0.2 and frames of 0.05, it
		// reaches 0.2 after four frames and clamps there, and from then on no further positions
		// are written.
		if (IsPushed && mElapsedTime != Duration)
		{
			mElapsedTime += Time.deltaTime;
			mElapsedTime = Mathf.Min(mElapsedTime, Duration);
			needUpdate = true;
		}
		else if (!IsPushed && mElapsedTime != 0)
		{
			mElapsedTime -= Time.deltaTime;
			mElapsedTime = Mathf.Max(mElapsedTime, 0);
			needUpdate = true;
		}

		if (!needUpdate)
			return;
	
		// Curve maps the normalised time to an eased factor. With FromPosition 0, ToPosition -0.1
		// and Axis (0,0,1), a fully pushed button sits at z = -0.1.
		float time = Curve.Evaluate(mElapsedTime / Duration);
		Vector3 newPos = Axis * Mathf.Lerp(FromPosition, ToPosition, time);
		Obj.localPosition = newPos;
	}
}
