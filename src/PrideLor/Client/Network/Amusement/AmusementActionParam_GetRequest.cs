/*
 * Holds the body of a received device invitation (GET_REQUEST). DoDecode reads the fields in a
 * fixed order: inviter id, name, sex, VIP flag and level, item index, then the notice tip key.
 * DoEncode writes nothing, so this body is only read.
 */
namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// A device invitation received: who invites, to which item, and the notice tip key.
    /// </summary>
    public class AmusementActionParam_GetRequest : AmusementActionParam
    {
        public uint m_RoleID = 0;
        public string m_RoleName = string.Empty;
        public byte m_RoleSex = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public byte m_ItemIndex = 0;
        public string m_Notice = string.Empty;

        public override byte ActionType
        {
            get { return (byte)ACTION_TYPE.GET_REQUEST; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_RoleSex = DataIn.GetByte();
            m_bIsVIP = DataIn.GetBool();
            m_nVIPLevel = DataIn.GetUShort();
            m_ItemIndex = DataIn.GetByte();
            m_Notice = DataIn.GetPerfixString();
        }

        /// <summary>
        /// Writes no bytes, so the encoded body of this type is empty.
        /// </summary>
        public override void DoEncode(NetWriteBuffer DataOut)
        {
        }
    }
}
