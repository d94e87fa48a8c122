/*
 * Sets up a RequestControl view and, when the element has URLs, logs the widget name and each URL
 * on its own line through the service-located logger.
 */
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using CommonServiceLocator;
using System.Linq;

public class RequestControlScript : ElementView<RequestControl>
{
    protected override void OnSetupView(RequestControl element)
    {
        base.OnSetupView(element);

        if (null != element.Url)
        {
            ILog logger = (ILog)ServiceLocator.Current.GetInstance(typeof(ILog));

            logger.Info(string.Format("Widget {0} Urls:\n{1}", element.Name, string.Join("\n", element.Url.ToArray())));
        }
    }
}
