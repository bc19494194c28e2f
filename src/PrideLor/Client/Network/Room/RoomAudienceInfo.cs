/*
 * Holds one room audience member decoded from the server: role id, name string, sex byte, VIP flag
 * and 16-bit VIP level, read in that order.
 */
namespace PrideLor.Client.Network.Room
{
	public class RoomAudienceInfo
	{
		public uint m_nRoleID;

		public string m_strRoleName = string.Empty;

		public byte m_bSex;

		public bool m_bIsVIP;

		public ushort m_nVIPLevel;

		public void doDecode(NetReadBuffer DataIn)
		{
			m_nRoleID = DataIn.GetUInt();
			m_strRoleName = DataIn.GetPerfixString();
			m_bSex = DataIn.GetByte();
			m_bIsVIP = DataIn.GetBool();
			m_nVIPLevel = DataIn.GetUShort();
		}

        /// <summary>
        /// Builds a RoomPlayerInfo carrying the role id, name, VIP flag and VIP level.
        /// </summary>
        public RoomPlayerInfo Clone()
        {
            return new RoomPlayerInfo()
            {
                m_nRoleID = m_nRoleID,
                m_strRoleName = m_strRoleName,
                m_bIsVIP = m_bIsVIP,
                m_nVIPLevel = m_nVIPLevel
            };
        }
	}
}
