/*
 * Applies a command that changes one setting by reading its SettingCode and SettingValue params
 * and passing them to the setting provider.
 */
using System;
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Settings;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class SettingCommand : IAppCommand
    {
        private readonly IUserContext userContext;
        private readonly ISettingProvider settingProvider;

        public SettingCommand(IUserContext userContext, ISettingProvider settingProvider)
        {
            this.userContext = userContext;
            this.settingProvider = settingProvider;
        }

        public void Process(ICommandContext context, Command command)
        {
            // With duplicate keys only the first matching param is used; a missing key yields
            // null.
            Param settingCodeParam = command.Params.FirstOrDefault(c => c.Key == "SettingCode");
            Param settingValueParam = command.Params.FirstOrDefault(c => c.Key == "SettingValue");

            // If either param is absent the command is silently ignored.
            if (settingCodeParam != null && settingValueParam != null)
            {
                // Enum.Parse is case-sensitive and throws when the text is neither a SettingCode
                // name nor a number.
                settingProvider.SetSetting((SettingCode) Enum.Parse(typeof(SettingCode), settingCodeParam.Value), settingValueParam.Value);
            }
        }
    }
}
