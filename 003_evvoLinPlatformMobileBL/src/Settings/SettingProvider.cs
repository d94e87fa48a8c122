/*
 * Stores each setting as a string row whose ID is the SettingCode value. Reads optionally decrypt
 * with a key derived from the device ID, return bool and string directly and deserialize other
 * types; writes reuse or create the row, optionally encrypt, then save. A missing row or any read
 * failure yields the caller's default, and the failure is logged.
 */
using System;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Mobile.Dal;

namespace evvoLin.Platform.Mobile.BL.Settings
{
    public class SettingProvider : ISettingProvider
    {
        private readonly ISettingRepository _repository;
        private readonly ISerializer _serializer;
        private readonly ILog _log;

        private readonly IEncryptService _encryptService;
        /// <summary>
        /// Null when the device has no ID; encrypt and decrypt requests then both write and read
        /// plain text.
        /// </summary>
        private readonly string _encryptKey;

        public SettingProvider(ISettingRepository repository, ISerializer serializer, ILog log, IEncryptService encryptService, ISystemInfo systemInfo)
        {
            _repository = repository;
            _serializer = serializer;
            _log = log;

            _encryptService = encryptService;
            if (!String.IsNullOrEmpty(systemInfo.DeviceID))
            {
                _encryptKey = MD5.Get(systemInfo.DeviceID);
            }
        }

        public T GetSetting<T>(SettingCode code, T defaultSetting)
        {
            return GetSetting(code, defaultSetting, false);
        }

        public T GetSetting<T>(SettingCode code, T defaultSetting, bool decrypt)
        {
            try
            {
                // Codes are implicitly numbered, so reordering SettingCode members would point
                // stored rows at other settings.
                var setting = _repository.Get((long)code);
                if (setting == null)
                    return defaultSetting;

                string value = setting.Value;
                if (decrypt && !String.IsNullOrEmpty(_encryptKey))
                {
                    value = _encryptService.Decrypt(value, _encryptKey);
                }

                if (typeof(T).Equals(typeof(bool)))
                {
                    // bool.Parse ignores case; stored text such as "yes" throws, and the catch
                    // returns the default.
                    return (T)(object)bool.Parse(value);
                }
                if (typeof(T).Equals(typeof(String)))
                {
                    return (T)(object)value;
                }

                return _serializer.Deserialize<T>(value);
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
                return defaultSetting;
            }
        }

        public void SetSetting(SettingCode code, string value)
        {
            SetSetting(code, value, false);
        }

        public void SetSetting(SettingCode code, string value, bool encrypt)
        {
            // A new row is created active under the code's ID, so the first write inserts and
            // later writes update.
            var setting = _repository.Get((long)code) ??
                          new Entity.Domain.Setting() { ID = (long)code, IsActive = true };

            setting.Value = value;
            if (encrypt && !String.IsNullOrEmpty(_encryptKey))
            {
                setting.Value = _encryptService.Encrypt(value, _encryptKey);
            }

            try
            {
                _repository.Save(setting);
            }
            catch (Exception ex)
            {
                _log.Error(ex.ToString());
            }
        }
    }
}
