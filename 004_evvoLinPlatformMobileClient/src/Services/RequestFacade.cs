/*
 * Forwards loading and saving to the filter chains, resolving a chain from the current container
 * on each call.
 */
using System.Collections.Generic;

namespace evvoLin.Platform.Mobile.Client.Services
{
    using evvoLin.Platform.Entity;
    using evvoLin.Platform.Mobile.Presentation.Loader;

    using TinyIoC;

    /// <summary>Класс RequestFacade.</summary>
    public class RequestFacade : IRequestFacade
    {
        /// <summary>Gets the result.</summary>
        /// <param name="request">The request.</param>
        /// <returns>LoaderResult.</returns>
        public List<LoaderResult> GetResult(Request request)
        {
            // Loading returns whatever list the chain produces for the request.
            ILoadFilterChain c = TinyIoCContainer.Current.Resolve<ILoadFilterChain>();
            return c.Load(request);
        }

        /// <summary>Saves the specified result.</summary>
        /// <param name="result">The result.</param>
        public void Save(List<LoaderResult> result)
        {
            ISaveFilterChain c = TinyIoCContainer.Current.Resolve<ISaveFilterChain>();
            // Each result is saved in list order as its own Request and Response pair, and an
            // empty list saves nothing.
            foreach (LoaderResult r in result)
            {
               c.Save(r.Request, r.Response);
            }
        }
    }
}
