using System;
using System.Linq;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Mobile.Dal;

namespace evvoLin.Platform.Mobile.BL
{
    /// <summary>
    /// Keeps widget results as Request rows, one per request name and params: Service is the name,
    /// Action the params as "k=v&amp;...", Response the serialized result, and the row ID a 64-bit
    /// hash of both, so saving the same request again replaces its row.
    /// </summary>
    public class WidgetRepository : IWidgetRepository
    {
        private readonly IRequestRepository repository;
        private readonly ISerializer serializer;
        private readonly ISettings settings;
        private readonly ILog log;

        public WidgetRepository(IRequestRepository repository, ISerializer serializer, ISettings settings, ILog log)
        {
            this.repository = repository;
            this.serializer = serializer;
            this.settings = settings;
            this.log = log;
        }

        private static string GetParams(WidgetRequest request)
        {
            return request.Params == null ? string.Empty : string.Join("&", request.Params.Select(c => c.Key + "=" + c.Value).ToArray());
        }

        private static long GetID(WidgetRequest request)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
            {
                var hash = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(request.Name + "?" + GetParams(request)));
                return BitConverter.ToInt64(hash, 0);
            }
        }

        /// <summary>
        /// default(TResult) when no row is stored for the request.
        /// </summary>
        public TResult Get<TResult>(WidgetRequest request)
        {
            var row = repository.Get(GetID(request));
            return row == null ? default(TResult) : serializer.Deserialize<TResult>(row.Response);
        }

        public void Save<TResult>(WidgetRequest request, TResult result)
        {
            repository.Save(new Entity.Domain.Request
            {
                ID = GetID(request),
                Service = request.Name,
                Action = GetParams(request),
                DateTime = DateTime.Now,
                Response = serializer.Serialize(result)
            });
        }

        public void Cleanup()
        {
            repository.Clean();
        }

        /// <summary>
        /// Drops the rows older than MaxRequestTime, then all but the MaxRequestCount newest.
        /// </summary>
        public void CleanupExpired()
        {
            var expired = repository.GetExpiredRequests(settings.MaxRequestCount, settings.MaxRequestTime).ToArray();
            foreach (var request in expired)
            {
                repository.Delete(request.ID);
            }

            var surplus = repository.GetAll().OrderByDescending(c => c.DateTime).Skip(settings.MaxRequestCount).ToArray();
            foreach (var request in surplus)
            {
                repository.Delete(request.ID);
            }
            log.Info(string.Format("Widget cache cleanup: {0} expired, {1} over the limit.", expired.Length, surplus.Length));
        }
    }
}
