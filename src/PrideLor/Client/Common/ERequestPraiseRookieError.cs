namespace PrideLor.Client.Common
{
    /// <summary>
    /// Result of praising a ceremony rookie. Only success is named: failure codes are shown through
    /// the tip "Ceremony_PraiseRookieRes_" followed by their number.
    /// </summary>
    public enum ERequestPraiseRookieError : byte
    {
        Success = 0,
    }
}
