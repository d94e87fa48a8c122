/*
 * Reads and writes entities of type T in an SQLite file through sqlite-net, using T's type name as
 * the table name. Each method takes the lock, opens a fresh connection (read-only for queries,
 * read-write for changes) and disposes it when done. The tables must already exist, and the SQLite
 * RepositoryContext creates them when it is built.
 */
namespace evvoLin.Platform.Mobile.Dal.SQLite
{
    using System.Collections.Generic;
    using System.Linq;

    using global::SQLite;

    using evvoLin.Platform.Entity;

    public class BaseRepository<T> : IRepository<T>
        where T : DomainObject, new()
    {
        /// <summary>
        /// There is one lock per closed generic type, so repositories for different entity types
        /// can hold connections at the same time.
        /// </summary>
        protected static readonly object Locker = new object();

        public BaseRepository(IRepositoryContext context)
        {
            this.RepositoryContext = (RepositoryContext)context;
        }

        protected RepositoryContext RepositoryContext { get; private set; }

        public T Get(long id)
        {
            lock (Locker)
            {
                using (var connection = new SQLiteConnection(this.RepositoryContext.DatabasePath, SQLiteOpenFlags.ReadOnly, false))
                {
                    // The ID is bound as a parameter; if no row matches, the result is null.
                    return connection.Query<T>("select * from " + typeof(T).Name + " where ID = ?", id).FirstOrDefault();
                }
            }
        }

        public IEnumerable<T> GetAll()
        {
            lock (Locker)
            {
                using (var connection = new SQLiteConnection(this.RepositoryContext.DatabasePath, SQLiteOpenFlags.ReadOnly, false))
                {
                    return connection.Table<T>().ToArray();
                }
            }
        }

        public IEnumerable<T> Get(long[] ids)
        {
            lock (Locker)
            {
                using (var connection = new SQLiteConnection(this.RepositoryContext.DatabasePath, SQLiteOpenFlags.ReadOnly, false))
                {
                    // One placeholder per id: ids {3, 7, 9} give "where ID in (?,?,?)" with the
                    // arguments 3, 7 and 9. The cast to object is needed because a long[] is not
                    // an object[] and would otherwise be passed as a single argument.
                    return connection.Query<T>("select * from " + typeof(T).Name + " where ID in (" + string.Join(",", ids.Select(c => "?").ToArray()) + ")", ids.Cast<object>().ToArray()).ToArray();
                }
            }
        }

        public T Save(T entity)
        {
            lock (Locker)
            {
                using (var connection = new SQLiteConnection(this.RepositoryContext.DatabasePath, SQLiteOpenFlags.ReadWrite, false))
                {
                    // Deleting first lets the insert with an existing ID replace the row instead
                    // of colliding with the primary key.
                    connection.Query<T>("delete from " + typeof(T).Name + " where ID = ?", entity.GetID()).ToArray();
                    connection.Insert(entity, typeof(T));

                    // Returns the row as read back from the database, not the object that was
                    // passed in.
                    return connection.Query<T>("select * from " + typeof(T).Name + " where ID = ?", entity.GetID()).FirstOrDefault();
                }
            }
        }

        public void Delete(long id)
        {
            lock (Locker)
            {
                using (var connection = new SQLiteConnection(this.RepositoryContext.DatabasePath, SQLiteOpenFlags.ReadWrite, false))
                {
                    connection.Query<T>("delete from " + typeof(T).Name + " where ID = ?", id).ToArray();
                }
            }
        }

        public void Clean()
        {
            lock (Locker)
            {
                using (var connection = new SQLiteConnection(this.RepositoryContext.DatabasePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false))
                {
                    connection.Execute("delete from " + typeof(T).Name);
                    // VACUUM after deleting every row rebuilds the file so the freed space is
                    // given back.
                    connection.Execute("vacuum;");
                }
            }
        }
    }
}
