/*
 * Supplies the cloth-effect replacement UI with clothes from the player's cloth capsule column.
 * GetClothList filters that column through CheckItem and orders the result by cloth position.
 * GetClothListByType narrows that result to one position and reorders it by the level of each
 * item's current effect. No seals are offered.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;

public class ClothEffectReplaceSeed : IClothEffectSeed
{
	/// <summary>
	/// Source of the bag contents; when null, every list method returns an empty list.
	/// </summary>
	private PrideLor.Client.Logic.Role.PlayerItem m_PlayerItem;

	public ClothEffectReplaceSeed(PrideLor.Client.Logic.Role.PlayerItem item)
	{
		m_PlayerItem = item;
	}

	/*
     * 通过部位 获取换装背包内的装备列表
     */ 
	public List<PrideLor.Client.Network.Item.CItemBase> GetClothListByType(ItemCloth_Type type)
	{
		List<CItemBase> res = new List<CItemBase>();
		
		List<CItemBase> arrayClothes = GetClothList();
		
		for (int i = 0; i < arrayClothes.Count; i++)
		{
			// Compares the raw position byte, so the type argument must match a value GetClothPos
			// can return.
			if (arrayClothes[i].ItemInfo.GetClothPos() == (byte)type)
			{
				res.Add(arrayClothes[i]);
			}
		}
		
		// Re-sorts by effect level, lowest first; items without effect data count as level 0, and
		// ties have no guaranteed order.
		res.Sort(delegate(CItemBase a, CItemBase b) 
		         { 
					return GetEquipEffectLevel(a).CompareTo(GetEquipEffectLevel(b));
				}	);
		
		return res;
	}
	
	/// <summary>
	/// Looks up the item's m_EffectId in the static cloth effect table; items that are not
	/// equipment, and unknown effect ids, both yield 0.
	/// </summary>
	private ushort GetEquipEffectLevel(CItemBase itemBase)
	{
		ushort itemLevel = 0;

		CEquipItem equipItem = itemBase as CEquipItem;
		if (equipItem != null)
		{
			var clothEffectStaticDataMgr = PrideLor.Client.Data.StaticData.EffectInfoMgr.m_ClothEffectStaticDataMgr;
			var clothEffectInfo = clothEffectStaticDataMgr.GetClothEffectInfoByEffectId(equipItem.m_EffectId);
			if (clothEffectInfo != null )
			{
				itemLevel = clothEffectInfo.m_Level;
			}
		}

		return itemLevel;
	}
	
	public List<PrideLor.Client.Network.Item.CItemBase> GetClothList()
	{
		List<CItemBase> res = new List<CItemBase>();
		if (m_PlayerItem != null)
		{
            List<CItemBase> itemList = m_PlayerItem.GetItemList(Item_Column.ItemBagColumn_ClothCapsule);
			for (int i = 0; i < itemList.Count; i++)
			{
                if (CheckItem(itemList[i]))
				{
					res.Add(itemList[i]);
				}
			}
		}
		
		res.Sort(delegate(CItemBase a, CItemBase b) 
		         { return a.ItemInfo.GetClothPos().CompareTo(b.ItemInfo.GetClothPos()); }
		         );
		
		return res;
	}
	
	public List<PrideLor.Client.Network.Item.CItemBase> GetSealList()
	{
		List<CItemBase> res = new List<CItemBase>();
		return res;
	}
	
	/// <summary>
	/// Accepts only cloth equipment whose position passes CanEquipClothEffectType, whose m_nMatune
	/// is -1 and that is not flagged as an old effect cloth.
	/// </summary>
	public bool CheckItem(CItemBase itemBase)
	{
		bool result = false;
		CEquipItem itemEquip = itemBase as CEquipItem;
		if (itemEquip != null && itemEquip.IsCloth() && CanEquipClothEffectType((ItemCloth_Type)itemEquip.GetClothPos())
            && itemEquip.m_nMatune == -1 && !itemEquip.ItemInfo.m_bIsOldEffectCloth)
		{
			result = true;
		}
		return result;
	}

	private bool CanEquipClothEffectType(ItemCloth_Type clothType)
	{
		// Only these five positions qualify; any other position is rejected.
		if(clothType == ItemCloth_Type.ItemCloth_Type_None
		   || clothType == ItemCloth_Type.ItemCloth_Type_Body
		   || clothType == ItemCloth_Type.ItemCloth_Type_Leg
		   || clothType == ItemCloth_Type.ItemCloth_Type_Feet
		   || clothType == ItemCloth_Type.ItemCloth_Type_Suit)
		{
			return true;
		}

	    return false;
	}

}
