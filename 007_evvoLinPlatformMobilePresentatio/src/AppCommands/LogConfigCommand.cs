/*
 * Configures the log service context from two optional command parameters. Title replaces the
 * context's title, and InterceptParams adds parameter names. A missing parameter leaves its
 * setting as it was.
 */
using System.Linq;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class LogConfigCommand : IAppCommand
    {
        private readonly ILogServiceContext logServiceContext;

        public LogConfigCommand(ILogServiceContext logServiceContext)
        {
            this.logServiceContext = logServiceContext;
        }

        public void Process(ICommandContext context, Command command)
        {
            var title = command.Params.FirstOrDefault(c => c.Key == "Title");
            if (title != null)
            {
                logServiceContext.Title = title.Value;
            }

            var interceptParams = command.Params.FirstOrDefault(c => c.Key == "InterceptParams");

            if (interceptParams != null)
            {
                // The value is split on commas without trimming, so "a, b" adds "a" and " b".
                logServiceContext.AddInterceptParams(interceptParams.Value.Split(','));
            }          
        }
    }
}
