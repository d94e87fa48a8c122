/*
 * Loads the prefab named by the element from Resources, instantiates it, fits it into the
 * control's box centred horizontally and resting on the bottom face, and parents it to this
 * object.
 */
using Assets.Platform.Scripts;
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;
using UnityEngine;

public class MeshControlScript : ControlElementView<MeshControl>
{
  protected override void OnSetupView(MeshControl element)
  {
    base.OnSetupView(element);
    GameObject model = Resources.Load<GameObject>(element.Model);
    var go = (GameObject)Instantiate(model);
    go.AlignToBounds(new Bounds(ActualSize / 2, ActualSize), true, AlignType.Center, AlignType.Bottom, AlignType.Center);
    go.SetParent(gameObject);
  }
}
