/*
 * Updates an installed application in place by comparing the app folder's hash manifest with the
 * one for the new version. Check asks the client for the latest version, fetches that version's
 * manifest into a version-named download folder and sums the sizes of new and updated files.
 * Download repeats that and then fetches each of those files into the same folder. Install backs
 * up affected app files into a Recovery subfolder, moves the downloaded files in, and passes Step
 * a rollback action that restores from Recovery. NewVersion, set by Check, names the download
 * folder, so Download and Install use the folder of the version Check found.
 */
using System;
using System.IO;
using System.Linq;
using evvoLin.Platform.Updater.Utils;
using evvoLin.Platform.Common;
using evvoLin.Platform.Common.LogProvider;
using evvoLin.Platform.Common.Exceptions;

namespace evvoLin.Platform.Updater.Updaters
{
	public class PartUpdater : BaseUpdater, IPartUpdater
	{
		/// <summary>
		/// Supplies the temp and app folders and the chmod target; DownloadPath and AppPath derive
		/// from it.
		/// </summary>
		private readonly UpdaterParams updaterParams;

		public PartUpdater (IUpdaterClient client, ProductInfo info, UpdaterParams updaterParams, ILog log, IUpdaterApplication application) : base(client, info, log, application)
		{
			this.updaterParams = updaterParams;
		}

		public override void Check ()
		{
			Step (() => { 
				try
				{
					SetStatus (UpdaterStatusCode.CheckingUpdate);
					var res = client.GetLastVersion (info);
					// NewVersion feeds DownloadPath and the ProductInfo used to fetch each file.
					NewVersion = res.CurrentVersion;
					NewProductInfo = res;
	
					// Сначала получаем хэш стримом, чтобы узнать полный размер
					Directory.CreateDirectory (DownloadPath);
					
					//Total needs to be a non-zero value
					DownloadInfo = new DownloadInfo {
						Downloaded = 0,
						Total = 100,
						File = String.Empty
					};
					
					// The manifest has no Hash and a zero Size, so its hash check is skipped, and
					// if it is already on disk it adds nothing to Downloaded.
					DownloadFile (new FileItem { Name = info.ProductCode + "_hash.xml" });
					var diff = GetDiff ();
					// Deleted entries need no download. The appended manifest entry has Size 0, so
					// files of 300 and 700 bytes give a total of 1000.
					var files = diff.Items.Where (c => c.Type == FileDiffType.New || c.Type == FileDiffType.Updated).Select (c => c.FileItem).ToList();
					long total = 0;
					foreach (var file in files)
						total += file.Size;
					log.Info ("Total sum: " + total);
					DownloadInfo = new DownloadInfo {
						Downloaded = 0,
						Total = total,
						File = string.Empty
					};
				}
				finally 
				{
					// Runs in finally, so the status reaches UpdateChecked whether or not the
					// steps above threw.
					SetStatus (UpdaterStatusCode.UpdateChecked);
				}
			});
		}

		void DownloadFile(FileItem file) 
		{
			//1. If file already exisits & MD5 ok - skip it
			var destination_filename = CombineWithin(DownloadPath, file.Name);
			if (backgroundWorker.CancellationPending)
				throw new UpdaterCancelException("Update cancelled");
			// An existing destination counts as downloaded without checking its hash; only its
			// Size is added to progress.
			if (!File.Exists(destination_filename))
			{
				//2. Open file from client
				var temp_filename = "tmp_" + Guid.NewGuid().ToString ();
				// The data goes to a random tmp_ name first, so a partial download never sits
				// under the destination name that the existence check treats as complete.
				var tempFilePath = Path.Combine(DownloadPath, temp_filename);
				try {
					using (var fs = File.OpenWrite(tempFilePath))
					{
						var productInfo = new ProductInfo { CurrentVersion = NewVersion, OS = info.OS, ProductCode = info.ProductCode };
						DownloadInfo.File = file.Name;
						using (var reader = client.DownloadFile(productInfo, file.Name))
						{
							// With 16 KB reads, a 40 KB file arrives as 16, 16 and 8 KB, raising
							// Downloaded and calling SetStatus three times.
							var buffer = new byte[16*1024];
							int stepSize;
							while ((stepSize = reader.Read(buffer, 0, buffer.Length)) > 0) {
								// Cancellation is checked before each chunk is written; the
								// exception goes through the catch below, which logs and rethrows
								// it.
								if (backgroundWorker.CancellationPending)
									throw new UpdaterCancelException("Update cancelled");
								fs.Write(buffer, 0, stepSize);
								DownloadInfo.Downloaded += stepSize;
								SetStatus (UpdaterStatusCode.DownloadingUpdate);
							}
						}
					}
					//3. Check hash sum
					if ((file.Hash != null) && !UpdaterUtils.CheckFileHash(tempFilePath, file))
						throw new BusinessException(string.Format("Wrong file hash: {0}", file.Name));
					//4. Copy to destination
					log.Info("Copy: " + Path.GetDirectoryName(destination_filename));
					// Names may contain subfolders, so the destination directory is created first.
					var dir = Directory.CreateDirectory(Path.GetDirectoryName(destination_filename));
					// Copy overwrites any file already at the destination.
					File.Copy(tempFilePath, Path.Combine(dir.FullName, Path.GetFileName(destination_filename)), true);
					// A temp file that can't be deleted is only logged; the download still counts
					// as done.
					try {
						File.Delete(tempFilePath);
					}
					catch (Exception ex) {
						log.Error ("tempFilePath:" + tempFilePath);
						log.Info (ex.ToString ());
					}
				} catch (Exception ex) {
					log.Error ("File:" + file.Name);
					log.Error ("tempFilePath:" + tempFilePath);
					log.Error("Destination:" + Path.Combine(Path.GetDirectoryName(destination_filename), Path.GetFileName(destination_filename)));
					log.Info (ex.ToString ());
					// Rethrown after logging; on this path the temp file is left in DownloadPath.
					throw;
				}
			}
			else
			{
				// Если файл уже есть - значит загружены, досылаем прогресс
				DownloadInfo.Downloaded += file.Size;
				SetStatus (UpdaterStatusCode.DownloadingUpdate);
			}
		}

		/// <summary>
		/// Определяет список файлов, которые нужно обновить
		/// </summary>
		/// <returns>The diff.</returns>
		FileDiffResult GetDiff() 
		{
			// If the app folder's manifest is missing or unreadable, the error is logged and the
			// empty list makes every remote file count as New.
			FileList local = new FileList();
			try 
			{
				local = UpdaterUtils.Load (new FileInfo (Path.Combine (AppPath, info.ProductCode + "_hash.xml")));
			} 
			catch (Exception ex)
			{
				log.Error(ex.ToString());
			}
			// DownloadPath - где хранятся загруженные файлы
			var remote = UpdaterUtils.Load(new FileInfo(Path.Combine(DownloadPath, info.ProductCode + "_hash.xml")));
			var diff = UpdaterUtils.Diff(local, remote);
			// The manifest itself joins the diff as Updated, at the end of the queue, so Install
			// moves it into AppPath after the files it lists.
			diff.Items.Enqueue(new FileDiffItem {
				FileItem = new FileItem { Name = info.ProductCode + "_hash.xml", Hash = null },
				Type = FileDiffType.Updated
			});
			// Normalizes backslashes to slashes in every name before use.
			foreach (var item in diff.Items)
				item.FileItem.Name = item.FileItem.Name.Replace("\\", "/");
			return diff;
		}

		public string DownloadPath
		{
			get
			{
				// ProductCode P, OS linux and NewVersion 2.0 give TempFolder/P_linux_2.0.
				return Path.Combine(updaterParams.TempFolder, string.Format("{0}_{1}_{2}", info.ProductCode, info.OS, NewVersion));
			}
		}

		public string RecoveryPath
		{
			get
			{
				// Recovery sits inside DownloadPath, so CleanDownloadFolder deletes the backups
				// too.
				return Path.Combine(DownloadPath, "Recovery");
			}
		}

		public string AppPath
		{
			get
			{
				return updaterParams.AppFolder;
			}
		}

		public override void Download ()
		{
			Step (() => { 
				// Создаем папки для загрузки

				// Сначала получаем хэш стримом, чтобы узнать полный размер
				Directory.CreateDirectory (DownloadPath);
				
				//Total needs to be a non-zero value
				DownloadInfo = new DownloadInfo {
					Downloaded = 0,
					Total = 100,
					File = String.Empty
				};
				
				DownloadFile (new FileItem { Name = info.ProductCode + "_hash.xml" });
				var diff = GetDiff ();
				var files = diff.Items.Where (c => c.Type == FileDiffType.New || c.Type == FileDiffType.Updated).Select (c => c.FileItem).ToList();
				long total = 0;
				foreach (var file in files)
					total += file.Size;
				log.Info ("Total sum: " + total);
				DownloadInfo = new DownloadInfo {
					Downloaded = 0,
					Total = total,
					File = string.Empty
				};
				
				SetStatus (UpdaterStatusCode.DownloadingUpdate);
				foreach (var file in files) {
					var tFile = file;
					// Each file gets its own Step; tFile gives each lambda its own file.
					Step (() => {
						DownloadFile(tFile);
					});
				}
				Step(() => {
					SetStatus (UpdaterStatusCode.UpdateDownloaded);
				});
			});
		}

		void Move(string source, string destination, string fileName)
		{
			// Both paths go through CombineWithin, so a name from a manifest can't resolve outside
			// either folder.
			var sourcePath = CombineWithin (source, fileName);
			var destination_filename = CombineWithin (destination, fileName);
			// A missing source is a silent no-op, so backing up a file the app folder doesn't have
			// passes quietly.
			if (!File.Exists (sourcePath))
				return;
			Directory.CreateDirectory(Path.GetDirectoryName(destination_filename));
			// File.Move throws if the destination exists, so any old file there is deleted first.
			if (File.Exists(destination_filename))
				File.Delete (destination_filename);
			File.Move (sourcePath, destination_filename);
		}

		void Remove(string fileName)
		{
			var filePath = CombineWithin (AppPath, fileName);
			if (!File.Exists (filePath))
				return;
			if (File.Exists(filePath))
				File.Delete (filePath);
		}

		/// <summary>
		/// Resolves a name under a base folder and throws unless the result stays inside it: base
		/// /app with lib/a.so gives /app/lib/a.so, while ../etc/x resolves to /etc/x and is
		/// rejected.
		/// </summary>
		private static string CombineWithin(string baseFolder, string fileName)
		{
			var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseFolder) ? "." : baseFolder);
			var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
			// The trailing separator stops /app2/x from passing for base /app; an empty name
			// resolves to the base itself and is also rejected.
			var prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
			if (!fullPath.StartsWith(prefix, StringComparison.Ordinal))
				throw new BusinessException(string.Format("Invalid file name: {0}", fileName));
			return fullPath;
		}

		void CleanDownloadFolder()
		{
			Step (() => {
				try {
					// Recursive delete; any failure is only logged.
					Directory.Delete (DownloadPath, true);
				} catch (Exception ex) {
					log.Info (ex.ToString ());
				}
			});
		}

		public override void Install ()
		{
			Step (() => {
				//Перемещаем часть файлов (статика)
				var diff = GetDiff();
				SetStatus (UpdaterStatusCode.InstallingUpdate);
				Directory.CreateDirectory(RecoveryPath);
				// Entries are handled in queue order: new and updated files first, deleted files
				// next, the manifest last.
				while (diff.Items.Any()) {
					var item = diff.Items.Dequeue();
					log.Info(string.Format("Install file {0}", item.FileItem.Name));
					switch(item.Type) {
					case FileDiffType.New:
						// The old copy is backed up before the new one replaces it.
						Move(AppPath, RecoveryPath, item.FileItem.Name);
						Move(DownloadPath, AppPath, item.FileItem.Name);
						break;
					case FileDiffType.Deleted:
						// A deleted file is first moved into Recovery so that rollback can bring
						// it back.
						Move(AppPath, RecoveryPath, item.FileItem.Name);
						Remove(item.FileItem.Name);
						break;
					case FileDiffType.Updated:
						Move(AppPath, RecoveryPath, item.FileItem.Name);
						Move(DownloadPath, AppPath, item.FileItem.Name);
						break;
					}
				}
				// Runs after all files are in place, so the executable is marked runnable even if
				// the update replaced it.
				TryChangeExecutablePermissions();
				// Очистить DownloadPath
				CleanDownloadFolder();
				SetStatus (UpdaterStatusCode.UpdateInstalled);
			}, () => {
				// Rollback recomputes the diff: new files are removed and all others are moved
				// back from Recovery. Each item's error is logged so that the remaining items are
				// still restored.
				var diff = GetDiff();
				foreach(var item in diff.Items)
				{
					try {
						if (item.Type == FileDiffType.New)
							Remove (item.FileItem.Name);
						else {
							log.Info(string.Format("Recover file {0}", item.FileItem.Name));
							Move(RecoveryPath, AppPath, item.FileItem.Name);
						}
					}
					catch (Exception ex) {
						log.Info(string.Format("Can not recover file cause: {0}", ex.ToString()));
					}
				}
				CleanDownloadFolder();
			});
		}

		private void TryChangeExecutablePermissions() {
			var success = true;
			try
			{
				var chmod = new System.Diagnostics.Process
				{
					StartInfo = { FileName = "chmod", Arguments = string.Format("+x \"{0}\"", updaterParams.Executable), UseShellExecute = false }
				};
				chmod.Start();
				// WaitForExit returns false if chmod is still running after 2000 ms.
				success = chmod.WaitForExit(2000);
			}
			catch (Exception ex)
			{
				// If chmod can't be started, the error is logged and installation goes on.
				log.Error(ex.ToString());
			}

			if (!success)
			{
				log.Error("Chmod did not exit after 1 second");
			}
		}

		public UpdaterParams GetParams()
		{
			return updaterParams;
		}
	}
}
