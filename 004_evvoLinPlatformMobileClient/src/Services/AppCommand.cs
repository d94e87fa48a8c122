namespace evvoLin.Platform.Mobile.Client.Services
{
    using evvoLin.Platform.Entity;
    using evvoLin.Platform.Mobile.Presentation.AppCommands;

    using TinyIoC;


    /// <summary>Класс AppCommand.</summary>
    public class AppCommand : IAppCommand
    {
        /// <summary>Processes the specified request.</summary>
        /// <param name="context">The context.</param>
        /// <param name="command">The command.</param>
        public void Process(ICommandContext context, Command command)
        {
            // Command.Name must match one of the registration names exactly, such as "logout" or
            // "openurl"; otherwise Resolve throws.
            IAppCommand c = TinyIoCContainer.Current.Resolve<IAppCommand>(command.Name);
            c.Process(context, command);
        }
    }

}
