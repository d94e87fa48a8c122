/*
 * Builds one chart column from a cell's data. Vertical segments sit side by side, each in an equal
 * slice of the unit width, while horizontal segments are stacked from the bottom up. Each segment
 * comes from LSDSubColumnFactory and is parented to this object. Shadow is shown only when the
 * stacked horizontal total is nonzero.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class LSDColumn : MonoBehaviour
{
	public GameObject Shadow;

	public List<Vector2> Shape;
	public Vector2 ShapeOffset;
	public float ShapeGlassScale;

	public Material BaseMaterial;
	public Material GlassMaterial;
	public Material GrayGlassMaterial;

	public void Init(LSDCell.Data data, float height)
	{
		// Each vertical column gets 1/N of the width. For 4 columns, column 2 spans 0.5 to 0.75,
		// and a zero-value column still keeps its slot.
		float VerticalWidth = 1 / (float)data.VerticalColumns.Count;

		float HorizontalHeight = 0;

		int count = 0;
		float maxHeight = 0;
		// вертикальная колонка
		maxHeight = data.MaxValue;
		foreach (LSDCell.Data.VerticalColumn col in data.VerticalColumns)
		{
			
			if (col.Value != 0)
			{
				Vector2 ShapeOffset = this.ShapeOffset;
				GameObject column = LSDSubColumnFactory.GetVertical(Shape, ShapeOffset, col.FromValue / maxHeight * height, (col.FromValue + col.Value) / maxHeight * height, count * VerticalWidth, (count + 1) * VerticalWidth, col.Color, col.Color.a == 1 ? BaseMaterial : GlassMaterial);
				column.SetParent(gameObject);
			}
			
			HorizontalHeight = (col.FromValue + col.Value) > HorizontalHeight ? (col.FromValue + col.Value) : HorizontalHeight;
			
			count++;
		}

		HorizontalHeight = 0;
		bool first = true;
		foreach (LSDCell.Data.HorizontalColumn col in data.HorizontalColumns)
		{
			float val = col.Value;

			if (val != 0)
			{
				float fromHeight = HorizontalHeight / maxHeight * height;
				float toHeight = (HorizontalHeight + val) / maxHeight * height;

				// Every nonzero layer is at least 0.005 units thick, and val is recomputed from
				// the widened thickness so the next layer starts above it. With height 1 and
				// MaxValue 100, a value of 0.2 becomes 0.5.
				toHeight = fromHeight + Mathf.Max(0.005f, toHeight - fromHeight);
				val = (toHeight - fromHeight) * maxHeight / height;

				// Only the first stacked layer is lowered slightly and has its outline scaled by
				// ShapeGlassScale about -ShapeOffset. The first flag clears after the first entry
				// even when that entry's value is zero.
				if (first)
				{
					fromHeight -= 0.0035f;
				}

				List<Vector2> LocalShape = first ? Shape.Select(v => (((v + ShapeOffset) * ShapeGlassScale) - ShapeOffset)).ToList() : Shape;
				// Opaque colours use BaseMaterial, alpha above 0.5 uses GrayGlassMaterial, and
				// anything lower uses GlassMaterial.
				GameObject column = LSDSubColumnFactory.GetHorizontal(LocalShape, ShapeOffset, fromHeight, toHeight, col.Color, col.Color.a == 1 ? BaseMaterial : col.Color.a > 0.5 ? GrayGlassMaterial : GlassMaterial, col.Color.a != 1);
				column.SetParent(gameObject);
				
			}

			first = false;

			HorizontalHeight += val;
		}

		Shadow.SetActive(HorizontalHeight != 0);
	}

	private Vector2 ScaleToGlass(Vector2 v)
	{
		return (((v + ShapeOffset) * ShapeGlassScale) - ShapeOffset);
	}
}
