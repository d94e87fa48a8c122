using System.Collections.Generic;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.BL
{
    /// <summary>
    /// A widget asked for by name with its params: what the widget service is sent and what the
    /// widget repository keys its rows by.
    /// </summary>
    public class WidgetRequest
    {
        public string Name { get; set; }

        public List<Param> Params { get; set; }
    }
}
