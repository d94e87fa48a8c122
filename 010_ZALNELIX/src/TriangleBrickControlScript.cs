/*
 * Sets up a clickable triangle brick from its model. It stretches the brick to the control size
 * aligned to the bottom, colours it by the Active flag, and places a 3D title at the brick's
 * position. Clicking the brick's box collider raises the model's first click event.
 */
using UnityEngine;
using TextAnchor = UnityEngine.TextAnchor;
using TextAlignment = UnityEngine.TextAlignment;
using System.Linq;

using evvoLin.Platform.Entity;

public class TriangleBrickControlScript : ControlElementView<TriangleBrickControl>
{

	public GameObject TextRoot;
	public GameObject TriangleBrick;

	protected override void OnSetupView(TriangleBrickControl model)
	{
		TriangleBrick.AlignToBounds(new Bounds(ActualSize / 2f, ActualSize), true, Assets.Platform.Scripts.Core.AlignType.Stretch,
		                                Assets.Platform.Scripts.Core.AlignType.Bottom, Assets.Platform.Scripts.Core.AlignType.Center);


		// Active picks the active colour pair; otherwise the inactive pair is used, here and for
		// the text.
		ColorARGB color = model.Active ? model.ActiveColor : model.InactiveColor;
		TriangleBrick.GetComponent<Renderer>().materials[0].color = color.ToColor();
		
		TextRoot.transform.localPosition = TriangleBrick.transform.localPosition;
		CreateText(model);
		
		InputMaster.Instance.AddPointClickEventHandler(TriangleBrick.GetComponent<BoxCollider>(),
		                                               (Collider col, InputMaster.PointerClickArgs args) => Raise(model.HandleClick.FirstOrDefault()));
	}
	GameObject mText;
	private void CreateText(TriangleBrickControl model)
	{
		// Removes the previous title so repeated setups do not stack text.
		Destroy(mText);
		
		// Text height is 80% of the control depth and extrusion 10% of that, e.g. depth 10 gives
		// size 8 and extrude 0.8.
		float size = ActualSize.z * 0.8f;
		float extrude = size * 0.1f;

		var textColor = model.Active
							? model.ActiveTextColor
							: model.InactiveTextColor;

		TextOptions3D options = new TextOptions3D
		{
			Size = size,
			ExtrudeDepth = extrude,
			Alignment = TextAlignment.Center,
			Anchor = TextAnchor.MiddleCenter,
			Color = textColor.ToColor()
		};

		mText = TextFactory.GetText(model.Title, Vector3.zero, Quaternion.identity, options);
		mText.SetParent(TextRoot, true);
	}
}
