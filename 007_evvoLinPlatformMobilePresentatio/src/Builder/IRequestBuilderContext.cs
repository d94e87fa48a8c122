/*
 * Extends the builder context with a widget repository exposed under the RequestFacade name.
 */
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;

namespace evvoLin.Platform.Mobile.Presentation.Builder
{
    public interface IRequestBuilderContext : IBuilderContext
    {
        IWidgetRepository RequestFacade { get; }
    }
}
