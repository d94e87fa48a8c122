/*
 * Navigation contract: start from a request, or exit.
 */
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation
{
    public interface INavigations
    {
        void Start(Request request);

        void Exit();
    }
}
