/*
 * HTTP client for the update server. It builds GET URIs from the configured server URL, a service
 * and an action, then sends them with auth and tenant headers and an optional proxy.
 * GetLastVersion and GetProductUrl send JSON requests and deserialize the whole reply body with
 * JsonFx. DownloadFile sends an octet-stream request and hands the open response stream to the
 * caller. Automatic decompression is switched off on both request builders, so GetResponceStream
 * picks a GZip or Deflate decoder itself from the Content-Encoding header.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using evvoLin.Platform.Common.BL;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Mobile.BL;
using JsonFx.Json;

namespace evvoLin.Platform.Updater.Clients
{
    public class UpdaterClient : IUpdaterClient
    {
        private readonly ISettings settings;
        private const string productsService = "products";
        private const string downloadService = "download";

        private const string fileAction = "file";
        private const string urlAction = "producturl";
        private const string versionAction = "latest-version";

        private readonly IUrlEncoder urlEncoder;
        private readonly IUserContext userContext;
        private readonly ILog log;

        public UpdaterClient(ISettings settings, IUrlEncoder urlEncoder, ILog log, IUserContext userContext)
        {
            this.settings = settings;
            this.urlEncoder = urlEncoder;
            this.log = log;
            this.userContext = userContext;
        }

        /// <summary>
        /// Queries products/latest-version for info's product code and OS. FullUpdater reads
        /// CurrentVersion of the returned ProductInfo as the newest available version.
        /// </summary>
        public ProductInfo GetLastVersion(ProductInfo info)
        {
            var request = BuildJsonRequest(BuildRequestUri(productsService, versionAction, new Dictionary<string, string>
                {
                    {"productCode", info.ProductCode},
                    {"os", info.OS}
                }));

            using (var httpWebResponseStream = GetResponceStream(request))
            using (var reader = new StreamReader(httpWebResponseStream))
            {
                var result = reader.ReadToEnd();
                return JsonReader.Deserialize<ProductInfo>(result);
            }
        }

        /// <summary>
        /// Example: a ServerUrl whose path is /api/, with service products and action
        /// latest-version, gives path /api/products/latest-version. Only the service name is
        /// lower-cased, and the base path must end with a slash or the first segment runs into it.
        /// </summary>
        private Uri BuildRequestUri(string service, string action, Dictionary<string, string> parameters)
        {
            var uriBuilder = new UriBuilder(new Uri(settings.ServerUrl));
            uriBuilder.Path += String.Format("{0}/{1}", service.ToLower(), action);
            // Entries with null values are dropped and only values go through the encoder; pairs
            // are joined with &. Example: productCode P1 and os null give the query
            // productCode=P1.
            if (parameters != null) uriBuilder.Query = String.Join("&", parameters.Where(c => c.Value != null).Select(c => c.Key + "=" + urlEncoder.Encode(c.Value.ToString(CultureInfo.InvariantCulture))).ToArray());
            // The full URI, query included, is written to the info log.
            log.Info("Updater: " + uriBuilder.Uri.ToString());

            return uriBuilder.Uri;
        }

        private Stream GetResponceStream(HttpWebRequest httpWebRequest)
        {
            var httpWebResponse = (HttpWebResponse) httpWebRequest.GetResponse();
            Stream stream;
            var respStream = httpWebResponse.GetResponseStream();
            
            // Both tests are case-insensitive substring matches, with gzip tried first; any other
            // or empty encoding passes the raw response stream through.
            if (httpWebResponse.ContentEncoding.ToLower().Contains("gzip"))
                stream = new GZipStream(respStream, CompressionMode.Decompress);
            else if (httpWebResponse.ContentEncoding.ToLower().Contains("deflate"))
                stream = new DeflateStream(respStream, CompressionMode.Decompress);
            else
                stream = respStream;

            // The response object goes into the wrapper together with the chosen stream, so the
            // caller holds both through the one returned Stream.
            return new DisposableStreamWrapper(stream, httpWebResponse);

        }

        #region Implementation of IUpdaterClient

        /// <summary>
        /// Used for file downloads: the same auth headers and proxy handling as BuildJsonRequest,
        /// but with octet-stream as Accept and ContentType.
        /// </summary>
        private HttpWebRequest BuildRequest(Uri uri)
        {
            var httpWebRequest = (HttpWebRequest) WebRequest.Create(uri);
            httpWebRequest.Method = "GET";
            httpWebRequest.MaximumAutomaticRedirections = 4;
            httpWebRequest.MaximumResponseHeadersLength = 4;
            httpWebRequest.Accept = "application/octet-stream";
            httpWebRequest.ContentType = "application/octet-stream";
            httpWebRequest.Headers.Add("X-Auth-Token", userContext.AuthToken);
            httpWebRequest.Headers.Add("X-Tenant-Id", settings.Tenant);
            httpWebRequest.AutomaticDecompression = DecompressionMethods.None;
            // The proxy is set only when UseProxy is on, and credentials are attached only when a
            // login is configured.
            if (settings.UseProxy)
            {
                var webProxy = new WebProxy();
                webProxy.Address = new Uri(settings.Proxy);
                if (!String.IsNullOrEmpty(settings.Login))
                {
                    webProxy.Credentials = new NetworkCredential(settings.Login, settings.Password);
                }
                httpWebRequest.Proxy = webProxy;
            }
            return httpWebRequest;
        }

        /// <summary>
        /// Unlike BuildRequest, this logs whether an auth token is present without writing the
        /// token itself.
        /// </summary>
        private HttpWebRequest BuildJsonRequest(Uri uri)
        {
            var httpWebRequest = (HttpWebRequest) WebRequest.Create(uri);
            httpWebRequest.Method = "GET";
            httpWebRequest.MaximumAutomaticRedirections = 4;
            httpWebRequest.MaximumResponseHeadersLength = 4;
            httpWebRequest.Accept = "application/json";
            httpWebRequest.ContentType = "application/json";
            httpWebRequest.Headers.Add("X-Auth-Token", userContext.AuthToken);
            httpWebRequest.Headers.Add("X-Tenant-Id", settings.Tenant);


            if (settings.UseProxy)
            {
                var webProxy = new WebProxy();
                webProxy.Address = new Uri(settings.Proxy);
                if (!String.IsNullOrEmpty(settings.Login))
                {
                    webProxy.Credentials = new NetworkCredential(settings.Login, settings.Password);
                }
                httpWebRequest.Proxy = webProxy;
            }
            log.Info("Auth token: " + (String.IsNullOrEmpty(userContext.AuthToken) ? "not set" : "set"));

            httpWebRequest.AutomaticDecompression = DecompressionMethods.None;
            return httpWebRequest;
        }

        /// <summary>
        /// Fetches one named file for info's product, OS and current version. The returned stream
        /// is left open, and the caller must dispose it.
        /// </summary>
        public Stream DownloadFile(ProductInfo info, string fileName)
        {
            Uri uri = null;
            try
            {
                uri = BuildRequestUri(downloadService, fileAction, new Dictionary<string, string>
                    {
                        {"productCode", info.ProductCode},
                        {"os", info.OS},
                        {"currentVersion", info.CurrentVersion},
                        { "fileName", fileName}
                    });

                var request = BuildRequest(uri);
                return GetResponceStream(request);
            }
            catch (WebException e)
            {
                // Logs the server's error body, the request URI and the exception. If that logging
                // fails, for example because there is no response, the failure is logged instead.
                // Either way the original WebException is rethrown with its stack trace.
                try
                {
                    var respStream = e.Response.GetResponseStream();
                    string respContent;
                    using (respStream)
                        respContent = respStream != null
                            ? new StreamReader(respStream).ReadToEnd()
                            : "respStream is null;";

                    log.Error(String.Format("ResponseStream: {0}", respContent));
                    log.Error(String.Format("Uri: {0}", uri));
                    log.Error(String.Format("Exception: {0}", e));

                }
                catch (Exception ex)
                {
                    log.Error(ex.ToString());
                }
                throw;
            }

        }

        public void Dispose()
        {
        }

        #endregion
        
        /// <summary>
        /// Queries download/producturl for the download address of info's product, OS and version.
        /// FullUpdater passes in the version found by its Check step.
        /// </summary>
        public ProductUrl GetProductUrl(ProductInfo info)
        {
            var request = BuildJsonRequest(BuildRequestUri(downloadService, urlAction, new Dictionary<string, string>
                {
                    {"productCode", info.ProductCode},
                    {"os", info.OS},
                    {"currentVersion", info.CurrentVersion },
                }));

            using (var httpWebResponseStream = GetResponceStream(request))
            using (var reader = new StreamReader(httpWebResponseStream))
            {
                var result = reader.ReadToEnd();
                return JsonReader.Deserialize<ProductUrl>(result);
            }

        }

       
    }
}
