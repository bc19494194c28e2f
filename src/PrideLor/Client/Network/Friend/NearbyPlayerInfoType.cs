namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// What a nearby-players request is for: 0 opens the world map (WorldUI_Control), GetList
    /// redraws the friend screen's nearby list (FriendUI_Ctrl).
    /// </summary>
    public enum NearbyPlayerInfoType : byte
    {
        Map = 0,
        GetList = 1
    }
}
