/*
 * Decodes one fairy-land level from a server buffer: fixed fields first, then a join reward, then
 * a counted list of reward items shown for the level.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Network.DanceGroup
{
    public class FairyLevelInfo
    {
        public Int32 m_nLevelId;
        public byte m_nMode;
        public Int16 m_nMusicId;
        public byte m_nDifficulty;
        public RewardItemAndMoney m_JoinReward;
        public List<RewardItemElem> m_ShowRewardList;

        public void doDecode(NetReadBuffer DataIn)
        {
            m_nLevelId = DataIn.GetInt();
            m_nMode = DataIn.GetByte();
            m_nMusicId = DataIn.GetShort();
            m_nDifficulty = DataIn.GetByte();

            m_JoinReward = new RewardItemAndMoney();
            // The reward decoder reads its bytes from the same buffer, so it must run before the
            // item count below is read.
            m_JoinReward.doDecode_NoneVIP(DataIn);

            UInt16 nItemCount = DataIn.GetUShort();
            m_ShowRewardList = new List<RewardItemElem>();

            for (int i = 0; i < nItemCount; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                item.doDecode(DataIn);
                m_ShowRewardList.Add(item);
            }
        }
    }
}
