/*
 * Lays out a grid of graph tiles that scrolls horizontally, with a slider thumb that follows the
 * scroll position. Setting ColumnsSetStructure rebuilds every tile from the given IDs, keeping
 * existing data for matching IDs, wires each tile's collider to InputMaster's drag, click, down
 * and up handlers, and rebuilds the thumb. Setting ColumnsSetData afterwards fills the tiles one
 * per frame by ID. Dragging moves this object along x directly; releasing after a drag starts two
 * iTween value tweens whose callbacks combine into a momentum scroll that snaps to whole columns
 * and pulls back at the ends. LateUpdate passes the visible window to every tile, enables
 * colliders on fully visible tiles only, and places the thumb.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using evvoLin.Platform.Entity;

public class GraphCollection : MonoBehaviour
{
	/// <summary>
	/// Raised with the ID of the clicked tile's data, but only when no drag is under way and the
	/// tile is fully visible.
	/// </summary>
	public event GraphClickedEventHandler GraphClickedEvent;

	/// <summary>
	/// Its local position spans the visible area: its absolute x and y give AvailableSize, and it
	/// sets the far corner of the borders in LateUpdate.
	/// </summary>
	public GameObject GraphCorner;

	/// <summary>
	/// Drag rays are cast against this collider so that pointer movement on screen becomes a
	/// distance along x.
	/// </summary>
	public BoxCollider BackCollider;

	public GameObject GraphSliderBack;
	public GameObject GraphSliderCorner;
	public GameObject SimpleGrid;

	public Shader GraphImageShader;

	private NineRect mSliderThumb;

	/// <summary>
	/// Height of the slider thumb in NineRect units; the thumb's width is this times the visible
	/// share of the columns.
	/// </summary>
	private int sliderMultiplier = 14;

	/// <summary>
	/// Number of visible columns, and also the least TotalColumns can be, so a short list cannot
	/// scroll.
	/// </summary>
	private int mItemColumns = 3;

	/// <summary>
	/// Set on each drag frame; LateUpdate zeroes mScrollAmount on any frame without a drag, so
	/// releasing a finger that has stopped moving gives no momentum.
	/// </summary>
	bool mScrollAmountUpdated;
	float mScrollAmount = 0;

	/// <summary>
	/// mQuadScroll holds the latest value of the ease-in-quad tween; the two weights set how it
	/// mixes with the linear tween in scrollGraphImagesLinear.
	/// </summary>
	float mQuadScroll;
	float mQuadScrollWeight;

	/// <summary>
	/// Previous value of the linear tween, used to average the speed across a frame and to skip
	/// frames where the value has not changed.
	/// </summary>
	float mPrevPositionDelta;

	/// <summary>
	/// False while dragging, so clicks are ignored and pointer-up starts the momentum scroll;
	/// startScroll sets it back to true.
	/// </summary>
	bool mClickEnabled = true;
	float mLinearScrollWeight = 1f;

	public List<DishGraph> mColumnsSetData;
	public List<DishGraph> mColumnsSetStructure;

	Vector4 mBorders;

	List<GameObject> mGraphImageObjects = new List<GameObject>();
	List<GraphImage> mGraphImageList = new List<GraphImage>();

	public List<DishGraph> ColumnsSetData
	{
		set
		{
			mColumnsSetData = value;
			// The coroutine matches the new data against mGraphImageList, so tiles only receive
			// data if the structure has been set first.
			StartCoroutine(setData(mColumnsSetData));	// HACK: What's up with this?
		}
		get
		{
			return mColumnsSetData;
		}
	}

	public List<DishGraph> ColumnsSetStructure
	{
		set
		{
			mColumnsSetStructure = value;
			setStructure(mColumnsSetStructure);
		}
		get
		{
			return mColumnsSetStructure;
		}
	}

	public Vector2 AvailableSize
	{
		get
		{
			return new Vector2(
				Mathf.Abs(GraphCorner.transform.localPosition.x),
				Mathf.Abs(GraphCorner.transform.localPosition.y)
				);
		}
	}

	private float ItemWidth
	{
		get { return AvailableSize.x / mItemColumns; }
	}

	private float ItemHeight
	{
		get { return ItemWidth / GraphImage.DefaultAspect; }
	}

	private int ItemRows
	{
		// Truncates toward zero; for example, a height of 10 and an item height of 3 give 3 rows.
		get { return (int)(AvailableSize.y / ItemHeight); }
	}

	private int TotalColumns
	{
		// Columns needed to hold every tile at ItemRows per column; for example, 10 tiles in 3
		// rows give ceil(3.33) = 4 columns.
		get { return Mathf.Max(Mathf.CeilToInt(((float)mGraphImageList.Count) / ItemRows), mItemColumns); }
	}

	void CreateSlider()
	{
		if (mSliderThumb)
		{
			Destroy(mSliderThumb.gameObject);
		}

		// Thumb width is the track's aspect ratio times the visible share of columns; for example,
		// aspect 10 with 3 of 6 columns visible gives scale 5 and a size of 70 by 14.
		float aspect = Mathf.Abs(GraphSliderCorner.transform.localPosition.x / GraphSliderCorner.transform.localPosition.y);
		float scale = Mathf.Abs(aspect * ((float)this.mItemColumns) / this.TotalColumns);
		var size = new IntSize((int)(scale * (float)this.sliderMultiplier), this.sliderMultiplier);

		mSliderThumb = NineUI.CreateRect(size, "ZALNELIX_History_Slider_Thumb", GraphSliderBack);
		mSliderThumb.Position = new Vector3(0f, 0f, -0.01f);

		// Uniform scaling makes the thumb as tall as the track (-corner y), so in the example
		// above it covers half the track's width.
		float sliderScale = -GraphSliderCorner.transform.localPosition.y / this.sliderMultiplier;
		mSliderThumb.transform.localScale = new Vector3(sliderScale, sliderScale, 1f);
	}

	void LateUpdate()
	{
		// The visible window in this object's local space: negating this object's own position
		// gives one corner, and adding GraphCorner's position gives the other.
		mBorders = new Vector4(
			- gameObject.transform.localPosition.x,
			- gameObject.transform.localPosition.y,
			- gameObject.transform.localPosition.x + GraphCorner.transform.localPosition.x,
			- gameObject.transform.localPosition.y + GraphCorner.transform.localPosition.y
			);

		mGraphImageList.ForEach((graphImage) =>
		{
			graphImage.Borders = mBorders;
			// Partly masked tiles lose their collider, so they can neither be clicked nor start a
			// drag.
			graphImage.GetComponent<MeshCollider>().enabled = graphImage.FullVisible;
		});

		if (mScrollAmountUpdated)
		{
			mScrollAmountUpdated = false;
		}
		else
		{
			mScrollAmount = 0;
		}

		if (mSliderThumb)
		{
			// The offset is clamped to the scrollable range and mapped proportionally onto the
			// track; for example, with 6 columns of width 2 and an offset of 6, the thumb sits at
			// half the track's x.
			float xCorrected = Mathf.Clamp(-transform.localPosition.x, 0f, (TotalColumns - mItemColumns) * ItemWidth);
			float thumbX = xCorrected * GraphSliderCorner.transform.localPosition.x / (TotalColumns * ItemWidth);

			mSliderThumb.transform.localPosition = new Vector3(thumbX, mSliderThumb.transform.localPosition.y, mSliderThumb.transform.localPosition.z);
		}
	}

	void setStructure(List<DishGraph> columnsSetStructure)
	{
		// Stops any momentum tween and returns to the start before the layout is rebuilt.
		iTween.Stop(gameObject);
		gameObject.transform.localPosition = Vector3.zero;

		List<GameObject> graphCollectionObjects = new List<GameObject>();
		List<GraphImage> graphColumns = new List<GraphImage>();

		for (int i = 0; i < columnsSetStructure.Count; i++)
		{
			string personId = columnsSetStructure[i].ID;
			// Existing data is reused by ID so tiles keep their content when the structure
			// changes; a new ID gets an empty DishGraph holding only that ID.
			GraphImage exist = mGraphImageList.FirstOrDefault((cd) => cd.ColumnsData != null && cd.ColumnsData.ID == personId);
			DishGraph columnsData = exist == null ? new DishGraph { ID = personId } : exist.ColumnsData;

			// Tiles fill column by column: index i goes to column i / ItemRows and row i %
			// ItemRows, with rows running downward; for example, with 2 rows, i = 5 lands in
			// column 2, row 1.
			Vector3 pos = new Vector3((i / ItemRows) * ItemWidth, -(i % ItemRows) * ItemHeight, 0);
			Vector3 scale = new Vector3(ItemWidth, ItemHeight, 1);

			GameObject graphCollectionObject = GraphImage.CreateGraphImageObject(SimpleGrid, gameObject, pos, scale, columnsData, GraphImageShader);
			graphCollectionObjects.Add(graphCollectionObject);

			GraphImage graphImage = graphCollectionObject.GetComponent<GraphImage>();
			graphColumns.Add(graphImage);

			MeshCollider graphCollider = graphCollectionObject.GetComponent<MeshCollider>();
			InputMaster.Instance.AddPointDragEventHandler(graphCollider, OnPointDrag);
			InputMaster.Instance.AddPointClickEventHandler(graphCollider, OnPointClick);
			InputMaster.Instance.AddPointDownEventHandler(graphCollider, OnPointDown);
			InputMaster.Instance.AddPointUpEventHandler(graphCollider, OnPointUp);
		}

		// Apply Structure
		mGraphImageList = graphColumns;

		// Destroy Objects
		mGraphImageObjects.ForEach((graphImageObject) =>
		{
			// Old tiles are unregistered from InputMaster and destroyed, along with their material
			// texture, only after the new tiles exist.
			var graphCollider = graphImageObject.GetComponent<MeshCollider>();
			InputMaster.Instance.RemovePointDragHandler(graphCollider);
			InputMaster.Instance.RemovePointClickHandler(graphCollider);
			InputMaster.Instance.RemovePointDownHandler(graphCollider);
			InputMaster.Instance.RemovePointUpHandler(graphCollider);

			Destroy(graphImageObject.GetComponent<Renderer>().material.mainTexture);
			Destroy(graphImageObject);
		});

		mGraphImageObjects = graphCollectionObjects;

		// HACK: Шкала
		CreateSlider();
	}

	/// <summary>
	/// Each step waits until the end of a frame, then looks up the tile's ID in the new list; the
	/// first tile with no match ends the coroutine, so it and every later tile keep their previous
	/// data.
	/// </summary>
	IEnumerator setData(List<DishGraph> columnsSetData)
	{
		for (int i = 0; i < mGraphImageList.Count; i++)
		{
			yield return new WaitForEndOfFrame();

			string columnsDataId = mGraphImageList[i].ColumnsData.ID;

			DishGraph columnsData = columnsSetData.FirstOrDefault((cd) => cd.ID == columnsDataId);
			if (columnsData == null)
			{
				yield break;
			}

			mGraphImageList[i].ColumnsData = columnsData;
		}
	}

	void OnPointUp(Collider col, InputMaster.PointerUpArgs args)
	{
		if (!mClickEnabled)
		{
			// Releasing after a drag turns the last frame's drag distance into momentum.
			startScroll(mScrollAmount);
		}
	}

	void OnPointDown(Collider col, InputMaster.PointerDownArgs args)
	{
		// Pressing stops a running momentum tween so the user can catch the list in motion.
		iTween currentTween = GetComponent<iTween>();
		if (currentTween == null)
		{
			return;
		}
		else
		{
			iTween.Stop(gameObject);
		}
	}

	void OnPointClick(Collider col, InputMaster.PointerClickArgs args)
	{
		// HACK: Because it send event even if graphImage is hidden by mask 
		var graphImage = col.gameObject.GetComponent<GraphImage>();
		if (!mClickEnabled || !graphImage.FullVisible)
			return;

		if (GraphClickedEvent != null && col != null && mClickEnabled)
		{
			var clickedGraphImage = col.gameObject.GetComponent<GraphImage>();
			GraphClickedEvent(clickedGraphImage.ColumnsData.ID);
		}
	}

	void OnPointDrag(Collider col, InputMaster.PointerDragArgs args)
	{
		var currentCamera = InputMaster.Instance.CurrentCamera;
		// Both the current and the previous pointer positions are cast onto BackCollider; if
		// either misses, that drag frame is ignored.
		var currentRay = currentCamera.ScreenPointToRay(args.ScreenPosition);

		RaycastHit hitInfo;
		var hit = BackCollider.Raycast(currentRay, out hitInfo, 100);
		if (!hit)
			return;

		var prevRay = currentCamera.ScreenPointToRay(args.ScreenPosition - args.ScreenPositionDelta);

		RaycastHit prevHitInfo;
		var success = BackCollider.Raycast(prevRay, out prevHitInfo, 100);
		if (!success)
			return;

		var vector = hitInfo.point - prevHitInfo.point;
		// Dividing by lossyScale.x turns the world distance between the hits into this object's
		// local units.
		mScrollAmount = vector.x / gameObject.transform.lossyScale.x;
		mScrollAmountUpdated = true;

		// A drag turns off quad blending and restores full linear weight, which
		// scrollGraphImagesLinear checks before it bounces back.
		mQuadScrollWeight = 0f;
		mLinearScrollWeight = 1f;

		gameObject.transform.localPosition += new Vector3(mScrollAmount, 0f, 0f);

		mClickEnabled = false;
	}

	void startScroll(float scrollAmount)
	{
		// from http://forum.unity3d.com/threads/iphone-move-and-rotate.267802/#post-1807903
		float iphoneTouchSpeed = scrollAmount / Time.deltaTime;

		float timeValue = Mathf.Abs(iphoneTouchSpeed / 80f);										//время прокрутки
		float scrollValue = timeValue * iphoneTouchSpeed / 2f;                                      //дистанция прокрутки

		float scrollEndX = gameObject.transform.localPosition.x + scrollValue;

		float rolledItem = scrollEndX / ItemWidth;				//расстояние до ближайшего элемента
		// Rounding picks the whole column the scroll snaps to.
		rolledItem = Mathf.Round(rolledItem);										//до ближайшего целого элемента

		if (Mathf.Approximately(scrollValue, 0f))
		{
			// With no momentum, the target is clamped into [-(TotalColumns - mItemColumns), 0] and
			// reached with quad weight only over log10(|diff|+1) seconds; for example, diff -3
			// gives a time of about 0.602 and a speed of about -4.98.
			rolledItem = Mathf.Clamp(rolledItem, -TotalColumns + mItemColumns, 0f);

			float rolledDest = (rolledItem * ItemWidth);								//расстояние до конца прокрутки
			float diff = rolledDest - gameObject.transform.localPosition.x;							//расстояние между началом и концом прокрутки

			mLinearScrollWeight = 0f;
			mQuadScrollWeight = 6f;

			timeValue = Mathf.Log10(Mathf.Abs(diff) + 1f);
			iphoneTouchSpeed = timeValue == 0f ? 0f : diff / timeValue;

			Hashtable quadTweenParams = new Hashtable();
			quadTweenParams.Add("from", iphoneTouchSpeed);
			quadTweenParams.Add("to", 0);
			quadTweenParams.Add("time", timeValue);
			quadTweenParams.Add("easetype", iTween.EaseType.easeInQuad);
			quadTweenParams.Add("onupdate", "updateQuadScroll");
			iTween.ValueTo(gameObject, quadTweenParams);

			Hashtable linearTweenParams = new Hashtable();
			linearTweenParams.Add("from", iphoneTouchSpeed);
			linearTweenParams.Add("to", 0);
			linearTweenParams.Add("time", timeValue);
			linearTweenParams.Add("easetype", iTween.EaseType.linear);
			linearTweenParams.Add("onupdate", "scrollGraphImagesLinear");
			iTween.ValueTo(gameObject, linearTweenParams);
		}
		else
		{
			float rolledDest = (rolledItem * ItemWidth);							//расстояние до конца прокрутки
			float diff = rolledDest - gameObject.transform.localPosition.x;						//расстояние между началом и концом прокрутки
			// Here the target is not clamped; ratio compares the distance to the snapped column
			// with the natural glide distance, and the quad weight (ratio-1)*3 is zero when they
			// match.
			float ratio = diff / (scrollValue);

			mLinearScrollWeight = 1f;
			mQuadScrollWeight = (ratio - 1) * 3;

			Hashtable quadTweenParams = new Hashtable();
			quadTweenParams.Add("from", iphoneTouchSpeed);
			quadTweenParams.Add("to", 0);
			quadTweenParams.Add("time", timeValue);
			quadTweenParams.Add("easetype", iTween.EaseType.easeInQuad);
			quadTweenParams.Add("onupdate", "updateQuadScroll");
			iTween.ValueTo(gameObject, quadTweenParams);

			Hashtable linearTweenParams = new Hashtable();
			linearTweenParams.Add("from", iphoneTouchSpeed);
			linearTweenParams.Add("to", 0);
			linearTweenParams.Add("time", timeValue);
			linearTweenParams.Add("easetype", iTween.EaseType.linear);
			linearTweenParams.Add("onupdate", "scrollGraphImagesLinear");
			iTween.ValueTo(gameObject, linearTweenParams);
		}

		// Starting from the tween's first value means the first update, where the value is
		// unchanged, moves nothing.
		mPrevPositionDelta = iphoneTouchSpeed;				// HACK: Зачем так считает?

		mClickEnabled = true;
	}

	void updateQuadScroll(float value)
	{
		mQuadScroll = value;
	}

	void scrollGraphImagesLinear(float value)
	{
		if (!Mathf.Approximately(value, mPrevPositionDelta))
		{
			// Velocity is the average of this frame's and the previous frame's linear value times
			// the linear weight, plus the quad-minus-linear difference times the quad weight,
			// integrated over deltaTime.
			float quadScroll = (value + mPrevPositionDelta) / 2 * mLinearScrollWeight + (mQuadScroll - value) * mQuadScrollWeight;
			gameObject.transform.localPosition += new Vector3(quadScroll * Time.deltaTime, 0f, 0f);

			bool isLinearScroll = mLinearScrollWeight == 1;
			bool isSpeedWeak = Mathf.Abs(value) < 0.5f;
			bool isEndScroll = gameObject.transform.localPosition.x > 0 || gameObject.transform.localPosition.x < (-TotalColumns + mItemColumns) * ItemWidth;
			bool isRestrictedByDrag =
				gameObject.transform.localPosition.x > 0 + Mathf.Max(value / 20f, 0f) ||
				gameObject.transform.localPosition.x < (-TotalColumns + mItemColumns) * ItemWidth + Mathf.Min(value / 20f, 0f);

			// During momentum, passing an end while slow, or going past an end by more than
			// value/20 in the direction of travel, restarts via startScroll; mScrollAmount is zero
			// once no drag frame sets it, which leads to the branch that snaps back within bounds.
			if (isLinearScroll && (isSpeedWeak && isEndScroll || isRestrictedByDrag))
			{
				iTween.Stop(gameObject);
				startScroll(mScrollAmount);
			}
		}

		mPrevPositionDelta = value;
	}
}
