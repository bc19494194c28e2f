namespace PrideLor.Client.Common
{
    /// <summary>
    /// When a queued download starts: at once, or after the ones already running.
    /// </summary>
    public enum DownLoadOrderType : byte
    {
        Immediate = 0,
        AfterRunning,
    }
}
