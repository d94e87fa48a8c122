/*
 * Contracts for loading and saving request results. Load filters receive a request, a response and
 * the chain; save filters store a request's response. The request facade turns one request into a
 * list of loader results and saves such lists.
 */
using System.Collections.Generic;
using evvoLin.Platform.Entity;

namespace evvoLin.Platform.Mobile.Presentation.Loader
{
    /// <summary>
    /// Empty marker base shared by load and save filters.
    /// </summary>
    public interface IRequestFilter
    {
    }

    /// <summary>
    /// Signature of ISceneView.Load; ScenePresenter handles it with ProcessLoad.
    /// </summary>
    public delegate void LoadHandler(Request request);

    public interface ILoadFilter : IRequestFilter
    {
        Response Load(Request request, Response response, ILoadFilterChain chain);
    }

    public interface ILoadFilterChain
    {
        List<LoaderResult> Load(Request request);
    }

    public interface ISaveFilter : IRequestFilter
    {
        void Save(Request request, Response response);
    }

    public interface ISaveFilterChain
    {
        void Save(Request request, Response response);
    }

    public interface IRequestFacade
    {
        List<LoaderResult> GetResult(Request request);

        void Save(List<LoaderResult> result);
    }
}
