/*
 * Reads a count-prefixed byte list of unlocked poses: count 3 followed by 2, 5, 7 gives [2, 5, 7],
 * and count 0 gives an empty array rather than null.
 */
namespace PrideLor.Client.Network.Pose
{
    public class UnLockPoseInfo
    {
        public byte[] m_UnlockedPoseArr;
        public UnLockPoseInfo()
        {
        }
        public void doDecode(NetReadBuffer DataIn)
        {
            ushort count = DataIn.GetUShort();
            m_UnlockedPoseArr = new byte[count];
            for (int i = 0; i < count; i++)
            {
                m_UnlockedPoseArr[i] = DataIn.GetByte();
            }
        }
    }
}
