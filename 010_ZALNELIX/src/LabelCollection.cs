/*
 * Keeps one TextMesh per label string, cloning the sibling "LabelText" template when more are
 * needed, placing label i at Offset times (i + FirstLabelOffset), and destroying surplus labels so
 * the count matches the list.
 */
using UnityEngine;

using System.Linq;
using System.Collections.Generic;

public class LabelCollection : MonoBehaviour
{
	private Vector3? mOffset = null;

	List<TextMesh> TextMeshes = new List<TextMesh>();

	Transform Last
	{
		get { return gameObject.transform.FindChild("LastLabel"); }
	}

	Vector3 DefaultOffset
	{
		// With no explicit Offset, the step is LastLabel's local position divided by 13; for
		// example, LastLabel at (0,26,0) gives (0,2,0).
		get { return Last.localPosition / 13; }
	}

	public Vector3 Offset
	{
		set { mOffset = value; }
		get { return mOffset ?? DefaultOffset; }
	}

	public float FirstLabelOffset { set; get; }

	public void SetData(List<string> labelData)
	{
		for (int i = 0; i < labelData.Count; i++)
		{
			TextMesh textMesh;

			if (TextMeshes.Count > i)
			{
				textMesh = TextMeshes[i];
			}
			else
			{
				// Instantiate the original label
				var labelTemplate = transform.parent.FindChild("LabelText").gameObject;
				// Clones are parented here, moved to this object's layer and shown even if the
				// template is hidden, with the template's rotation and unit scale.
				var labelClone = (GameObject) Instantiate(labelTemplate);

				textMesh = labelClone.GetComponent<TextMesh>();

				textMesh.transform.parent = gameObject.transform;
				ExtensionHelpers.MoveToLayer(textMesh.transform, gameObject);

				textMesh.GetComponent<MeshRenderer>().enabled = true;

				textMesh.transform.localRotation = labelTemplate.transform.localRotation;
				textMesh.transform.localScale = Vector3.one;

				TextMeshes.Add(textMesh);
			}

			textMesh.transform.localPosition = Offset * (i + FirstLabelOffset);
			textMesh.text = labelData[i];
		}

		// HACK: Отображение доп. текста
		var restLabelObjects = TextMeshes.Skip(labelData.Count).ToList();
		restLabelObjects.ForEach((textMesh) =>
		{
			textMesh.gameObject.GetComponent<MeshRenderer>().enabled = false;
			TextMeshes.Remove(textMesh);
			Destroy(textMesh.gameObject);
		});
	}
}
