/*
 * Builds and updates a nested layout of rating table blocks from a RatingTableControl, reusing the
 * scene objects of earlier setups. OnSetupView resets the per-pass state. SetupBlocksRecursive
 * then walks the block tree depth first: it matches each layout block to an existing
 * RatingTableBlock by Id or creates one, places it within its parent and attaches a Column or
 * NameBox element. Blocks not visited in the pass are destroyed afterwards. The elements collected
 * in ratingElements are what Command later acts on, and element events are forwarded through
 * Raise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using RatingTableElements;
using evvoLin.Platform.Entity;
using RatingTableBlock = RatingTableElements.RatingTableBlock;
using RatingTableElement = RatingTableElements.RatingTableElement;
using Transform = UnityEngine.Transform;

public class RatingTableControlScript : ControlElementView<RatingTableControl>
{
	/// <summary>
	/// Blocks built by the previous setup; a new pass looks them up by Id so their game objects can
	/// be reused.
	/// </summary>
	private List<RatingTableBlock> blocks = new List<RatingTableBlock>();
	/// <summary>
	/// Column and NameBox elements attached during the current pass; cleared at the start of each
	/// setup.
	/// </summary>
	private List<RatingTableElement> ratingElements = new List<RatingTableElement>();

	[SerializeField]
	private RatingTablePrefabs Prefabs;

	/// <summary>
	/// Blocks visited in the current pass, keyed by Id; a second block with the same Id anywhere in
	/// the tree makes the setup throw.
	/// </summary>
	private Dictionary<string, RatingTableBlock> blocksUpdated;
	private GameObject rootGameObject;
	private Vector3 rootWorldScale;
	private  ColumnsScroller columnScroller;
	private int blocksSetupDepthLevel;
	/// <summary>
	/// Stack of sibling indices along the current path; joined with dashes it gives ids such as
	/// "0-2-1" for layout blocks that have no Id.
	/// </summary>
	private List<String> blocksGenericIdContainer = new List<string>();

	/// <summary>
	/// Commands act on every element built by the latest setup.
	/// </summary>
	public override void Command(Command command)
	{
		base.Command(command);
		switch (command.Name)
		{
			case "selectcolumn":
				// Only the column whose Id equals the parameter is selected, while each name box
				// decides from its own related ids.
				ratingElements.OfType<RatingTableElements.Column>().ForEach(item => item.SetColumnSelection(item.Id == command.GetParamValue(Element.SelectColumnParam)));
				ratingElements.OfType<NameBox>().ForEach(item => item.SetSelection(command.GetParamValue(Element.SelectColumnParam)));
				break;
			case "selectrow":
				ratingElements.OfType<RatingTableElements.Column>().ForEach(item => item.SetCellSelection(command.GetParamValue(Element.SelectRowParam)));
				break;
			case "focusonrow":
				ratingElements.OfType<RatingTableElements.Column>().FirstOrDefault().FocusOnRow(command.GetParamValue(Element.SelectRowParam));
				break;
		}
	}

	protected override void OnSetupView(RatingTableControl element)
	{
		// The scroller and the root object are created once and kept, so a repeated setup only
		// updates them.
		if(!columnScroller)columnScroller = gameObject.AddComponent<ColumnsScroller>();
		if (rootGameObject)
		{
			Debug.Log("-------------------------------" + GetType().ToString() + " updates");
		}
		else
		{
			rootGameObject = new GameObject("Root");
			rootGameObject.SetParent(transform, true);
			Debug.Log("-------------------------------" + GetType().ToString() + " new setup");
		}
		// Root is scaled to the control's size and shifted by half of it, so its unit-sized
		// children cover the control's area around that centre.
		rootGameObject.transform.localScale = ActualSize;
		rootGameObject.transform.localPosition = ActualSize * 0.5f;
		// Passing Vector3.one through the matrix gives the root's size in world units, used below
		// to turn padding into a margin that does not depend on block size.
		rootWorldScale = rootGameObject.transform.localToWorldMatrix * Vector3.one;
		blocksUpdated = new Dictionary<string, RatingTableBlock>();
		blocksSetupDepthLevel = 0;
		blocksGenericIdContainer.Clear();
		ratingElements.Clear();
		SetupBlocksRecursive(element.TableBlock, rootGameObject.transform);
		// Any old block whose Id was not reached in this pass is destroyed, together with its
		// element and children.
		var blocksToDestroy = blocks.Where(item => !blocksUpdated.Values.Select(value => value.Id).Contains(item.Id));
		blocksToDestroy.ForEach(item => Destroy(item.gameObject));
		blocks = blocksUpdated.Values.ToList();
	}

	private void SetupBlocksRecursive(List<evvoLin.Platform.Entity.RatingTableBlock> layoutBlocks, Transform parentTransform, RatingTableOrientation orientation = RatingTableOrientation.Horizontal)
	{
		// Offsets start at half the summed sizes so the siblings are centred as a group within the
		// parent.
		var horizontalOffset = layoutBlocks.Select(item => item.Width.PercentToOne()).Sum() * 0.5f;
		var verticalOffset = layoutBlocks.Select(item => item.Height.PercentToOne()).Sum() * 0.5f;
		for (int counter = 0; counter < layoutBlocks.Count; counter++)
		{
			blocksGenericIdContainer.Add(counter.ToString());
			var genericId = string.Join("-", blocksGenericIdContainer.ToArray());
			var layoutElement = layoutBlocks[counter];
			var blockId = string.IsNullOrEmpty(layoutElement.Id) ? genericId : layoutElement.Id;
			if (blocksUpdated.ContainsKey(blockId)) throw new Exception("Layout Blocks Id cannot be dublicate");
			var block = blocks.FirstOrDefault(item => item.Id == blockId);
			if (!block)
			{
				block = new GameObject("Block:" + blockId).AddComponent<RatingTableBlock>();
				block.Id = blockId;
			}
			blocksUpdated.Add(blockId, block);
			block.gameObject.SetParent(parentTransform, true);

			var scale = new Vector3(layoutElement.Width.PercentToOne(), layoutElement.Height.PercentToOne(), 1);
			var position = Vector3.zero; 

			if (orientation == RatingTableOrientation.Horizontal)
			{
				// Horizontal layout runs left to right: with widths 50% and 50% the offset starts
				// at 0.5, so the first block goes to x = -0.25 and, after the offset drops to 0,
				// the second goes to x = 0.25.
				position = new Vector3(horizontalOffset - scale.x * 0.5f, 0, 0) * -1;
				horizontalOffset -= scale.x;
			}
			else
			{
				// Vertical layout runs top to bottom, e.g. heights 50% and 50% give y = 0.25, then
				// y = -0.25.
				position = new Vector3(0, verticalOffset - scale.y * 0.5f, 0);
				verticalOffset -= scale.y;
			}

			block.transform.localScale = scale;
			block.transform.localPosition = position;

			if (layoutElement.NestedElement == RatingTableElementType.Column)
			{
				SetupElement<RatingTableElements.Column>(block);
				block.Element.LayoutElement = layoutElement.Column;
				block.Element.Id = layoutElement.Column.Id;
				block.Element.name = block.Element.GetType().Name + ":" + layoutElement.Column.Id;
				columnScroller.BindColumn(block.Element as RatingTableElements.Column);
			}//column
			else if (layoutElement.NestedElement == RatingTableElementType.NameBox)
			{
				SetupElement<NameBox>(block);
				block.Element.LayoutElement = layoutElement.NameBox;
				block.Element.Id = layoutElement.NameBox.Id;
				block.Element.name = block.Element.GetType().Name + ":" + layoutElement.NameBox.Id;
			}//namebox
			else if (block.Element)
			{
				Destroy(block.Element.gameObject);
				block.Element = null;
			}
			if (block.Element)
			{
				ratingElements.Add(block.Element);
				block.Element.Prefabs = Prefabs;
				block.Element.gameObject.SetParent(block.transform, true);
				block.Element.transform.localPosition = Vector3.zero;
				// blockWorldScale is the root's size in the element's local units; multiplying its
				// y part by the root's width-to-height ratio makes both margins equal to padding
				// times the root's world width.
				Vector3 blockWorldScale = block.Element.transform.worldToLocalMatrix * rootWorldScale;
				float screenAspectRatio = rootWorldScale.x / rootWorldScale.y;
				float blockPadding = block.Element.LayoutElement.Padding.PercentToOne();
				// Padding of 100% or more is treated as no padding.
				if (blockPadding >= 1) blockPadding = 0;
				block.Element.transform.localScale = Vector3.one - new Vector3(blockWorldScale.x, blockWorldScale.y * screenAspectRatio, 0) * blockPadding * 2;
				block.Element.EventRaiserDelegate = e => Raise(e);
				block.Element.Rebuild();
			}
			// Child blocks are laid out inside this block with its own orientation; afterwards the
			// depth is restored and this level's index is popped from the id path.
			blocksSetupDepthLevel++;
			SetupBlocksRecursive(layoutElement.TableBlock, block.transform, layoutElement.Orientation);
			blocksSetupDepthLevel--;
			blocksGenericIdContainer.RemoveAt(blocksSetupDepthLevel);
		}//block loop
	}

	private void SetupElement<T>(RatingTableBlock block) where T : RatingTableElement
	{
		// An element is replaced when it is missing or its exact type differs, so a block
		// switching from Column to NameBox gets a new object.
		if (!block.Element || block.Element.GetType() != typeof(T))
		{
			if (block.Element) Destroy(block.Element.gameObject);
			block.Element = new GameObject().AddComponent<T>();
		}
	}
}
