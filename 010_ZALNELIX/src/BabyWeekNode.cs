/*
 * Draws a connector over a set of target objects in a graph. Each target gets a short link bar, a
 * horizontal node bar spans the two outermost targets, and a count box follows along; there is
 * also a collapsed variant of the box and a left-side box for targets that are inactive past the
 * left border. Start rescales the layout values to the graph and registers the node's own box as
 * the first target, and other code then calls Add and Remove to change the targets. Every frame,
 * Update recomputes the span, the summed counts and all positions and scales from the targets'
 * current x. ChangeVisibility swaps between the expanded and collapsed box, and CropNode pushes
 * graph.rect into each material's "_Rect" vector.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class BabyWeekNode : MonoBehaviour 
{
	public DateTime targetDate;
	public BabyWeekGraph graph;
	public Vector2 borders;
	
	public DateTime date; 
	public bool isRed;
	public bool isTopNode;
	
	public GameObject targetGO;
	
	public GameObject node;
	public Transform boxLeft;
	public Transform arrowLeft;
	public TextMesh textLeft;
	
	public GameObject box;
	public GameObject collapsedBox;
	public GameObject link;
	
	public TextMesh text;
	public TextMesh collapsedText;
	public Transform arrow;
	public float arrowOffsetX;
	public float arrowScale;
	public float boxScale = 0.67f;
	public float boxSideOffset;
	public float boxSideOffsetY;
	
	public Vector2 size;
	public Vector2 linkSize;
	public Vector2 linkBoxSize;
	public float offset;
	public float startOffset;
	public float slopeOffset;
	public float linkSlopeAngle = 45.0f;
	public float boxOffsetY;
	public float boxDownOffsetY;
	public float boxOffsetX;
	public float linkOffsetX;
	public float linkOffsetY;
	public float linkBoxOffsetY;
	public float linkSlopeOffset;
	public float linkSlopeNodeOffset;
	public float nodeOffsetY;
	
	/// <summary>
	/// Each target transform paired with the count it adds to the box text; Start puts the box
	/// itself here with a count of 0.
	/// </summary>
	List<KeyValuePair<Transform, int>> targetList;
	/// <summary>
	/// Each target transform paired with the link clone that Add created for it; Update repositions
	/// every clone, and Remove drops the pair.
	/// </summary>
	List<KeyValuePair<Transform, Transform>> linkList;
	
	/// <summary>
	/// Multiplies every layout length by graph.size.y / 14, so inspector values act as if for a
	/// graph 14 units tall: with a graph 7 tall, an offset of 2 becomes 1. It runs only from Start,
	/// so any Add made before Start reads unscaled offsets.
	/// </summary>
	void Rescale()
	{
		if(!graph)
			return;
		Vector2 v = graph.size;
		v.Scale(new Vector2(1.0f / 14, 1.0f / 14));
		arrowOffsetX *= v.y;
		arrowScale *= v.y;
		boxSideOffset *= v.y;
		boxSideOffsetY *= v.y;
		boxScale *= v.y;
		size *= v.y;
		linkSize *= v.y;
		linkBoxSize *= v.y;
		offset *= v.y;
		startOffset *= v.y;
		slopeOffset *= v.y;
		boxOffsetY *= v.y;
		boxDownOffsetY *= v.y;
		boxOffsetX *= v.y;
		linkOffsetX *= v.y;
		linkOffsetY *= v.y;
		linkBoxOffsetY *= v.y;
		linkSlopeOffset *= v.y;
		linkSlopeNodeOffset *= v.y;
		nodeOffsetY *= v.y;
	}
	
	/// <summary>
	/// Expanded state set by ChangeVisibility; Update also requires it before it activates the
	/// arrow or the left box.
	/// </summary>
	bool mVisibibility;
	
	/// <summary>
	/// Rescale runs first so that the link clone made by Add(box, 0) below is placed with scaled
	/// offsets.
	/// </summary>
	void Start()
	{
		Rescale();
		if(linkList == null)
		{
			linkList = new List<KeyValuePair<Transform, Transform>>();
		}
		CropNode();
		if(targetList == null)
		{
			targetList = new List<KeyValuePair<Transform, int>>();
		}
		// Moves both boxes and the left box to the parent's x and y while each keeps its own z.
		box.transform.position 
			= collapsedBox.transform.position 
			= new Vector3(transform.parent.position.x, transform.parent.position.y, box.transform.position.z);
		boxLeft.transform.position = new Vector3(transform.parent.position.x, transform.parent.position.y, boxLeft.transform.position.z);
		// Registers the box as a target with count 0, which gives it a link and makes it one
		// candidate end of the span that Update measures.
		Add(box, 0);
	}
	/// <summary>
	/// The expanded box's children get graph.rect with its z component doubled; the link prototype,
	/// the link clones, the node and the collapsed box get it unchanged.
	/// </summary>
	void CropNode()
	{
		Vector4 rect = graph.rect;
		
		MeshRenderer meshLink = link.GetComponentInChildren<MeshRenderer>();
		if(meshLink)
		{
			meshLink.material.SetVector("_Rect", rect);
		}
		foreach(KeyValuePair<Transform, Transform> pair in linkList)
		{
			pair.Value.GetComponent<Renderer>().material.SetVector("_Rect", rect);
		}
		MeshRenderer nodeLink = node.GetComponentInChildren<MeshRenderer>();
		if(nodeLink)
		{
			nodeLink.material.SetVector("_Rect", rect);
		}
		foreach(MeshRenderer comp in box.GetComponentsInChildren<MeshRenderer>())
		{
			if(comp)
			{
				comp.material.SetVector("_Rect", new Vector4(rect.x, rect.y, rect.z*2.0f, rect.w));
			}
		}
		foreach(MeshRenderer comp in collapsedBox.GetComponentsInChildren<MeshRenderer>())
		{
			if(comp)
			{
				comp.material.SetVector("_Rect", new Vector4(rect.x, rect.y, rect.z, rect.w));
			}
		}
	}
	/// <summary>
	/// Records the target with its count and instantiates a link under this node; the lists are
	/// created here too, because Add can run before Start.
	/// </summary>
	public void Add(GameObject target, int count)
	{
		if(targetList == null)
		{
			targetList = new List<KeyValuePair<Transform, int>>();
		}
		targetList.Add(new KeyValuePair<Transform, int>(target.transform, count));
		if(linkList == null)
		{
			linkList = new List<KeyValuePair<Transform, Transform>>();
		}
		BabyWeekItem item = target.GetComponent<BabyWeekItem>();
		float offsetX = 0.0f;
		// A target whose item has both red and green counts gets its link shifted right by
		// linkOffsetX.
		if(item != null)
		{
			if(item.redCount > 0 && item.greenCount > 0)
			{
				offsetX = linkOffsetX;
			}
		}
		GameObject go = Instantiate(link) as GameObject;
		go.transform.position = new Vector3(target.transform.position.x + offsetX, node.transform.position.y + (isTopNode ? -linkOffsetY : linkOffsetY), link.transform.position.z);
		linkList.Add(new KeyValuePair<Transform,Transform>(target.transform, go.transform));
		go.transform.parent = transform;
		go.MoveToLayer(transform);
	}
	/// <summary>
	/// Removes only the first entry for the target from each list; the break right after Remove is
	/// required, because continuing a foreach over a List after changing it throws.
	/// </summary>
	public void Remove(GameObject target)
	{
		foreach(KeyValuePair<Transform, int> pair in targetList)
		{
			if(pair.Key == target.transform)
			{
				targetList.Remove(pair);
				break;
			}
		}
		foreach(KeyValuePair<Transform, Transform> pair in linkList)
		{
			if(pair.Key == target.transform)
			{
				linkList.Remove(pair);
				break;
			}
		}
	}
	public void ChangeVisibility(bool visibility)
	{	
		// Passing true while already expanded collapses instead, so repeated calls with true
		// toggle; false always collapses.
		if(mVisibibility && visibility)
			visibility = false;
		mVisibibility = visibility;
		foreach(Transform child in transform)
		{
			// Every child follows the state except collapsedBox, which gets the opposite:
			// expanding shows the box, node and links and hides collapsedBox.
			child.gameObject.SetActive(child.gameObject == collapsedBox ? !mVisibibility : mVisibibility);
			CropNode();
		}
	}
	void Update () 
	{
		float scale = 0.0f;
		float newPositionX = 0.0f;
		int count = 0;
		int countLeft = 0;
		// Lays nothing out until there are at least two targets, such as the box plus one Add.
		if(targetList.Count > 1)
		{
			float leftX = 0;
			float rightX = 0;
			BabyWeekItem linkItem = targetList[0].Key.GetComponent<BabyWeekItem>();
			// Hides every renderer under this node when the last target lies left of the left
			// border by more than boxScale, or the first lies right of the right border by more
			// than 0.5.
			if(targetList[targetList.Count-1].Key.position.x < graph.leftBorder.position.x - boxScale || targetList[0].Key.position.x > graph.rightBorder.position.x + 0.5f)
			{
				foreach(MeshRenderer renderer in gameObject.GetComponentsInChildren<MeshRenderer>())
				{
					renderer.enabled = false;
				}
			}
			else
			{
				foreach(MeshRenderer renderer in gameObject.GetComponentsInChildren<MeshRenderer>())
				{
					renderer.enabled = true;
				}
			}
			// Compares every pair of target x positions and keeps the largest distance as scale,
			// its two x values, and the item of the pair's left member as linkItem; with targets
			// at 1, 3 and 5, the span is 4, between 1 and 5.
			for(int i = 0; i < targetList.Count; i++)
			{
				for(int j = 0; j < targetList.Count; j++)
				{
					float p = targetList[i].Key.position.x;
					float q = targetList[j].Key.position.x;
					float dist = Mathf.Abs(q - p);
					if(dist > scale)
					{
						scale = dist;
						leftX = p;
						rightX = q;
						if(leftX < rightX)
						{
							linkItem = targetList[i].Key.GetComponent<BabyWeekItem>();
						}
						else
						{
							linkItem = targetList[j].Key.GetComponent<BabyWeekItem>();
						}
					}
				}
				// Active targets add to count; inactive ones left of the left border add to
				// countLeft, and any other inactive target adds nothing.
				if(targetList[i].Key.gameObject.activeSelf)
				{
					count += targetList[i].Value;
				}
				else if(targetList[i].Key.position.x < graph.leftBorder.position.x)
				{
					countLeft += targetList[i].Value;
				}
			}
			newPositionX = Mathf.Lerp(leftX, rightX, 0.5f);
			if(linkItem != null)
			{
				// When another node on the same side shares the left item, that item's link sits
				// linkOffsetX to the right, so the bar's left end moves with it: centre 3 and span
				// 4 with linkOffsetX 0.2 give centre 3.1 and span 3.8, covering 1.2 to 5.
				foreach(BabyWeekNode otherNode in linkItem.nodeList)
				{
					if(otherNode != this && otherNode.isTopNode == isTopNode)
					{
						newPositionX += linkOffsetX * 0.5f;
						scale -= linkOffsetX;
						break;
					}
				}
				// This check has no exclusion of this node, so any listed node on this side
				// counts; the centre moves by linkSlopeNodeOffset and the span shrinks by twice
				// that, shifting the left end right by 2 × linkSlopeNodeOffset while the right end
				// stays.
				if(linkItem.isChildDay)
				{
					bool hasSameSideNode = false;
					foreach(BabyWeekNode otherNode in linkItem.nodeList)
					{
						if(otherNode.isTopNode == isTopNode)
						{
							hasSameSideNode = true;
						}
					}
					if(hasSameSideNode)
					{
						newPositionX += linkSlopeNodeOffset;
						scale -= linkSlopeNodeOffset * 2;
					}
				}
			}
			// Box x follows targetGO plus boxOffsetX, or, without a targetGO, sits past the
			// graph's right edge; newPosX2 keeps this unclamped value for collapsedBox.
			float newPosX = targetGO == null ? graph.transform.position.x + graph.size.x +  Mathf.Abs(boxOffsetX) : targetGO.transform.position.x + boxOffsetX;
			float newPosX2 = newPosX;
			float newPosY = targetList[0].Key.transform.position.y + (isTopNode ? boxDownOffsetY : boxOffsetY);
			// Near the right border the box steps by boxSideOffsetY (down for a top node, up
			// otherwise), and the arrow appears only while expanded and while the last target is
			// still right of the left border.
			if(newPosX > graph.rightBorder.position.x - 2 * boxSideOffset)
			{
				newPosY -= isTopNode ? boxSideOffsetY : -boxSideOffsetY;
				if(!arrow.gameObject.activeSelf && mVisibibility)
				{
					if(targetList[targetList.Count-1].Key.position.x > graph.leftBorder.position.x)
					{
						arrow.gameObject.SetActive(true);
					}
				}
			}
			else if(arrow.gameObject.activeSelf)
			{
				arrow.gameObject.SetActive(false);
			}
			// Clamps the box inside the borders inset by boxSideOffset, except when the last
			// target is already left of the left border.
			if(targetList[targetList.Count-1].Key.position.x > graph.leftBorder.position.x)
			{
				newPosX = Mathf.Clamp(newPosX, 
					graph.leftBorder.position.x + boxSideOffset,
					graph.rightBorder.position.x - boxSideOffset);
			}
			// x snaps to its target while y eases, covering deltaTime × 8 of the remaining gap
			// each frame.
			box.transform.position = new Vector3(newPosX, Mathf.Lerp(box.transform.position.y, newPosY + nodeOffsetY, Time.deltaTime * 8.0f), box.transform.position.z);
			// collapsedBox uses the unclamped x and a y mirrored with boxOffsetY only, never
			// boxDownOffsetY.
			collapsedBox.transform.position = new Vector3(
				newPosX2,
				targetList[0].Key.transform.position.y + boxOffsetY * (isTopNode ? -1 : 1),
				collapsedBox.transform.position.z);
			text.text = countLeft > 0 ? (count + countLeft).ToString() : count.ToString();
			collapsedText.text = countLeft > 0 ? (count + countLeft).ToString() : count.ToString();
			// textLeft shows only the part counted from inactive targets left of the border.
			textLeft.text = countLeft.ToString();
			// Once the first target is past the right border, the boxes and arrow shrink toward
			// zero at twice the rate they grow back toward boxScale and arrowScale; x is copied
			// from y to keep them uniform.
			if(targetList[0].Key.position.x > graph.rightBorder.position.x)
			{
				Vector3 scale1 = box.transform.localScale;
				scale1.y = Mathf.Lerp(scale1.y, 0, Time.deltaTime * 16);
				scale1.x = scale1.y;
				box.transform.localScale = scale1;
				collapsedBox.transform.localScale = scale1;
				scale1 = arrow.localScale;
				scale1.y = Mathf.Lerp(scale1.y, 0, Time.deltaTime * 16);
				scale1.x = scale1.y;
				arrow.localScale = scale1;
			}
			else
			{
				Vector3 scale2 = box.transform.localScale;
				scale2.y = Mathf.Lerp(scale2.y, boxScale, Time.deltaTime * 8);
				scale2.x = scale2.y;
				box.transform.localScale = scale2;
				collapsedBox.transform.localScale = scale2;
				scale2 = arrow.localScale;
				scale2.y = Mathf.Lerp(scale2.y, arrowScale, Time.deltaTime * 8);
				scale2.x = scale2.y;
				arrow.localScale = scale2;
			}
			
			// The left box grows and activates only while countLeft is positive and the box is
			// left of the last target; otherwise it shrinks and is deactivated once its scale
			// falls below 0.05. Both branches keep it pinned at the left border.
			if(countLeft > 0 && boxLeft.transform.position.x < targetList[targetList.Count-1].Key.position.x)
			{
				Vector3 scale1 = boxLeft.localScale;
				scale1.y = Mathf.Lerp(scale1.y, boxScale, Time.deltaTime * 8);
				scale1.x = scale1.y;
				boxLeft.localScale = scale1;
				
				scale1 = arrowLeft.localScale;
				scale1.y = Mathf.Lerp(scale1.y, arrowScale, Time.deltaTime * 8);
				scale1.x = scale1.y;
				arrowLeft.localScale = scale1;
				if(!boxLeft.gameObject.activeSelf && mVisibibility)
				{
					boxLeft.gameObject.SetActive(true);
				}
				boxLeft.transform.position = new Vector3(
					graph.leftBorder.position.x + boxSideOffset,
					targetList[0].Key.transform.position.y + (isTopNode ? boxDownOffsetY - boxSideOffsetY : boxOffsetY + boxSideOffsetY) + nodeOffsetY,
					boxLeft.transform.position.z);
				arrowLeft.transform.position = new Vector3(
					graph.leftBorder.position.x + boxSideOffset + arrowOffsetX,
					node.transform.position.y,
					boxLeft.transform.position.z);
			}
			else
			{
				Vector3 scale3 = boxLeft.localScale;
				scale3.y = Mathf.Lerp(scale3.y, 0, Time.deltaTime * 16);
				scale3.x = scale3.y;
				boxLeft.localScale = scale3;
				scale3 = arrowLeft.localScale;
				scale3.y = Mathf.Lerp(scale3.y, 0, Time.deltaTime * 16);
				scale3.x = scale3.y;
				arrowLeft.localScale = scale3;
				
				arrowLeft.transform.position = new Vector3(
					graph.leftBorder.position.x + boxSideOffset + arrowOffsetX,
					node.transform.position.y,
					boxLeft.transform.position.z);
				if(scale3.y < 0.05f)
				{
					if(boxLeft.gameObject.activeSelf)
					{
						boxLeft.gameObject.SetActive(false);
					}
				}
				boxLeft.transform.position = new Vector3(
					graph.leftBorder.position.x + boxSideOffset,
					targetList[0].Key.transform.position.y + (isTopNode ? boxDownOffsetY - boxSideOffsetY : boxOffsetY + boxSideOffsetY) + nodeOffsetY,
					boxLeft.transform.position.z);
			}
			if(graph == null)
				return;
			// Places each link at its target's x: a same-side neighbour on the item adds
			// linkOffsetX, and a child-day item whose date differs from targetDate adds
			// linkSlopeOffset and tilts the link by linkSlopeAngle, mirrored for bottom nodes.
			foreach(KeyValuePair<Transform, Transform> pair in linkList)
			{
				BabyWeekItem item = pair.Key.GetComponent<BabyWeekItem>();
				float slopeAngle = 0.0f;
				float newX = 0;
				float scaleY = linkBoxSize.y;
				if(item != null)
				{
					foreach(BabyWeekNode otherNode in item.nodeList)
					{
						if(otherNode != this && otherNode.isTopNode == isTopNode)
						{
							newX = linkOffsetX;
						}
					}
					if(item.isChildDay && targetDate != item.date)
					{
						newX += linkSlopeOffset;
						slopeAngle = isTopNode ? linkSlopeAngle : -linkSlopeAngle;
					}
					// Dividing by the cosine keeps a tilted link's vertical reach equal to
					// linkSize.y; at 45° a height of 1 becomes about 1.414.
					scaleY = linkSize.y / Mathf.Cos(slopeAngle * Mathf.Deg2Rad);
				}
				pair.Value.transform.localRotation = Quaternion.Euler(0, 0, slopeAngle);
				// Targets without a BabyWeekItem use linkBoxOffsetY and linkBoxSize instead, and
				// are never tilted.
				pair.Value.transform.position = new Vector3(
					pair.Key.transform.position.x + newX, 
					node.transform.position.y + (item != null ? (isTopNode ? -linkOffsetY : linkOffsetY) : (isTopNode ? -linkBoxOffsetY : linkBoxOffsetY)), 
					pair.Value.transform.position.z);
				pair.Value.transform.localScale = new Vector3(item != null ? linkSize.x : linkBoxSize.x, scaleY, 1);
			}
			// Centres the bar between the outermost targets, size.y above or below the first
			// target; its x scale is the measured span and its y scale is size.x.
			node.transform.position = new Vector3(
				newPositionX, 
				targetList[0].Key.position.y +  size.y * (isTopNode ? -1 : 1) + nodeOffsetY, 
				node.transform.position.z);
			node.transform.localScale = new Vector3(scale, size.x, 1);
			// Keeps the arrow at the box's clamped x plus arrowOffsetX, level with the bar.
			arrow.position = new Vector3(newPosX + arrowOffsetX, node.transform.position.y, arrow.position.z);
		}
	}
}
