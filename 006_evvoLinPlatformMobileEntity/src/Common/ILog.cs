namespace evvoLin.Platform.Common.LogProvider
{
    /// <summary>
    /// Writes a line to the host's log at one of three levels. 010's SceneScript implements it with
    /// Unity's Debug.Log, Debug.LogWarning and Debug.LogError.
    /// </summary>
    public interface ILog
    {
        void Info(string message);

        void Warning(string message);

        void Error(string message);
    }
}
