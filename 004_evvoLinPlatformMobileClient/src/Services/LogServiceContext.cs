namespace evvoLin.Platform.Mobile.Client.Services
{
    using System.Collections.Generic;
    using System.Linq;

    using evvoLin.Platform.Entity;
    using evvoLin.Platform.Mobile.BL;

    /// <summary>
    /// The page the user is on, for the log: its Title (set by the logconfig command) and its Url,
    /// "name?k=v&amp;..." from the current widget's params plus those of its runtime params that
    /// logconfig named in InterceptParams.
    /// </summary>
    public class LogServiceContext : ILogServiceContext
    {
        private readonly HashSet<string> interceptParams = new HashSet<string>();
        private readonly object locker = new object();
        private Widget widget;

        public string Title { get; set; }

        public Widget Widget
        {
            set
            {
                lock (this.locker)
                {
                    this.widget = value;
                }
            }
        }

        public string Url
        {
            get
            {
                lock (this.locker)
                {
                    if (this.widget == null || this.widget.Name == null)
                    {
                        return null;
                    }

                    var parameters = (this.widget.Params ?? new List<Param>())
                        .Concat((this.widget.RuntimeParams ?? new List<Param>()).Where(c => this.interceptParams.Contains(c.Key)))
                        .Where(c => c.Value != null)
                        .Select(c => c.Key + "=" + c.Value)
                        .ToArray();
                    return this.widget.Name.ToLower() + "?" + string.Join("&", parameters);
                }
            }
        }

        public void AddInterceptParams(string[] param)
        {
            lock (this.locker)
            {
                foreach (var key in param)
                {
                    this.interceptParams.Add(key);
                }
            }
        }
    }
}
