/*
 * An application command that ignores its context and parameters and asks the navigation service
 * to exit the app.
 */
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class ExitAppCommand : IAppCommand
    {
        private readonly INavigations _navigations;

        public ExitAppCommand(INavigations navigations)
        {
            _navigations = navigations;
        }

        public void Process(ICommandContext context, Command command)
        {
            _navigations.Exit();
        }
    }
}
