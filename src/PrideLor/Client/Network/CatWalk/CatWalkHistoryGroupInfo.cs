using UnityEngine;

namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// T台舞团历史记录
    /// </summary>
    public class CatWalkHistoryGroupInfo
    {
        /// <summary>
        /// 舞团ID
        /// </summary>
        public uint m_nDanceGroupID;

        /// <summary>
        /// 舞团名
        /// </summary>
        public string m_strGroupName;

        /// <summary>
        /// 团长ID
        /// </summary>
        public uint m_nLeaderID;

        /// <summary>
        /// 团长名
        /// </summary>
        public string m_strLeaderName;

        /// <summary>
        /// 性别，true=男
        /// </summary>
        public bool m_isBoy;

        /// <summary>
        /// 徽章
        /// </summary>
        public ushort m_nBadge;

        /// <summary>
        /// 积分
        /// </summary>
        public uint m_nScore;

        /// <summary>
        /// One team's side of a past match, read field by field in wire order.
        /// </summary>
        public CatWalkHistoryGroupInfo() { }

        /// <summary>
        /// The order is group ID, name, leader ID, leader name, gender byte, badge and then score.
        /// Both names are length-prefixed strings.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nDanceGroupID = DataIn.GetUInt();
            m_strGroupName = DataIn.GetPerfixString();
            m_nLeaderID = DataIn.GetUInt();
            m_strLeaderName = DataIn.GetPerfixString();
            // Only the byte value 1 means male.
            m_isBoy = DataIn.GetByte() == 1;
            m_nBadge = DataIn.GetUShort();
            m_nScore = DataIn.GetUInt();
        }
    }
}
