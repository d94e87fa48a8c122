/*
 * Configures a directional light from the model's colour, intensity, direction and layer; the
 * Light is added on the first setup and updated on later ones.
 */
using evvoLin.Platform.Entity;
using UnityEngine;

public class DirectionalLightControlScript : ControlElementView<DirectionalLightControl>
{
	private Light mLight;

	protected override void OnSetupView(DirectionalLightControl model)
	{
		base.OnSetupView(model);
		if (mLight == null)
		{
			mLight = base.gameObject.AddComponent<Light>();
			mLight.type = LightType.Directional;
		}
		// Model colour channels run from 0 to 255 and are scaled to Unity's 0 to 1.
		mLight.color = new UnityEngine.Color(model.Color.R / 255f, model.Color.G / 255f, model.Color.B / 255f, model.Color.A / 255f);
		mLight.intensity = model.Intensity;
		mLight.transform.rotation = Quaternion.FromToRotation(Vector3.forward, new Vector3(model.Direction.X, model.Direction.Y, model.Direction.Z));
		string layer = ((!string.IsNullOrEmpty(model.Layer)) ? model.Layer : "Default");
		base.gameObject.layer = LayerMask.NameToLayer(layer);
		// The light affects only the object's own layer; for example, layer 8 gives mask 256.
		mLight.cullingMask = 1 << base.gameObject.layer;
	}
}
