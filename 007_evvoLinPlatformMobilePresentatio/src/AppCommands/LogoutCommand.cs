/*
 * Logs the user out by removing the auth token from the user context and setting Remember to
 * false. Command parameters are not read.
 */
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class LogoutCommand : IAppCommand
    {
        private readonly IUserContext userContext;
        private readonly ISettings settings;

        public LogoutCommand(IUserContext userContext, ISettings settings)
        {
            this.userContext = userContext;
            this.settings = settings;
        }

        public void Process(ICommandContext context, Command command)
        {
            userContext.AuthToken = null;
            settings.Remember = false;
        }
    }
}
