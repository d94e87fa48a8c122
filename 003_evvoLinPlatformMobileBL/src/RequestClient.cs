using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using evvoLin.Platform.Common.LogProvider;

namespace evvoLin.Platform.Mobile.BL
{
    /// <summary>
    /// Base of the clients that call the platform server over HttpWebRequest (the widget service
    /// and data sources). A subclass builds and sends the request in Execute; GetResponse runs it
    /// and gives the body, or null after logging the address when the call fails.
    /// </summary>
    public abstract class RequestClient<T>
    {
        protected readonly ILog _log;
        protected readonly ISettings _settings;
        protected readonly IUserContext _context;
        protected readonly IUrlEncoder _encoder;

        protected RequestClient(ILog log, ISettings settings, IUserContext context, IUrlEncoder encoder)
        {
            _log = log;
            _settings = settings;
            _context = context;
            _encoder = encoder;
        }

        protected abstract RequestResponse Execute(T request);

        protected abstract void LogErrorUrl(T request);

        protected string GetResponse(T request)
        {
            try
            {
                var response = Execute(request);
                if ((int)response.StatusCode >= 200 && (int)response.StatusCode < 300)
                {
                    return response.Content;
                }

                LogErrorUrl(request);
                _log.Error("Status: " + response.StatusCode);
            }
            catch (WebException ex)
            {
                LogErrorUrl(request);
                _log.Error(ex.ToString());
            }
            return null;
        }

        /// <summary>
        /// The params as a form or query string, values URL-encoded and null values left out,
        /// e.g. {a=1, b=null, c="x y"} gives "a=1&amp;c=x%20y".
        /// </summary>
        protected string GetParams(WidgetRequest request)
        {
            if (request.Params == null || request.Params.Count == 0)
            {
                return string.Empty;
            }

            return string.Join("&", request.Params.Where(c => c.Value != null).Select(c => c.Key + "=" + _encoder.Encode(c.Value.ToString())).ToArray());
        }

        /// <summary>
        /// The session token and the tenant, as the update server is sent them too.
        /// </summary>
        protected void ApplyBaseParameters(HttpWebRequest request)
        {
            request.Headers.Add("X-Auth-Token", _context.AuthToken);
            request.Headers.Add("X-Tenant-Id", _settings.Tenant);
        }

        protected void ApplyProxy(HttpWebRequest request)
        {
            if (!_settings.UseProxy)
            {
                return;
            }

            var webProxy = new WebProxy();
            webProxy.Address = new Uri(_settings.Proxy);
            if (!String.IsNullOrEmpty(_settings.ProxyLogin))
            {
                webProxy.Credentials = new NetworkCredential(_settings.ProxyLogin, _settings.ProxyPassword);
            }
            request.Proxy = webProxy;
        }

        /// <summary>
        /// Writes the params as the body of any method but GET, whose params travel in the URL.
        /// </summary>
        protected void ApplyPostParameters(HttpWebRequest request, string method, string parameters)
        {
            if (string.Equals(method, "GET", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            var body = Encoding.UTF8.GetBytes(parameters ?? string.Empty);
            request.ContentLength = body.Length;
            using (Stream stream = request.GetRequestStream())
            {
                stream.Write(body, 0, body.Length);
            }
        }
    }
}
