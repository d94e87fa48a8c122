/*
 * Plain data holder: a file name with downloaded and total counts.
 */
namespace evvoLin.Platform.Updater
{
    public class DownloadInfo
    {
        public string File { get; set; }
        public long Downloaded { get; set; }
        public long Total { get; set; }
    }
}
