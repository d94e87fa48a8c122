/*
 * Plain data holder that pairs a loader result with an integer filter position; it has no
 * behaviour of its own.
 */
using evvoLin.Platform.Entity;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Mobile.Presentation;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Chains
{
    class FilterChainInfo
    {
        public LoaderResult Result { get; set; }
        public int FilterIndex { get; set; }
    }
}
