/*
 * Builds a GameObject showing text in one of two ways, chosen by the runtime type of the options.
 * 2D options produce a Unity TextMesh whose font is loaded from Resources; its material is a copy
 * of the font's material with a swapped shader, cached in a static dictionary keyed by font and
 * shader. 3D options produce a FlyingText object from a markup string carrying font, line-break
 * and justify tags. UpdateText changes the text of an object made this way, and any other options
 * type yields null.
 */
using System.Collections.Generic;
using FlyingText3D;
using UnityEngine;

public static class TextFactory
{
    /// <summary>
    /// Entries are created once per font and shader pair and are never removed; every 2D text with
    /// the same pair shares that material.
    /// </summary>
    private static Dictionary<string, Material> mCustomMaterials = new Dictionary<string, Material>();

    public static GameObject GetText(string text, Vector3 localPosition, Quaternion localRotation, TextOptions textOptions, bool useNineRectShader = false)
    {
        GameObject textObject = null;

        // Null becomes empty so that the Substring and Replace calls below can run.
        text = text ?? string.Empty;

        // создание обьекта ля 2D-текста
        if (textOptions is TextOptions2D)
        {
            TextOptions2D options = (TextOptions2D)textOptions;
            // The name is used only for the GameObject: up to 20 characters, with newlines turned
            // into spaces, so "Hi\nYou" becomes "2DText Hi You".
            string name = text.Substring(0, Mathf.Min(20, text.Length));
            name = name.Replace("\n", " ");
            name = name.Replace("\0", string.Empty);
            textObject = new GameObject("2DText " + name);
            textObject.transform.localPosition = localPosition;
            textObject.transform.localRotation = localRotation;
            // This converts the literal two-character sequence backslash-n into a real line break.
            string displayText = text.Replace("\\n", System.Environment.NewLine);
            TextMesh textMesh = textObject.AddComponent<TextMesh>();
            string fontName = string.IsNullOrEmpty(options.Font) ? "PFDinDisplayPro-Regular" : options.Font;
            Font font = Resources.Load<Font>("Fonts/" + fontName);
            Material material = null;
            string materialShader = useNineRectShader ? "NineRect/TransparentCroppedText" : "GUI/Text Shader (ZTest LEqual)";
            string materialLookupName = fontName + materialShader;
            if (mCustomMaterials.ContainsKey(materialLookupName))
            {
                material = mCustomMaterials[materialLookupName];
            }
            else
            {
                // Copying the font's material keeps the shader change off the font's own material.
                material = new Material(font.material);
                material.shader = Shader.Find(materialShader);
                mCustomMaterials.Add(materialLookupName, material);
            }

            textMesh.font = font;
            textMesh.GetComponent<Renderer>().sharedMaterial = material;
            textMesh.text = displayText;
            textMesh.color = options.Color;
            textMesh.fontSize = options.FontPixelSize;
            // This simplifies to Size·10 / FontPixelSize, so Size 2 at 40 px gives 0.5, keeping
            // world size tied to Size whatever the pixel size.
            textMesh.characterSize = options.Size / 10f * 100 / options.FontPixelSize;
            textMesh.anchor = textOptions.Anchor;
            textMesh.alignment = textOptions.Alignment;
            textMesh.lineSpacing = textOptions.LineSpacing;
            // Renderer.material gives this renderer its own material instance, so the object stops
            // sharing the cached material.
            if(useNineRectShader)
                textMesh.GetComponent<Renderer>().material.color = options.Color;
        }
        // создание обьекта для 3Д текста
        else if (textOptions is TextOptions3D)
        {
            TextOptions3D options = (TextOptions3D)textOptions;
            // For example, font "Arial", text "a\\nb" and Center alignment become
            // "<justify=center><font=Arial>a<br>b".
            string formattedText = string.IsNullOrEmpty(options.Font) ? text : string.Format("<font={0}>{1}", options.Font, text);
            formattedText = formattedText.Replace("\\n", "<br>");
            formattedText = string.Format("<justify={0}>{1}", options.Alignment.ToString().ToLower(), formattedText);
            Material material = Resources.Load<Material>("Materials/" + options.Material);
            textObject = FlyingText.GetObject(formattedText, localPosition, localRotation, options.Size, options.ExtrudeDepth, options.Anchor, material, options.LineSpacing);
            textObject.GetComponent<Renderer>().material.color = textOptions.Color;
        }
        return textObject;
    }

    public static void UpdateText(GameObject textObject, string text, TextOptions textOptions)
    {
        if (textOptions is TextOptions2D)
        {
            // Only the text is changed; the other 2D options are not reapplied.
            string displayText = text.Replace("\\n", System.Environment.NewLine);
            TextMesh textMesh = textObject.GetComponent<TextMesh>();
            textMesh.text = displayText;
        }
        else if (textOptions is TextOptions3D)
        {
            TextOptions3D options = (TextOptions3D)textOptions;
            // Only the font tag is prefixed here; the <br> replacement and justify tag from
            // GetText are not applied.
            string formattedText = string.IsNullOrEmpty(options.Font) ? text : string.Format("<font={0}>{1}", options.Font, text);
            FlyingText.UpdateObject(textObject, formattedText);
        }
    }
}
