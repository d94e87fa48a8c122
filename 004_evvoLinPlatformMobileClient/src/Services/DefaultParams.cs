namespace evvoLin.Platform.Entity
{
    using System.Collections.Generic;

    using evvoLin.Platform.Mobile.BL.Settings;

    using TinyIoC;

    /// <summary>
    /// The values the app starts with before any is stored or set in the inspector. Register puts
    /// the defaults that Settings falls back on into the container. ServerUrl points at this
    /// machine (the stand-in server's default address) and must end with "/".
    /// UpdaterFullRedirect is the page the phone updaters open: {0} the tenant, {1} the encoded
    /// download URL.
    /// </summary>
    public static class DefaultParams
    {
        public static string Version = "1.0.0";

        public static string Proxy = string.Empty;

        public static string Tenant = string.Empty;

        public static string StartInformer = "main";

        public static string ServerUrl = "http://127.0.0.1:8765/";

        public static bool GZipCompress = true;

        public static string UpdaterFullRedirect = ServerUrl + "download/redirect?tenant={0}&url={1}";

        public static void Register(TinyIoCContainer container)
        {
            container.Register<IDictionary<SettingCode, object>>(new Dictionary<SettingCode, object>
            {
                { SettingCode.ServerUrl, ServerUrl },
                { SettingCode.StartInformer, StartInformer },
                { SettingCode.UpdaterFullRedirect, UpdaterFullRedirect }
            });
        }
    }
}
