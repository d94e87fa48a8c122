/*
 * Keyed store of string settings: reads convert to T with a fallback default, and either direction
 * can optionally encrypt or decrypt.
 */
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Mobile.BL.Settings;

namespace evvoLin.Platform.Mobile.BL
{
    public interface ISettingProvider
    {
        T GetSetting<T>(SettingCode code, T defaultSetting);
        T GetSetting<T>(SettingCode code, T defaultSetting, bool decrypt);

        void SetSetting(SettingCode code, string value);
        void SetSetting(SettingCode code, string value, bool encrypt);
    }
}
