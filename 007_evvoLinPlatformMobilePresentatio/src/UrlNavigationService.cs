/*
 * Exposes the current screen as a URL string and navigates from one. The current URL comes from
 * the start request serialized into settings, and setting a URL clears the application cache,
 * parses the string into a Request and starts navigation with it.
 */
using evvoLin.Platform.Entity;
using System.Text.RegularExpressions;
using System.Linq;
using evvoLin.Platform.Mobile.BL;
using System.Collections.Generic;

namespace evvoLin.Platform.Mobile.Presentation
{
    public class UrlNavigationService : IUrlNavigationService
    {
        private readonly INavigations _navigations;
        private readonly ISettings _settings;
        private readonly ISerializer _serializer;
        private readonly IApplicationController _applicationController;

        public UrlNavigationService(INavigations navigations, ISettings settings,
            ISerializer serializer, IApplicationController applicationController)
        {
            _navigations = navigations;
            _settings = settings;
            _serializer = serializer;
            _applicationController = applicationController;
        }

        public string GetCurrentUrl()
        {
            // Reads the request stored in StartStopRequest, which the element event handling
            // writes while SaveInformerRequest is on.
            var request = _serializer.Deserialize<Request>(_settings.StartStopRequest);
            var url = getUrl(request);
            return url;
        }

        public void SetCurrentUrl(string url)
        {
            _applicationController.CacheCleanup();
            var request = getRequest(url);
            _navigations.Start(request);
        }

        public bool SaveUrlInfo
        {
            get { return _settings.SaveInformerRequest; }
            set
            {
                _settings.SaveInformerRequest = value;
            }
        }

        #region Private

        private string getUrl(Request r)
        {
            string param = string.Empty;
            if (r.Params != null && r.Params.Count > 0)
            {
                param += string.Join("&", r.Params.Where(c => c.Value != null).Select(c => c.Key + "=" + c.Value).ToArray());
            }
            // Name is lowercased and params with null values are dropped, e.g. Orders with id=5
            // gives orders?id=5.
            return string.Format("{0}?{1}", r.Name.ToLower(), param);
        }

        private Request getRequest(string url)
        {
            // Each match is a ?key= or &key= pair; keys stop at & or =, values also stop at #, and
            // both are URL-unescaped.
            MatchCollection matches = Regex.Matches(url, @"[\?&](([^&=]+)=([^&=#]*))");
            // ToDictionary throws if the same key appears twice.
            Dictionary<string, string> parames = matches.Cast<Match>().ToDictionary(
                    m => System.Uri.UnescapeDataString(m.Groups[2].Value),
                    m => System.Uri.UnescapeDataString(m.Groups[3].Value));
            List<Param> list = new List<Param>(parames.Count);
            list.AddRange(parames.Select(urlParam => new Param
                {
                    Key = urlParam.Key,
                    Value = urlParam.Value
                }));
            var urlBase = url;
            // The name is everything before the first ?, in its original case, e.g.
            // orders?id=5&x=a%20b gives name orders with id=5 and x=a b.
            if (url.Contains('?'))
                urlBase = url.Substring(0, url.IndexOf('?'));
            return new Request { Name = urlBase, Params = list };
        }

        #endregion
    }
}
