/*
 * Decides which of the auth element's events to raise when a "Check" command arrives, based on the
 * stored settings. If credentials are remembered and no PIN is set, it raises the success event.
 * If a PIN is set, it raises the PIN event with the login, device ID and remember flag. Otherwise
 * it raises the login event. Settings and system info are fetched from the service locator on
 * every command, and base.Command runs afterwards for every command, not only "Check".
 */
using Entity = evvoLin.Platform.Entity;
using System;
using System.Linq;
using CommonServiceLocator;

using evvoLin.Platform.Mobile.BL;

public class AuthControlScript : ControlElementView<Entity.AuthControl>
{
    public AuthControlScript()
    {
    }

    protected override void OnSetupView(Entity.AuthControl bindingElement)
    {
    }

    public override void Command(Entity.Command command)
    {
        var settings = (ISettings)ServiceLocator.Current.GetService(typeof(ISettings));
        var systemInfo = (ISystemInfo)ServiceLocator.Current.GetService(typeof(ISystemInfo));

        if (Entity.AuthControlCommand.Check.ToString().Equals(command.Name))
        {
            // The PIN check comes second, but this branch excludes it, so a set PIN always wins
            // over Remember. If AuthSuccess is empty here, nothing is raised.
            if (settings.Remember && !settings.PinCode)
            {
                if (Element.AuthSuccess.Any())
                {
                    var evt = Element.AuthSuccess.First();
                    Raise(evt);
                }
            }
            else if (settings.PinCode)
            {
                // Unlike the success branch there is no Any check, so the layout must supply at
                // least one AuthPin event.
                var evt = Element.AuthPin.First();
                // The event is the layout's own, kept by the caches with what an earlier check put
                // in it: the keys are replaced, so each check raises the current values.
                evt.Params.RemoveAll(p => p.Key == Element.LoginKey || p.Key == Element.DeviceIDKey || p.Key == Element.RememberKey);
                evt.Params.Add(new Entity.Param() { Key = Element.LoginKey, Value = settings.Login });
                evt.Params.Add(new Entity.Param() { Key = Element.DeviceIDKey, Value = systemInfo.DeviceID });
                // The bool is sent as its ToString text, "True" or "False".
                evt.Params.Add(new Entity.Param() { Key = Element.RememberKey, Value = settings.Remember.ToString() });
                Raise(evt);
            }
            else
            {
                var evt = Element.AuthLogin.First();
                // The login event carries no device ID, so only the two keys it gets are cleared.
                evt.Params.RemoveAll(p => p.Key == Element.LoginKey || p.Key == Element.RememberKey);
                evt.Params.Add(new Entity.Param() { Key = Element.LoginKey, Value = settings.Login });
                evt.Params.Add(new Entity.Param() { Key = Element.RememberKey, Value = settings.Remember.ToString() });
                Raise(evt);
            }
        }

        base.Command(command);
    }
}
