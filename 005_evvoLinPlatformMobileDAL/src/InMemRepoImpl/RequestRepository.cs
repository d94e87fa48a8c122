/*
 * Finds requests dated at or before a cutoff by filtering the in-memory Request dictionary.
 */
namespace evvoLin.Platform.Mobile.Dal.InMemRepoImpl
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using evvoLin.Platform.Mobile.Entity.Domain;

    public class RequestRepository : BaseRepository<Request>, IRequestRepository
    {
        public RequestRepository(IRepositoryContext repositoryContext)
            : base(repositoryContext)
        {
        }

        public IEnumerable<Request> GetExpiredRequests(int maxActive, TimeSpan duration)
        {
            // Example: with a duration of 30 minutes at 12:00 local time, the cutoff is 11:30, and
            // a request dated 11:30 or earlier is returned.
            DateTime expireDate = DateTime.Now.Subtract(duration);
            Dictionary<long, Request> dictionary = (Dictionary<long, Request>)this.RepositoryContext.GetType().GetProperty(typeof(Request).Name).GetValue(this.RepositoryContext, null);

            return
                dictionary.Values.Where(item => item.DateTime <= expireDate)
                          .ToArray();
        }
    }
}
