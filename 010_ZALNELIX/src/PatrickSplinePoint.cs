using UnityEngine;

/// <summary>
/// Empty behaviour with no fields or logic.
/// </summary>
public class PatrickSplinePoint : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
