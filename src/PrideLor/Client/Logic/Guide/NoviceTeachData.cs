using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;

namespace PrideLor.Client.Logic.Guide
{
    /// <summary>
    /// The players of the newcomer tutorial scene: the teacher model, the copies placed on the
    /// scene's stands, and the style clothes tried on the main player's copy.
    /// </summary>
    public class NoviceTeachData
    {
        private static List<PlayerBase> m_StandPlayers = new List<PlayerBase>();
        private static PlayerBase m_MainPlayerCopy = null;

        /// <summary>
        /// The teacher is a girl NPC with the guide NPC's name; only its model is used, copied onto
        /// a stand by ReplacePlayer.
        /// </summary>
        public static NovicePlayer CreateTeacher()
        {
            BriefAttr attr = new BriefAttr();
            attr.m_strRoleName = SystemTips.GetTipsContent("Guide_NpcName");
            attr.m_bIsBoy = false;
            attr.m_nSkinColor = 1;

            NovicePlayer teacher = new NovicePlayer();
            teacher.m_Player = PlayerManager.CreateLogic(attr, true);
            return teacher;
        }

        /// <summary>
        /// Copies the player onto the stand object and builds the copy's body; the copy of the
        /// main player is the one that tries on the style clothes.
        /// </summary>
        public static IEnumerator ReplacePlayer(PlayerBase player, GameObject targetGO, PhysicsType pType)
        {
            if (player == null || targetGO == null)
            {
                yield break;
            }

            PlayerBase newPlayer = PlayerManager.CopyLogic(player, targetGO);
            if (newPlayer == null)
            {
                yield break;
            }
            m_StandPlayers.Add(newPlayer);
            if (pType == PhysicsType.Player)
            {
                m_MainPlayerCopy = newPlayer;
            }

            IEnumerator itor = newPlayer.CreatePhysics(pType == PhysicsType.Player, pType);
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        public static IEnumerator DestroyPlayer(NovicePlayer player)
        {
            if (player == null || player.m_Player == null)
            {
                yield break;
            }

            PlayerBase tempPlayer = player.m_Player;
            player.m_Player = null;
            IEnumerator itor = tempPlayer.DestroyPlayer();
            while (itor.MoveNext())
            {
                yield return null;
            }
        }

        /// <summary>
        /// Puts each cloth on the main player's copy in the scene (the main player itself if there
        /// is no copy); unknown items are skipped.
        /// </summary>
        public static IEnumerator TryCloth(List<uint> ids)
        {
            PlayerBase player = m_MainPlayerCopy != null ? m_MainPlayerCopy : CommonLogicData.MainPlayer;
            if (player == null || ids == null)
            {
                yield break;
            }

            for (int i = 0; i < ids.Count; ++i)
            {
                CItemInfo itemInfo = StaticData.ItemDataMgr.GetByID(ids[i]);
                if (itemInfo == null)
                {
                    continue;
                }
                IEnumerator itor = player.LoadBodyPartAsync(ids[i], (ItemCloth_Type)itemInfo.GetClothPos(), itemInfo.m_strAtlas + ".clh");
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }

        public static void DestroyData()
        {
            for (int i = 0; i < m_StandPlayers.Count; ++i)
            {
                if (m_StandPlayers[i] != null)
                {
                    m_StandPlayers[i].DestroyPlayerImmediate();
                }
            }
            m_StandPlayers.Clear();
            m_MainPlayerCopy = null;
        }
    }
}
