namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The answer to a device invitation: accept flag, the inviter, and the item. Read back in
    /// the same order.
    /// </summary>
    public class AmusementActionParam_Response : AmusementActionParam
    {
        public bool m_Accept = false;
        public uint m_RoleID = 0;
        public byte m_ItemIndex = 0;

        public override byte ActionType
        {
            get { return (byte)ACTION_TYPE.RESPONSE; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_Accept = DataIn.GetBool();
            m_RoleID = DataIn.GetUInt();
            m_ItemIndex = DataIn.GetByte();
        }

        public override void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_Accept);
            DataOut.PutUInt(m_RoleID);
            DataOut.PutByte(m_ItemIndex);
        }
    }
}
