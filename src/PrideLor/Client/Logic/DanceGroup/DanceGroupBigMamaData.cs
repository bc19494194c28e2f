using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.DanceGroup;

namespace PrideLor.Client.Logic.DanceGroup
{
    /// <summary>
    /// The dance group's big mama activity: its state, the current stage, who beat it and the
    /// local reward and guide flags, and the room with its two npc hosts.
    /// </summary>
    public static class DanceGroupBigMamaData
    {
        /// <summary>The npc ids of the hosts, in host position order.</summary>
        static readonly byte[] s_HostNpcIDs = new byte[] { 1, 2 };

        public static bool m_bHadRoom = false;
        public static bool m_bIsCreatingRoom = false;

        public static byte m_nCurActivityState = 0;
        public static byte m_nRewardState = 0;
        public static byte m_nBeaterType = 0;
        public static string m_strRoleName = string.Empty;
        public static string m_strRule = string.Empty;

        public static ushort m_nCurStageRound = 0;
        public static byte m_nCurStageMode = 0;
        public static uint m_nTargetScore = 0;
        public static bool m_bCurStageWin = false;

        public static bool m_bNeedGuide = true;
        public static bool m_bInGuide = false;
        public static bool m_bSkipGuide = false;
        public static bool m_bGetGuideReward = false;

        public static List<PlayerBase> m_ListBigMamaPlayer = new List<PlayerBase>();

        public static void NoticeBigMamaState(byte state)
        {
            m_nCurActivityState = state;
        }

        public static void SyncBigMamaSuccessInfo(byte beaterType, string roleName, byte rewardState)
        {
            m_nBeaterType = beaterType;
            m_strRoleName = roleName;
            m_nRewardState = rewardState;
        }

        public static void SyncBigMamaStageInfo(ushort round, byte mode, uint targetScore)
        {
            m_nCurStageRound = round;
            m_nCurStageMode = mode;
            m_nTargetScore = targetScore;
        }

        public static bool CheckNeedGuid()
        {
            return m_bNeedGuide;
        }

        /// <summary>
        /// Forgets the activity of the group the player has left.
        /// </summary>
        public static void ClearBigMamaInfo()
        {
            m_nCurActivityState = 0;
            m_nRewardState = 0;
            m_nBeaterType = 0;
            m_strRoleName = string.Empty;
            m_nCurStageRound = 0;
            m_nCurStageMode = 0;
            m_nTargetScore = 0;
            m_bCurStageWin = false;
        }

        /// <summary>
        /// Creates the npc hosts of the room from the big mama npc table.
        /// </summary>
        public static IEnumerator CreateBigMamaPlayer()
        {
            IEnumerator itor = DestroyBigMamaPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            for (int i = 0; i < s_HostNpcIDs.Length; i++)
            {
                BriefAttr attr = new BriefAttr();
                BigMamaNpcData npcData = StaticData.DanceGroupMgr.GetBigMamaNpcByID(s_HostNpcIDs[i]);
                if (npcData != null)
                {
                    attr.m_strRoleName = npcData.m_strNpcName;
                    attr.m_bIsBoy = npcData.m_nNpcSex == (byte)Sex_Type.Male;
                }
                else
                {
                    attr.m_bIsBoy = false;
                }
                attr.m_nSkinColor = 1;
                PlayerBase npc = PlayerManager.CreateLogic(attr, true);
                m_ListBigMamaPlayer.Add(npc);
                if (npc != null)
                {
                    itor = npc.CreatePhysics(true, PhysicsType.HighPhysics);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        public static IEnumerator DestroyBigMamaPlayer()
        {
            List<PlayerBase> players = new List<PlayerBase>(m_ListBigMamaPlayer);
            m_ListBigMamaPlayer.Clear();
            for (int i = 0; i < players.Count; i++)
            {
                if (players[i] != null)
                {
                    IEnumerator itor = players[i].DestroyPlayer();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        public static void DestroyRoom()
        {
            m_bHadRoom = false;
            m_bInGuide = false;
            // Clearing this also releases a QuitBigMamaRoom that waits on it.
            m_bIsCreatingRoom = false;
        }

        /// <summary>
        /// The npc hosts are destroyed by a coroutine, a few frames after this call.
        /// </summary>
        public static void DestroyWholeRoom()
        {
            DestroyRoom();
            if (MainCoroutine.mainCoroutine != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(DestroyBigMamaPlayer());
            }
            else
            {
                m_ListBigMamaPlayer.Clear();
            }
        }

        /// <summary>
        /// Leaves the room for the world screen <paramref name="backTo"/>; with
        /// <paramref name="showDanceGroup"/> the dance group screen opens on arrival.
        /// </summary>
        public static IEnumerator QuitBigMamaRoom(UIFlag backTo, bool showDanceGroup)
        {
            while (m_bIsCreatingRoom)
            {
                yield return null;
            }
            DestroyRoom();
            IEnumerator itor = DestroyBigMamaPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
            BackToWorldData data = new BackToWorldData();
            if (showDanceGroup)
            {
                data.m_SecondFlagToWorld = new SecondFlagSwitchInfo(UIFlag.ui_mydancegroup, null);
            }
            if (CommonLogicData.UnityLogic != null)
            {
                itor = CommonLogicData.UnityLogic.BackToWorld(backTo, data);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
    }
}
