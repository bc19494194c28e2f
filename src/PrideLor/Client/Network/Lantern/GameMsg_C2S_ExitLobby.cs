namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// The player leaves the lobby.
    /// </summary>
    public class GameMsg_C2S_ExitLobby : GameMsgBase
    {

        public GameMsg_C2S_ExitLobby() : base(GameMsgType.MSG_C2S_ExitLobby)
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
