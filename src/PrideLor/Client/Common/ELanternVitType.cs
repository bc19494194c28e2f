namespace PrideLor.Client.Common
{
    /// <summary>
    /// Which lantern vitality list a friend item shows: none, to send or to accept.
    /// </summary>
    public enum ELanternVitType : byte
    {
        LANTERN_VIT_NONE = 0,
        LANTERN_VIT_SEND = 1,
        LANTERN_VIT_ACCEPT = 2
    }
}
