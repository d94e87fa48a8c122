/*
 * A highlight box is placed over one slot of a strip that can scroll and widen, and it fades in
 * while IsSelected is set. Init stores the base slot size, the strip length and the expanded size.
 * Select records the slot index and reapplies the last scroll value. Move clips the box to the
 * strip and sets its alpha. Padding blends the slot width between its two sizes and then reruns
 * Move. Update animates _Alpha toward the curve's value for the selected or deselected state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OrganumSelection: MonoBehaviour
{
	public List<Renderer> Renderer;
	public float Offset;
	public float Duration;
	public AnimationCurve Curve;
	public bool IsSelected;
	public int RenderQueueIncrease;

	private float mElapsedTime;
	private int mIndex;
	private float mSize;
	private float mLength;
	private float mMove;
	private float mExpandedSize;
	private float mCurrentSize;

	public float Height
	{
		set
		{
			Transform transform = gameObject.transform;
			Vector3 pos = transform.localPosition;
			Vector3 scale = transform.localScale;
			pos.y = value * 0.5f;
			scale.y = value;
			transform.localPosition = pos;
			transform.localScale = scale;
		}
	}

	public int Index { get { return mIndex; } }
	
	public void Select(int index)
	{
		mIndex = index;
		IsSelected = true;
		// The stored scroll value is reapplied so the box jumps to the new index without waiting
		// for a new scroll.
		Move = mMove; 
	}

	public void Deselect()
	{
		IsSelected = false;
		mIndex = -1;
	}

	public float Move
	{
		set
		{
			mMove = value;
			// begin is the right edge of slot mIndex. left is the part right of 0, and right is
			// the overhang past mLength. With size 2, length 10, scroll -3 and index 1: begin is
			// 1, the width is 1 and the centre is 0.5, so the box spans 0 to 1.
			float begin = mMove + (mIndex + 1) * mCurrentSize;
			float left = Mathf.Clamp(begin, 0, mCurrentSize);
			float right = Mathf.Clamp(begin - mLength, 0, mCurrentSize);
			Vector3 pos = gameObject.transform.localPosition;
			pos.x = begin - (left + right) * 0.5f + AlignCenter; 
			Vector3 scale = gameObject.transform.localScale;
			scale.x = left - right;
			gameObject.transform.localScale = scale;
			gameObject.transform.localPosition = pos;

			float strength = Curve.Evaluate(mElapsedTime / Duration);
			// Alpha stays at full strength until the box is clipped below one sixth of its slot,
			// then falls off as a cube. At a twelfth of the slot it is 0.5³ = 0.125.
			Renderer.ForEach(r => r.material.SetFloat("_Alpha", strength * Mathf.Pow(Mathf.Min(1, scale.x / mCurrentSize * 6), 3)));
		}
	}

	/// <summary>Shift of the box's centre along x from the middle of its clipped slot.</summary>
	public float AlignCenter { get; set; }

	/// <summary>A selection whose slots never widen (the expanded size is the size).</summary>
	public void Init(float size, float height, float length, float depth)
	{
		Init(size, height, length, size, depth);
	}

	public void Init(float size, float height, float length, float expandedSize, float depth)
	{
		mSize = size;
		mLength = length;
		mExpandedSize = expandedSize;
		mCurrentSize = size;
		Transform transform = gameObject.transform;
		transform.localPosition = new Vector3(0, height * 0.5f, Offset);
		transform.localScale = new Vector3(size, height, depth);
		// Reading .material gives each renderer its own material instance, so the raised render
		// queue affects only this box.
		Renderer.ForEach(r => r.material.renderQueue += RenderQueueIncrease);
	}

	public void Padding(float time)
	{
		// time 0 gives the base size and time 1 the expanded size. Move is rerun so the position
		// and clipping follow the new width.
		mCurrentSize = Mathf.Lerp(mSize, mExpandedSize, time);
		Move = mMove;
	}

	void Update()
	{
		bool needUpdate = false;
		if (IsSelected && mElapsedTime != Duration)
		{
			mElapsedTime += Time.deltaTime;
			mElapsedTime = Mathf.Min(mElapsedTime, Duration);
			needUpdate = true;
		}
		else if (!IsSelected && mElapsedTime != 0)
		{
			mElapsedTime -= Time.deltaTime;
			mElapsedTime = Mathf.Max(mElapsedTime, 0);
			needUpdate = true;
		}

		if (!needUpdate)
			return;
	
		float time = Curve.Evaluate(mElapsedTime / Duration);
		// During fades, this overwrites the clip-attenuated alpha that Move set. The attenuation
		// returns on the next Move.
		Renderer.ForEach(r => r.material.SetFloat("_Alpha", time));
	}
}
