namespace PrideLor.Client.Common
{
    /// <summary>
    /// Where the player goes on leaving the ceremony room: the city world or the lantern world.
    /// </summary>
    public enum ECeremonyRoomQuitTo : byte
    {
        Default = 0,
        ECT_CITY = Default,
        QuitTo_LanternWorld = 1
    }
}
