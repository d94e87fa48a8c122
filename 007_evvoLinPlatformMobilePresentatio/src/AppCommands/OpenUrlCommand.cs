/*
 * Passes the command's first Url parameter to the updater's OpenURL and logs whether one was
 * found.
 */
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Updater;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class OpenUrlCommand : IAppCommand
    {
        private readonly IUpdaterApplication updater;
        private readonly ILog log;

        public OpenUrlCommand(IUpdaterApplication updater, ILog log)
        {
            this.updater = updater;
            this.log = log;
        }

        public void Process(ICommandContext context, Command command)
        {
            var param = command.Params.FirstOrDefault(c => c.Key == "Url");

            // Only the parameter's presence is checked, so a Url entry with an empty value still
            // reaches OpenURL.
            if (param != null)
            {
                log.Info("Url not empty");
                updater.OpenURL(param.Value);
            }
            else
            {
                log.Info("Url is empty");
            }
        }
    }
}
