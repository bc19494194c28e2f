namespace PrideLor.Client.Network.Lantern
{
    /// <summary>
    /// Stops the lobby's quick match.
    /// </summary>
    public class GameMsg_C2S_CancelMatch : GameMsgBase
    {

        public GameMsg_C2S_CancelMatch() : base(GameMsgType.MSG_C2S_CancelMatch)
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
