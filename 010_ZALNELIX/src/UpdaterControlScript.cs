/*
 * A view for UpdaterControl elements that adds nothing to ControlElementView.
 */
using Assets.Platform.Scripts.Core;
using evvoLin.Platform.Entity;

public class UpdaterControlScript : ControlElementView<UpdaterControl>
{
}
