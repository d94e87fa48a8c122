/*
 * Typed view of the app's persisted configuration; Settings implements it by reading and writing
 * each property through ISettingProvider on every access, with no value held in the object itself.
 */
using System;

namespace evvoLin.Platform.Mobile.BL
{
    public interface ISettings
    {
        String ServerUrl { get; set; }
        String Tenant { get; set; }
        String StartInformer { get; set; }
        String Version { get; set; }
        String Login { get; set; }
        /// <summary>
        /// Settings keeps Password, ProxyPassword and AuthToken encrypted at rest when a device key
        /// exists.
        /// </summary>
        String Password { get; set; }
        int MaxRequestCount { get; set; }
        /// <summary>
        /// Settings reads MaxRequestTime as whole hours, and MemoryCacheTime and
        /// MemoryCleanupInterval as whole minutes.
        /// </summary>
        TimeSpan MaxRequestTime { get; set; }
        int MemoryCachePercent { get; set; }
        TimeSpan MemoryCacheTime { get; set; }
        TimeSpan MemoryCleanupInterval { get; set; }
        String StartStopRequest { get; set; }
        bool CacheLoader { get; set; }
        bool DatabaseLoader { get; set; }
        bool FileLoader { get; set; }
        bool ServiceLoader { get; set; }
        String ScreenAspect { get; set; }
        bool UseProxy { get; set; }
        String Proxy { get; set; }
        String ProxyLogin { get; set; }
        String ProxyPassword { get; set; }
        bool GZipCompress { get; set; }
        String UserEmail { get; set; }
        /// <summary>
        /// host:port of the report server that the trend reports are sent to over TCP.
        /// </summary>
        String ReportServer { get; set; }
        bool PinCode { get; set; }
        String AuthToken { get; set; }
        bool Remember { get; set; }
        String PermissionLastUpdate { get; set; }
        String LocalWidgetsPath { get; set; }
        bool AutoRestarted { get; set; }
        bool ShowStartMessage { get; set; }
        bool IsLogoutNeeded { get; set;  }

        bool IsStatisticEnabled { get; set; }
        bool LuaLogEnabled { get; set; }
        bool SaveInformerRequest { get; set; }

        string UpdaterFullRedirect { get; set; }
        
        /// <summary>
        /// Settings falls back to 20 when the stored value is missing or not an integer.
        /// </summary>
        int LogServiceBufferSize { get; set; }
        string LogServiceClientID { get; set; }
    }
}
