namespace PrideLor.Client.Common
{
    /// <summary>
    /// The lantern guide steps in order; the server keeps the last finished one as a byte.
    /// </summary>
    public enum LanternGuideStep
    {
        None = 0,
        none = None,
        LobbyIntro,
        OtherPage,
        LobbyCreateRoom,
        MultiIntro,
        MultiFinish,
        MallIntro,
        MallExchange,
        SingleChoose,
        SingleFinish,
        Max,
        step8 = 8
    }
}
