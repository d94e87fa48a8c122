namespace evvoLin.Platform.Mobile.Dal
{
    using System;
    using System.Collections.Generic;

    using evvoLin.Platform.Mobile.Entity.Domain;

    /// <summary>
    /// Rows of one domain type, found by their ID. Save replaces the row with the same ID and
    /// returns the row as stored.
    /// </summary>
    public interface IRepository<T>
    {
        T Get(long id);

        IEnumerable<T> Get(long[] ids);

        IEnumerable<T> GetAll();

        T Save(T entity);

        void Delete(long id);

        void Clean();
    }

    /// <summary>
    /// The store the repositories work on (a database file, or memory).
    /// </summary>
    public interface IRepositoryContext : IDisposable
    {
        string DatabasePath { get; }
    }

    /// <summary>
    /// Cached widget responses. GetExpiredRequests gives the rows saved at or before now minus
    /// duration.
    /// </summary>
    public interface IRequestRepository : IRepository<Request>
    {
        IEnumerable<Request> GetExpiredRequests(int maxActive, TimeSpan duration);
    }

    /// <summary>
    /// Settings, one row per SettingCode, the code's number being the row ID.
    /// </summary>
    public interface ISettingRepository : IRepository<Setting>
    {
    }

    /// <summary>
    /// Buffered log entries; Take gives at most count of them.
    /// </summary>
    public interface ILogItemRepository : IRepository<LogItem>
    {
        List<LogItem> Take(int count);
    }
}
