/*
 * Reads a limited number of log items from the SQLite LogItem table under the LogItem repository
 * lock.
 */
namespace evvoLin.Platform.Mobile.Dal.SQLite
{
    using System.Collections.Generic;
    using System.Linq;

    using global::SQLite;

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
                using (var connection = new SQLiteConnection(this.RepositoryContext.DatabasePath, SQLiteOpenFlags.ReadOnly, false))
                {
                    // There is no ORDER BY, so SQLite decides which rows come back; a negative
                    // count leaves LIMIT unbounded and returns every row.
                    return connection.Query<LogItem>("select * from " + typeof(LogItem).Name + " limit ?", count).ToList();
                }
            }
        }
    }
}
