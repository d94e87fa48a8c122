/*
 * Contract for an updater that runs Check, then Download, then Install, and reports progress
 * through Status, StatusChanged and DownloadInfo.
 */
using System;
namespace evvoLin.Platform.Updater
{
	public interface IUpdater : IDisposable
	{
		string CurrentVersion { get; }
		string NewVersion { get; }
        ProductInfo NewProductInfo { get; }
		event EventHandler StatusChanged;	
		UpdaterStatusCode Status { get; }
        DownloadInfo DownloadInfo {get;}

		void Check ();
		void Download ();
		void Install ();
		void Cancel ();
		bool CanDownload { get; }
		bool CanInstall { get; }
	}
}
