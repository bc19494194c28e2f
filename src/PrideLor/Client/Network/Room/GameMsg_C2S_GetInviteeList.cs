namespace PrideLor.Client.Network.Room
{
    /// <summary>
    /// Asks for players the room may invite.
    /// </summary>
    public class GameMsg_C2S_GetInviteeList : GameMsgBase
    {

        public GameMsg_C2S_GetInviteeList() : base(GameMsgType.MSG_C2S_GetInviteeList)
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
