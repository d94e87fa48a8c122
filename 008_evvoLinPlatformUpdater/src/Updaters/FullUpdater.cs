/*
 * Updaters that replace the whole app instead of downloading files. Check fetches the latest
 * version in a queued step. Install asks for that version's product URL, opens it through a
 * redirect template and exits the app. The Android variant maps Download to Install; the iOS
 * variant keeps the throwing Download and reports only installing.
 */
using evvoLin.Platform.Common.Exceptions;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Mobile.BL;

namespace evvoLin.Platform.Updater.Updaters
{
    public class FullUpdater : BaseUpdater
    {
        private readonly IUrlEncoder _urlEncoder;
        private readonly ISettings _settings;

        public FullUpdater(ISettings settings, IUpdaterClient client, ProductInfo info, IUrlEncoder urlEncoder, ILog log, IUpdaterApplication application)
            : base(client, info, log, application)
        {
            _settings = settings;
            _urlEncoder = urlEncoder;
        }

        #region Overrides of BaseUpdater

        public override void Check()
        {
            Step(() =>
                     {
                         try
                         {
                             SetStatus(UpdaterStatusCode.CheckingUpdate);
                             NewProductInfo = null;
                             var productInfo = client.GetLastVersion(info);
                             NewVersion = productInfo.CurrentVersion;
                             NewProductInfo = productInfo;
                         }
                         finally
                         {
                             // Runs even when the fetch throws, so a failed check reports
                             // UpdateChecked, then RollbackUpdates and Error from the base worker.
                             SetStatus(UpdaterStatusCode.UpdateChecked);
                         }
                     });
        }

        public override void Download()
        {

            // Thrown straight to the caller rather than from a queued step, so no status changes
            // and no rollback run.
            throw new TechnicalException("Unable to download.");
        }

        public override void Install()
        {
            Step(() =>
                     {
                         SetStatus(UpdaterStatusCode.InstallingUpdate);
                         // NewVersion comes from Check. If Check has not run, it is null and the
                         // currentVersion parameter is left out of the query.
                         var productInfo = new ProductInfo()
                         {
                             CurrentVersion = NewVersion, 
                             OS = info.OS, 
                             ProductCode = info.ProductCode
                         };
                         var productUrl = client.GetProductUrl(productInfo);
                         log.Info(string.Format("Download new version URL: {0}",productUrl.Url));
                         // UpdaterFullRedirect is a format string: {0} receives the tenant and {1}
                         // the encoded download URL.
                         _application.OpenURL(string.Format(_settings.UpdaterFullRedirect, _settings.Tenant, _urlEncoder.Encode(productUrl.Url)));

                         _application.Exit();
                     });
        }

        #endregion
    }

    public class AndroidUpdater : FullUpdater
    {
        public AndroidUpdater(ISettings settings, IUpdaterClient client, ProductInfo info, IUrlEncoder urlEncoder, ILog log, IUpdaterApplication application)
            : base(settings, client, info, urlEncoder, log, application)
        {
        }

        public override void Download()
        {
            // Downloading here runs the whole Install step, which opens the URL and exits the app.
            Install();
        }

        public override bool CanDownload
        {
            get { return true; }
        }

        public override bool CanInstall
        {
            get { return false; }
        }
    }

    public class iOSUpdater : FullUpdater
    {
        public iOSUpdater(ISettings settings, IUpdaterClient client, ProductInfo info, IUrlEncoder urlEncoder, ILog log, IUpdaterApplication application)
            : base(settings, client, info, urlEncoder, log, application)
        {
        }

        public override bool CanDownload
        {
            get { return false; }
        }

        public override bool CanInstall
        {
            get { return true; }
        }
    }
}
