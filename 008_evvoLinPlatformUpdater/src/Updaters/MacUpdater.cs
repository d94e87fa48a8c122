using System;
using System.IO;
using evvoLin.Platform.Common;
using evvoLin.Platform.Common.LogProvider;

namespace evvoLin.Platform.Updater.Updaters
{
	public class MacUpdater : PartUpdater
	{
		public static UpdaterParams GetParams ()
		{
			var exePath = Path.GetFullPath(Environment.GetCommandLineArgs()[0]);

			string appFolder = exePath;
			if (appFolder.EndsWith(".exe"))
			{
				appFolder = appFolder.Replace(".exe", ".app");
			}
			// The updater should be in a directory ending with ".app" -
			// this directory should also ultimately be updated by the updater
			if (exePath.LastIndexOf(".app", StringComparison.Ordinal) > 0)
			{
				appFolder = exePath.Substring(0, exePath.LastIndexOf(".app", StringComparison.Ordinal) + ".app".Length);
			}
			string tmpPath = Path.Combine (appFolder, "tmp");
			return new UpdaterParams (tmpPath, appFolder, exePath);
		}

		public MacUpdater (IUpdaterClient client, ProductInfo info, ILog log, IUpdaterApplication application) : base(client, info, MacUpdater.GetParams (), log, application)
		{
		}
	}
}
