using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation.RequestCache;

namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class CleanDatabaseCommand : IAppCommand
    {
        private readonly IWidgetRepository widgetRepository;
        private readonly ICache cache;

        public CleanDatabaseCommand(IWidgetRepository widgetRepository, ICache cache)
        {
            this.widgetRepository = widgetRepository;
            this.cache = cache;
        }

        /// <summary>
        /// Clears the widget repository first and then the cache. Both are always cleared, and the
        /// command's parameters are never read.
        /// </summary>
        public void Process(ICommandContext context, Command command)
        {
            widgetRepository.Cleanup();            
            cache.Cleanup();
        }
    }
}
