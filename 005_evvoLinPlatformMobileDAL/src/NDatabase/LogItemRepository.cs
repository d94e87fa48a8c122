/*
 * Reads a limited number of log items from the NDatabase file under the LogItem repository lock.
 */
namespace evvoLin.Platform.Mobile.Dal.NDatabase
{
    using System.Collections.Generic;
    using System.Linq;

    using global::NDatabase;

    using evvoLin.Platform.Mobile.Entity.Domain;

    public class LogItemRepository : BaseRepository<LogItem>, ILogItemRepository
    {
        public LogItemRepository(IRepositoryContext repositoryContext)
            : base(repositoryContext)
        {
        }

        public List<LogItem> Take(int count)
        {
            lock (Locker)
            {
                using (var db = OdbFactory.Open(this.RepositoryContext.DatabasePath))
                {
                    var set = db.QueryAndExecute<LogItem>();
                    // Takes the first count objects in query order and copies them to a list
                    // before the database closes; a count of zero or less gives an empty list.
                    return set.Take(count).ToList();
                }
            }
        }
    }
}
