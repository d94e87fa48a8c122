/*
 * Disposable client that fetches a Response for a WidgetRequest.
 */
using System;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.BL
{
    public interface IWidgetClient : IDisposable
    {
        Response Get(WidgetRequest request);
    }
}
