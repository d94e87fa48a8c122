/*
 * Binds the view to a DartsGraphControl element and passes setup and commands straight to the base
 * class.
 */
using evvoLin.Platform.Entity;

public class DartsGraphControlScript : ControlElementView<DartsGraphControl>
{
	protected override void OnSetupView(DartsGraphControl element)
	{
		base.OnSetupView(element);
	}

	public override void Command(Command command)
	{
		base.Command(command);
	}
}
