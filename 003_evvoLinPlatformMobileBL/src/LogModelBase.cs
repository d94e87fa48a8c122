using System;

namespace evvoLin.Platform.Mobile.BL
{
    /// <summary>
    /// One entry for the log service: its Type ("Error", "Transition" or "Action"), when it
    /// happened, the page it happened on (Title, Url) and what happened: a LogAction's Category,
    /// Action, Name and Value, or for an error its code (Action) and details (Value).
    /// </summary>
    public class LogModelBase
    {
        public string Type { get; set; }

        public DateTime DateTime { get; set; }

        public string Title { get; set; }

        public string Url { get; set; }

        public string Category { get; set; }

        public string Action { get; set; }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
