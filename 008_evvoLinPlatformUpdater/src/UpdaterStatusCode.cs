namespace evvoLin.Platform.Updater
{
	/// <summary>
	/// Updater status code.
	/// </summary>
	public enum UpdaterStatusCode
	{
		/// <summary>
		/// Состояние неизвестно
		/// </summary>
		NotChecked,
		/// <summary>
		/// Проверка обновлений
		/// </summary>
		CheckingUpdate,
		/// <summary>
		/// Обновления проверены
		/// </summary>
		UpdateChecked,
		/// <summary>
		/// Загрузка обновлений
		/// </summary>
		DownloadingUpdate,
		/// <summary>
		/// Обновления загружены
		/// </summary>
		UpdateDownloaded,
		/// <summary>
		/// Установка обновлений
		/// </summary>
		InstallingUpdate,
		/// <summary>
		/// Обновления установлены
		/// </summary>
		UpdateInstalled,
		/// <summary>
		/// Откат обновлений
		/// </summary>
		RollbackUpdates,
		/// <summary>
		/// Операция отменена
		/// </summary>
		Cancelled,
		/// <summary>
		/// Ошибка обновления
		/// </summary>
		Error,
		// Names the front end (010) uses: new states, then the same states as above under 010's names
		UpdateNeeded,
		Obsolete,
		None = NotChecked,
		CheckingForUpdate = CheckingUpdate,
		UpdateAvailable = UpdateChecked,
		Downloading = DownloadingUpdate,
		ReadyToInstall = UpdateDownloaded,
		Installing = InstallingUpdate,
		Completed = UpdateInstalled
	}
}
