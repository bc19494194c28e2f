namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Result byte of the lantern shop exchange; 0 is success and any other value is a failure
    /// reason shown through its "Lantern_ExchangeError_" tip.
    /// </summary>
    public enum ErrorType : byte
    {
        Success = 0,
    }
}
