/*
 * Pairs an action with the action that undoes it.
 */
using System;

namespace evvoLin.Platform.Updater.Updaters
{
	public class UpdaterStep
	{
		public Action RunAction { get; set; }

		public Action RollbackAction { get; set; }
	}
}
