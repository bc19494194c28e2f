namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The player opens the lobby.
    /// </summary>
    public class GameMsg_C2S_EnterLobby : GameMsgBase
    {

        public GameMsg_C2S_EnterLobby() : base(GameMsgType.MSG_C2S_EnterLobby)
        {
        }

        /// <summary>
        /// Wire order: nothing.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }
    }
}
