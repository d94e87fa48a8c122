/*
 * Holds the three paths a PartUpdater works with: the download temp folder, the app folder and the
 * executable. They are set only by the constructor.
 */
namespace evvoLin.Platform.Updater.Updaters
{
	public class UpdaterParams
	{
		public UpdaterParams(string tempFolder, string appFolder, string executable)
		{
			AppFolder = appFolder;
			TempFolder = tempFolder;
			Executable = executable;
		}

		public string TempFolder { get; private set; }

		public string AppFolder { get; private set; }

		public string Executable { get; private set; }
	}
}
