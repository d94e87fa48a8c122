/*
 * Builds an extruded 3D number with its title lying flat beneath it, scaled together so both fit
 * within three quarters of the control on every axis.
 */
using UnityEngine;
using evvoLin.Platform.Entity;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

public class Number3DControlScript : ControlElementView<Number3DControl>
{
  protected override void OnSetupView(Number3DControl element)
  {
    Vector3 p = ActualSize / 2;
    var textOptions = new TextOptions3D
                      {
                        ExtrudeDepth = 0.2f,
                        Size = 3,
                        Color = element.Color.ToColor(),
                        Alignment = TextAlignment.Center,
                        Anchor = TextAnchor.MiddleCenter,
                        Font = "PFDinDisplayPro-Regular",
                      };

    GameObject digitText = TextFactory.GetText(element.Number.ToString(), p, Quaternion.identity, textOptions);
    digitText.name = "NumberDigit" + element.Number;

    textOptions.Size = 1;
    textOptions.ExtrudeDepth = 0.01f;
    textOptions.Anchor = TextAnchor.UpperCenter;

    GameObject titleText = TextFactory.GetText(element.Title.ToString(), p, Quaternion.Euler(90, 0, 0), textOptions);
    titleText.name = "NumberText" + element.Number;
    Vector3 textSize = titleText.GetComponentInChildren<MeshFilter>().mesh.bounds.size;

    // Since p is the box centre, this puts the flat title just above the base, at the height of
    // its extrude depth.
    titleText.transform.localPosition = p - new Vector3(0, ActualSize.y * 0.5f - textOptions.ExtrudeDepth, 0);

    titleText.SetParent(gameObject);

    Bounds b = digitText.GetComponentInChildren<MeshFilter>().mesh.bounds;
    // Bounds come from the unscaled meshes of both texts, so the scale below fits them together.
    b.Encapsulate(titleText.GetComponentInChildren<MeshFilter>().mesh.bounds);
    textSize = b.size;

    // Example: a 10×4×10 box and combined text 5×4×1 give min(1.5, 0.75, 7.5) = 0.75.
    float scale = Mathf.Min(ActualSize.x / textSize.x * 0.75f, ActualSize.y /textSize.y * 0.75f);
    scale = Mathf.Min(scale, ActualSize.z / textSize.z * 0.75f);

    titleText.transform.localScale = new Vector3(scale, scale, scale);

    textSize = digitText.GetComponentInChildren<MeshFilter>().mesh.bounds.size;

    digitText.transform.localScale = new Vector3(scale, scale, scale);
    // Raises the digit's centre to half its scaled height above the base, so the middle-centred
    // digit sits on the bottom face.
    digitText.transform.localPosition = p - new Vector3(0, ActualSize.y * 0.5f - textSize.y * digitText.transform.localScale.y / 2, 0);

    digitText.SetParent(gameObject);
    
  }
}
