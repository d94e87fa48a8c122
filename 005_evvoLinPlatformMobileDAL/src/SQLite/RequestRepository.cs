/*
 * Finds requests dated at or before a cutoff with a parameterized query on the Request table.
 */
namespace evvoLin.Platform.Mobile.Dal.SQLite
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using global::SQLite;

    using evvoLin.Platform.Mobile.Entity.Domain;

    public class RequestRepository : BaseRepository<Request>, IRequestRepository
    {
        public RequestRepository(IRepositoryContext repositoryContext)
            : base(repositoryContext)
        {
        }

        public IEnumerable<Request> GetExpiredRequests(int maxActive, TimeSpan duration)
        {
            // Example: a two-hour duration at 15:00 local time sets the cutoff to 13:00, so
            // requests dated 13:00 or earlier are returned.
            DateTime expireDate = DateTime.Now.Subtract(duration);
            lock (Locker)
            {
                using (var connection = new SQLiteConnection(this.RepositoryContext.DatabasePath, SQLiteOpenFlags.ReadOnly, false))
                {
                    return connection.Query<Request>("select * from " + typeof(Request).Name + " where DateTime <= ?", expireDate).ToArray();
                }
            }
        }
    }
}
