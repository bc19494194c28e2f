namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The friend being followed is in a room with a password; carries that friend's role id so
    /// the password can be sent with the follow.
    /// </summary>
    public class GameMsg_S2C_FriendFollowRequirePwd : GameMsgBase
    {
        public uint m_nFollowRoleId;

        public GameMsg_S2C_FriendFollowRequirePwd()
            : base(GameMsgType.MSG_S2C_FriendFollowRequirePwd)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFollowRoleId = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FriendFollowRequirePwd();
        }
    }
}
