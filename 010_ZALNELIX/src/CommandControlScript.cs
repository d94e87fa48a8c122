/*
 * On setup, raises the first Initialize event. On a "setSize" command, asks the updater to check
 * and waits for status UpdateNeeded, then raises the first SetSize event with the download size
 * formatted into the element's text.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Platform.Scripts;
using evvoLin.Platform.Entity;
using evvoLin.Platform.Updater;
using CommonServiceLocator;

public class CommandControlScript : ControlElementView<CommandControl>
{
	private IUpdater _updater;

	protected override void OnSetupView(CommandControl element)
	{
		if (Element.Initialize.Any())
		{
			Raise(Element.Initialize.First());
		}
	}

	public override void Command(Command command)
	{
		switch (command.Name)
		{
			case "setSize":
			{
				if (!Element.SetSize.Any()) break;
				// The handler is subscribed after Check and then called directly, so a status that
				// is already UpdateNeeded is handled at once.
				_updater = (IUpdater)ServiceLocator.Current.GetService(typeof(IUpdater));
				_updater.Check();
				_updater.StatusChanged += updaterStatusChanged;
				updaterStatusChanged(this, new System.EventArgs());
			}
				break;
		}
		base.Command(command);
	}

	private void updaterStatusChanged(object sender, System.EventArgs eventArgs)
	{
		if (_updater.Status != UpdaterStatusCode.UpdateNeeded) return;
		// Unsubscribing here means the size event is raised at most once for each subscription.
		_updater.StatusChanged -= updaterStatusChanged;
		string totalSize = string.Empty;
		if (_updater.DownloadInfo != null)
		{
			// Bytes are converted to megabytes; for example, 5242880 gives "5.0 MB".
			totalSize = string.Format("{0:N1} MB", _updater.DownloadInfo.Total/(1024.0*1024));
		}
		var e = Element.SetSize.First();
		string text = Element.Text;
		// Without download info, the element's plain Text is sent instead of Format.
		if (!string.IsNullOrEmpty(totalSize))
		{
			text = string.Format(Element.Format, totalSize);
		}
		e.Params = new List<Param> {new Param {Key = Element.ParamName, Value = text}};
		// The event is raised through SceneScript.Instance.Invoke instead of being called directly
		// from the updater callback.
		SceneScript.Instance.Invoke(() =>
		{
			Raise(e);
		});
	}
}
