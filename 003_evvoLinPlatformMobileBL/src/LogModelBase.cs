using System;

namespace evvoLin.Platform.Mobile.BL
{
    /// <summary>
    /// One entry sent to the log service: what happened (Type: "Error", "Transition" or "Action"),
    /// when, and its details as text.
    /// </summary>
    public class LogModelBase
    {
        public string Type { get; set; }

        public DateTime DateTime { get; set; }

        public string Data { get; set; }
    }
}
