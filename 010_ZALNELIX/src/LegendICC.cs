/*
 * Builds an unparented "Legend" object for an isometric column control. Its scale comes from the
 * view size and graph margins. For each legend entry it adds a tinted box, cloned from a cube
 * template that carries a bold "00" text, and a label to the right of the box. The box text meshes
 * are exposed in entry order so the caller can write values into them. colors needs at least as
 * many entries as element.Legends.
 */
using evvoLin.Platform.Entity;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using Transform = UnityEngine.Transform;
using Color = UnityEngine.Color;
using TextAlignment = UnityEngine.TextAlignment;
using TextAnchor = UnityEngine.TextAnchor;

public class LegendICC
{
    private GameObject mLegend = null;
    private TextMesh mLegendBoxWhiteDigits = null;
    private TextMesh mLegendBoxBlueDigits = null;
    private TextMesh mLegendBoxRedDigits = null;

    private List<TextMesh> mLegendBoxDigits = new List<TextMesh>();

    public LegendICC(IsometricColumnControl element, Vector3 actualSize, Vector4 graphMargins, List<Color> colors )
    {
		
        mLegend = new GameObject("Legend");
        Transform leg = mLegend.transform;
        leg.localPosition = Vector3.zero;
        leg.localRotation = Quaternion.identity;
        // Width is the view width times margins.y; height is the view height less the fractions
        // margins.x and margins.z. For example, size (1000, 600) with margins (0.1, 0.2, 0.1)
        // gives 200 by 480.
        leg.localScale = new Vector3(
            (actualSize.x ) * graphMargins.y,
            actualSize.y - actualSize.y * ( graphMargins.x + graphMargins.z),
            1.0f);


        TextOptions2D legendBoxOptions = new TextOptions2D();
        legendBoxOptions.Alignment = TextAlignment.Right;
        legendBoxOptions.Anchor = TextAnchor.MiddleCenter;
        legendBoxOptions.Color = Color.black;
        legendBoxOptions.Size = 20.0f;
        legendBoxOptions.Font = "PFDinDisplayPro-Regular";
        legendBoxOptions.LineSpacing = 0.75f;

        TextOptions2D legendTextOptions = new TextOptions2D();
        legendTextOptions.Alignment = TextAlignment.Left;
        legendTextOptions.Anchor = TextAnchor.MiddleLeft;
        legendTextOptions.Color = Color.white;
        legendTextOptions.Size = 15.0f;
        legendTextOptions.Font = "PFDinDisplayPro-Regular";
        legendTextOptions.LineSpacing = 0.75f;

		//квадрат для отображения сумм
        Vector3 lbox_size = new Vector3((actualSize.x * graphMargins.y) * 0.3f, actualSize.y * 0.15f, 0.01f);

        // startx puts the box's left edge 10% of the width in from the left side. starty puts the
        // first box's top edge at the top of the legend.
        float startx = -leg.localScale.x * 0.5f + leg.localScale.x * 0.1f;
        startx += lbox_size.x * 0.5f;
        float starty = (leg.localScale.y - lbox_size.y) * 0.5f;

        // The label starts 0.8 box widths right of the box centre, which is 0.3 box widths past
        // its right edge.
        Vector3 legendDigitOffset = new Vector3(lbox_size.x * 0.8f,0,0);

		//префаб для коробок в легенде
        Transform digitPrefab = GameObject.CreatePrimitive(PrimitiveType.Cube).transform;
        // The cube is only a template: each entry clones it, and it is destroyed once the loop
        // ends.
        digitPrefab.localRotation = Quaternion.identity;
        digitPrefab.localScale = lbox_size;

		//цифры в коробке
        GameObject digitTextObj = TextFactory.GetText("00",Vector3.zero, Quaternion.identity, legendBoxOptions);
        // The "00" text is a placeholder that the caller replaces through legendBoxDigits. It is a
        // child of the template, so every clone gets its own copy.
        digitTextObj.GetComponent<TextMesh>().fontStyle = FontStyle.Bold;
        digitTextObj.transform.parent = digitPrefab;
        digitTextObj.MoveToLayer(digitPrefab);
        digitTextObj.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
	
        for(int i =0; i<element.Legends.Count; i++)
        {	//создаем коробку
            Transform colboxT = (Transform)GameObject.Instantiate(digitPrefab);
            // Each box sits 0.4 of the legend height below the previous one. With height 480, the
            // boxes fall at starty, starty - 192, starty - 384, and so on.
            colboxT.localPosition = new Vector3( startx, starty - leg.localScale.y * i * 0.4f, 0.0f);
            colboxT.GetComponent<Renderer>().material = LegendBoxMaterial();
            // Multiplying a Color by 1.5 scales all four channels, alpha included.
            Color legendColor = colors[i] * 1.5f;
            colboxT.GetComponent<Renderer>().material.color = legendColor;
            // A y scale of -1 flips the texture vertically on the box.
            colboxT.GetComponent<Renderer>().material.SetTextureScale("_MainTex", new Vector2(1.0f, -1.0f));

            mLegendBoxDigits.Add(colboxT.GetComponentInChildren<TextMesh>());

            GameObject legendTextObject = TextFactory.GetText(element.Legends[i].Text, Vector3.zero, Quaternion.identity,legendTextOptions);
            // Positions are set while the objects have no parent, then assigned to leg through
            // transform.parent, which keeps their world placement.
            legendTextObject.transform.localPosition = colboxT.localPosition + legendDigitOffset;
            legendTextObject.transform.parent = leg;
            legendTextObject.MoveToLayer(leg);
			
            colboxT.parent = leg;
            colboxT.MoveToLayer(leg);
        }
        GameObject.Destroy(digitPrefab.gameObject);
    }


    public Transform legendTransform { get { return mLegend.transform; } }
    public List<TextMesh> legendBoxDigits { get { return mLegendBoxDigits; } }

    /// <summary>
    /// Each call makes a new material on the "AVAILABLE_DOCTORS_admitted_patients" texture. If the
    /// first shader is not found, Shader.Find returns null and "Unlit/Transparent" is used instead.
    /// </summary>
    private Material LegendBoxMaterial()
    {
        Texture2D atlas = Resources.Load<Texture2D>("AVAILABLE_DOCTORS_admitted_patients");
        Shader boxShader = Shader.Find("Unlit/Transparent Colored Texture");
        boxShader = boxShader ? boxShader : Shader.Find("Unlit/Transparent");
        return new Material(boxShader) {mainTexture = atlas };
    }
}
