using System;
using System.Collections.Generic;
using evvoLin.Platform.Common.LogProvider;

namespace evvoLin.Platform.Mobile.BL.Settings
{
    /// <summary>
    /// Keeps the values read through another provider in memory, so settings read every frame
    /// (such as IsLogoutNeeded) do not reach the database each time. Writing a code drops what is
    /// kept for it. A value equal to the caller's default is not kept, since it may only mean that
    /// no row exists.
    /// </summary>
    public class CachedSettingProvider : ISettingProvider
    {
        private readonly ISettingProvider provider;
        private readonly ILog log;
        private readonly Dictionary<SettingCode, Dictionary<string, object>> cache = new Dictionary<SettingCode, Dictionary<string, object>>();
        private readonly object locker = new object();

        public CachedSettingProvider(ISettingProvider provider, ILog log)
        {
            this.provider = provider;
            this.log = log;
        }

        public T GetSetting<T>(SettingCode code, T defaultSetting)
        {
            return GetSetting(code, defaultSetting, false);
        }

        public T GetSetting<T>(SettingCode code, T defaultSetting, bool decrypt)
        {
            var key = typeof(T).FullName + "|" + decrypt;
            lock (locker)
            {
                Dictionary<string, object> values;
                object value;
                if (cache.TryGetValue(code, out values) && values.TryGetValue(key, out value))
                {
                    return (T)value;
                }
            }

            var result = provider.GetSetting(code, defaultSetting, decrypt);
            if (!Equals(result, defaultSetting))
            {
                lock (locker)
                {
                    Dictionary<string, object> values;
                    if (!cache.TryGetValue(code, out values))
                    {
                        cache[code] = values = new Dictionary<string, object>();
                    }
                    values[key] = result;
                }
            }
            return result;
        }

        /// <summary>Drops every kept value, e.g. after UserCleanup deleted the rows.</summary>
        public void Clear()
        {
            lock (locker)
            {
                cache.Clear();
            }
        }

        public void SetSetting(SettingCode code, string value)
        {
            SetSetting(code, value, false);
        }

        public void SetSetting(SettingCode code, string value, bool encrypt)
        {
            lock (locker)
            {
                cache.Remove(code);
            }
            provider.SetSetting(code, value, encrypt);
        }
    }
}
