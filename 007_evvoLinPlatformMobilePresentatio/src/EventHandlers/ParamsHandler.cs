/*
 * Applies a Set action by writing its parameters into the widget's runtime parameters, resolving
 * braced values from the event or the widget first.
 */
using System;
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.EventHandlers
{
	public class ParamsHandler : WidgetHandler
	{
		public ParamsHandler(IElementView sender, ILog log)
			: base(sender, log)
		{
		}

		public override void ProcessHandler(Event e, EventHandlerAction action)
		{
			if(!(action is Set))
				return;

			var set = ((Set)action);
			var widget = Widget;

			foreach (var param in set.Params)
			{
				var value = param.Value;

				//Получение значения param'a
				if (param.Value.StartsWith("{") && param.Value.EndsWith("}"))
				{
					var key = param.Value.Substring(1, param.Value.Count() - 2);
					var eventParam = e.Params.FirstOrDefault(c => c.Key == key);

					if (eventParam != null)
					{
						value = eventParam.Value;
					}
					else if (Widget.RuntimeParams.FirstOrDefault(c => c.Key == key) != null)
					{
						value = Widget.RuntimeParams.FirstOrDefault(c => c.Key == key).Value;
					}
					else
					{
						log.Error(string.Format("Param value absent. ParamValue: {0}, Key: {1}", param.Value, param.Key));
						continue;
					}
				}

				// Upsert: an existing runtime param with the same key is overwritten, otherwise a
				// new one is appended.
				var p = widget.RuntimeParams.FirstOrDefault(c => c.Key == param.Key);

				if (p != null)
				{
					p.Value = value;

					continue;
				}
				widget.RuntimeParams.Add(new Param { Key = param.Key, Value = value });
			}
		}
	}
}
