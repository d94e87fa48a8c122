/*
 * Declares the element event delegate, a control view that accepts commands and animations, and a
 * factory that creates element views and can clear its cache.
 */
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation
{
    public delegate void ElementViewHandler(IElementView sender, Event e);

    public interface IControlView : IElementView
    {
        void Command(Command command);
        void Animate(evvoLin.Platform.Entity.Animate animation);
    }

    public interface IElementViewProvider
    {
        IElementView Create(IElement element);

        void CleanCache();
    }
}
