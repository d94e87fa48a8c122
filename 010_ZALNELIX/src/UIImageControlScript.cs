/*
 * Base for image controls: it gets or adds a UI Image on the game object and sets its image type
 * from the element. It asks the subclass to load a sprite only when the current one is missing or
 * named differently from Src.
 */
using UnityEngine;
using UnityEngine.UI;

using Entity = evvoLin.Platform.Entity;

public class UIImageControlScript<T> : UIElementControlScript<T> where T : Entity.UIImageControl
{
    protected Image image
    {
        get
        {
            return gameObject.GetOrSetComponent<Image>();
        }
    }

    protected virtual void ApplySprite(string src)
    {
    }

    protected override void BaseOnSetupView()
    {
        // Skips reloading when the sprite already matches by name. ApplySprite must produce a
        // sprite named like Src for this check to hold.
        if (!image.sprite || image.sprite.name != Element.Src)
        {
            ApplySprite(Element.Src);
        }

        image.type = (Image.Type)Element.ImageType;

	    if (Initialized)
            return;
    }
}
