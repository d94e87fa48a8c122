/*
 * Pairs one request with its response; ScenePresenter renders from each pair.
 */
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.Loader
{
    public class LoaderResult
    {
        public Request Request { get; set; }

        public Response Response { get; set; }
    }
}
