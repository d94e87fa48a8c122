/*
 * Builds a nine-sliced UI sprite from a skin's normal-state rectangle on its material texture,
 * destroying the previous sprite first.
 */
using UnityEngine;
using UnityEngine.UI;

using Entity = evvoLin.Platform.Entity;

public class UIImageMyGUIControlScript : UIImageControlScript<Entity.UIImageMyGUIControl>
{
    protected override void ApplySprite(string src)
    {
        Object.Destroy(image.sprite);

        var skin = Skinner.GetSkin(Element.Src);

        var tex = skin.Material.mainTexture as Texture2D;
        var sr = skin.GetStateRect(SkinState.Normal);
        // Converts the skin rectangle's Y to texture space, counting from the bottom, e.g. texture
        // height 256, Y 10 and height 30 give 216.
        var spriteRect = new Rect(sr.X, tex.height - sr.Height - sr.Y, sr.Width, sr.Height);

        var border = new Vector4(skin.Left, skin.Bottom, skin.Right, skin.Top);

        // Pivot at the lower left, 200 pixels per unit, with the skin margins as the slice border
        // in Unity's left, bottom, right, top order.
        image.sprite = Sprite.Create(tex, spriteRect, Vector2.zero, 200.0f, 0, SpriteMeshType.FullRect, border);
    }
}
