/*
 * Response cache keyed by request. ScenePresenter treats a non-null Get as a cache hit.
 */
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.RequestCache
{
    public interface ICache
    {
        void Save(Request key, Response response);

        Response Get(Request key);

        void Cleanup();
    }
}
