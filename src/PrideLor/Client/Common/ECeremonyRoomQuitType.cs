namespace PrideLor.Client.Common
{
    /// <summary>
    /// Why the player left the ceremony room (a byte on the wire).
    /// </summary>
    public enum ECeremonyRoomQuitType : byte
    {
        Left = 0,
        KickedOutRoom = 1,
        DestroyRom = 2,
        ExpelledCeremony = 3,
        KickedOutDanceGroup = 4,
        SlfeQuitDanceGroup = 5
    }
}
