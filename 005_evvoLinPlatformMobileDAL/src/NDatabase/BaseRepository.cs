/*
 * Stores entities of type T in an NDatabase file at the context's path. Every method takes the
 * lock, opens the database, queries all stored objects of T, filters them in memory by GetID, and
 * closes the database when the using block ends. Results become arrays or lists inside the block,
 * so they are read while the database is still open.
 */
namespace evvoLin.Platform.Mobile.Dal.NDatabase
{
    using System.Collections.Generic;
    using System.Linq;

    using global::NDatabase;

    using evvoLin.Platform.Entity;

    public class BaseRepository<T> : IRepository<T>
        where T : DomainObject, new()
    {
        /// <summary>
        /// The lock is static in a generic class, so each closed type such as
        /// BaseRepository&lt;Request&gt; has its own lock; calls for different entity types do not
        /// wait on each other.
        /// </summary>
        protected static readonly object Locker = new object();

        public BaseRepository(IRepositoryContext context)
        {
            // Only this namespace's RepositoryContext is accepted; any other context throws
            // InvalidCastException.
            this.RepositoryContext = (RepositoryContext)context;
        }

        protected RepositoryContext RepositoryContext { get; private set; }

        public T Get(long id)
        {
            lock (Locker)
            {
                using (var db = OdbFactory.Open(this.RepositoryContext.DatabasePath))
                {
                    var set = db.QueryAndExecute<T>();
                    return set.FirstOrDefault(t => t.GetID() == id);
                }
            }
        }

        public IEnumerable<T> GetAll()
        {
            lock (Locker)
            {
                using (var db = OdbFactory.Open(this.RepositoryContext.DatabasePath))
                {
                    var set = db.QueryAndExecute<T>();
                    return set.ToArray();
                }
            }
        }

        public IEnumerable<T> Get(long[] ids)
        {
            lock (Locker)
            {
                using (var db = OdbFactory.Open(this.RepositoryContext.DatabasePath))
                {
                    var set = db.QueryAndExecute<T>();
                    return set.Where(t => ids.Contains(t.GetID())).ToArray();
                }
            }
        }

        public T Save(T entity)
        {
            lock (Locker)
            {
                using (var db = OdbFactory.Open(this.RepositoryContext.DatabasePath))
                {
                    // Every stored object that shares the entity's ID is deleted first, so saving
                    // replaces rather than duplicates; ToList is needed because ForEach is a List
                    // method.
                    var list = db.QueryAndExecute<T>().Where(t => t.GetID() == entity.GetID());
                    list.ToList().ForEach(t => db.Delete(t));

                    db.Store(entity);

                    var set = db.QueryAndExecute<T>();
                    // Returns the object read back from the database after storing, or null if
                    // none matches.
                    return set.FirstOrDefault(t => t.GetID() == entity.GetID());
                }
            }
        }

        public void Delete(long id)
        {
            lock (Locker)
            {
                using (var db = OdbFactory.Open(this.RepositoryContext.DatabasePath))
                {
                    var set = db.QueryAndExecute<T>();
                    // Every object with the ID is removed; if none matches, the file is left
                    // unchanged.
                    var list = set.Where(t => t.GetID() == id).ToList();
                    list.ForEach(t => db.Delete(t));
                }
            }
        }

        public void Clean()
        {
            lock (Locker)
            {
                using (var db = OdbFactory.Open(this.RepositoryContext.DatabasePath))
                {
                    var list = db.QueryAndExecute<T>().ToList();

                    list.ForEach(t => db.Delete(t));
                }
            }
        }
    }
}
