/*
 * Callbacks into the host that let an updater quit the application or open a URL.
 */
namespace evvoLin.Platform.Updater
{
	public interface IUpdaterApplication
	{
		void Exit ();

		void OpenURL (string url);
	}
}
