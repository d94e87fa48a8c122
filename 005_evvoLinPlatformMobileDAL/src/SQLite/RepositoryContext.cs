namespace evvoLin.Platform.Mobile.Dal.SQLite
{
    using global::SQLite;

    using evvoLin.Platform.Common.LogProvider;
    using evvoLin.Platform.Mobile.Entity.Domain;

    public class RepositoryContext : IRepositoryContext
    {
        public RepositoryContext(ILog log, string databasePath)
        {
            this.DatabasePath = databasePath;

            this.RegisterTables();
        }

        public string DatabasePath { get; private set; }

        /// <summary>
        /// CreateTable is run for every type on each construction and also creates the file if
        /// missing.
        /// </summary>
        private void RegisterTables()
        {
            using (var connection = new SQLiteConnection(this.DatabasePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false))
            {
                connection.CreateTable<Request>();
                connection.CreateTable<Setting>();
                connection.CreateTable<LogItem>();
            }
        }

        public void Dispose()
        {
        }
    }
}
