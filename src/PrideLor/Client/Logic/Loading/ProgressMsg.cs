namespace PrideLor.Client.Logic.Loading
{
    /// <summary>
    /// Room loading progress values reported through LoadingMgr.RequestProgressMsg.
    /// </summary>
    public static class ProgressMsg
    {
        public const byte PrepareScene = 10;
    }
}
