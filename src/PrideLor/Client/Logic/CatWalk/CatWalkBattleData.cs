/*
 * Holds the client's static state for a dance-group catwalk PK: per-player loading progress, the
 * two groups' panels, score settings, like and call cooldowns, the current round's two players and
 * the winning group. InitPlayerList and SetPlayerProgress fill the progress table that
 * CheckIsAllPlayerLoadFinish polls. An InitCatWalkRuntimePK overload sets the groups and scoring,
 * and then InitRoundInfo places each round's players and derives their starting score from
 * m_nBaseScore. The cooldown getters turn stored timestamps into remaining seconds and use those
 * timestamps up. ReleaseCatWalkBattleData resets only the round, the players and the winner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.DanceGroup;

namespace PrideLor.Client.Logic.CatWalk
{
    public class CatWalkBattleData
    {
        //init
        private static Dictionary<uint, byte> m_dicPlayerLoadProgress = new Dictionary<uint, byte>();

        /// <summary>
        /// Registers players at progress 0, but an ID already present keeps its progress, so
        /// calling this after some SetPlayerProgress updates does not reset them. A null list logs
        /// an error and changes nothing.
        /// </summary>
        public static void InitPlayerList(List<uint> listPlayerIDs)
        {
            if (listPlayerIDs == null)
            {
                Debug.LogError("CatWalkBattleData InitPlayerList, I dont believe no one in TShow!");
                return;
            }

            for (int i = 0; i < listPlayerIDs.Count; i++)
            {
                if (!m_dicPlayerLoadProgress.ContainsKey(listPlayerIDs[i]))
                {
                    m_dicPlayerLoadProgress.Add(listPlayerIDs[i], 0);
                }
            }
        }
        /// <summary>
        /// An unknown ID is added with the given value rather than ignored. Progress for a player
        /// never passed to InitPlayerList therefore still counts in CheckIsAllPlayerLoadFinish.
        /// </summary>
        public static void SetPlayerProgress(uint nPlayerID, byte nProgress)
        {
            if (!m_dicPlayerLoadProgress.ContainsKey(nPlayerID))
            {
                m_dicPlayerLoadProgress.Add(nPlayerID, nProgress);
            }
            else
            {
                m_dicPlayerLoadProgress[nPlayerID] = nProgress;
            }
        }
        public static void RemovePlayerProgress(uint nPlayerID)
        {
            if (m_dicPlayerLoadProgress.ContainsKey(nPlayerID))
            {
                m_dicPlayerLoadProgress.Remove(nPlayerID);
            }
        }
        public static void ClearPlayerProgress()
        {
            m_dicPlayerLoadProgress.Clear();
        }
        /// <summary>
        /// Stops at the first entry that is not at 100. An empty table returns true, so calling
        /// this before InitPlayerList reports everyone as loaded.
        /// </summary>
        public static bool CheckIsAllPlayerLoadFinish()
        {
            bool isFinish = true;
            foreach (KeyValuePair<uint, byte> keyValue in m_dicPlayerLoadProgress)
            {
                if (keyValue.Value != 100)
                {
                    isFinish = false;
                    break;
                }
            }
            return isFinish;
        }

        private static bool m_isInJoinWaitting = false;
        private static uint m_nBaseScore = 0;
        private static uint m_nClickScore = 0;
        private static uint m_nComboScore = 0;
        private static uint m_nLikedScore = 0;
        private static uint m_nWinDanceGroupID = 0;
        private static uint m_nWinRoundDanceGroupID = 0;

        /// <summary>
        /// Cooldowns are in seconds, stored from the server's uint values. The like and call
        /// timestamps below hold DateTime ticks, or 0 for none.
        /// </summary>
        private static float m_nLikedClickCD = 0;
        private static float m_nLikedMessageCD = 0;
        private static byte m_nLikedCount = 0;
        private static byte m_nMaxLikeNum = 0;
        private static long m_nLastLikeTime = 0;
        private static long m_nLastCalledTime = 0;

        private static byte m_nCurrentRound = 0;
        private static byte m_nMyRound = 0;
        private static bool m_isAddRound = false;
        private static byte m_nMovePart = 0;

        private static uint m_nWinGroupID = 0;

        private static CatWalkBattleGroupInfo m_LeftDanceGroupInfo = null;
        private static CatWalkBattleGroupInfo m_RightDanceGroupInfo = null;
        private static CatWalkBattlePlayerInfo m_LeftPlayerInfo = null;
        private static CatWalkBattlePlayerInfo m_RightPlayerInfo = null;

        // replay: the recorded teams (role ids) and each role's panel with its outfit
        private static List<uint> m_listTeamA = null;
        private static List<uint> m_listTeamB = null;
        private static Dictionary<uint, CatWalkBattlePlayerInfo> m_dicPlayerInfo = null;

        public static long LastLikeTime
        {
            set { m_nLastLikeTime = value; }
        }
        public static long LastCalledTime
        {
            set { m_nLastCalledTime = value; }
        }
        /// <summary>
        /// True while likes used stay below the cap. With both at 0, as the replay overload sets
        /// them, it is false.
        /// </summary>
        public static bool HasLikeCount
        {
            get
            {
                if (m_nLikedCount < m_nMaxLikeNum)
                {
                    return true;
                }
                return false;
            }
        }
        public static byte LikedCount
        {
            get { return m_nLikedCount; }
            set { m_nLikedCount = value; }
        }
        public static float LikedClickCD 
        {
            get { return m_nLikedClickCD; }
        }
        public static float LikedMessageCD
        {
            get { return m_nLikedMessageCD; }
        }

        public static bool IsInJoinWaitting
        {
            get { return m_isInJoinWaitting; }
            set { m_isInJoinWaitting = value; }
        }
        /// <summary>
        /// Returns m_nWinGroupID, the value set by SetWinGroupID.
        /// </summary>
        public static uint WinRoundDanceGroupID
        {
            get { return m_nWinGroupID; }
        }
        public static uint BaseScore
        {
            get { return m_nBaseScore; }
        }
        public static uint ClickScore
        {
            get { return m_nClickScore; }
        }
        public static uint ComboScore
        {
            get { return m_nComboScore; }
        }
        public static uint LikedScore
        {
            get { return m_nLikedScore; }
        }
        public static byte MovePart
        {
            get { return m_nMovePart; }
            set { m_nMovePart = value; }
        }
        public static bool IsAddRound
        {
            get { return m_isAddRound; }
            set { m_isAddRound = value; }
        }
        /// <summary>
        /// Any nonzero winner ID counts as a result. ReleaseCatWalkBattleData puts it back to 0.
        /// </summary>
        public static bool HasResult
        {
            get { return !(m_nWinGroupID == 0); }
        }
        public static int RoundCount
        {
            get { return m_nCurrentRound; }
        }
        /// <summary>
        /// Before InitRoundInfo, or after ReleaseCatWalkBattleData, this logs an error and returns
        /// 0 instead of throwing. The player and group getters below return null in the same way.
        /// </summary>
        public static uint LeftPlayerID
        {
            get 
            {
                if (m_LeftPlayerInfo == null)
                {
                    Debug.LogError("CatWalkBattleData LeftPlayerID, m_LeftPlayerInfo can not be null.");
                    return 0;
                }
                return m_LeftPlayerInfo.m_nRoleID; 
            }
        }
        public static uint RightPlayerID
        {
            get
            {
                if (m_RightPlayerInfo == null)
                {
                    Debug.LogError("CatWalkBattleData RightPlayerID, m_RightPlayerInfo can not be null.");
                    return 0;
                }
                return m_RightPlayerInfo.m_nRoleID; 
            }
        }

        public static CatWalkBattlePlayerInfo LeftPlayerInfo
        {
            get 
            {
                if (m_LeftPlayerInfo == null)
                {
                    Debug.LogError("CatWalkBattleData LeftPlayerInfo, m_LeftPlayerInfo can not be null.");
                    return null;
                }
                return m_LeftPlayerInfo; 
            }
        }
        public static CatWalkBattlePlayerInfo RightPlayerInfo
        {
            get 
            {
                if (m_RightPlayerInfo == null)
                {
                    Debug.LogError("CatWalkBattleData RightPlayerInfo, m_RightPlayerInfo can not be null.");
                    return null;
                }
                return m_RightPlayerInfo; 
            }
        }
        public static CatWalkBattleGroupInfo LeftDanceGroupInfo
        {
            get 
            {
                if (m_LeftDanceGroupInfo == null)
                {
                    Debug.LogError("CatWalkBattleData LeftDanceGroupInfo, m_LeftDanceGroupInfo can not be null.");
                    return null;
                }
                return m_LeftDanceGroupInfo; 
            }
        }
        public static CatWalkBattleGroupInfo RightDanceGroupInfo
        {
            get 
            {
                if (m_RightDanceGroupInfo == null)
                {
                    Debug.LogError("CatWalkBattleData RightDanceGroupInfo, m_RightDanceGroupInfo can not be null.");
                    return null;
                }
                return m_RightDanceGroupInfo; 
            }
        }
        public static byte MyRound
        {
            get { return m_nMyRound; }
        }

        /// <summary>
        /// Resets the round, the winner and the round players only. Groups, scores, cooldowns,
        /// replay teams and load progress keep their values until the next init or
        /// ClearPlayerProgress.
        /// </summary>
        public static void ReleaseCatWalkBattleData()
        {
            //battle 
            m_nCurrentRound = 0;
            m_nWinGroupID = 0;

            m_LeftPlayerInfo = null;
            m_RightPlayerInfo = null;
        }
        /// <summary>
        /// Live form. Both group panels are replaced with new objects, so references taken earlier
        /// from LeftDanceGroupInfo or RightDanceGroupInfo stop updating. Server cooldowns and
        /// timestamps arrive as uint seconds and are stored as float seconds and DateTime ticks.
        /// </summary>
        public static void InitCatWalkRuntimePK(uint nGroupAID, string strDanceGroupNameA, ushort m_nGroupABadge, byte nGroupAScore, uint nGroupBID, string strDanceGroupNameB,
            ushort m_nGroupBBadge, byte nGroupBScore, uint nBaseScore, uint nClickScore, uint nLikedScore, uint nComboScore, uint nLikedClickCD, uint nLikedMessageCD,
            byte nLikedCount, byte nMaxLikeNum, uint nLastLikeTime, uint nLastCalledTime, byte nMyRound)
        {
            m_LeftDanceGroupInfo = new CatWalkBattleGroupInfo();
            m_RightDanceGroupInfo = new CatWalkBattleGroupInfo();

            CatWalkBattleGroupInfo myGroup = null;
            CatWalkBattleGroupInfo opponent = null;
            // The sides follow the local group. If it is group A, A's fields fill the left panel
            // and B's the right. If it is group B, A's fields fill the right panel and B's the
            // left. The local group ID must match one of the two IDs.
            if (MyDanceGroupData.m_MyGroupId == nGroupAID)
            {
                myGroup = m_LeftDanceGroupInfo;
                opponent = m_RightDanceGroupInfo;
            }
            else if (MyDanceGroupData.m_MyGroupId == nGroupBID)
            {
                myGroup = m_RightDanceGroupInfo;
                opponent = m_LeftDanceGroupInfo;
            }
            myGroup.m_nID = nGroupAID;
            myGroup.m_strName = strDanceGroupNameA;
            myGroup.m_nBadge = m_nGroupABadge;
            myGroup.m_nCurRoundScore = nGroupAScore;

            opponent.m_nID = nGroupBID;
            opponent.m_strName = strDanceGroupNameB;
            opponent.m_nBadge = m_nGroupBBadge;
            opponent.m_nCurRoundScore = nGroupBScore;

            m_nBaseScore = nBaseScore;
            m_nClickScore = nClickScore;
            m_nLikedScore = nLikedScore;
            m_nComboScore = nComboScore;

            m_nLikedClickCD = nLikedClickCD;
            m_nLikedMessageCD = nLikedMessageCD;
            m_nLikedCount = nLikedCount;
            m_nMaxLikeNum = nMaxLikeNum;
            // A server time of 0 means no like yet and stays 0, which GetCurrentLikeCD reads as no
            // cooldown. Any other value becomes local DateTime ticks through
            // CommonFunc.ConvertSecondToDateTime.
            if (nLastLikeTime == 0)
            {
                m_nLastLikeTime = 0;
            }
            else
            {
                m_nLastLikeTime = CommonFunc.ConvertSecondToDateTime(nLastLikeTime).Ticks;
            }

            // Uses the same 0 marker for the last call, which GetCurrentMessageCD reads.
            if (nLastCalledTime == 0)
            {
                m_nLastCalledTime = 0;
            }
            else
            {
                m_nLastCalledTime = CommonFunc.ConvertSecondToDateTime(nLastCalledTime).Ticks;
            }
            m_nMyRound = nMyRound;
        }
        /// <summary>
        /// Replay form: a recorded PK has no live scores, likes or calls. Group A goes left and
        /// group B right (the live layout when the local group is A); names and badges are not in
        /// the record, so only the IDs are set. The teams and the round outfits are kept as given.
        /// </summary>
        public static void InitCatWalkRuntimePK(byte nMyRound, uint nGroupAID, List<uint> listTeamA, uint nGroupBID, List<uint> listTeamB,
            Dictionary<uint, CatWalkBattlePlayerInfo> dicCurrentRoundCloth)
        {
            m_LeftDanceGroupInfo = new CatWalkBattleGroupInfo();
            m_RightDanceGroupInfo = new CatWalkBattleGroupInfo();
            m_LeftDanceGroupInfo.m_nID = nGroupAID;
            m_RightDanceGroupInfo.m_nID = nGroupBID;

            m_listTeamA = listTeamA;
            m_listTeamB = listTeamB;
            m_dicPlayerInfo = dicCurrentRoundCloth;

            // A zero count and cap make HasLikeCount false, and zero timestamps make both cooldown
            // getters return 0, so likes and calls are off in a replay.
            m_nLikedCount = 0;
            m_nMaxLikeNum = 0;
            m_nLastLikeTime = 0;
            m_nLastCalledTime = 0;
            m_nMyRound = nMyRound;
        }
        /// <summary>
        /// Call this after an InitCatWalkRuntimePK overload. Each player's starting score is
        /// m_nBaseScore raised by the outfit bonus, read in hundredths of a percent. Example: base
        /// 200 and m_nPercentScore 2500 give 1 + 0.25 = 1.25, so a score of 250. Both players must
        /// be non-null, because their cloth group is read at once. The objects are stored by
        /// reference and their m_nCurScore is overwritten.
        /// </summary>
        public static void InitRoundInfo(byte curRound, CatWalkBattlePlayerInfo leftPlayer, CatWalkBattlePlayerInfo rightPlayer)
        {
            m_nCurrentRound = curRound;

            m_LeftPlayerInfo = leftPlayer;
            m_RightPlayerInfo = rightPlayer;

            float nPercent = 1 + m_LeftPlayerInfo.m_ClothGroup.m_nPercentScore / 10000f;
            m_LeftPlayerInfo.m_nCurScore = m_nBaseScore * nPercent;

            nPercent = 1 + m_RightPlayerInfo.m_ClothGroup.m_nPercentScore / 10000f;
            m_RightPlayerInfo.m_nCurScore = m_nBaseScore * nPercent;
        }
        /// <summary>
        /// Returns the remaining like cooldown in seconds. The time since the stored like is built
        /// from the minutes, seconds and milliseconds of the tick span. Example: 1 min 30.5 s
        /// elapsed gives 90.5, so with a 120 s cooldown it returns 29.5. At or past the cooldown it
        /// returns 0.
        /// </summary>
        public static float GetCurrentLikeCD()
        {
            if (m_nLastLikeTime == 0)
            {
                return 0f;
            }
            long now = DateTime.Now.Ticks;
            long cdTick = now - m_nLastLikeTime;
            // The stored time is used up here: later calls return 0 until LastLikeTime is set
            // again, so the caller must keep the first result.
            m_nLastLikeTime = 0;
            TimeSpan span = new TimeSpan(cdTick);
            float nCD = span.Minutes * 60 + span.Seconds + (span.Milliseconds / 1000f);
            if (nCD >= m_nLikedClickCD)
            {
                return 0f;
            }
            return m_nLikedClickCD - nCD;
        }
        /// <summary>
        /// Same computation as GetCurrentLikeCD, measured against m_nLikedMessageCD, and it also
        /// uses up m_nLastCalledTime.
        /// </summary>
        public static float GetCurrentMessageCD()
        {
            if (m_nLastCalledTime == 0)
            {
                return 0f;
            }
            long now = DateTime.Now.Ticks;
            long cdTick = now - m_nLastCalledTime;
            m_nLastCalledTime = 0;
            TimeSpan span = new TimeSpan(cdTick);
            float nCD = span.Minutes * 60 + span.Seconds + (span.Milliseconds / 1000f);
            if (nCD >= m_nLikedMessageCD)
            {
                return 0f;
            }
            return m_nLikedMessageCD - nCD;
        }
        /// <summary>
        /// Maps a value to a level from 0 to 4 by fixed bands: 21–24 gives 4, 16–20 gives 3, 11–15
        /// gives 2, and 6–10 gives 1. Anything from 0 to 5 or above 24 gives 0. For example, 18
        /// falls in 16–20 and returns 3.
        /// </summary>
        public static int GetPoseLevel(byte nPercent)
        {
            //< EPoseCantact.Step>displaynamepose0003a『完全接触』21-24〈150%〉
            //< EPoseCantact.Step>displaynamepose0002a『大サビ接触』16-20〈125%〉
            //< EPoseCantact.Step>displaynamepose0001a『小サビ接触』11 - 15〈100%〉
            //< EPoseCantact.Step>displaynamepose0000a『前奏接触』6 - 10〈75%〉
            if (nPercent <= 24
                && nPercent >= 21)
            {
                return 4;
            }
            else if (nPercent <= 20
                && nPercent >= 16)
            {
                return 3;
            }
            else if (nPercent <= 15
                && nPercent >= 11)
            {
                return 2;
            }
            else if (nPercent <= 10
                && nPercent >= 6)
            {
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// A nonzero ID makes HasResult true and is what WinRoundDanceGroupID returns.
        /// </summary>
        public static void SetWinGroupID(uint nGroupID)
        {
            m_nWinGroupID = nGroupID;
        }
    }
}
