/*
 * Lists the effect seal items a player can apply to one cloth position, given the effect that
 * cloth already has. The position and the current effect id are fixed at construction. GetSealList
 * scans the expandable bag and storage and keeps one item per seal type that offers an effect for
 * that position. It drops seals that would not raise the level of the current suit and orders the
 * rest by level. The cloth list methods return nothing, and CheckItem accepts every item.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

using PrideLor.Client.Network.Item;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Cloth;
using static PrideLor.Client.Data.StaticData;

public class ClothEfffectReplaceSealSeed : IClothEffectSeed
{
	private PrideLor.Client.Logic.Role.PlayerItem m_PlayerItem;
	private ItemCloth_Type m_ClothType = ItemCloth_Type.ItemCloth_Type_Begin;
    /// <summary>
    /// Effect id already on the cloth; its static entry supplies the suit and level that each seal
    /// is compared against.
    /// </summary>
    private uint m_PreEffectId = 0;

	public ClothEfffectReplaceSealSeed(PrideLor.Client.Logic.Role.PlayerItem item, 
	                                   ItemCloth_Type clothType, uint effectId)
	{
		m_PlayerItem = item;
		m_ClothType = clothType;
        m_PreEffectId = effectId;
	}

	public ItemCloth_Type ClothType
	{
		get { return m_ClothType; }
	}
	
	public List<PrideLor.Client.Network.Item.CItemBase> GetClothListByType(ItemCloth_Type type)
	{
		// Returns an empty list; this seed offers seals only.
		List<CItemBase> res = new List<CItemBase>();
		return res;
	}
	
	public List<PrideLor.Client.Network.Item.CItemBase> GetClothList()
	{
		List<CItemBase> res = new List<CItemBase>();
		return res;
	}
	
	public List<PrideLor.Client.Network.Item.CItemBase> GetSealList()
	{
		List<CItemBase> res = new List<CItemBase>();

        // 获取效果封印列表
        ClothEffectStaticDataMgr clothEffectStaticDataMgr = EffectInfoMgr.m_ClothEffectStaticDataMgr;
        
        // 获取当前套装信息
        ClothEffectInfo effectInfo = clothEffectStaticDataMgr.GetClothEffectInfoByEffectId(m_PreEffectId);
        
        List<ClothEffectSealInfo> effectList = new List<ClothEffectSealInfo>();
        if( m_PlayerItem != null )
        {
            List<CItemBase> itemList = new List<CItemBase>();
            // 获取所有 可扩充背包封印+仓库封印
            List<CItemBase> itemExpandableList = m_PlayerItem.GetItemList(Item_Column.ItemBagColumn_Expandable);
            List<CItemBase> itemStorageList = m_PlayerItem.GetItemList(Item_Column.ItemBagColumn_Storage);
            // Either column may come back null; it is then simply left out of the scan.
            if (itemExpandableList != null)
            {
                itemList.AddRange(itemExpandableList);
            }
            if (itemStorageList != null)
            {
                itemList.AddRange(itemStorageList);
            }

            List<uint> typeList = new List<uint>();
            // 扫描两个背包 (可扩充背包和仓库)
            for (int i = 0; i < itemList.Count; i++)
            {
                // 过滤空的
                CItemBase itemBase = itemList[i];
                if (itemBase == null)
                {
                    continue;
                }

                // 过滤非效果封印的
                if (itemBase.ItemInfo == null || !itemBase.ItemInfo.IsEffectSealExpandable())
                {
                    continue;
                }

                // 判断是否有这种封印
                uint nitemType = itemList[i].ItemInfo.m_nType;
                // typeList holds the seal types already accepted, so copies of a type across both
                // columns give one entry.
                if (typeList.Contains(nitemType))
                {
                    continue;
                }

                // 获取该封印信息,判断是否有该效果;
                ClothEffectSealInfo clothEffectSealInfo = clothEffectStaticDataMgr.GetClothEffectSealInfo(nitemType);
                // A seal counts only if it has static data and a non-zero effect id for
                // m_ClothType. A type that fails here is not added to typeList, so later copies of
                // it are checked again and fail the same way.
                if (clothEffectSealInfo == null || clothEffectSealInfo.GetEffectId(m_ClothType) == 0)
                {
                    continue;
                }
                typeList.Add(nitemType);
                
                
                // 判断如果同花色,且修饰子版本低,则放入集合列表中
                if (effectInfo != null)
                {
                    // Example: the current effect is suit S at level 2. A suit S seal at level 3
                    // is kept and one at level 2 is dropped, while a seal of any other suit is
                    // kept whatever its level.
                    if (effectInfo.m_SuitID == clothEffectSealInfo.SuitID)
                    {
                        if (effectInfo.m_Level < clothEffectSealInfo.Level)
                        {
                            // 放入列表中
                            effectList.Add(clothEffectSealInfo);
                        }
                    }
                    else
                    {
                        effectList.Add(clothEffectSealInfo);
                    }
                }
                else
                {
                    // 当前身上无穿衣效果则放入列表中
                    effectList.Add(clothEffectSealInfo);
                }
            }
        }   
                
        // 排序集合列表
        effectList.Sort(delegate(ClothEffectSealInfo a, ClothEffectSealInfo b) { return a.Level.CompareTo(b.Level); });
        
        // 根据集合列表信息列表返回封印列表
        for(int i = 0; i < effectList.Count; i++)
        {
            // Walks the seals in ascending level order and maps each back to an item of its type;
            // types with no item found are skipped. If m_PlayerItem is null, effectList is empty,
            // so this loop does not run.
            CItemBase itemBase = m_PlayerItem.GetItemByType(effectList[i].ItemType);
            if( itemBase != null )
            {
                res.Add(itemBase);
            }
        }        
				
		return res;
	}
		
	public bool CheckItem(CItemBase itemBase)
	{
		// Accepts every item without any check.
		return true;
	}

}
