/*
 * Stores results per WidgetRequest, returns them by request, and removes either all entries or
 * only expired ones.
 */
namespace evvoLin.Platform.Mobile.BL
{
    public interface IWidgetRepository
    {
        TResult Get<TResult>(WidgetRequest request);
        void Save<TResult>(WidgetRequest request, TResult result);
        void Cleanup();
        void CleanupExpired();
    }
}
