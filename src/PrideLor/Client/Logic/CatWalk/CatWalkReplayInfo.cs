/*
 * Holds one cat-walk replay: the result, the two groups' IDs and member lists, per-role player
 * info and, for each key, the list of recorded rounds. InitCatWalkReplayInfo stores the given
 * collections by reference without copying them, and the two queries read from those collections.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.CatWalk;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkReplayInfo
    {
        public bool m_isWin;
        public uint m_nWinGroup;
        public uint m_nGroupAID;
        public List<uint> m_listTeamA;
        public uint m_nGroupBID;
        public List<uint> m_listTeamB;
        public Dictionary<uint, CatWalkBattlePlayerInfo> m_dicCurrentRoundCloth;
        public Dictionary<uint, List<TShowRecordRound>> m_dicRounds;

        public void InitCatWalkReplayInfo(bool isWin, uint nWinGroup, uint nGroupAID, List<uint> listTeamA, uint nGroupBID, List<uint> listTeamB, Dictionary<uint, CatWalkBattlePlayerInfo> dicCurrentRoundCloth, Dictionary<uint, List<TShowRecordRound>> dicRounds)
        {
            m_isWin = isWin;
            m_nWinGroup = nWinGroup;
            m_nGroupAID = nGroupAID;
            m_listTeamA = listTeamA;
            m_nGroupBID = nGroupBID;
            m_listTeamB = listTeamB;
            m_dicCurrentRoundCloth = dicCurrentRoundCloth;
            m_dicRounds = dicRounds;
        }

        /// <summary>
        /// 获取对应的角色面板信息
        /// </summary>
        /// <param name="nRoleID"></param>
        public CatWalkBattlePlayerInfo GetPlayerInfo(uint nRoleID)
        {
            // m_dicCurrentRoundCloth must have been set by InitCatWalkReplayInfo; a role not in it
            // returns null.
            if (m_dicCurrentRoundCloth.ContainsKey(nRoleID))
            {
                return m_dicCurrentRoundCloth[nRoleID];
            }
            return null;
        }
        /// <summary>
        /// 节目中是否存在某回合
        /// </summary>
        /// <param name="nRound"></param>
        public bool CheckHasRound(uint nRound)
        {
            if (m_dicRounds == null)
            {
                return false;
            }
            // A round exists when any list is long enough to hold its zero-based index. Example:
            // lists of 3 and 5 rounds make rounds 0 to 4 true and round 5 false.
            foreach (List<TShowRecordRound> listRounds in m_dicRounds.Values)
            {
                if (listRounds != null && nRound < listRounds.Count)
                {
                    return true;
                }
            }
            return false;
        }
    }

}
