/*
 * Erases every stored setting and then every stored request, so later Settings reads fall back to
 * their defaults.
 */
using System.Linq;
using evvoLin.Platform.Mobile.BL.Settings;
using evvoLin.Platform.Mobile.Dal;

namespace evvoLin.Platform.Mobile.BL
{
    public class UserCleanup
    {
        private readonly ISettingRepository _settings;
        private readonly IRequestRepository _requests;
        private readonly ISettingProvider _provider;

        public UserCleanup(ISettingRepository settings, IRequestRepository requests, ISettingProvider provider)
        {
            _settings = settings;
            _requests = requests;
            _provider = provider;
        }

        public void Cleanup()
        {
            // Snapshot with ToArray before deleting, so the loop does not enumerate a repository
            // result that the deletes change.
            var sets = _settings.GetAll().ToArray();
            foreach (var setting in sets)
                _settings.Delete(setting.ID);
            // The rows went behind the provider's back: a cache over it drops what it kept.
            if (_provider is CachedSettingProvider)
                ((CachedSettingProvider)_provider).Clear();

            var reqs = _requests.GetAll().ToArray();
            foreach (var request in reqs)
                _requests.Delete(request.ID);
        }
    }
}
