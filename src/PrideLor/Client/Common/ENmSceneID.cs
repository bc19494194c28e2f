namespace PrideLor.Client.Common
{
    /// <summary>
    /// Scene a player is in, as sent in ushort scene ids.
    /// </summary>
    public enum ENmSceneID : ushort
    {
        E_NMSCENEID_NONE = 0,
        E_NMSCENEID_HALLBACK = 1,
        E_NMSCENEID_ROOM = 2,
        E_NMSCENEID_AMUSEMENT = 3,
        E_NMSCENEID_WEDDING = 4,
    }
}
