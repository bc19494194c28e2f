/*
 * Supplies the cloth items that can take an effect level-up, taken from the player's cloth capsule
 * bag column. GetClothList filters that column through CheckItem. GetClothListByType narrows that
 * result to one cloth slot and orders it by the effect level found in the cloth effect static
 * data. Each call rebuilds its lists from the bag, so nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Cloth;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Role;
using PrideLor.Client.Network.Item;

public class ClothEffectLevelUpSeed : IClothEffectSeed
{
    PlayerItem m_PlayerItem;
    public ClothEffectLevelUpSeed(PlayerItem item)
    {
        m_PlayerItem = item;
    }
    public List<CItemBase> GetClothListByType(ItemCloth_Type type)
    {
        List<CItemBase> retListBuff = new List<CItemBase>();
        List<CItemBase> tmpListBuff = GetClothList();
        for (int i = 0; i < tmpListBuff.Count; i++)
        {
            if (tmpListBuff[i].ItemInfo.GetClothPos() == (byte)type)
            {
                retListBuff.Add(tmpListBuff[i]);
            }
        }

        // The arguments are swapped so the list runs from the highest effect level to the lowest,
        // and items with no effect info count as level 0 and fall to the end.
        retListBuff.Sort((a, b) =>
        {
            ushort alvl = GetEquipEffectLevel(b);
            ushort blvl = GetEquipEffectLevel(a);
            return alvl.CompareTo(blvl);
        });
        return retListBuff;
    }
    /// <summary>
    /// Returns 0 for items that are not equipment and for effect ids that have no static entry.
    /// </summary>
    private ushort GetEquipEffectLevel(CItemBase itemBase)
    {
        ushort lvl = 0;
        CEquipItem item = itemBase as CEquipItem;
        if (item != null)
        {
            ClothEffectStaticDataMgr ClothEffectMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;
            ClothEffectInfo info = ClothEffectMgr.GetClothEffectInfoByEffectId(item.m_EffectId);
            if (info != null)
            {
                lvl = info.m_Level;
            }
        }
        return lvl;
    }
    public List<CItemBase> GetClothList()
    {
        List<CItemBase> retListBuff = new List<CItemBase>();
        // With no player item, the result is an empty list rather than null.
        if (m_PlayerItem != null)
        {
            List<CItemBase> tmpListBuff = m_PlayerItem.GetItemList(Item_Column.ItemBagColumn_ClothCapsule);
            for (int i = 0; i < tmpListBuff.Count; i++)
            {
                if (CheckItem(tmpListBuff[i]))
                {
                    retListBuff.Add(tmpListBuff[i]);
                }
            }
        }

        return retListBuff;
    }
    public List<CItemBase> GetSealList()
    {
        List<CItemBase> retListBuff = new List<CItemBase>();
        return retListBuff;
    }
    public bool CheckItem(CItemBase itemBase)
    {
        bool ret = false;
        ClothEffectStaticDataMgr ClothEffectMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;
        CEquipItem item = itemBase as CEquipItem;
        // An item qualifies only if it is equipment, has a nonzero effect id, sits in a head,
        // body, leg, feet or suit slot, and has level-up data for that effect.
        if (item != null && item.m_EffectId != 0 && CanEquipClothEffectType((ItemCloth_Type)item.GetClothPos()) 
            && ClothEffectMgr.GetLevelUpInfo(item.m_EffectId) != null)
        {
            ret = true;
        }
        return ret;
    }
    bool CanEquipClothEffectType(ItemCloth_Type clothType)
    {
        if (clothType == ItemCloth_Type.ItemCloth_Type_Head ||
            clothType == ItemCloth_Type.ItemCloth_Type_Body ||
            clothType == ItemCloth_Type.ItemCloth_Type_Leg ||
            clothType == ItemCloth_Type.ItemCloth_Type_Feet ||
            clothType == ItemCloth_Type.ItemCloth_Type_Suit)
            return true;

        return false;
    }


}
