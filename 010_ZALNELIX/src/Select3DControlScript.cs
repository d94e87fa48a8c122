/*
 * A view for Select3DControl that adds nothing to its ControlElementView base.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

public class Select3DControlScript : ControlElementView<Select3DControl> {
}
