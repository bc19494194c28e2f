namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Invites a guest to the device the sender is on; only sent.
    /// </summary>
    public class AmusementActionParam_Invite : AmusementActionParam
    {
        public uint m_RoleID = 0;

        public override byte ActionType
        {
            get { return (byte)ACTION_TYPE.INVITE; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
        }

        public override void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_RoleID);
        }
    }
}
