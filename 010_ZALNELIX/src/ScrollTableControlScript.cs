/*
 * Shows a platform scroll table element through a ScrollTable.Table, either live or, when
 * RenderToTexture is set, as a rendered nine-rect image. OnSetupView sizes the table, copies font
 * sizes and header heights, computes group and column width fractions and passes them to Rebuild.
 * Command drives the same table, which stays hidden after rendering. ApplyCrop crops the rect that
 * setup keeps in mNineRect.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.Client;
using ScrollTable;
using System.Linq;

public class ScrollTableControlScript : ControlElementView<evvoLin.Platform.Entity.ScrollTableControl>
{
	public ScrollTable.Table table;
	public Camera cameraRtt;
	private NineRect mNineRect;

	const float absoluteSize = 1800.0f;

	public override Vector3 MinimumSize { get { return new Vector3 (256, 256, 1); } }

	public override void Command (evvoLin.Platform.Entity.Command command)
	{
		// Base handling runs first; unmatched names leave the table untouched.
		base.Command(command);
		switch (command.Name)
		{
			case "focusoncell":
				table.FocusOnCell(command.GetParamValue(Element.SelectRowId));
				break;
			case "selectRow":
				table.SelectCellByRowID(command.GetParamValue(Element.SelectRowId));
				break;
			case "deselectRow":
				table.DeselectCells();
				break;
			case "select":
				table.SelectColumnByID(command.GetParamValue(Element.SelectColumnId));
				break;
			
			case "sort":
				break;		
		}
	}
	
	protected override void OnSetupView (ScrollTableControl element)
	{
		table.gameObject.SetActive(true);
		var trans = table.transform;
		trans.localPosition = new Vector3 (ActualSize.x * 0.5f, ActualSize.y * 0.5f, ActualSize.z * 0.5f);
		var normalizedVec = ActualSize.normalized;
		// For an ActualSize of 3, 4, 0 (normalized 0.6, 0.8, 0) this gives a scale of 1080, 1440,
		// 0 before the correction below.
		trans.localScale = normalizedVec * absoluteSize;
		
		// The Vector3 becomes a Vector4 with w of 0, so only the matrix's rotation and scale act
		// on it.
		var correctedScale = trans.worldToLocalMatrix * trans.localScale;
		trans.localScale = Vector3.Scale(trans.localScale, correctedScale);
		
		if (!string.IsNullOrEmpty(element.TitleFontSize))
			table.titleFontSize = int.Parse(element.TitleFontSize);
		
		if (!string.IsNullOrEmpty(element.HeadersFontSize))
			table.headerFontSize = int.Parse(element.HeadersFontSize);
		
		if (!string.IsNullOrEmpty(element.CellFontSize))
			table.CellFontSize = int.Parse(element.CellFontSize);
		
		if (!string.IsNullOrEmpty(element.TitleHeight))
			table.TitleHeight = element.TitleHeight.PercentToOne();
		
		if (!string.IsNullOrEmpty(element.ColumnsHeaderHeight))
			table.ColumnsHeaderHeight = element.ColumnsHeaderHeight.PercentToOne();

		if (!string.IsNullOrEmpty(element.GroupsHeaderHeight))
			table.GroupsHeaderHeight = element.GroupsHeaderHeight.PercentToOne();
		
		var values = new ScrollTableValues();
		
		values.columnWidth = new Dictionary<string, List<float>>();
		values.groupWidth = new Dictionary<string, float>();
		
		element.ScrollColumnGroup.ForEach(group =>
		{
			var groupID = group.GroupId;
			// Since && binds before ||, ungrouped columns go only to the first group, and each
			// group also takes columns with its own GroupId.
			var groupColumns = element.ScrollColumn.Where(c => string.IsNullOrEmpty(c.GroupId) && 
			                                              		element.ScrollColumnGroup.IndexOf(group)==0 ||
			                                              		c.GroupId == groupID).ToList();
			
			// Add throws on a repeated GroupId; groups without a Width share equally, three
			// getting 1/3 each.
			values.groupWidth.Add(groupID, !string.IsNullOrEmpty(group.Width) ? group.Width.PercentToOne() : 1f / Mathf.Max(1,element.ScrollColumnGroup.Count));
			
			// With ShowColumns of 4, a column without a Width gets 0.25.
			values.columnWidth.Add(groupID, groupColumns.Select (c => !string.IsNullOrEmpty(c.Width) ? c.Width.PercentToOne() : 1.0f/element.ShowColumns).ToList()); 
		});
		
		table.ScrollTableData = Element;
		table.Rebuild(values);
		// Rebuild ran at the scale above; the table now returns to the control's real size.
		trans.localScale = ActualSize;

		if (element.RenderToTexture)
		{
			// Rebuilding replaces the previous rendered rect and unregisters its click handler so
			// clicks aren't raised twice; its texture and material go too, and the rect at once, so
			// it is not drawn into the new texture.
			if (mNineRect)
			{
				InputMaster.Instance.RemovePointClickHandler(mNineRect.GetComponent<Collider>());
				UnityEngine.Object.Destroy(mNineRect.Skin.Material.mainTexture);
				UnityEngine.Object.Destroy(mNineRect.Skin.Material);
				UnityEngine.Object.DestroyImmediate(mNineRect.gameObject);
			}

			mNineRect = (new TableToNineRect(this.gameObject, cameraRtt, ActualSize)).nineRect;
			mNineRect.gameObject.transform.parent = this.transform;
			
			
			// Clicks on the rect's collider raise the element's event in place of the hidden
			// table.
			InputMaster.Instance.AddPointClickEventHandler(mNineRect.GetComponent<Collider>(),
				                                               delegate(Collider col, InputMaster.PointerClickArgs args){
                Raise(Element.Event);
			});
			
			// Once rendered to the texture the live table is hidden rather than destroyed, so later
			// commands that use table still find it.
			table.gameObject.SetActive(false);
		}
	}

	protected override void ApplyCrop(Bounds? bounds){
		// mNineRect is created only by a render-to-texture setup; without it there is nothing to crop.
		if (mNineRect)
			mNineRect.CropRect =
				mNineRect.gameObject.BoundsToRect (bounds);
	}
}
