/*
 * Contracts for reading and setting a current URL, with a flag for saving it, and for minimizing
 * the window.
 */
namespace evvoLin.Platform.Mobile.Presentation
{
    public interface IUrlNavigationService
    {
        string GetCurrentUrl();

        void SetCurrentUrl(string url);

        bool SaveUrlInfo { get; set; }
    }

    public interface IWindowMinimizer
    {
        void Minimize();
    }
}
