/*
 * Calls the server's widget endpoint over HTTP and turns the XML reply into a Response. Execute
 * builds a POST to a URL made from the server address, product code and request name. It attaches
 * client details as cookies, optional gzip and the parameters prepared by the base class, then
 * records the returned auth token and reads the body. Get takes the body text from the base class,
 * deserializes it and records its length, while LogErrorUrl writes the same URL with encoded
 * parameters to the error log.
 */
namespace evvoLin.Platform.Mobile.Client.Services
{
    #region widgetClient

    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;

    using evvoLin.Platform.Common.LogProvider;
    using evvoLin.Platform.Entity;
    using evvoLin.Platform.Mobile.BL;
    using evvoLin.Platform.Updater;

    using ICSharpCode.SharpZipLib.GZip;

    /// <summary>Класс WidgetClient.</summary>
    public class WidgetClient : RequestClient<WidgetRequest>, IWidgetClient, IDisposable
    {
        /// <summary>The product info.</summary>
        private readonly ProductInfo _productInfo;

        /// <summary>The serializer.</summary>
        private readonly ISerializer _serializer;

        /// <summary>Initializes a new instance of the <see cref="WidgetClient"/> class.</summary>
        /// <param name="settings">The settings.</param>
        /// <param name="context">The context.</param>
        /// <param name="serializer">The serializer.</param>
        /// <param name="log">The log.</param>
        /// <param name="encoder">The encoder.</param>
        /// <param name="productInfo">The product info.</param>
        public WidgetClient(
            ISettings settings, 
            IUserContext context, 
            ISerializer serializer, 
            ILog log, 
            IUrlEncoder encoder, 
            ProductInfo productInfo)
            : base(log, settings, context, encoder)
        {
            this._productInfo = productInfo;
            this._serializer = serializer;
        }

        /// <summary>Logs the error URL.</summary>
        /// <param name="r">The r.</param>
        protected override void LogErrorUrl(WidgetRequest r)
        {
            var p = string.Empty;
            // Only parameters that have a value are encoded and joined by &; for example, a=1 and
            // b=null give a=1.
            if (r.Params != null && r.Params.Count > 0)
            {
                p = p +
                    string.Join(
                        "&", 
                        ((from c in r.Params where c.Value != null select c.Key + "=" + this._encoder.Encode(c.Value.ToString())).
                             ToArray()));
            }

            // No separator is added after ServerUrl, so for ServerUrl S/, product code P and
            // request name Orders the URL is S/P/widget/orders.
            var url = string.Format("{0}{1}/{2}/{3}", this._settings.ServerUrl, this._productInfo.ProductCode, "widget", r.Name.ToLower());
            this._log.Error(url + "?" + p);
        }

        /// <summary>Executes the specified r.</summary>
        /// <param name="r">The r.</param>
        /// <returns>RequestResponse.</returns>
        protected override RequestResponse Execute(WidgetRequest r)
        {
            var p = this.GetParams(r);

            string uri = string.Format("{0}{1}/{2}/{3}", this._settings.ServerUrl, this._productInfo.ProductCode, "widget", r.Name.ToLower());

            var method = "POST";

            this._log.Info(uri + "?" + p);

           

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
		    Uri rUri = new Uri(uri);
		    // A new cookie container for each request carries the client version, screen aspect,
		    // role and OS as cookies scoped to the request URI.
		    request.CookieContainer = new CookieContainer();
		    request.CookieContainer.Add(rUri, new Cookie { Name = "ClientVersion", Value = this._productInfo.CurrentVersion });
            request.CookieContainer.Add(rUri, new Cookie { Name = "Aspect", Value = this._context.ScreenAspect });
            request.CookieContainer.Add(rUri, new Cookie { Name = "Role", Value = this._context.Role });
            request.CookieContainer.Add(rUri, new Cookie { Name = "Os", Value = this._productInfo.OS });
            request.Method = method;
            request.Accept = "application/xml";
            request.ContentType = "application/x-www-form-urlencoded";
            // Gzip is requested only when the setting is on, and the same setting decides below
            // whether the body is decompressed.
            if (this._settings.GZipCompress)
            {
                request.Headers.Add("Accept-Encoding", "gzip");
            }

            // The POST parameters are applied after the headers and proxy, and before GetResponse
            // sends the request.
            this.ApplyBaseParameters(request);
            this.ApplyProxy(request);
            this.ApplyPostParameters(request, method, p);

            this._log.Info("Send token.");

            using (var webResponse = (HttpWebResponse)request.GetResponse())
            {
                // An empty token with a held token and Remember off flags a logout. The check
                // reads the old token before it is overwritten below.
                string token = webResponse.GetResponseHeader("X-Auth-Token");
                if (!string.IsNullOrEmpty(token))
                {
                    this._log.Info("Receive token.");
                }
                else
                {
                    this._log.Info("Receive empty token.");
                    if (!string.IsNullOrEmpty(_context.AuthToken) && !_settings.Remember)
                    {
                        this._log.Error("Receive empty token. Logout needed.");
                        _settings.IsLogoutNeeded = true;
                    }
                }
                // The token is stored even when it is empty, which clears the held token for the
                // next request.
                this._context.AuthToken = token;
                var inputStream = webResponse.GetResponseStream();
                Stream responseStream = null;
                // Decompression follows the setting, not the response's Content-Encoding header.
                if (this._settings.GZipCompress)
                {
                    responseStream = new GZipInputStream(inputStream);
                    inputStream = responseStream;
                }
                try
                {
                    using (var reader = new StreamReader(inputStream, Encoding.UTF8))
                    {
                        var content = reader.ReadToEnd();
                        return new RequestResponse() { StatusCode = webResponse.StatusCode, Content = content };
                    }
                }
                finally
                {
                    // Only the gzip wrapper is disposed here; the reader's own using closes the
                    // stream it was given.
                    if (responseStream != null)
                    {
                        responseStream.Dispose();
                    }
                }
            }
        }

        /// <summary>Gets the specified r.</summary>
        /// <param name="r">The r.</param>
        /// <returns>Response.</returns>
        public Response Get(WidgetRequest r)
        {
            Response result = null;
            try
            {
                var response = this.GetResponse(r);
                result = this._serializer.Deserialize<Response>(response);
                // A null or empty body deserializes to null, so setting Size throws, and the catch
                // then logs it and returns null. Size counts the characters of the body text.
                result.Size = response != null ? response.Length : 0;
            }
            catch (Exception e)
            {
                this._log.Error(e.ToString());
                // Every failure path reaches this point with result still null, so Get returns
                // null after logging.
                return result;
            }

            return result;
        }

        /// <summary>Выполняет определяемые приложением задачи, связанные с удалением, высвобождением или сбросом неуправляемых ресурсов.</summary>
        public void Dispose()
        {
        }
    }

    #endregion
}
