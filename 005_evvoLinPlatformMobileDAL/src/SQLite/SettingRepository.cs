/*
 * Stores Setting rows through BaseRepository and adds only the ISettingRepository type that
 * callers ask for.
 */
namespace evvoLin.Platform.Mobile.Dal.SQLite
{
    using evvoLin.Platform.Mobile.Entity.Domain;

    /// <summary>
    /// Uses the base operations unchanged.
    /// </summary>
    public class SettingRepository : BaseRepository<Setting>, ISettingRepository
    {
        /// <summary>
        /// All work on the context happens in the base.
        /// </summary>
        public SettingRepository(IRepositoryContext repositoryContext)
            : base(repositoryContext)
        {
        }
    }
}
