/*
 * Scene view contract: raises Load with a request and element events, exposes the root
 * placeholder, and accepts a loaded flag.
 */
using evvoLin.Platform.Mobile.Presentation.Base;
using evvoLin.Platform.Mobile.Presentation.Loader;

namespace evvoLin.Platform.Mobile.Presentation
{
    public interface ISceneView : IView, IProgressView
    {
        event LoadHandler Load;

        event ElementViewHandler Event;

        IElementView PlaceHolder { get; }

        bool Loaded { set; }
    }
}
