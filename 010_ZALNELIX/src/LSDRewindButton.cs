/*
 * Drives a rewind button. An elapsed time grows toward Duration while the button is held and
 * shrinks back after release, and the curve value at that time sets both Obj's angle between
 * FromAngle and ToAngle and the Select highlight's _Alpha. Releasing the pointer calls
 * LSDControl.Rewind with RewindCount. Pointer handlers are attached to the child collider in Init
 * and removed in OnDestroy.
 */
using UnityEngine;

public class LSDRewindButton : MonoBehaviour
{
	public float FromAngle;
	public float ToAngle;
	public float Duration;
	public Vector3 Axis;
	public Transform Obj;
	public GameObject Select;
	public AnimationCurve Curve;

	public int RewindCount;
	public bool Clicked;

	private LSDControl mControl;

	private float mElapsedTime;

	private MeshRenderer[] mSelectRenderers;

	public void Init(LSDControl control)
	{
		// Starts at ToAngle. With elapsed time at zero and nothing held, Update leaves it there
		// until the first press.
		Quaternion rot = Quaternion.AngleAxis(this.ToAngle, this.Axis);
		this.Obj.localRotation = rot;

		this.mSelectRenderers = Select.GetComponentsInChildren<MeshRenderer>();

		this.Select.SetActive(false);

		InputMaster.Instance.AddPointDownEventHandler (GetComponentInChildren<Collider> (), OnMouseDownEvent);
		InputMaster.Instance.AddPointUpEventHandler (GetComponentInChildren<Collider> (), OnMouseUpEvent);

		this.mControl = control;
	}

	public void ResetRotation()
	{
		Quaternion rot = Quaternion.AngleAxis(this.FromAngle, this.Axis);
		this.Obj.localRotation = rot;
	}

	private void OnMouseDownEvent(Collider col, InputMaster.PointerDownArgs args)
	{
		Clicked = true;
	}

	private void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
	{
		Clicked = false;
		// The scroll happens on release, not on press.
		mControl.Rewind(RewindCount);
	}

	private void OnDestroy() {
		InputMaster.Instance.RemovePointDownHandler (GetComponentInChildren<Collider> ());
		InputMaster.Instance.RemovePointUpHandler (GetComponentInChildren<Collider> ());
	}

	private void Update()
	{
		bool needsUpdate = false;
		if (this.Clicked && this.mElapsedTime != this.Duration)
		{
			this.mElapsedTime += Time.deltaTime;
			this.mElapsedTime = Mathf.Min(this.mElapsedTime, this.Duration);
			needsUpdate = true;
		}
		else if(!this.Clicked && this.mElapsedTime != 0)
		{
			this.mElapsedTime -= Time.deltaTime;
			this.mElapsedTime = Mathf.Max(this.mElapsedTime, 0);
			needsUpdate = true;
		}

		if (!needsUpdate)
		{
			return;
		}

		float alpha = this.Curve.Evaluate(this.mElapsedTime / this.Duration);
		float angle = Mathf.Lerp(this.FromAngle, this.ToAngle, alpha);
		Quaternion rot = Quaternion.AngleAxis(angle, this.Axis);
		this.Obj.localRotation = rot;

		foreach(MeshRenderer renderer in this.mSelectRenderers)
		{
			// Accessing material gives each renderer its own copy, so the shared material stays
			// unchanged.
			renderer.material.SetFloat("_Alpha", alpha);
		}

		// The highlight is switched off only once the time has fully returned to zero.
		if (this.mElapsedTime == 0 && this.Select.activeSelf)
		{
			this.Select.SetActive(false);
		}
		else if (this.mElapsedTime != 0 && !this.Select.activeSelf)
		{
			this.Select.SetActive(true);
		}
	}
}
