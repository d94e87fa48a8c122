/*
 * One button of the scrolling strip: a rotatable object with a base, a selection overlay and a
 * caption. A click on its child collider passes its Event to the raiser given in Init, and
 * OnDestroy removes that handler. Update eases mElapsedTime toward Duration while Clicked and back
 * toward zero otherwise, turning Obj between FromAngle and ToAngle and fading overlay and caption
 * by the same curve value.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using System;
using Event = evvoLin.Platform.Entity.Event;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class OrganumButton : MonoBehaviour
{

	public Color SelectedColor;
	public Material[] Materials;
	public float FromAngle;
	public float ToAngle;
	public float Duration;
	public Vector3 Axis;
	public Transform Obj;
	public GameObject Base;
	public GameObject Select;
	public TextMesh Text;
	public AnimationCurve Curve;
	public bool Clicked;

	float mElapsedTime;
	MeshRenderer[] mSelectRenderers;
	Event mClickEvent;
	Action<Event> mRaiser;
	int mPosition;

	public int Position
	{
		get
		{
			return mPosition;
		}
		set
		{
			mPosition = value;
			// Material follows position parity, so reordering keeps the alternating pattern.
			Base.GetComponent<Renderer>().sharedMaterial = Materials[value % 2 == 0 ? 0 : 1];
		}
	}
	public void Init(string name, LSDCell.CellColor color, Event clickEvent, Action<Event> raiser)
	{
		mClickEvent = clickEvent;
		mRaiser = raiser;
		// Turns the two-character sequence \n in captions into real line breaks.
		Text.text = name.Replace("\\n", Environment.NewLine);
		Text.GetComponent<Renderer>().material.shader = Shader.Find("GUI/Text Shader (ZTest LEqual)");
		var q = Quaternion.AngleAxis(FromAngle, Axis);
		Obj.localRotation = q;
		Base.GetComponent<Renderer>().sharedMaterial = Materials[(int)color];
		mSelectRenderers = Select.GetComponentsInChildren<MeshRenderer>();
		Select.SetActive(false);
		Text.GetComponent<Renderer>().enabled = false;
		InputMaster.Instance.AddPointClickEventHandler(GetComponentInChildren<Collider>(), OnMouseClickEvent);
	}

	void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
	{
		mRaiser(mClickEvent);
	}

	void OnDestroy()
	{
		InputMaster.Instance.RemovePointClickHandler(GetComponentInChildren<Collider>());
	}

	void Update()
	{
		bool change = false;
		if (Clicked && mElapsedTime != Duration)
		{
			mElapsedTime += Time.deltaTime;
			mElapsedTime = Mathf.Min(mElapsedTime, Duration);
			change = true;
		}
		else
		{
			if (!Clicked && mElapsedTime != 0.0f)
			{
				mElapsedTime -= Time.deltaTime;
				mElapsedTime = Mathf.Max(mElapsedTime, 0.0f);
				change = true;
			}
		}
		// Once the time rests at its end value nothing is rewritten each frame.
		if (!change)
		{
			return;
		}
		// The curve is read at the fraction of Duration elapsed, e.g. Duration 0.5 and 0.25 s
		// clicked reads it at 0.5.
		float alpha = Curve.Evaluate(mElapsedTime / Duration);
		float newAngle = Mathf.Lerp(FromAngle, ToAngle, alpha);
		var q = Quaternion.AngleAxis(newAngle, Axis);
		Obj.localRotation = q;
		
		foreach (var r in mSelectRenderers)
		{
			r.material.SetFloat("_Alpha", alpha);
		}

		var color = SelectedColor;
		color.a = alpha;
		Text.color = color;

		// Overlay and caption switch off only at zero, so they stay visible while fading out.
		if (mElapsedTime == 0.0f && Select.activeSelf)
		{
			Select.SetActive(false);
			Text.GetComponent<Renderer>().enabled = false;
		}
		else if (mElapsedTime != 0.0f && !Select.activeSelf)
		{
			Select.SetActive(true);
			Text.GetComponent<Renderer>().enabled = true;
		}
	}
}
