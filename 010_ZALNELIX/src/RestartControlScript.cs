/*
 * On the show-start-message command, if settings report an automatic restart and start messages
 * are enabled, it clears the restart flag and raises the element's first message event. Every
 * command is then passed on to the base class.
 */
using System.Linq;

using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using CommonServiceLocator;


public class RestartControlScript : ControlElementView<RestartControl>
{
    protected override void OnSetupView(RestartControl bindingElement)
    {
    }

    public override void Command(Command command)
    {
        ISettings settings = ServiceLocator.Current.GetService(typeof(ISettings)) as ISettings;
        if (command.Name == RestartControlCommand.ShowStartMessage.ToString() && settings.AutoRestarted && settings.ShowStartMessage) {
            // The flag is cleared before the event is raised, so the message appears once for each
            // automatic restart.
            settings.AutoRestarted = false;

            if (Element.Message.Any()) {
                Event message = Element.Message.First();
                Raise(message);
            }
        }
        base.Command(command);
    }
}
