/*
 * Declares an empty class whose sole constructor does nothing.
 */
using UnityEngine;

public class PatrickSplinePointHelper {

	public PatrickSplinePointHelper () {

	}
}
