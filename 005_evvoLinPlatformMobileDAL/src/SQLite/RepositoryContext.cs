/*
 * Prepares the SQLite file the repositories use: on construction it opens the path with create
 * rights and makes the Request, Setting and LogItem tables.
 */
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

        private void RegisterTables()
        {
            // The repositories open read queries as ReadOnly, which cannot create a file, so this
            // context must be built before any read.
            using (var connection = new SQLiteConnection(this.DatabasePath, SQLiteOpenFlags.ReadWrite | SQLiteOpenFlags.Create, false))
            {
                // sqlite-net reads only its own key attributes, so the flags give ID the key the
                // domain's [PrimaryKey]/[AutoIncrement] attributes ask for.
                connection.CreateTable<Request>(CreateFlags.ImplicitPK);
                connection.CreateTable<Setting>(CreateFlags.ImplicitPK);
                connection.CreateTable<LogItem>(CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
            }
        }

        public void Dispose()
        {
        }
    }
}
