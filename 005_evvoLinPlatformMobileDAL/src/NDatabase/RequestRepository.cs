/*
 * Finds requests dated at or before a cutoff by loading every Request object from the NDatabase
 * file and filtering them in memory.
 */
namespace evvoLin.Platform.Mobile.Dal.NDatabase
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using global::NDatabase;

    using evvoLin.Platform.Mobile.Entity.Domain;

    public class RequestRepository : BaseRepository<Request>, IRequestRepository
    {
        public RequestRepository(IRepositoryContext repositoryContext)
            : base(repositoryContext)
        {
        }

        public IEnumerable<Request> GetExpiredRequests(int maxActive, TimeSpan duration)
        {
            // The cutoff is taken before waiting for the lock; with a one-hour duration at 09:00
            // it is 08:00 local time.
            DateTime expireDate = DateTime.Now.Subtract(duration);
            lock (Locker)
            {
                using (var db = OdbFactory.Open(this.RepositoryContext.DatabasePath))
                {
                    var set = db.QueryAndExecute<Request>();
                    return
                        set.Where(t => t.DateTime <= expireDate)
                           .ToArray();
                }
            }
        }
    }
}
