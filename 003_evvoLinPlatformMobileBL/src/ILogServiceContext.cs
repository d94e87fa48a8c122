/*
 * Mutable logging context: a title, a read-only URL, a write-only widget, and added intercept
 * parameters.
 */
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.BL
{
    public interface ILogServiceContext
    {
        string Title { get; set; }
        string Url { get; } 
        Widget Widget { set; }

        void AddInterceptParams(string[] param);
    }
}
