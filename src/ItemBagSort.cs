/*
 * Reorders bag items in place. Sort splits the list into five groups: default cloth for its slot,
 * cloth matching what the main player wears, other cloth, badges and wedding rings, then
 * everything else. It sorts each group and writes the groups back in that order, dropping null
 * entries. SortArrange and SortNew instead move the items whose column and index match a list of
 * move records, to the end or to the front. Time order comes from GetItemTime, which both
 * SortByTime and SortByClothPos use.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

public class ItemBagSort {

	static Comparison<CItemBase> cic;
	
	public void Sort (List<CItemBase> listItemBase)
	{
		List<CItemBase> listDefaultCloth = new List<CItemBase>();
		List<CItemBase> listHasItem = new List<CItemBase>();
		List<CItemBase> listClothItem = new List<CItemBase>();
		List<CItemBase> listLimitedItem = new List<CItemBase>();
		List<CItemBase> listOtherItem = new List<CItemBase>();
		
		for (int i=0; i < listItemBase.Count; ++i) 
		{
			CItemBase itemBase = listItemBase[i];
			if (itemBase == null) 
			{
				continue;
			}
			
			if (itemBase.IsCloth()) 
			{
				// A cloth item that is both the default and the one currently worn lands in the
				// default group, since that test comes first.
				if(IsDefaultCloth((CEquipItem)itemBase))
				{
					listDefaultCloth.Add(itemBase);
				}
				else if(HasEquip((CEquipItem)itemBase))
				{
					listHasItem.Add(itemBase);
				}
				else
				{
					listClothItem.Add(itemBase);
				}				
			} 
			else if (itemBase.IsBadge() || itemBase.IsWeddingRing()) 
			{
				listLimitedItem.Add (itemBase);
			}
			else
			{
				listOtherItem.Add(itemBase);
			}
		}
		
		SortByClothPos(listDefaultCloth);
		SortByClothPos(listHasItem);
		SortByClothPos(listClothItem);
		SortByTime (listLimitedItem);
		SortExpandable(listOtherItem);
		
		// The caller's list is rebuilt from the groups, so its reference stays the same while its
		// content is reordered.
		listItemBase.Clear ();
		listItemBase.AddRange(listDefaultCloth);
		listItemBase.AddRange(listHasItem);
		listItemBase.AddRange(listClothItem);
		listItemBase.AddRange(listLimitedItem);
		listItemBase.AddRange(listOtherItem);
	}
	
	public void SortArrange(List<CItemBase> listItem, List<MoveItemInfo> listDestInfo )
	{
		List<CItemBase> listChangedItem = new List<CItemBase>();
		{
			// With no move records the list is left as it is.
			if (listDestInfo.Count > 0) 
			{
				
				for (int i =0; i < listItem.Count; ++i) 
				{
					for(int j = 0; j < listDestInfo.Count; ++ j)
					{
						if(listItem[i].m_nColumn == listDestInfo[j].mColumn && listItem[i].m_nIndex == listDestInfo[j].mIndex)
						{					
							//如果找到添加到列表中
							listChangedItem.Add(listItem[i]);
							// One match is enough; break moves on to the next item.
							break;
						}
					}
				}
				
				//删除所有变化的物品
				for (int i=0; i < listChangedItem.Count; ++i) 
				{
					listItem.Remove (listChangedItem[i]);
				}				
			
				// Matched items go to the end in the order they had in the list, e.g. [A,B,C] with
				// records for A and C gives [B,A,C].
				listItem.AddRange(listChangedItem);
				
			}
		}
	}
	
	public void SortNew(List<CItemBase> listItem, List<MoveItemInfo> listNewInfo )
	{
		// A null or empty record list leaves the order unchanged.
		if (listNewInfo!= null && listNewInfo.Count > 0) 
		{
			List<CItemBase> listChangedItem = new List<CItemBase>();

			for (int i =0; i < listItem.Count; ++i) 
			{
				for(int j = 0; j < listNewInfo.Count; ++j)
				{
					if(listItem[i].m_nColumn == listNewInfo[j].mColumn && listItem[i].m_nIndex == listNewInfo[j].mIndex)
					{					
						//如果找到添加到列表中
						listChangedItem.Add(listItem[i]);
						break;
					}
				}
			}
				
			//删除所有变化的物品
			for (int i=0; i < listChangedItem.Count; ++i) 
			{
				listItem.Remove (listChangedItem[i]);
			}
				
			//copy原先容器中的物品
			List<CItemBase> oldTempList = new List<CItemBase>(listItem);

			//添加所有的变化的物品
			listItem.Clear();
			listItem.AddRange(listChangedItem);
			//添加原先所有的物品
			listItem.AddRange(oldTempList);
							
		}
	}
	
	void SortByClothPos (List<CItemBase> listItemBase)
	{
		// Sorting by time first and then swapping only on a strictly larger slot means items on
		// the same slot keep their time order.
		SortByTime(listItemBase);

		for (int i=0; i < listItemBase.Count; ++i) 
		{
			// Bubble sort by cloth slot: each pass carries the largest remaining slot value to the
			// end of the unsorted part.
			for (int j=0; j < listItemBase.Count - 1 - i; ++j) 
			{
				int next = j+1;
				if (listItemBase[j] != null && listItemBase[j].ItemInfo != null && listItemBase[next] != null && listItemBase[next] != null && listItemBase[j].ItemInfo.GetClothPos() > listItemBase[next].ItemInfo.GetClothPos())
				{
					CItemBase temp = listItemBase[next];
					listItemBase[next] = listItemBase[j];
					listItemBase[j] = temp;
				}
			}
		}
	}
	public void SortByTime(List<CItemBase> listItemBase)
	{
		// List.Sort is not stable, so items with the same time value may end up in any order.
		listItemBase.Sort(delegate (CItemBase a, CItemBase b)     
		{
		    return GetItemTime(a).CompareTo(GetItemTime(b));
		});

	}
	/**
	 * 将背包中物品按可扩展物品放前，其他物品放后排序
	 */
	void SortExpandable (List<CItemBase> listItemBase)
	{
		listItemBase.Sort(delegate(CItemBase a, CItemBase b) 
		{
			// Comparing b to a gives descending order on this type field, so a value of 1 comes
			// before 0.
			return b.m_ItemInfo.m_anType[2].CompareTo(a.m_ItemInfo.m_anType[2]);
		});
	}
	
	int GetItemTime(CItemBase a)
	{
		// Matune values of zero or below become int.MaxValue, so those items sort after every item
		// with a positive value.
		int time = a.Matune;
		if (time <= 0) {
			time = int.MaxValue;
		}
		
		return time;
	}
	
	bool IsDefaultCloth (CEquipItem equipItem)
	{
		bool flag = false;
		if (equipItem != null && CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleItem !=null) 
		{
			// The item's cloth slot picks the default equip for that slot; the match is by item
			// type, not by instance.
			CEquipItem tempEquipItem = CommonLogicData.MainPlayer.RoleItem.GetDefaultEquip((ItemCloth_Type)equipItem.GetClothPos());	
			//取的cloth默认设为null
			if(tempEquipItem != null)
			{
				flag = equipItem.ItemInfo.m_nType == tempEquipItem.ItemInfo.m_nType;
			}
		}
		return flag;
	}
	
	bool HasEquip (CEquipItem equipItem)
	{
		bool flag = false;
		if (equipItem != null && CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleItem !=null) 
		{
			// Same test as IsDefaultCloth, but against what is currently equipped in that slot;
			// false when the player, the role items or the slot's equip is missing.
			CEquipItem tempEquipItem = CommonLogicData.MainPlayer.RoleItem.GetCurrentEquip((ItemCloth_Type)equipItem.GetClothPos());
			//取的cloth默认设为null
			if(tempEquipItem != null)
			{
				flag = equipItem.ItemInfo.m_nType == tempEquipItem.ItemInfo.m_nType;
			}
		}
		return flag;
	}
}
