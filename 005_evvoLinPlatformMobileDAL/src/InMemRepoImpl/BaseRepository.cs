/*
 * Keeps entities of type T in memory, in a dictionary held by the in-memory RepositoryContext and
 * keyed by ID. Each method finds that dictionary by reflection: it reads the context property
 * whose name equals T's type name, so Request entities live in RepositoryContext.Request. All
 * repositories built on one context share its dictionaries, and nothing outlives the context.
 */
namespace evvoLin.Platform.Mobile.Dal.InMemRepoImpl
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    using evvoLin.Platform.Entity;

    public class BaseRepository<T> : IRepository<T>
        where T : DomainObject, new()
    {
        protected static readonly object Locker = new object();

        public BaseRepository(IRepositoryContext context)
        {
            // The cast accepts only the in-memory RepositoryContext; a context from another
            // backend throws InvalidCastException.
            this.RepositoryContext = (RepositoryContext)context;
        }

        protected RepositoryContext RepositoryContext { get; private set; }

        public T Get(long id)
        {
            // If the context has no property named after T, GetProperty returns null and this line
            // throws NullReferenceException.
            Dictionary<long, T> dictionary = (Dictionary<long, T>)this.RepositoryContext.GetType().GetProperty(typeof(T).Name).GetValue(this.RepositoryContext, null);

            // Scans the values rather than looking up the key; a missing ID yields the default
            // pair, whose Value is null.
            return dictionary.FirstOrDefault(item => item.Value.GetID() == id).Value;
        }

        public IEnumerable<T> GetAll()
        {
            Dictionary<long, T> dictionary = (Dictionary<long, T>)this.RepositoryContext.GetType().GetProperty(typeof(T).Name).GetValue(this.RepositoryContext, null);

            return dictionary.Values.ToArray();
        }

        public IEnumerable<T> Get(long[] ids)
        {
            Dictionary<long, T> dictionary = (Dictionary<long, T>)this.RepositoryContext.GetType().GetProperty(typeof(T).Name).GetValue(this.RepositoryContext, null);

            // The result follows dictionary order, not the order of ids; duplicate ids give each
            // entity once, and an empty array gives an empty result.
            return dictionary.Where(item => ids.Any(id => id == item.Key)).Select(item => item.Value).ToArray();
        }

        public T Save(T entity)
        {
            Dictionary<long, T> dictionary = (Dictionary<long, T>)this.RepositoryContext.GetType().GetProperty(typeof(T).Name).GetValue(this.RepositoryContext, null);
            // Removing and then adding replaces any entity with the same ID; for example, saving a
            // second object with ID 5 drops the first.
            if (dictionary.ContainsKey(entity.GetID()))
            {
                dictionary.Remove(entity.GetID());
            }

            dictionary.Add(entity.GetID(), entity);

            return dictionary.FirstOrDefault(item => item.Value.GetID() == entity.GetID()).Value;
        }

        public void Delete(long id)
        {
            Dictionary<long, T> dictionary = (Dictionary<long, T>)this.RepositoryContext.GetType().GetProperty(typeof(T).Name).GetValue(this.RepositoryContext, null);
            if (dictionary.ContainsKey(id))
            {
                dictionary.Remove(id);
            }
        }

        public void Clean()
        {
            // Swaps in a new empty dictionary rather than clearing the old one, so arrays already
            // returned by GetAll keep their entities.
            this.RepositoryContext.GetType().GetProperty(typeof(T).Name).SetValue(this.RepositoryContext, new Dictionary<long, T>(), null);
        }
    }
}
