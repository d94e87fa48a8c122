/*
 * Only carries the database path for the NDatabase repositories, which open the file on each call;
 * table registration and disposal do nothing.
 */
namespace evvoLin.Platform.Mobile.Dal.NDatabase
{
    using global::NDatabase;

    using evvoLin.Platform.Common.LogProvider;

    public class RepositoryContext : IRepositoryContext
    {
        public RepositoryContext(ILog log, string databasePath)
        {
            this.DatabasePath = databasePath;

            this.RegisterTables();
        }

        public string DatabasePath { get; private set; }

        private void RegisterTables()
        {
        }

        public void Dispose()
        {
        }
    }
}
