namespace PrideLor.Client.Common
{
    /// <summary>
    /// Marker shown on an announcement entry; the byte comes straight from the announcement message.
    /// </summary>
    public enum ActivityStyle : byte
    {
        None = 0,
        Hot = 1,
        New = 2,
        Limited = 3,
    }
}
