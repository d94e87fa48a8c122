/*
 * Delivers one batch of log entries as a single form POST and signals failure by throwing. Send
 * relies on the base class's GetResponse. Execute and LogErrorUrl are the overrides that build and
 * send the request and name its target in the log. The response is checked only for arriving,
 * never read.
 */
namespace evvoLin.Platform.Mobile.Client.Services
{
    using System;
    using System.Collections.Generic;
    using System.Net;

    using evvoLin.Platform.Common.LogProvider;
    using evvoLin.Platform.Entity;
    using evvoLin.Platform.Mobile.BL;
    using evvoLin.Platform.Updater;

    /// <summary>
    /// Sends log entries to the log service: POST {ServerUrl}{ProductCode}/log with the form
    /// fields ClientID (the LogServiceClientID setting) and Data (the entries as serialized XML),
    /// with the same token, tenant and proxy as the widget service. Send throws when the service
    /// did not take them.
    /// </summary>
    public class LogClient : RequestClient<List<LogModelBase>>, ILogClient
    {
        private readonly ProductInfo productInfo;
        private readonly ISerializer serializer;

        /// <summary>
        /// productInfo supplies the path segment after ServerUrl; serializer turns the batch into
        /// the Data field.
        /// </summary>
        public LogClient(ISettings settings, IUserContext context, ISerializer serializer, ILog log, IUrlEncoder encoder, ProductInfo productInfo)
            : base(log, settings, context, encoder)
        {
            this.productInfo = productInfo;
            this.serializer = serializer;
        }

        private string LogUrl
        {
            get { return string.Format("{0}{1}/{2}", this._settings.ServerUrl, this.productInfo.ProductCode, "log"); }
        }

        public void Send(List<LogModelBase> data)
        {
            // Only a null response is turned into an exception here. LogService deletes its rows
            // only after Send returns, so a throw keeps the batch for its next try.
            if (this.GetResponse(data) == null)
            {
                throw new WebException("The log service did not take " + data.Count + " entries.");
            }
        }

        protected override RequestResponse Execute(List<LogModelBase> data)
        {
            // The WidgetRequest only carries the two form fields, and its Name stays unset.
            // GetParams from the base turns them into the parameter set posted below.
            var p = this.GetParams(new WidgetRequest
            {
                Params = new List<Param>
                {
                    new Param { Key = "ClientID", Value = this._settings.LogServiceClientID },
                    new Param { Key = "Data", Value = this.serializer.Serialize(data) }
                }
            });

            var request = (HttpWebRequest)WebRequest.Create(this.LogUrl);
            request.Method = "POST";
            request.ContentType = "application/x-www-form-urlencoded";
            // Method and content type are set before the base helpers apply the headers, proxy and
            // body.
            this.ApplyBaseParameters(request);
            this.ApplyProxy(request);
            this.ApplyPostParameters(request, request.Method, p);

            // HttpWebRequest.GetResponse throws a WebException for error statuses, so reaching
            // this point means the server answered without one. The body is not read, and the
            // using block closes the response to free the connection.
            using (var response = (HttpWebResponse)request.GetResponse())
            {
                return new RequestResponse { StatusCode = response.StatusCode, Content = string.Empty };
            }
        }

        protected override void LogErrorUrl(List<LogModelBase> data)
        {
            // Only the target URL is logged; the entries themselves are not written.
            this._log.Error(this.LogUrl);
        }

        /// <summary>
        /// There is nothing to release, since each response is closed inside Execute.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
