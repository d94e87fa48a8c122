using System.Linq;
using evvoLin.Platform.Mobile.Dal;

namespace evvoLin.Platform.Mobile.BL
{
    /// <summary>
    /// Wipes every stored setting and request row. Server URL, login and token all return to their
    /// defaults afterwards.
    /// </summary>
    public class UserCleanup
    {
        private readonly ISettingRepository _settings;
        private readonly IRequestRepository _requests;

        public UserCleanup(ISettingRepository settings, IRequestRepository requests)
        {
            _settings = settings;
            _requests = requests;
        }

        public void Cleanup()
        {
            // The results are copied to an array first, so deletion does not modify the sequence
            // being enumerated.
            var sets = _settings.GetAll().ToArray();
            foreach (var setting in sets)
                _settings.Delete(setting.ID);

            var reqs = _requests.GetAll().ToArray();
            foreach (var request in reqs)
                _requests.Delete(request.ID);
        }
    }
}
