/*
 * Decodes the new friend's role id and then the name read with GetPerfixString. CreateMsg returns
 * a new instance with id 0 and an empty name.
 */
namespace PrideLor.Client.Network.Friend
{
    /// <summary>
    /// The heart-beat partner of the main player became a friend.
    /// </summary>
    public class GameMsg_S2C_HeartBeatMakeFriend : GameMsgBase
    {
        public uint m_nRoleID = 0;
        public string m_strRoleName = string.Empty;

        public GameMsg_S2C_HeartBeatMakeFriend() : base(GameMsgType.MSG_S2C_HeartBeatMakeFriend)
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A body cut short is caught by Decode's read-error check, because this method always
            // returns true.
            m_nRoleID = DataIn.GetUInt();
            m_strRoleName = DataIn.GetPerfixString();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_HeartBeatMakeFriend();
        }
    }
}
