using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml.Linq;
using UnityEngine;

/// <summary>
/// Keeps the NineUI skins by name. ParseSkins reads them from an XML file in StreamingAssets:
/// &lt;Skins&gt; holds &lt;Atlas Texture="resource name"&gt; elements (the atlas image is loaded from
/// Resources), each with &lt;Skin Name Width Height Horizontal Vertical [ShadingMargin]
/// [SortingOrder]&gt; entries (Horizontal/Vertical: the symmetrical border widths) holding an optional
/// &lt;TextRegion X Y Width Height/&gt; and one &lt;State Name X Y Width Height/&gt; per SkinState
/// (Normal is required). Rectangles are atlas pixels from the top-left corner.
/// </summary>
public static class Skinner
{
    public const string DefaultShader = "NineRect/TransparentCropped";

    private const string OpaqueShader = "NineRect/OpaqueCropped";

    private const string DefaultSkinName = "Default";

    private static readonly Dictionary<string, SkinDescriptor> mSkins = new Dictionary<string, SkinDescriptor>();

    private static SkinDescriptor mBuiltInDefaultSkin;

    /// <summary>
    /// The skin named "Default" once skins are parsed; before that, and when the file has none, a
    /// blank one-pixel skin whose whole area is the text region, so text-only rects work.
    /// </summary>
    public static SkinDescriptor DefaultSkin
    {
        get
        {
            SkinDescriptor skin;
            if (mSkins.TryGetValue(DefaultSkinName, out skin))
            {
                return skin;
            }
            if (mBuiltInDefaultSkin == null)
            {
                var pixel = new IntRect(0, 0, 1, 1);
                var material = new Material(Shader.Find(DefaultShader)) { mainTexture = new Texture2D(1, 1) };
                mBuiltInDefaultSkin = new SkinDescriptor(DefaultSkinName, new IntSize(1, 1), 0, 0, 0, 0,
                    new Dictionary<SkinState, IntRect> { { SkinState.Normal, pixel } }, material, pixel);
            }
            return mBuiltInDefaultSkin;
        }
    }

    /// <summary>
    /// Null for a name that no parsed skin has; no name (null or empty) gives the default skin, which
    /// callers set on a rect whose background they hide (BoxLegendCellControlScript).
    /// </summary>
    public static SkinDescriptor GetSkin(string name)
    {
        SkinDescriptor skin;
        if (string.IsNullOrEmpty(name))
            return DefaultSkin;
        return mSkins.TryGetValue(name, out skin) ? skin : null;
    }

    /// <summary>
    /// Reads the skins of fileName in StreamingAssets; a skin of the same name read before is
    /// replaced. A missing file is logged and leaves the skins as they are.
    /// </summary>
    public static void ParseSkins(string fileName)
    {
        string path = Path.Combine(Application.streamingAssetsPath, fileName);
        if (!File.Exists(path))
        {
            Debug.LogError(string.Format("Skins file '{0}' not found", path));
            return;
        }

        XDocument document = XDocument.Load(path);
        foreach (XElement atlas in document.Root.Elements("Atlas"))
        {
            string textureName = (string)atlas.Attribute("Texture");
            Texture2D texture = string.IsNullOrEmpty(textureName) ? null : Resources.Load<Texture2D>(textureName);
            var material = new Material(Shader.Find(DefaultShader)) { mainTexture = texture };

            foreach (XElement skin in atlas.Elements("Skin"))
            {
                var states = new Dictionary<SkinState, IntRect>();
                foreach (XElement state in skin.Elements("State"))
                {
                    states[(SkinState)Enum.Parse(typeof(SkinState), (string)state.Attribute("Name"))] = ReadRect(state);
                }
                XElement textRegion = skin.Element("TextRegion");

                string name = (string)skin.Attribute("Name");
                mSkins[name] = new SkinDescriptor(name,
                    new IntSize(ReadInt(skin, "Width"), ReadInt(skin, "Height")),
                    ReadInt(skin, "ShadingMargin"), ReadInt(skin, "SortingOrder"),
                    ReadInt(skin, "Horizontal"), ReadInt(skin, "Vertical"),
                    states, material, textRegion != null ? ReadRect(textRegion) : (IntRect?)null);
            }
        }
    }

    /// <summary>
    /// Switches the atlas material of the named skin to the opaque shader (or back to the
    /// transparent default). The material is shared by the atlas, so its other skins change too.
    /// </summary>
    public static void TemporaryHelperChangeOpaqueMode(string skinName, bool opaque)
    {
        SkinDescriptor skin = GetSkin(skinName);
        if (skin != null && skin.Material != null)
        {
            skin.Material.shader = Shader.Find(opaque ? OpaqueShader : DefaultShader);
        }
    }

    private static IntRect ReadRect(XElement element)
    {
        return new IntRect(ReadInt(element, "X"), ReadInt(element, "Y"), ReadInt(element, "Width"), ReadInt(element, "Height"));
    }

    private static int ReadInt(XElement element, string attribute)
    {
        XAttribute value = element.Attribute(attribute);
        return value != null ? int.Parse(value.Value, CultureInfo.InvariantCulture) : 0;
    }
}
