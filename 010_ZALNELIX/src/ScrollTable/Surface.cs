/*
 * Attaches a nine-slice image sized from the parent's world scale, then scales it back by the
 * inverse so it fills the parent's local unit box.
 */
using UnityEngine;
using ScrollTable;

namespace ScrollTable
{
	public static class Surface
	{
		public static NineRect AddSurface(Transform parent, string skin, float nRectMultiplier = 1)
		{
			var size = parent.lossyScale * nRectMultiplier;
			
			var pos = Vector3.one * -0.5f;
			pos.z = 0;
			
			
			var nineRectSize = new IntSize(size);
			
			var nineRect = 
				NineUI.CreateImage(nineRectSize, skin, pos, false, parent.gameObject);
			
			
			
			nineRect.transform.localScale = new Vector3(1 / size.x, 1 / size.y, 1 / size.z);
			
			return nineRect;
		}
	}
	
}
