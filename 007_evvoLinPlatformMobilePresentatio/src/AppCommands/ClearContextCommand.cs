/*
 * Handles an application command by walking from the sending view up through each of its ancestors
 * and clearing every one whose element is a Widget. It then empties the context's command queue
 * and the view provider's cache.
 */
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;


namespace evvoLin.Platform.Mobile.Presentation.AppCommands
{
    public class ClearContextCommand : IAppCommand
    {
        private readonly ILog log;
        private readonly IElementViewProvider provider;

        public ClearContextCommand(ILog log, IElementViewProvider provider)
        {
            this.log = log;
            this.provider = provider;
        }

        public void Process(ICommandContext context, Command command)
        {
            ClearRecursive(context.Sender);

            context.CommandQueue.Clear();
            provider.CleanCache();
        }

        private void ClearRecursive(IElementView elementView)
        {
            // Views that are not Widgets are skipped, but the walk still goes on to their parent.
            // The runtime parameter count is logged before and after Clear, so the log shows its
            // effect.
            if (elementView.Element is Widget)
            {
                var widget = elementView.Element as Widget;
                log.Info("Context Params: " + widget.RuntimeParams.Count);
                widget.Clear();
                log.Info("Context Params: " + widget.RuntimeParams.Count);
                

            }

            if (elementView.Parent != null)
            {
                ClearRecursive(elementView.Parent);
            }
        }
    }
}
