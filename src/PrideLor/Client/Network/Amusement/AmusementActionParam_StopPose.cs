namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// The request has no body; the reply names the role that stopped posing.
    /// </summary>
    public class AmusementActionParam_StopPose : AmusementActionParam
    {
        public uint m_RoleID = 0;

        public override byte ActionType
        {
            get { return (byte)ACTION_TYPE.STOP_POSE; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
        }

        public override void DoEncode(NetWriteBuffer DataOut)
        {
        }
    }
}
