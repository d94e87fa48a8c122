/*
 * Sets the user context's role to the value of the command's first Name parameter. Without a Name
 * parameter, the role stays as it was.
 */
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class RoleCommand : IAppCommand
    {
        private readonly IUserContext userContext;

        public RoleCommand(IUserContext userContext)
        {
            this.userContext = userContext;
        }

        public void Process(ICommandContext context, Command command)
        {
            var nameParam = command.Params.FirstOrDefault(c => c.Key == "Name");
            if (nameParam != null)
            {
                userContext.Role = nameParam.Value;
            }                 
        }
    }
}
