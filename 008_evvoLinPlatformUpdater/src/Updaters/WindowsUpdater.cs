/*
 * Windows updater: a PartUpdater whose paths come from where the running executable sits, with a
 * tmp subfolder for downloads.
 */
using System;
using System.IO;
using evvoLin.Platform.Common;
using evvoLin.Platform.Common.LogProvider;

namespace evvoLin.Platform.Updater.Updaters
{
	public class WindowsUpdater : PartUpdater
	{
		public static UpdaterParams GetParams ()
		{
			var exePath = Path.GetFullPath(Environment.GetCommandLineArgs()[0]);
			// The app folder is everything before the executable path's last separator:
			// C:\App\run.exe gives C:\App and temp folder C:\App\tmp.
			var appFolder = exePath.Substring(0, exePath.LastIndexOf(Path.DirectorySeparatorChar));
			var tmpPath = Path.Combine (appFolder, "tmp");
			return new UpdaterParams (tmpPath, appFolder, exePath);
		}

		public WindowsUpdater (IUpdaterClient client, ProductInfo info, ILog log, IUpdaterApplication application) : base(client, info, WindowsUpdater.GetParams (), log, application)
		{
		}
	}
}
