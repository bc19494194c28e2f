using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Player;
using static PrideLor.Client.Data.StaticData;

namespace PrideLor.Client.Logic.ThemeCheck
{
    /// <summary>
    /// Answers what the own role's cloth effect suits allow: the suits come from
    /// GameMsg_S2C_SyncClothEffectTransformInfo through SetClothEffectSuits.
    /// </summary>
    public class ThemeCheckBase
    {
        private static List<PlayerClothEffectSuit> s_ListSuit = new List<PlayerClothEffectSuit>();

        public static void SetClothEffectSuits(List<PlayerClothEffectSuit> listSuit)
        {
            s_ListSuit.Clear();
            if (listSuit != null)
            {
                s_ListSuit.AddRange(listSuit);
            }
        }

        public static void ClearClothEffectSuits()
        {
            s_ListSuit.Clear();
        }

        /// <summary>
        /// How many owned suits grant the power.
        /// </summary>
        public int GetHasPowerCount(EClothEffectPower power)
        {
            int count = 0;
            for (int i = 0; i < s_ListSuit.Count; i++)
            {
                if (s_ListSuit[i] != null && s_ListSuit[i].HasPower(power))
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// The owned suit of this cloth effect transform, or null when the role does not have it.
        /// </summary>
        public PlayerClothEffectSuit GetClothEffectSuit(uint clothEffectTransformID)
        {
            for (int i = 0; i < s_ListSuit.Count; i++)
            {
                if (s_ListSuit[i] != null && s_ListSuit[i].m_ClothEffectTransformID == clothEffectTransformID)
                {
                    return s_ListSuit[i];
                }
            }
            return null;
        }

        /// <summary>
        /// The cloth effect transform of the transform item the main player wears, 0 when none.
        /// </summary>
        public uint GetCurrentClothEffectTransformID()
        {
            uint id = 0;
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player != null && player.RoleItem != null && player.RoleAttr != null)
            {
                CEquipItem item = player.RoleItem.GetCurrentEquip(ItemCloth_Type.ItemCloth_Type_Transform);
                if (item != null && item.ItemInfo != null)
                {
                    uint transformID = TransfomrInfoMgr.GetTransformIDByItemType(item.ItemInfo.m_nType);
                    id = TransfomrInfoMgr.GetClothEffectTransformIDByTransformID(transformID, player.RoleAttr.IsBoy);
                }
            }
            return id;
        }
    }
}
