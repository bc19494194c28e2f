namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The request has no body (the server knows the item); the reply names the role and the item
    /// it left.
    /// </summary>
    public class AmusementActionParam_StopUseItem : AmusementActionParam
    {
        public uint m_RoleID = 0;
        public byte m_ItemIndex = 0;

        public override byte ActionType
        {
            get { return (byte)ACTION_TYPE.STOP_USE_ITEM; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_ItemIndex = DataIn.GetByte();
        }

        public override void DoEncode(NetWriteBuffer DataOut)
        {
        }
    }
}
