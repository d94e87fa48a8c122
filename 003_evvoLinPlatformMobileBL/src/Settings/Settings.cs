/*
 * Exposes a typed view over a string key/value store. Each property maps to one SettingCode: the
 * getter asks the provider for the stored text with a fallback default and converts it, and the
 * setter converts the value back to text and writes it. Nothing is cached, so every read goes to
 * the provider and a write is visible on the next read. Fallbacks come from string literals, from
 * the injected dictionary (for three keys), or from hard-coded numbers when an integer fails to
 * parse, which is also the only case that is logged.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Mobile.Entity.Domain;

namespace evvoLin.Platform.Mobile.BL.Settings
{
    public class Settings : ISettings
    {
        /// <summary>
        /// Backing store for every property, read and written on each access.
        /// </summary>
        private readonly ISettingProvider _provider;
        /// <summary>
        /// Read only by ServerUrl, StartInformer and UpdaterFullRedirect, and looked up on every
        /// get. A missing key makes the indexer throw KeyNotFoundException, and a non-string value
        /// makes the cast throw InvalidCastException.
        /// </summary>
        private readonly IDictionary<SettingCode, object> _defaults;
        /// <summary>
        /// Used only when an integer setting fails to parse.
        /// </summary>
        private readonly ILog _log;

        /// <summary>
        /// Arguments are stored without null checks, so a null dependency fails only when a
        /// property first uses it.
        /// </summary>
        public Settings(ISettingProvider provider, IDictionary<SettingCode, object> defaults, ILog log)
        {
            _provider = provider;
            _defaults = defaults;
            _log = log;
        }

        public String ServerUrl
        {
            // The default is fetched from the dictionary before the provider call, so the key must
            // exist even when a value is already stored.
            get { return _provider.GetSetting(SettingCode.ServerUrl, (String)_defaults[SettingCode.ServerUrl]); }
            set { _provider.SetSetting(SettingCode.ServerUrl, value); }
        }

        public String Tenant
        {
            get { return _provider.GetSetting(SettingCode.Tenant, String.Empty); }
            set { _provider.SetSetting(SettingCode.Tenant, value); }
        }

        public String StartInformer
        {
            get { return _provider.GetSetting(SettingCode.StartInformer, (String)_defaults[SettingCode.StartInformer]); }
            set { _provider.SetSetting(SettingCode.StartInformer, value); }
        }

        public String Version
        {
            get { return _provider.GetSetting(SettingCode.Version, "0"); }
            set { _provider.SetSetting(SettingCode.Version, value); }
        }

        public String Login
        {
            // The type argument is written out because a null literal alone gives the compiler no
            // type to infer it from.
            get { return _provider.GetSetting<String>(SettingCode.Login, null); }
            set { _provider.SetSetting(SettingCode.Login, value); }
        }

        public String Password
        {
            // The extra true argument is passed on both get and set, so the two must stay paired
            // for a written value to read back.
            get { return _provider.GetSetting<String>(SettingCode.Password, null, true); }
            set { _provider.SetSetting(SettingCode.Password, value, true); }
        }

        public int MaxRequestCount
        {
            get
            {
                // For example, a stored "abc" fails TryParse, gets logged and yields 1000, the
                // same number as the default text.
                var maxRequestCountValue = _provider.GetSetting(SettingCode.MaxRequestCount, "1000");
                int maxRequestCount;
                if (int.TryParse(maxRequestCountValue, out maxRequestCount))
                    return maxRequestCount;

                _log.Error("Error get MaxRequestCount. MaxRequestCount value: " + maxRequestCountValue);
                return 1000;
            }
            // Written in invariant culture, with no range check, so zero or negative counts are
            // stored as given.
            set { _provider.SetSetting(SettingCode.MaxRequestCount, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public TimeSpan MaxRequestTime
        {
            // The stored value is hours: the default "240" reads as 10 days. A fractional hour
            // count is read in invariant culture, matching the setter.
            get { return TimeSpan.FromHours(double.Parse(_provider.GetSetting(SettingCode.MaxRequestTime, "240"), CultureInfo.InvariantCulture)); }
            // For example, 90 minutes is written as "1.5" and reads back as 1.5 hours.
            set { _provider.SetSetting(SettingCode.MaxRequestTime, value.TotalHours.ToString(CultureInfo.InvariantCulture)); }
        }

        public int MemoryCachePercent
        {
            get
            {
                // No range check is applied: a stored "150" returns 150, and a failed parse logs
                // and returns 10.
                var memoryCachePercentValue = _provider.GetSetting(SettingCode.MemoryCachePercent, "10");
                int memoryCachePercent;
                if (int.TryParse(memoryCachePercentValue, out memoryCachePercent))
                    return memoryCachePercent;

                _log.Error("Error get MemoryCachePercent. MemoryCachePercent value: " + memoryCachePercentValue);
                return 10;
            }
            set { _provider.SetSetting(SettingCode.MemoryCachePercent, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public TimeSpan MemoryCacheTime
        {
            // The text must be a whole number of minutes ("60" gives one hour). Unlike the integer
            // properties above, int.Parse throws FormatException here instead of falling back.
            get { return TimeSpan.FromMinutes(int.Parse(_provider.GetSetting(SettingCode.MemoryCacheTime, "60"))); }
            set { _provider.SetSetting(SettingCode.MemoryCacheTime, value.TotalMinutes.ToString(CultureInfo.InvariantCulture)); }
        }

        public TimeSpan MemoryCleanupInterval
        {
            // Same whole-minute parsing as MemoryCacheTime, throwing on non-integer text.
            get { return TimeSpan.FromMinutes(int.Parse(_provider.GetSetting(SettingCode.MemoryCleanupInterval, "60"))); }
            set { _provider.SetSetting(SettingCode.MemoryCleanupInterval, value.TotalMinutes.ToString(CultureInfo.InvariantCulture)); }
        }

        public String StartStopRequest
        {
            get { return _provider.GetSetting(SettingCode.StartStopRequest, ""); }
            set { _provider.SetSetting(SettingCode.StartStopRequest, value); }
        }

        public bool CacheLoader
        {
            // bool.Parse ignores case, so the setter's "True"/"False" and lowercase defaults both
            // parse. Any other text throws FormatException instead of falling back.
            get { return bool.Parse(_provider.GetSetting(SettingCode.CacheLoader, "true")); }
            set { _provider.SetSetting(SettingCode.CacheLoader, value.ToString()); }
        }

        public bool DatabaseLoader
        {
            get { return bool.Parse(_provider.GetSetting(SettingCode.DatabaseLoader, "true")); }
            // Same strict parsing as CacheLoader; an unreadable stored value throws from the
            // getter.
            set { _provider.SetSetting(SettingCode.DatabaseLoader, value.ToString()); }
        }

        public bool FileLoader
        {
            get { return bool.Parse(_provider.GetSetting(SettingCode.FileLoader, "false")); }
            set { _provider.SetSetting(SettingCode.FileLoader, value.ToString()); }
        }

        public bool IsStatisticEnabled
        {
            get { return bool.Parse(_provider.GetSetting(SettingCode.IsStatisticEnabled, "true")); }
            set { _provider.SetSetting(SettingCode.IsStatisticEnabled, value.ToString()); }
        }

        public bool LuaLogEnabled
        {
            get { return bool.Parse(_provider.GetSetting(SettingCode.LuaLogEnabled, "false")); }
            set { _provider.SetSetting(SettingCode.LuaLogEnabled, value.ToString()); }
        }

        public bool SaveInformerRequest
        {
            get { return bool.Parse(_provider.GetSetting(SettingCode.SaveInformerRequest, "false")); }
            set { _provider.SetSetting(SettingCode.SaveInformerRequest, value.ToString()); }
        }

        public bool ServiceLoader
        {
            get { return bool.Parse(_provider.GetSetting(SettingCode.ServiceLoader, "true")); }
            set { _provider.SetSetting(SettingCode.ServiceLoader, value.ToString()); }
        }

        public String ScreenAspect
        {
            get { return _provider.GetSetting(SettingCode.ScreenAspect, ""); }
            set { _provider.SetSetting(SettingCode.ScreenAspect, value); }
        }

        public String Proxy
        {
            get { return _provider.GetSetting(SettingCode.Proxy, ""); }
            set { _provider.SetSetting(SettingCode.Proxy, value); }
        }

        public bool GZipCompress
        {
            get { return bool.Parse(_provider.GetSetting(SettingCode.GZipCompress, "true")); }
            set { _provider.SetSetting(SettingCode.GZipCompress, value.ToString()); }
        }

        public String UserEmail
        {
            get { return _provider.GetSetting(SettingCode.UserEmail, ""); }
            set { _provider.SetSetting(SettingCode.UserEmail, value); }
        }

        public String ReportServer
        {
            // The literal host-and-port default applies only while nothing is stored; a stored
            // value is returned as is.
            get { return _provider.GetSetting(SettingCode.ReportServer, "203.0.113.10:10017"); }
            set { _provider.SetSetting(SettingCode.ReportServer, value); }
        }

        public bool UseProxy
        {
            get { return bool.Parse(_provider.GetSetting(SettingCode.UseProxy, "false")); }
            // Strict bool.Parse, as in CacheLoader.
            set { _provider.SetSetting(SettingCode.UseProxy, value.ToString()); }
        }

        public String ProxyLogin
        {
            get { return _provider.GetSetting(SettingCode.ProxyLogin, ""); }
            set { _provider.SetSetting(SettingCode.ProxyLogin, value); }
        }

        public String ProxyPassword
        {
            // Uses the same paired true flag as Password, but its default is an empty string
            // instead of null.
            get { return _provider.GetSetting(SettingCode.ProxyPassword, "", true); }
            set { _provider.SetSetting(SettingCode.ProxyPassword, value, true); }
        }

        public bool PinCode
        {
            get 
            {
                bool value = false;
                // Unlike the strict boolean properties, unreadable stored text yields false here
                // instead of an exception.
                bool.TryParse(_provider.GetSetting(SettingCode.PinCode, "false"), out value);
                return value;
            }
            set { _provider.SetSetting(SettingCode.PinCode, value.ToString()); }
        }

        public String AuthToken
        {
            get { return _provider.GetSetting(SettingCode.AuthToken, "", true); }
            // The get and set again pass the same true flag, which keeps them matched.
            set { _provider.SetSetting(SettingCode.AuthToken, value, true); }
        }

        public bool Remember
        {
            // Strict parse: stored text other than true/false in any case throws.
            get { return bool.Parse(_provider.GetSetting(SettingCode.Remember, "false")); }
            set { _provider.SetSetting(SettingCode.Remember, value.ToString()); }
        }

        public String PermissionLastUpdate
        {
            get { return _provider.GetSetting(SettingCode.PermissionLastUpdate, ""); }
            set { _provider.SetSetting(SettingCode.PermissionLastUpdate, value); }
        }

        public String LocalWidgetsPath
        {
            get { return _provider.GetSetting(SettingCode.LocalWidgetsPath, ""); }
            set { _provider.SetSetting(SettingCode.LocalWidgetsPath, value); }
        }

        public bool AutoRestarted
        {
            get
            {
                bool value = false;
                // The capitalised default matches what bool.ToString writes, and TryParse ignores
                // case anyway.
                bool.TryParse(_provider.GetSetting(SettingCode.AutoRestarted, "False"), out value);
                return value;
            }
            set { _provider.SetSetting(SettingCode.AutoRestarted, value.ToString()); }
        }
        public bool ShowStartMessage
        {
            get 
            {
                bool value = true;
                // TryParse sets its out argument to false on failure, so the initial true is
                // overwritten. Only stored text that parses as true returns true, and unreadable
                // text reads as false despite the "True" default.
                bool.TryParse(_provider.GetSetting(SettingCode.ShowStartMessage, "True"), out value);
                return value;
            }
            set { _provider.SetSetting(SettingCode.ShowStartMessage, value.ToString()); }
        }

        public string UpdaterFullRedirect
        {
            // Like ServerUrl, this needs the key in the defaults dictionary on every read.
            get { return _provider.GetSetting(SettingCode.UpdaterFullRedirect, (String)_defaults[SettingCode.UpdaterFullRedirect]); }
            set { _provider.SetSetting(SettingCode.UpdaterFullRedirect, value); }
        }
        
        public int LogServiceBufferSize
        {
            get
            {
                // Same fallback pattern as MaxRequestCount, with 20 as both the default text and
                // the value returned after a logged parse failure.
                var logServiceBufferSizeValue = _provider.GetSetting(SettingCode.LogServiceBufferSize, "20");
                int logServiceBufferSize;
                if (int.TryParse(logServiceBufferSizeValue, out logServiceBufferSize))
                    return logServiceBufferSize;

                _log.Error("Error get LogServiceBufferSize. LogServiceBufferSize value: " + logServiceBufferSizeValue);
                return 20;
            }
            // Written in invariant culture, with no check against zero or negative sizes.
            set { _provider.SetSetting(SettingCode.LogServiceBufferSize, value.ToString(CultureInfo.InvariantCulture)); }
        }

        public String LogServiceClientID
        {
            get { return _provider.GetSetting(SettingCode.LogServiceClientID, ""); }
            // Plain text with an empty default; no conversion either way.
            set { _provider.SetSetting(SettingCode.LogServiceClientID, value); }
        }

        public bool IsLogoutNeeded
        {
            // Strict bool.Parse, so corrupted stored text throws on read.
            get { return bool.Parse(_provider.GetSetting(SettingCode.IsLogoutNeeded, "false")); }
            set { _provider.SetSetting(SettingCode.IsLogoutNeeded, value.ToString()); }
        }
    }
}
