namespace PrideLor.Client.Network.Amusement
{
    /// <summary>
    /// Sends the pose id; the reply says which role holds which pose.
    /// </summary>
    public class AmusementActionParam_Pose : AmusementActionParam
    {
        public uint m_RoleID = 0;
        public int m_PoseAniID = 0;

        public override byte ActionType
        {
            get { return (byte)ACTION_TYPE.POSE; }
        }

        public override void DoDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();
            m_PoseAniID = DataIn.GetInt();
        }

        public override void DoEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_PoseAniID);
        }
    }
}
