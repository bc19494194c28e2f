using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Divorce;

namespace PrideLor.Client.Logic.Divorce
{
    /// <summary>
    /// The local player's divorce: state and signatures, the former partner, the action history and
    /// the players of the replay scene. Kept from the divorce messages (see DivorceLogic).
    /// The item ids, rule text, remarry rate, gift list and music list come in no message: they
    /// are plain state, empty or zero until some code sets them.
    /// </summary>
    public static class DivorceData
    {
        public static byte m_DivorceState = EDivorceState.EDCS_Normal;
        public static bool m_MaleHasSign = false;
        public static bool m_FemaleHasSign = false;
        /// <summary>Same-sex couples: the role that plays the girl's part; 0 otherwise.</summary>
        public static uint m_SmallRoleId = 0;
        public static uint m_ExRoleId = 0;
        public static string m_ExName = string.Empty;
        /// <summary>The role the divorce was asked of: the one who may cancel it (remarry).</summary>
        public static uint m_DivorceeID = 0;

        public static uint m_DivorceItemID = 0;
        public static uint m_CompulsoryItemID = 0;
        public static string m_DivorceRule = string.Empty;
        public static int m_RemarryRate = 0;
        public static List<uint> m_GiftList = new List<uint>();
        public static List<string> m_MusicList = new List<string>();
        private static int m_MusicIndex = 0;

        /// <summary>Every action in order.</summary>
        public static List<DivorceActionInfo> m_AllDivorceActList = new List<DivorceActionInfo>();
        /// <summary>The divorce steps (request, cancel, agree, ...): everything but chat and gifts.</summary>
        public static List<DivorceActionInfo> m_MainDivorceActList = new List<DivorceActionInfo>();
        /// <summary>Chats and gifts.</summary>
        public static List<DivorceActionInfo> m_SubDivorceActList = new List<DivorceActionInfo>();

        public static DivorcePlayer m_MalePlayer = new DivorcePlayer();
        public static DivorcePlayer m_FemalePlayer = new DivorcePlayer();
        public static DivorcePlayer m_ThirdPlayer = new DivorcePlayer();
        public static bool m_NeedThirdPlayer = false;
        private static List<PlayerBase> m_ScenePlayers = new List<PlayerBase>();

        /// <summary>
        /// The main player asked for the divorce of the current partner.
        /// </summary>
        public static void RequestDivorceSuc(uint smallRoleId)
        {
            m_SmallRoleId = smallRoleId;
            m_DivorceState = EDivorceState.EDCS_Divorcing;
            if (CoupleData.m_MyCoupleInfo != null)
            {
                m_ExRoleId = CoupleData.m_MyCoupleInfo.m_CoupleRoleId;
                m_ExName = CoupleData.m_MyCoupleInfo.m_CoupleName;
                m_DivorceeID = m_ExRoleId;
            }
        }

        /// <summary>
        /// One new action with the state and signatures after it.
        /// </summary>
        public static void ReciveDivorceAction(byte state, bool maleHasSign, bool femaleHasSign, DivorceActionInfo actInfo)
        {
            m_DivorceState = state;
            m_MaleHasSign = maleHasSign;
            m_FemaleHasSign = femaleHasSign;
            if (actInfo != null)
            {
                AddAction(actInfo);
            }
        }

        private static void AddAction(DivorceActionInfo actInfo)
        {
            m_AllDivorceActList.Add(actInfo);
            if (actInfo.m_ActionType == (byte)DivorceActionType.NormalChat || actInfo.m_ActionType == (byte)DivorceActionType.SendGift)
            {
                m_SubDivorceActList.Add(actInfo);
                return;
            }
            m_MainDivorceActList.Add(actInfo);
            // The partner is the other side of a divorce step.
            if (CommonLogicData.IsMainPlayer(actInfo.m_SenderID) && actInfo.m_ReciverID != 0)
            {
                m_ExRoleId = actInfo.m_ReciverID;
                m_ExName = actInfo.m_ReciverName;
            }
            else if (CommonLogicData.IsMainPlayer(actInfo.m_ReciverID) && actInfo.m_SenderID != 0)
            {
                m_ExRoleId = actInfo.m_SenderID;
                m_ExName = actInfo.m_SenderName;
            }
            if (actInfo.m_ActionType == (byte)DivorceActionType.RequestDivorce)
            {
                m_DivorceeID = actInfo.m_ReciverID;
            }
        }

        /// <summary>
        /// The replay room: both players, the whole history and the third player if one is needed.
        /// The avatars are created here; the divorce scene copies them onto its stand models.
        /// </summary>
        public static void SetDivorceRoom(DivorceRoomInfo room)
        {
            DestroyRoomPlayers();
            if (room == null)
            {
                return;
            }
            m_MalePlayer = room.m_MalePlayer;
            m_FemalePlayer = room.m_FemalePlayer;
            m_NeedThirdPlayer = room.m_NeedThirdPlayer;
            m_ThirdPlayer = new DivorcePlayer();
            m_ThirdPlayer.m_RoleSex = room.m_ThirdPlayerSex;

            m_AllDivorceActList.Clear();
            m_MainDivorceActList.Clear();
            m_SubDivorceActList.Clear();
            for (int i = 0; i < room.m_AllDivorceActList.Count; ++i)
            {
                AddAction(room.m_AllDivorceActList[i]);
            }

            CreateRoomPlayer(m_MalePlayer);
            CreateRoomPlayer(m_FemalePlayer);
            if (m_NeedThirdPlayer)
            {
                CreateRoomPlayer(m_ThirdPlayer);
            }
        }

        private static void CreateRoomPlayer(DivorcePlayer info)
        {
            PlayerBase player = null;
            if (info.m_RoleId != 0 && CommonLogicData.IsMainPlayer(info.m_RoleId))
            {
                player = CommonLogicData.MainPlayer;
            }
            else if (CommonLogicData.UnityLogic != null)
            {
                player = CommonLogicData.UnityLogic.CreateRoleLogic(info.GetBriefAttr(), true, info.m_ItemPacket, info.m_GenePacket);
            }
            info.m_Player = player;
        }

        /// <summary>
        /// Copies the player onto the scene's stand model; the copy is kept until the room is left.
        /// </summary>
        public static IEnumerator ReplacePlayer(PlayerBase player, GameObject targetGO, PhysicsType pType)
        {
            PlayerBase newPlayer = null;
            if (player != null && CommonLogicData.UnityLogic != null)
            {
                newPlayer = CommonLogicData.UnityLogic.CopyLogic(player, targetGO);
            }
            if (newPlayer != null)
            {
                m_ScenePlayers.Add(newPlayer);
                IEnumerator itor = newPlayer.CreatePhysics(true, pType);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                newPlayer.transform.localScale = Vector3.one;
            }
        }

        /// <summary>
        /// Destroys the avatar made for the room; the main player is never destroyed.
        /// </summary>
        public static IEnumerator DestroyPlayer(DivorcePlayer info)
        {
            if (info != null)
            {
                PlayerBase player = info.m_Player as PlayerBase;
                info.m_Player = null;
                if (player != null && player != CommonLogicData.MainPlayer)
                {
                    IEnumerator itor = player.DestroyPlayer();
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the replay scene: releases its clips and avatars and goes back to the world.
        /// </summary>
        public static IEnumerator QuitDivorceRoom()
        {
            if (CommonLogicData.CurrentSceneBehaviour != null)
            {
                IDivorceScene scene = CommonLogicData.CurrentSceneBehaviour.gameObject.GetComponent<IDivorceScene>();
                if (scene != null)
                {
                    scene.ReleaseAllAnimation();
                }
            }
            IEnumerator itor = DestroyScenePlayers();
            while (itor.MoveNext())
            {
                yield return null;
            }
            DestroyRoomPlayers();
            if (CommonLogicData.UnityLogic != null)
            {
                itor = CommonLogicData.UnityLogic.BackToWorld(UIFlag.none, new BackToWorldData());
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        private static IEnumerator DestroyScenePlayers()
        {
            List<PlayerBase> players = new List<PlayerBase>(m_ScenePlayers);
            m_ScenePlayers.Clear();
            for (int i = 0; i < players.Count; ++i)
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

        private static void DestroyRoomPlayers()
        {
            DestroyRoomPlayer(m_MalePlayer);
            DestroyRoomPlayer(m_FemalePlayer);
            DestroyRoomPlayer(m_ThirdPlayer);
        }

        private static void DestroyRoomPlayer(DivorcePlayer info)
        {
            if (info != null && info.m_Player != null)
            {
                MainCoroutine.mainCoroutine.StartCoroutine(DestroyPlayer(info));
            }
        }

        public static List<uint> GetGiftList()
        {
            return m_GiftList;
        }

        /// <summary>
        /// The divorce music in turn, from the start again after the last; empty when there is none.
        /// </summary>
        public static string GetNextMusicName()
        {
            if (m_MusicList.Count == 0)
            {
                return string.Empty;
            }
            if (m_MusicIndex >= m_MusicList.Count)
            {
                m_MusicIndex = 0;
            }
            return m_MusicList[m_MusicIndex++];
        }

        public static void ClearDivorceCache()
        {
            m_DivorceState = EDivorceState.EDCS_Normal;
            m_MaleHasSign = false;
            m_FemaleHasSign = false;
            m_SmallRoleId = 0;
            m_ExRoleId = 0;
            m_ExName = string.Empty;
            m_DivorceeID = 0;
            m_AllDivorceActList.Clear();
            m_MainDivorceActList.Clear();
            m_SubDivorceActList.Clear();
            m_MalePlayer = new DivorcePlayer();
            m_FemalePlayer = new DivorcePlayer();
            m_ThirdPlayer = new DivorcePlayer();
            m_NeedThirdPlayer = false;
            m_ScenePlayers.Clear();
            m_MusicIndex = 0;
        }
    }
}
