/*
 * An application command that ignores its context and parameters and minimizes the app window
 * through the injected minimizer.
 */
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class WindowMinimizeCommand : IAppCommand
    {
        private readonly IWindowMinimizer mWindowMinimizer;

        public WindowMinimizeCommand(IWindowMinimizer windowMinimizer)
        {
            mWindowMinimizer = windowMinimizer;
        }

        public void Process(ICommandContext context, Command command)
        {
            mWindowMinimizer.Minimize();
        }
    }
}
