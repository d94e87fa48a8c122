/*
 * Loads DataSource requests over HTTP and wraps the raw response text in a single widget that
 * holds one DataSourceControl. Load acts only when no earlier filter has produced a response, the
 * ServiceLoader setting is on, and the request type is DataSource. The inherited RequestClient
 * base supplies GetResponse, GetParams and the Apply helpers. Execute and LogErrorUrl override its
 * hooks to build the HTTP call and the error log line from the request's Address, Method and
 * Params.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Mobile.BL;
using evvoLin.Platform.Mobile.Presentation;
using System.IO.Compression;

namespace evvoLin.Platform.Mobile.Presentation.Loader.Filters
{
    public class DataSourceLoadFilter : RequestClient<Request>, ILoadFilter, IRequestFilter
    {
        public DataSourceLoadFilter(ISettings settings, ILog log, IUrlEncoder encoder, IUserContext context)
            : base(log, settings, context, encoder)
        {
        }

        public Response Load(Request request, Response response, ILoadFilterChain chain)
        {
            if (response != null || !_settings.ServiceLoader || request.RequestType != RequestType.DataSource)
            {
                return response;
            }
            response = new Response();
            var widget = new Widget
            {
                Name = request.Name,
                Params = request.Params
            };

            // The control's Data value holds the text that GetResponse returns for this request.
            var dataSourceControl = new DataSourceControl
            {
                Data = { Value = GetResponse(request) }
            };

            widget.Items.Add(dataSourceControl);

            response.Widget.Add(widget);

            // Size is the character count of the returned string, not a byte count, and it stays
            // at its default when the content is null.
            if (dataSourceControl.Data.Value != null)
            {
                response.Size = dataSourceControl.Data.Value.Length;
            }
            return response;
        }

        protected override RequestResponse Execute(Request request)
        {
            // The parameters are copied into a WidgetRequest so the base GetParams can format them
            // as a query string.
            var wRequest = new WidgetRequest
            {
                Name = request.Name,
                Params = request.Params
            };

            var param = GetParams(wRequest);
            string webAddr;
            String method = request.Method.ToUpper();
            // For GET the query string goes on the URL as Address + "?" + params. For any other
            // method the URL is the bare Address, and the parameters go to ApplyPostParameters
            // together with the method. The log line shows the full query either way.
            if(method.Equals("GET"))
            {
                webAddr = request.Address + "?" + param;
                _log.Info(webAddr);
            }
            else
            {
                webAddr = request.Address;
                _log.Info(webAddr + "?" + param);
            }
            
            var httpWebRequest = (HttpWebRequest)WebRequest.Create(webAddr);
            httpWebRequest.Method = method;
            httpWebRequest.ContentType = "application/x-www-form-urlencoded";

            ApplyBaseParameters(httpWebRequest);
            ApplyProxy(httpWebRequest);
            ApplyPostParameters(httpWebRequest, method, param);

            using (var response = (HttpWebResponse)httpWebRequest.GetResponse())
            {
                var respStream = response.GetResponseStream();
                Stream stream;

                // The body is decompressed according to the Content-Encoding header, gzip first
                // and then deflate. Any other value is read as it arrives. The text is then
                // decoded as UTF-8.
                if (response.ContentEncoding.ToLower().Contains("gzip"))
                    stream = new GZipStream(respStream, CompressionMode.Decompress);
                else if (response.ContentEncoding.ToLower().Contains("deflate"))
                    stream = new DeflateStream(respStream, CompressionMode.Decompress);
                else
                    stream = respStream;

                using (stream)
                using (var streamReader = new StreamReader(stream, Encoding.UTF8))
                {
                    var content = streamReader.ReadToEnd();
                    return new RequestResponse { StatusCode = response.StatusCode, Content = content };
                }
            }
        }

        /// <summary>
        /// Rebuilds the same address for the error log. Parameters with null values are dropped,
        /// and the others are joined with "&amp;" after URL-encoding each value.
        /// </summary>
        protected override void LogErrorUrl(Request request)
        {
            var param = string.Empty;

            if (request.Params != null && request.Params.Count > 0)
            {
                param += string.Join("&", request.Params.Where(c => c.Value != null).Select(c => c.Key + "=" + _encoder.Encode(c.Value.ToString())).ToArray());
            }
            string webAddr;
            String method = request.Method.ToUpper();
            if (method.Equals("GET"))
            {
                webAddr = request.Address + "?" + param;
                _log.Error(webAddr);
            }
            else
            {
                webAddr = request.Address;
                _log.Error(webAddr + "?" + param);
            }
        }
    }
}
