/*
 * Holds end-of-run data: star counts, zone and stage bytes, experience, a story flag and two
 * reward lists that start empty. It has no decode method of its own.
 */
using System.Collections.Generic;
namespace PrideLor.Client.Network.Lantern
{
    public class LanternEndDataInfo
    {
        public byte m_StarCount;
        public byte m_NewActivedZone;
        public byte m_NewActivedStage;
        public ushort m_TotalStarCount;
        public uint m_Exp;
        public bool m_HasStroy;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public List<LanternPieceRewardInfo> m_PieceRewardList = new List<LanternPieceRewardInfo>();

        public LanternEndDataInfo() { }

    }
}
