/*
 * Extends the updater contract so callers can read the paths an updater works with.
 */
using System;
using evvoLin.Platform.Updater.Updaters;

namespace evvoLin.Platform.Updater
{
	public interface IPartUpdater : IUpdater, IDisposable
	{
        UpdaterParams GetParams();
	}
}
