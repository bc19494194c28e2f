namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Sends the scene item index; the reply adds the role that took it and its relation to a
    /// partner already on the item (for the couple clips).
    /// </summary>
    public class AmusementActionParam_UseItem : AmusementActionParam
    {
        public uint m_RoleID = 0;
        public byte m_ItemIndex = 0;
        public byte m_PartnerType = 0;

        public override byte ActionType
        {
            get { return (byte)ACTION_TYPE.USE_ITEM; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_ItemIndex = DataIn.GetByte();
            m_PartnerType = DataIn.GetByte();
        }

        public override void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_ItemIndex);
        }
    }
}
