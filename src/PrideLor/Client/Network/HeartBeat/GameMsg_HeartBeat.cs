namespace PrideLor.Client.Network.HeartBeat
{
    /// <summary>
    /// The server asks whether the client is alive; no body.
    /// </summary>
    public class GameMsg_HeartBeatRequest : GameMsgBase
    {
        public GameMsg_HeartBeatRequest()
            : base(GameMsgType.MSG_ACCOUNT_HeartBeatRequest)
        {
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_HeartBeatRequest();
        }
    }

    /// <summary>
    /// The client's answer to a heartbeat request; no body.
    /// </summary>
    public class GameMsg_HeartBeatResponse : GameMsgBase
    {
        public GameMsg_HeartBeatResponse()
            : base(GameMsgType.MSG_ACCOUNT_HeartBeatResponse)
        {
        }
    }
}
