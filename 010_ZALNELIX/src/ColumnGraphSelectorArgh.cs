/*
 * A draggable selector over the graph: a cursor, a vertical line, a date plate and one value plate
 * per series. Init builds all parts under a child root and must run before any other member.
 * SetData fills the plates and raises Event with the point's tag, and a click hides the selector
 * and raises Event with an empty tag. Dragging moves the root inside mRect and reports the
 * position as a fraction to the graph control. Update fades everything in or out through
 * mAnimatedFloat. Event, ParamKey and Raiser must be set before SetData or a click.
 */
using System;
using System.Collections.Generic;
using Assets.Platform.Scripts.Animation;
using evvoLin.Platform.Entity;
using UnityEngine;
using Param = evvoLin.Platform.Entity.Param;
using Event = evvoLin.Platform.Entity.Event;
using Color = UnityEngine.Color;
using Transform = UnityEngine.Transform;

public class ColumnGraphSelectorArgh : MonoBehaviour
{
	private const string mIsEmptyValueText = "н/д";
	private Transform mRoot;
	private Dictionary<string, NineRect> mBacks;
	private Dictionary<string, Color> mColors;
	private NineRect mPlate, mCursor;
	private Transform mLine;
	private float mBgScale = 0.6f, mScale = 0.5f;
	private float mTextSize = 13f, mBgTextSize = 10f;
	private int mCharWidth = 12;
	private Rect mRect;
	private AnimatedFloat mAnimatedFloat;
	private bool mVisible;
	private Graphing.ColumnGraphControl mControl;
	private float mPrevX;

	public Event Event { get; set; }
	public string ParamKey { get; set; }
	public Action<Event> Raiser { get; set; }

	private static readonly Color mIsEmptyValueColor = Color.white*0.65f;

	/// <summary>
	/// Takes a fraction of the rect width; for example, with rect.x 10, width 200 and value 0.25, x
	/// becomes 60.
	/// </summary>
	public float PositionX
	{
		set
		{
			var position = mRoot.localPosition;
			position.x = mRect.x + mRect.width * value;
			mRoot.localPosition = position;
		}
	}

	public void Init(List<Color> colors, List<string> colorKeys,
		bool doubleLine, Graphing.ColumnGraphControl control, Rect rect)
	{
		var root = new GameObject("root");
		root.SetParent(gameObject, true);
		mRoot = root.transform;
		mRect = rect;
		mControl = control;

		var dataSize = new IntSize(72, 32);
		var bottomPlateSize = new IntSize(210, doubleLine ? 78 : 39);

		var cursorSize = new IntSize(65, 83);

		var dataPoint = new List<Vector3>();
		var bottomPlatePos = new Vector3(-105f, -4f)*mScale;
		var cursorPos = new Vector3(-32.5f, 83f)*mScale;

		var collider = root.AddComponent<BoxCollider>();
		// The collider is as wide as a scaled data plate and reaches from the bottom of the rect
		// up to the top of the cursor.
		collider.size = new Vector3(72f*mBgScale, 83f*mScale + mRect.height);
		collider.center = new Vector3(0f, collider.size.y*0.5f);

		dataPoint.Add(new Vector3(-36f, 16f)*mBgScale); // data plate

		// Plates are spread evenly down the height; for example, with height 120 and 3 colours,
		// dist is 40 and the centres sit at 100, 60 and 20, plus the data plate offset.
		var dist = mRect.height/colors.Count;
		mBacks = new Dictionary<string, NineRect>();
		mColors = new Dictionary<string, Color>();
		for (var i = 0; i < colors.Count; i++)
		{
			var color = colors[i];
			var key = colorKeys[i];
			// The colour is darkened to 80% and made opaque; SetData restores this stored colour
			// after an empty value has greyed a plate.
			color *= 0.8f;
			color.a = 1;
			var back = NineUI.CreateImage(dataSize,
				"ZALNELIX_timeline_data_plate", new Vector3(), false, root);
			back.transform.localPosition = dataPoint[0] + Vector3.up*(mRect.height - dist*(i + 0.5f));
			back.Colour = color;
			back.TextHorizontalAlignment = HorizontalAlignment.Center;
			back.TextVerticalAlignment = VerticalAlignment.Center;
			back.TextSize = mBgTextSize;
			back.TextColor = Color.black;
			back.Text = key;
			mBacks.Add(key, back);
			mColors.Add(key, color);
			back.transform.localScale = Vector3.one*mBgScale;
		}
		mPlate = NineUI.CreateImage(bottomPlateSize,
			"ZALNELIX_bottom_date_plate", new Vector3(), false, root);
		mPlate.transform.localPosition = bottomPlatePos;
		mPlate.TextHorizontalAlignment = HorizontalAlignment.Center;
		mPlate.TextVerticalAlignment = VerticalAlignment.Center;
		mPlate.TextSize = mTextSize;
		mPlate.Text = "00.00.0000";
		mPlate.transform.localScale = Vector3.one*mScale;
		mCursor = NineUI.CreateImage(cursorSize,
			"ZALNELIX_timeline_cursor_", new Vector3(), false, root);
		mCursor.transform.localPosition = cursorPos + Vector3.up*mRect.height;
		mCursor.transform.localScale = Vector3.one*mScale;

		var line = GameObject.CreatePrimitive(PrimitiveType.Quad);
		line.SetParent(root, true);
		line.transform.localPosition = new Vector3(0, mRect.height*0.5f, 1);
		line.transform.localScale = new Vector3(2, mRect.height, 1);
		line.GetComponent<Renderer>().material.shader = Shader.Find("Custom/Unlit Color");
		line.GetComponent<Renderer>().material.color = new Color(0.44f, 0.79f, 0.86f, 1f);
		mLine = line.transform;

		// The root starts at the left edge, with its bottom at y minus the height and z at -3.
		mRoot.localPosition = new Vector3(mRect.x, mRect.y - mRect.height, -3);

		mAnimatedFloat = new AnimatedFloat(null, UpdateVisiblity);
		// The animation starts at 0, so the selector stays hidden until Update raises the target.
		mAnimatedFloat.StartFromToAnimation(0, 0);
		mAnimatedFloat.TargetAnimationTime = 0.033f;
		InputMaster.Instance.AddPointClickEventHandler(collider, OnMouseClickEvent);
		InputMaster.Instance.AddPointUpEventHandler(collider, OnMouseUpEvent);
		InputMaster.Instance.AddPointDragEventHandler(collider, OnMouseDragEvent);

		mVisible = false;

		root.SetActive(false);
	}

	public void SetData(Dictionary<string, string> values, Dictionary<string,bool> emptyValues, string text, string tag)
	{
		// The same date text twice raises no second event; a click clears the text so the same
		// point can fire again.
		if (mPlate.Text == text) return;
		foreach (var kvp in values)
		{
			// Every key in values must also be in emptyValues, mBacks and mColors, or the lookup
			// throws.
			var isEmpty = emptyValues[kvp.Key];
			var value = isEmpty ? mIsEmptyValueText : kvp.Value;
			var colour = isEmpty ? mIsEmptyValueColor : mColors[kvp.Key];
			var back = mBacks[kvp.Key];
			back.Text = value;
			// The plate width follows the text length; for "12.5" it is 12*5=60, and x becomes
			// -60*0.5*0.6=-18, which keeps the plate centred on the line.
			back.Size = new IntSize(mCharWidth*(value.Length+1), back.Size.Height);
			back.Colour = colour;
			var pos = back.transform.localPosition;
			pos.x = -(mCharWidth*(value.Length+1))*0.5f*mBgScale;
			back.transform.localPosition = pos;
		}
		mPlate.Text = text;
		mVisible = true;
		Event.Params = new List<Param> { new Param { Key = ParamKey, Value = tag } };
		Raiser(Event);
	}

	public void SetVisibility(string key, bool visible)
	{
		if (mBacks.ContainsKey(key))
		{
			mBacks[key].IsVisible = visible;
		}
	}

	public void SetColor(string key, Color color)
	{
		if (mBacks.ContainsKey(key))
		{
			mBacks[key].Colour = color;
			mColors[key] = color;
		}
	}

	void UpdateVisiblity(float f)
	{
		// A near-zero alpha deactivates the whole root instead of drawing it transparent.
		if (Math.Abs(f) < 0.001f)
		{
			mRoot.gameObject.SetActive(false);
			return;
		}
		mRoot.gameObject.SetActive(true);
		var col = mLine.GetComponent<Renderer>().material.color;
		col.a = f;
		mLine.GetComponent<Renderer>().material.color = col;
		col = Color.white;
		col.a = f;
		mPlate.Colour = col;
		mPlate.TextColor = col;
		mCursor.Colour = col;
		foreach (var back in mBacks)
		{
			col = back.Value.Colour;
			// Plates keep their own hue and only their alpha changes, which tops out at 0.8.
			col.a = f*0.8f;
			back.Value.Colour = col;
			col = Color.black;
			col.a = f;
			back.Value.TextColor = col;
		}
	}

	void Update()
	{
		if (mAnimatedFloat == null)
			return;
		var x = mRoot.localPosition.x;
		// The selector fades out when it is outside the rect or has not been shown by SetData.
		if (x < mRect.x || x > mRect.x + mRect.width || !mVisible)
		{
			mAnimatedFloat.TargetValue = 0;
		}
		else
		{
			mAnimatedFloat.TargetValue = 1;
		}
		mAnimatedFloat.Update();
	}

	void OnMouseDragEvent(Collider col, InputMaster.PointerDragArgs args)
	{
		var newPoint = Vector3.zero;
		// When the hit has no delta, the screen point is projected onto a plane through the root
		// that faces -z, so the drag follows the pointer even off the collider.
		if (args.HitPoint != Vector3.zero && args.HitPointDelta == Vector3.zero)
		{
			var plane = new Plane(transform.TransformDirection(new Vector3(0, 0, -1).normalized), mRoot.position);
			var ray = InputMaster.Instance.CurrentCamera.ScreenPointToRay(args.ScreenPosition);
			var distance = 0f;
			if (plane.Raycast(ray, out distance))
				newPoint = ray.GetPoint(distance);
		}
		else
		{
			newPoint = args.HitPoint;
		}

		if (!mControl.ArghDragState)
			mControl.ArghDragState = true;
		// mPrevX of 0 marks the start of a drag, so the first drag event moves nothing;
		// OnMouseUpEvent sets it back to 0.
		if (mPrevX == 0)
			mPrevX = newPoint.x;
		var delta = newPoint.x - mPrevX;
		var position = mRoot.localPosition;
		position.x += delta;
		// The 0.001 margin keeps x strictly inside the rect, so Update never fades the selector
		// out during a drag.
		position.x = Mathf.Clamp(position.x, mRect.x + 0.001f, mRect.x + mRect.width - 0.001f);
		mRoot.localPosition = position;

		// For example, with rect.x 10, width 200 and x 60, the control receives 0.25.
		mControl.SetArghPositionX((position.x - mRect.x)/mRect.width);

		mPrevX = newPoint.x;
	}

	void OnMouseClickEvent(Collider col, InputMaster.PointerClickArgs args)
	{
		mVisible = false;
		mPlate.Text = null;
		Event.Params = new List<Param> { new Param { Key = ParamKey, Value = string.Empty } };
		Raiser(Event);
	}

	void OnMouseUpEvent(Collider col, InputMaster.PointerUpArgs args)
	{
		// Only a drag that actually started is reset, which clears both the stored x and the
		// control's drag flag.
		if (mControl.ArghDragState)
		{
			mPrevX = 0;
			mControl.ArghDragState = false;
		}
	}
}
