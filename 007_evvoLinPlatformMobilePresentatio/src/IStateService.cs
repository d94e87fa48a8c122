/*
 * Exposes a loading flag together with loading-change and error-message events.
 */
using System;

namespace evvoLin.Platform.Mobile.Presentation
{
    public interface IStateService
    {
        bool Loading { get; }

        event Action<bool> OnLoadingChangedEvent;

        event Action<string> OnErrorMessageEvent;
    }
}
