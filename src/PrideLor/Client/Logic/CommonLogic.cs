/*
 * Static helpers that read the main player from CommonLogicData and fall back to a neutral value
 * when there is none: an empty name, Sex_Type.None, zero balances and zero counts. The item checks
 * all go through the RoleItem's total count for an item type, so ItemExistChecking and
 * CheckItemCountEnough share one source.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Mall;
using PrideLor.Client.Logic.Role;

namespace PrideLor.Client.Logic
{
    /// <summary>
    /// Questions about the main player that many screens ask.
    /// </summary>
    public class CommonLogic
    {
        public static PlayerAttr GetMainPlayerAttr()
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            return player != null ? player.RoleAttr : null;
        }

        public static string GetMainPlayerName()
        {
            PlayerAttr attr = GetMainPlayerAttr();
            return attr != null ? attr.RoleName : string.Empty;
        }

        public static Sex_Type GetMainPlayerSexType()
        {
            PlayerAttr attr = GetMainPlayerAttr();
            if (attr == null)
            {
                return Sex_Type.None;
            }
            // Sex comes only from IsBoy, so a player with attributes is always Male or Female;
            // None means there are no player attributes.
            return attr.IsBoy ? Sex_Type.Male : Sex_Type.Female;
        }

        public static uint GetFashionValue()
        {
            PlayerAttr attr = GetMainPlayerAttr();
            return attr != null ? attr.FashionValue : 0u;
        }

        /// <summary>
        /// The main player's balances: M coins, gold coins, bound M coins.
        /// </summary>
        public static PayInfo GetMainPlayerPayInfo()
        {
            PlayerAttr attr = GetMainPlayerAttr();
            if (attr == null)
            {
                return new PayInfo(0, 0, 0);
            }
            // The argument order is Pt, Money, PtBind, matching the summary's M coins, gold coins,
            // bound M coins.
            return new PayInfo(attr.Pt, attr.Money, attr.PtBind);
        }

        public static uint GetAllItemTotalCount(uint itemType)
        {
            PlayerBase player = CommonLogicData.MainPlayer;
            if (player == null || player.RoleItem == null)
            {
                return 0;
            }
            return player.RoleItem.GetAllItemTotalCount(itemType);
        }

        public static bool ItemExistChecking(uint itemType)
        {
            return GetAllItemTotalCount(itemType) > 0;
        }

        /// <summary>
        /// True when the main player holds at least the count of every item named.
        /// </summary>
        public static bool CheckItemCountEnough(List<CItemReward> items)
        {
            if (items == null)
            {
                // A null list, an empty list and null entries all pass; the first item short of
                // its count returns false. Example: an entry for item 5 with Count 3 while 2 are
                // held gives false.
                return true;
            }
            foreach (CItemReward item in items)
            {
                if (item != null && GetAllItemTotalCount(item.ItemId) < item.Count)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
