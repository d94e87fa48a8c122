/*
 * Holds one dictionary per entity type (Request, Setting and LogItem), keyed by ID; the in-memory
 * repositories find each one by property name through reflection. The path is stored, but no file
 * is read or written.
 */
namespace evvoLin.Platform.Mobile.Dal.InMemRepoImpl
{
    using System.Collections.Generic;

    using evvoLin.Platform.Common.LogProvider;
    using evvoLin.Platform.Mobile.Entity.Domain;

    public class RepositoryContext : IRepositoryContext
    {
        public RepositoryContext(ILog log, string databasePath)
        {
            this.DatabasePath = databasePath;

            this.RegisterTables();
        }

        /// <summary>
        /// These property names must match the entity type names, because the repositories look
        /// them up with typeof(T).Name.
        /// </summary>
        public Dictionary<long, Request> Request { get; private set; }

        public Dictionary<long, Setting> Setting { get; private set; }

        public Dictionary<long, LogItem> LogItem { get; private set; }

        public string DatabasePath { get; private set; }

        private void RegisterTables()
        {
            this.Request = new Dictionary<long, Request>();
            this.Setting = new Dictionary<long, Setting>();
            this.LogItem = new Dictionary<long, LogItem>();
        }

        public void Dispose()
        {
        }
    }
}
