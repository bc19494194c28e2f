/*
 * Holds the item bag's static client state and a few checks on single items. SyncBagConfigData
 * overwrites the capacity, description and storage-expansion cost fields from a server message,
 * and UpdateStorageCapacity later changes only the storage capacity. HasEquip and IsDefaultCloth
 * compare an item's type ID with the item the main player currently wears, or wears by default, in
 * the same cloth slot. HasCollocation searches the cloth groups for that type ID.
 */
using System.Collections.Generic;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Cloth;
using PrideLor.Client.Logic.Player;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Itembag
{
    public class ItemBagData
    {
        #region 道具背包其他数据
        /// <summary>
        /// These fields stay 0 or empty until the first sync message arrives.
        /// </summary>
        public static int m_BadgeCapacity = 0;

        public static int m_StorageCapacity = 0;

        public static string mBagDescribe = string.Empty;

        public static int mAddStorageCapacityCurrencyType = 0;

        public static int mAddStorageCapacityCurrencyValue = 0;

        public static ItembagNewItem mItemBagNewItem = new ItembagNewItem();

        /// <summary>
        /// Replaces every config field at once rather than merging with earlier values.
        /// </summary>
        public static void SyncBagConfigData(GameMsg_S2C_SyncBagConfig msg)
        {
            m_BadgeCapacity = msg.m_BadgeCapacity;
            m_StorageCapacity = msg.m_StorageCapacity;
            mBagDescribe = msg.mBagDescribe;

            mAddStorageCapacityCurrencyType = msg.mAddStorageCapacityCurrencyType;
            mAddStorageCapacityCurrencyValue = msg.mAddStorageCapacityCurrencyValue;
        }

        public static void UpdateStorageCapacity(int storageCapacity)
        {
            m_StorageCapacity = storageCapacity;
        }

        #endregion


        #region 检查某道具是否已经装备
        public static bool HasEquip(CItemBase itemBase)
        {
            bool bResult = false;

            // Only clothing is checked; other items, items that are not a CEquipItem, and a
            // missing main player or role item all give false.
            if (itemBase.IsCloth())
            {
                CEquipItem equipItem = itemBase as CEquipItem;

                if (equipItem != null 
                    && equipItem.ItemInfo != null
                    && CommonLogicData.MainPlayer != null
                    && CommonLogicData.MainPlayer.RoleItem != null)
                {
                    // The slot comes from the item's own cloth position, so only the single item
                    // in that slot is compared.
                    CEquipItem currentEquip = CommonLogicData.MainPlayer.RoleItem.GetCurrentEquip((ItemCloth_Type)equipItem.GetClothPos());
                    if (currentEquip != null 
                        && currentEquip.ItemInfo != null)
                    {
                        // Matches by item type ID, so any item of the same type counts as
                        // equipped.
                        bResult = equipItem.ItemInfo.m_nType == currentEquip.ItemInfo.m_nType;
                    }
                }
            }

            return bResult;
        }
        #endregion
       

        #region 检查某道具是否已有搭配
        public static bool HasCollocation(CItemBase itemBase)
        {
            bool result = false;

            // A null item or a null item record gives false.
            if (itemBase != null && itemBase.ItemInfo != null)
            {
                List<ClothGroupInfo> listClothGroupInfos = new List<ClothGroupInfo>(ClothGroupData.m_listClothGroup); //遍历有可能会修改列表，故复制

                // Result becomes true as soon as any group lists an entry whose item ID equals
                // this item's type ID, and it is never reset.
                for (int i = 0; i < listClothGroupInfos.Count; i++)
                {
                    ClothGroupInfo groupInfo = listClothGroupInfos[i];
                    if (groupInfo != null)
                    {
                        for (int j = 0; j < groupInfo.m_listClothInfo.Count; j++)
                        {
                            ClothGroupItemInfo clothGroupItemInfo = groupInfo.m_listClothInfo[j];
                            if (clothGroupItemInfo != null 
                                && itemBase.ItemInfo.m_nType == clothGroupItemInfo.m_nItemID)
                            {
                                result = true;
                                break;
                            }
                        }
                    }
                }
            }

            return result;
        } 
        #endregion
        
        #region 检查某道具是否是该部位对应的默认道具
        public static bool IsDefaultCloth(CItemBase itemBase)
        {
            bool bResult = false;

            if (itemBase.IsCloth())
            {
                CEquipItem equipItem = itemBase as CEquipItem;

                if (equipItem != null
                    && equipItem.ItemInfo != null
                    && CommonLogicData.MainPlayer != null
                    && CommonLogicData.MainPlayer.RoleItem != null)
                {
                    // Same slot lookup as HasEquip, but compared against the slot's default item
                    // instead of the worn one.
                    CEquipItem defaultEquip = CommonLogicData.MainPlayer.RoleItem.GetDefaultEquip((ItemCloth_Type)equipItem.GetClothPos());
                    if (defaultEquip != null
                        && defaultEquip.ItemInfo != null)
                    {
                        bResult = equipItem.ItemInfo.m_nType == defaultEquip.ItemInfo.m_nType;
                    }
                }
            }

            return bResult;
        }
        #endregion
    }
}
