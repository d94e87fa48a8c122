/*
 * Binds the generic text view to the TextControl element type.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;

public class TextControlScript : BaseTextControlScript<TextControl>
{
}
