namespace PrideLor.Client.Common
{
    /// <summary>
    /// Where an invitation is sent from.
    /// </summary>
    public enum InviteeType : byte
    {
        Room = 1,
        Studio = 2,
    }
}
