/*
 * Decodes the notice that a friend sent stamina: role id, a name read by GetPerfixString, and the
 * amount, read in that order.
 */
namespace PrideLor.Client.Network.Lantern
{
    //notice
    public class GameMsg_S2C_GiveVitToFriendNotice : GameMsgBase
    {
        public GameMsg_S2C_GiveVitToFriendNotice()
            : base(GameMsgType.MSG_S2C_GiveVitToFriendNotice)
        { }
        
        // info
        public uint m_nRoleId;
        /// <summary>
        /// Starts as an empty string, so it is not null before decoding.
        /// </summary>
        public string m_RoleName = string.Empty;
        public uint m_nGetVitNum;

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // A null buffer leaves all fields at their defaults and returns false.
            if (DataIn != null)
            {

                m_nRoleId = DataIn.GetUInt();
                m_RoleName = DataIn.GetPerfixString();
                m_nGetVitNum = DataIn.GetUInt();
                return true;
            }
            return false;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GiveVitToFriendNotice();
        }
    }
}
