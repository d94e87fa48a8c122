/*
 * Decides whether cached data must be wiped after a permission update. If the command's
 * PermissionLastUpdate value equals the stored setting, nothing happens. Otherwise a non-empty new
 * value is saved, and the injected CleanDatabaseCommand clears the widget repository and the
 * cache.
 */
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.BL.Settings;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{ 
    public class PermissionUpdateCommand : IAppCommand
    {
        private readonly CleanDatabaseCommand clearCommand;
        private readonly ISettings settings;
        private readonly ILog log;

        public PermissionUpdateCommand(ISettings settings, CleanDatabaseCommand clearCommand, ILog log)
        {
            this.clearCommand = clearCommand;
            this.settings = settings;
            this.log = log;
        }

        public void Process(ICommandContext context, Command command)
        {
            var updateParam = command.Params.FirstOrDefault(c => c.Key == SettingCode.PermissionLastUpdate.ToString());

            // A missing or empty value never counts as unchanged, so it always leads to a cleanup.
            if (updateParam != null && !string.IsNullOrEmpty(updateParam.Value) && updateParam.Value == settings.PermissionLastUpdate)
            {
                log.Info("Permissions not changed");
                return;
            }

            log.Info("Permissions Changed: " + (updateParam != null ? updateParam.Value : string.Empty));
          
            if (updateParam != null && !string.IsNullOrEmpty(updateParam.Value))
            {
                // Saving the value here means a later command with the same value takes the early
                // return above.
                settings.PermissionLastUpdate = updateParam.Value;
            }

            clearCommand.Process(context, command);
        }
    }
}
