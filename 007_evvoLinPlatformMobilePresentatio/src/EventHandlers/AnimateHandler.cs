/*
 * Handles Animate actions from a widget event. It fills each animation parameter, logs the result,
 * and passes the animation to every control view found under the sender with the animation's ID.
 * Other action types are ignored.
 */
using System.Linq;
using System.Text;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using System.Collections.Generic;


namespace evvoLin.Platform.Mobile.Presentation.EventHandlers
{
    public class AnimateHandler : WidgetHandler
    {
        public AnimateHandler(IElementView sender, ILog log) : base(sender, log)
        {
        }

        public override void ProcessHandler(Event e, EventHandlerAction action)
        {
            if (!(action is Animate))
            {
                return;
            }

            var animate = (Animate) action;

            foreach (var param in animate.Params)
            {
                // An event value wins over a runtime value, and a key found in neither keeps its
                // value. For example, Speed with event value 2 and runtime value 5 becomes 2.
                var evParam = e.Params.FirstOrDefault(c => c.Key == param.Key);
                if (evParam == null)
                {
                    var runtimeParam = Widget.RuntimeParams.FirstOrDefault(c => c.Key == param.Key);
                    if (runtimeParam != null)
                    {
                        // Values are written into the Animate object itself, so they remain for
                        // later runs of the same action.
                        param.Value = runtimeParam.Value;
                    }
                }
                else
                {
                    param.Value = evParam.Value;
                }   
            }

            var stringBuilder = new StringBuilder(string.Format("Animate: {0} {1};", animate.ID, animate.Name));
            foreach (var param in animate.Params)
            {
                stringBuilder.Append(string.Format("ParamKey: {0}, ParamValue: {1};", param.Key, param.Value));
            }
            log.Info(stringBuilder.ToString());

            var elementViewList = new List<IElementView>();
            // FindControlByID fills the given list. If it holds no IControlView, the animation
            // reaches no control.
            sender.FindControlByID(animate.ID, elementViewList);

            foreach (var control in elementViewList.OfType<IControlView>())
            {
                control.Animate(animate);
            }
        }
    }
}
