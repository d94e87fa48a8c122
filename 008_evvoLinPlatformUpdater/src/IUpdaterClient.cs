/*
 * Source of updates: finds the latest version, streams a named file of that version, and gives a
 * product URL.
 */
using System;
using System.IO;
using evvoLin.Platform.Common;

namespace evvoLin.Platform.Updater
{
	public interface IUpdaterClient : IDisposable
	{
		ProductInfo GetLastVersion (ProductInfo info);

		Stream DownloadFile (ProductInfo info, string fileName);

        ProductUrl GetProductUrl (ProductInfo info);
	}
}
