using System.Collections.Generic;

namespace PrideLor.Client.Network.Medal
{
    /// <summary>
    /// One medal goal: its ID, the medal it gives, its kind (MedalConditionType), progress, target, whether claimed, and the item or effect IDs it names.
    /// </summary>
    public class MedalConditionInfo
    {
        public int m_nConditionID;
        public int m_nRewardMedalID;
        public byte m_nConditionType;
        public int m_nCurProgress;
        public int m_nTotalProtgress;
        public bool m_isHaveGot;
        public List<uint> m_listItemID = new List<uint>();

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nConditionID = DataIn.GetInt();
            m_nRewardMedalID = DataIn.GetInt();
            m_nConditionType = DataIn.GetByte();
            m_nCurProgress = DataIn.GetInt();
            m_nTotalProtgress = DataIn.GetInt();
            m_isHaveGot = DataIn.GetBool();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                m_listItemID.Add(DataIn.GetUInt());
            }
        }
    }
}
