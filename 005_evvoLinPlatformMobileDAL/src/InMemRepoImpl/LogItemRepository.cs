/*
 * Adds a way to read a limited number of log items from the shared in-memory LogItem dictionary.
 */
namespace evvoLin.Platform.Mobile.Dal.InMemRepoImpl
{
    using System.Collections.Generic;
    using System.Linq;

    using evvoLin.Platform.Mobile.Entity.Domain;

    public class LogItemRepository : BaseRepository<LogItem>, ILogItemRepository
    {
        public LogItemRepository(IRepositoryContext repositoryContext)
            : base(repositoryContext)
        {
        }

        public List<LogItem> Take(int count)
        {
            Dictionary<long, LogItem> dictionary = (Dictionary<long, LogItem>)this.RepositoryContext.GetType().GetProperty(typeof(LogItem).Name).GetValue(this.RepositoryContext, null);

            // Items come in dictionary enumeration order; a count of zero or less gives an empty
            // list, and a count above the size gives every item.
            return dictionary.Values.Take(count).ToList();
        }
    }
}
