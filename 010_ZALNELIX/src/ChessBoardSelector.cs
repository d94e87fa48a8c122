/*
 * Sets the selector's local rotation to a vertical or horizontal orientation.
 */
using UnityEngine;

public class ChessBoardSelector : MonoBehaviour {

	public GameObject Selector;

	public bool IsVertical
	{
		set {
			this.Selector.transform.localRotation = value ? Quaternion.Euler (90, 0, 90) : Quaternion.Euler (90, 0, 0);
		}
	}
}
