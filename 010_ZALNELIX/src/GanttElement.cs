using System;
using System.Collections.Generic;
using evvoLin.Platform.Entity;
using UnityEngine;
using Color = UnityEngine.Color;

/// <summary>
/// Base of the Gantt chart's parts (bars, bar groups, buttons, stack panels): a small layout tree of its own,
/// beside the ElementView one. An element hangs from its origin (its top-left corner; content grows towards -y),
/// Measure works out Size from the size offered, Arrange places it at a position in the parent's space.
/// A part that changes (an animation step, a new height) raises TransformChanged, which runs up to the root,
/// marking every element on the way for a new measure and arrange; elements left unmarked that get the same
/// size again keep their layout.
/// </summary>
public class GanttElement : MonoBehaviour
{
	protected readonly List<GanttElement> mChildren = new List<GanttElement>();

	/// <summary>The visible area in world space as r,g = min x,y and b,a = max x,y (the shaders' form).</summary>
	protected Color mCropBounds;

	protected Vector3 mPrevMeasureSize;
	protected Vector3 mPrevArrangeSize;
	protected bool mInvalidMeasure = true;
	protected bool mInvalidArrange = true;

	private bool mIsLight;

	/// <summary>Raised when this element or one below it needs a new layout.</summary>
	public event Action TransformChanged;

	/// <summary>The chart item this element shows (null for parts that show none).</summary>
	public GantItem Item { get; set; }

	/// <summary>The size worked out by the last Measure.</summary>
	public Vector3 Size { get; protected set; }

	public IList<GanttElement> Children
	{
		get { return mChildren; }
	}

	/// <summary>Light or dark shade (rows of a list alternate).</summary>
	public virtual bool IsLight
	{
		get { return mIsLight; }
		set { mIsLight = value; }
	}

	/// <summary>Crops this element and everything below it to the visible area.</summary>
	public virtual Color CropBounds
	{
		get { return mCropBounds; }
		set
		{
			mCropBounds = value;
			foreach (var child in mChildren)
				child.CropBounds = value;
		}
	}

	/// <summary>Adds a part below this one: it hangs under this object and its changes run up through this one.</summary>
	public virtual void AddChild(GanttElement child)
	{
		mChildren.Add(child);
		child.gameObject.SetParent(gameObject);
		child.TransformChanged += RaiseTransformChanged;
		RaiseTransformChanged();
	}

	public void Measure(Vector3 size)
	{
		if (!mInvalidMeasure && size == mPrevMeasureSize)
			return;
		mPrevMeasureSize = size;
		mInvalidMeasure = false;
		MeasureOverride(size);
	}

	/// <summary>Places the element's origin at position; lays it out again only if it was marked or its size changed.</summary>
	public void Arrange(Vector3 position, Vector3 size)
	{
		transform.localPosition = position;
		if (!mInvalidArrange && size == mPrevArrangeSize)
			return;
		mPrevArrangeSize = size;
		mInvalidArrange = false;
		ArrangeOverride(position, size);
	}

	/// <summary>By default an element takes the size offered.</summary>
	protected virtual void MeasureOverride(Vector3 size)
	{
		Size = size;
	}

	protected virtual void ArrangeOverride(Vector3 position, Vector3 size)
	{
	}

	protected void RaiseTransformChanged()
	{
		mInvalidMeasure = true;
		mInvalidArrange = true;
		if (TransformChanged != null)
			TransformChanged();
	}

	/// <summary>The first element of this subtree (this one first) that shows the item id at level, or null.</summary>
	public virtual GanttElement SelectItem(string id, string level)
	{
		if (Item != null && Item.ID == id && Item.Level == level)
			return this;
		foreach (var child in mChildren)
		{
			var selected = child.SelectItem(id, level);
			if (selected != null)
				return selected;
		}
		return null;
	}

	/// <summary>Asks the subtree to expand the item id at level; the element that did it, or null.</summary>
	public virtual GanttElement ExpandItem(string id, string level)
	{
		foreach (var child in mChildren)
		{
			var expanded = child.ExpandItem(id, level);
			if (expanded != null)
				return expanded;
		}
		return null;
	}
}

/// <summary>
/// A filler of a side button's column: it asks for no height and takes the height left over below the real rows.
/// </summary>
public class GanttDummy : GanttElement
{
	protected override void MeasureOverride(Vector3 size)
	{
		Size = new Vector3(size.x, 0, size.z);
	}
}
