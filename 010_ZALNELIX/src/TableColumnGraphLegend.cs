/*
 * Places one legend entry and shows up to five colour bands on its column through material
 * properties. It then rebuilds the 3D label text and fits the box collider to the new mesh bounds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class TableColumnGraphLegend : MonoBehaviour
{
	[SerializeField]
	GameObject mColumn, mTextRoot;
	GameObject mText;
	TextOptions3D mTextOptions;
	
	public void UpdateData(Vector3 localPosition, string text, List<Color> colors, TextOptions3D textOptions, bool active)
	{
		mTextOptions = (TextOptions3D)textOptions.Clone();
		// Active entries get white text and inactive ones grey.
		mTextOptions.Color = active ? Color.white : Color.grey;
		
		transform.localPosition = localPosition;
		// The column is hidden when no colours are given.
		mColumn.SetActive(colors.Any());
		
		// Fills five material slots, _Color0 to _Color4 with _Amount0 to _Amount4. Slots past the
		// list length get amount 0, and colours past the fifth are ignored.
		for (int i = 0; i < 5; i++)
		{
			if (colors.Count > i)
			{
				Color color = colors[i];
				if (active == false)
				{
					// Inactive colours are halved; alpha is then forced to 0 in both cases.
					color *= 0.5f;
				}
				color.a = 0;
				mColumn.GetComponent<Renderer>().material.SetColor("_Color" + i, color);
				mColumn.GetComponent<Renderer>().material.SetFloat("_Amount" + i, 1);
			}
			else
			{
				mColumn.GetComponent<Renderer>().material.SetFloat("_Amount" + i, 0);
			}
		}

		// The previous label is destroyed before a new one is built, so repeated calls leave one
		// label.
		Destroy(mText);
		mText = TextFactory.GetText (text, Vector3.zero, Quaternion.identity, mTextOptions, false);
		mText.SetParent(mTextRoot, true);
		
		UpdateCollider();
	}
	
	void UpdateCollider()
	{
		// Collider size and centre come from the mesh bounds converted to local space; .Value
		// requires that a bounds result exists.
		Bounds boundsLocal = gameObject.BoundsToLocal(gameObject.GetMeshBounds()).Value;
		BoxCollider bc = (BoxCollider)GetComponent<Collider>();
		bc.size = boundsLocal.size;
		bc.center = boundsLocal.center;
	}
}
