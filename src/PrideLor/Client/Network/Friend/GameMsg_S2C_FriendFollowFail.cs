namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// Following a friend was refused; the error code, as text, is the tip key shown.
    /// </summary>
    public class GameMsg_S2C_FriendFollowFail : GameMsgBase
    {
        public byte m_nError;

        public GameMsg_S2C_FriendFollowFail()
            : base(GameMsgType.MSG_S2C_FriendFollowFail)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FriendFollowFail();
        }
    }
}
