using System.Net;

namespace evvoLin.Platform.Mobile.BL
{
    /// <summary>
    /// Status and body text of one HTTP exchange made by a RequestClient.
    /// </summary>
    public class RequestResponse
    {
        public HttpStatusCode StatusCode { get; set; }

        public string Content { get; set; }
    }
}
