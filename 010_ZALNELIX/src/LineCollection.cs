/*
 * Keeps clones of a named child line placed at Offset times i, with i running from FirstLineOffset
 * in steps of one up to but not including lineCount, and destroys surplus lines immediately.
 */
using UnityEngine;

using System;
using System.Linq;
using System.Collections.Generic;

public class LineCollection : MonoBehaviour
{
	List<GameObject> Lines = new List<GameObject>();

	public Vector3 Offset { set; get; }

	public float FirstLineOffset { set; get; }

	public void SetData(int lineCount, string lineName)
	{
		// i can be fractional; for example, FirstLineOffset 0.5 and lineCount 3 give i = 0.5, 1.5
		// and 2.5 at indexes 0, 1 and 2.
		for (float i = FirstLineOffset; i < lineCount; i++)
		{
			GameObject lineCloneObj;
			if (Lines.Count > i)
			{
				lineCloneObj = Lines[(int)Math.Floor(i)];
			}
			else
			{
				// Instantiate the original line
				var lineTemplate = transform.FindChild(lineName).gameObject;
				lineCloneObj = (GameObject) Instantiate(lineTemplate);

				lineCloneObj.transform.parent = gameObject.transform;
				ExtensionHelpers.MoveToLayer(lineCloneObj, gameObject);

				lineCloneObj.GetComponent<MeshRenderer>().enabled = true;

				lineCloneObj.transform.localRotation = lineTemplate.transform.localRotation;
				lineCloneObj.transform.localScale = Vector3.one;

				Lines.Add(lineCloneObj);
			}

			lineCloneObj.transform.localPosition = Offset * i;
		}

		// The number kept, ceil(lineCount - FirstLineOffset), matches the loop count: ceil(2.5) =
		// 3 in the example above.
		var restLines = Lines.Skip((int)Math.Ceiling(lineCount - FirstLineOffset)).ToList();
		restLines.ForEach((line) =>
		{
			Lines.Remove(line);
			DestroyImmediate(line.gameObject);
		});
	}
}
