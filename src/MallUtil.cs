/*
 * Static helpers that turn mall goods into one entry per price tier and wrap them into network
 * requests. AddGood and CreateTypeGoodMap build a map from item type to an index map, whose keys 0
 * to 3 hold one MallGood for each positive price tier. GetFirstGood, IsSameGood and the lookup
 * helpers read those maps back. TransGoodToPeddle reduces a tier entry to its type, pay type,
 * chosen index and final cost, which OnBuy, OnRenew and SendGood put into their messages;
 * AskForGood and OnDesire send only the type and index. The remaining helpers map goods to
 * quantity labels and to a tag sprite.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Guide;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Data.Tips;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.UI.Mall;

public class MallUtil
{
	/// <summary>
	/// Tier labels built from the ItemBag_Day, ItemBag_Forever and ItemBag_Experience tips for
	/// equipment, and from ItemBag_Unit for other goods; list position i labels tier index i.
	/// </summary>
	private static List<string> numsLabelEquip = new List<string>();
	private static List<string> numsLabelNone = new List<string>();
	static MallUtil()
	{
		numsLabelEquip.Add("1" + SystemTips.GetTipsContent("ItemBag_Day"));
		numsLabelEquip.Add("7" + SystemTips.GetTipsContent("ItemBag_Day"));
		numsLabelEquip.Add("30" + SystemTips.GetTipsContent("ItemBag_Day"));
		numsLabelEquip.Add(SystemTips.GetTipsContent("ItemBag_Forever"));
		numsLabelEquip.Add(SystemTips.GetTipsContent("ItemBag_Experience"));
		numsLabelNone.Add("1" + SystemTips.GetTipsContent("ItemBag_Unit"));
		numsLabelNone.Add("5" + SystemTips.GetTipsContent("ItemBag_Unit"));
		numsLabelNone.Add("10" + SystemTips.GetTipsContent("ItemBag_Unit"));
		numsLabelNone.Add("20" + SystemTips.GetTipsContent("ItemBag_Unit"));
	}
	/// <summary>
	/// Returns a new list copied from the equipment or non-equipment labels, so callers can change
	/// it without touching the shared tables; a null good gives an empty list.
	/// </summary>
	public static List<string> GetNumsLabel(MallGood goods)
	{
		List<string> listLabel = new List<string>();
		if (goods != null)
		{
			if (goods.m_ItemInfo.IsEquip())
			{
				int nCount = numsLabelEquip.Count;
				for (int i = 0; i < nCount; i++)
				{
					listLabel.Add(numsLabelEquip[i]);
				}
			}
			else
			{
				int nCount = numsLabelNone.Count;
				for (int i = 0; i < nCount; i++)
				{
					listLabel.Add(numsLabelNone[i]);
				}
			}
		}
		return listLabel;
	}

	public static string GetStrSelIndex(MallGood goods)
	{
		if (goods != null)
		{
			if (goods.m_ItemInfo.IsEquip())
			{
				// m_nIndexInMap picks the tier label; equipment has five labels and other goods
				// have four, so the index must be within that range.
				return numsLabelEquip[goods.m_nIndexInMap];
			}
			else
			{
				return numsLabelNone[goods.m_nIndexInMap];
			}
		}
		return string.Empty;			
	}
	
	/// <summary>
	/// Adds a good under its type only when that type is not yet present. A duplicate type, null
	/// input, type 0, or a good that is still invalid after the item lookup returns false and
	/// leaves the map unchanged.
	/// </summary>
	public static bool AddGood(XQHashtable aTypeGoodMap, MallGood aGood)
	{
		if (aTypeGoodMap == null || aGood == null || aGood.m_nType == 0)
		{
			return false;
		}
		if (!aGood.IsValid())
		{
			// An invalid good is given its item info from ItemDataMgr by type, and is then checked
			// again.
			CItemInfo item = ItemDataMgr.GetByID(aGood.m_nType);
			if (item != null){aGood.m_ItemInfo = item;}
		}
		if(!aGood.IsValid())
		{
			return false;
		}
		if(!aTypeGoodMap.Contains(aGood.m_nType))
		{
			XQHashtable aIndexGoodMap = new XQHashtable();
			if(aIndexGoodMap != null)
			{
				// Tier 0 is the passed object itself, not a copy, so its m_nIndexInMap is set to 0
				// even when m_nPrice is not positive.
				MallGood pGood = aGood;
				pGood.m_nIndexInMap = 0;
				if(pGood.m_nPrice > 0)
				{
					aIndexGoodMap.Add(pGood.m_nIndexInMap, pGood);
				}
				if(pGood.m_nPrice1 > 0)
				{
					// Each extra tier is a clone whose m_nPrice is overwritten with that tier's
					// price, so every entry reads its own price from m_nPrice; for example, prices
					// 0/50/0/200 produce entries at indices 1 and 3 only.
					MallGood pGood1 = aGood.Clone();
					if(pGood1 != null){pGood1.m_nIndexInMap = 1;pGood1.m_nPrice = pGood1.m_nPrice1;aIndexGoodMap.Add(pGood1.m_nIndexInMap, pGood1);}
				}
				if(pGood.m_nPrice2 > 0)
				{
					MallGood pGood1 = aGood.Clone();
					if(pGood1 != null){pGood1.m_nIndexInMap = 2;pGood1.m_nPrice = pGood.m_nPrice2;aIndexGoodMap.Add(pGood1.m_nIndexInMap, pGood1);}
				}
				if(pGood.m_nPrice3 > 0)
				{
					MallGood pGood1 = aGood.Clone();
					if(pGood1 != null){pGood1.m_nIndexInMap = 3;pGood1.m_nPrice = pGood.m_nPrice3;aIndexGoodMap.Add(pGood1.m_nIndexInMap, pGood1);}
				}
				// The type is added, and true is returned, even when no tier price is positive,
				// which leaves an empty index map.
				aTypeGoodMap.Add(aGood.m_nType, aIndexGoodMap);
				return true;
			}
		}
		return false;
	}

	public static MallGood GetFirstGood(XQHashtable aIndexGoodMap)
	{
		if (aIndexGoodMap != null && aIndexGoodMap.Count > 0)
		{
			// Returns the first valid entry with a positive price in the map's key enumeration;
			// returns null when there is none or the map is null or empty.
			foreach (byte index in aIndexGoodMap.Keys)
			{
				MallGood good = (MallGood)aIndexGoodMap[index];
				if (good != null && good.IsValid() && good.m_nPrice > 0)
				{
					return good;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Builds a new type map from a map of goods keyed by id, using AddGood for each good; returns
	/// null for a null or empty input.
	/// </summary>
	public static XQHashtable CreateTypeGoodMap(XQHashtable aGoodMap,ref uint nType)
	{
		if (aGoodMap != null && aGoodMap.Count > 0)
		{
			XQHashtable aTypeGoodMap = new XQHashtable();
			if (aTypeGoodMap != null)
			{
				foreach (uint id in aGoodMap.Keys)
				{
					MallGood good = (MallGood)aGoodMap[id];
					AddGood(aTypeGoodMap, good);
					// nType ends up as the type of the last good enumerated, or 0 if that entry
					// was null.
					nType = good != null ? good.m_nType : 0;
				}
				return aTypeGoodMap;
			}
		}
		return null;
	}

	//排除价格信息
	public static PeddleGood TransGoodToPeddle(MallGood aGood)
	{
		if (aGood != null && aGood.IsValid())
		{
			PeddleGood peddleGood = new PeddleGood();
			if (peddleGood != null)
			{
				peddleGood.m_nType = aGood.m_nType;
				peddleGood.m_nPayType = aGood.m_nPayType;	
				//选择的价格索引
				peddleGood.m_nSelIndex = aGood.m_nIndexInMap;

				//单独管理原始价格和折扣
				if (peddleGood.m_nPayType == (int)GOODS_PAYTYPE.GPT_COUPON)//代金券,不打折
				{
					// Coupon payment takes the tier price as it is, with no discount.
					if (peddleGood.m_nSelIndex == 1)
					{
						peddleGood.m_nCost = aGood.m_nPrice1;
					}
					else if (peddleGood.m_nSelIndex == 2)
					{
						peddleGood.m_nCost = aGood.m_nPrice2;
					}
					else if (peddleGood.m_nSelIndex == 3)
					{
						peddleGood.m_nCost = aGood.m_nPrice3;
					}
					else if (peddleGood.m_nSelIndex == (int)GOODS_USESTYLE.GUS_EQUIP)
					{
						// Reached only for a selected index other than 1 to 3 that equals
						// GUS_EQUIP; the cost is then 0.
						peddleGood.m_nCost = 0;
					}
					else
					{
						// Any other index, including tier 0, uses the base price.
						peddleGood.m_nCost = aGood.m_nPrice;
					}
				}
				else//其他支付方式 打折扣
				{
					if(peddleGood.m_nSelIndex == 1)
					{
						// m_nDiscount is a percentage, and the result is floored after scaling:
						// price 250 at 80 gives 200, and price 99 at 85 gives 84.15, which floors
						// to 84.
						peddleGood.m_nCost = (uint)Mathf.FloorToInt((aGood.m_nPrice1 * aGood.m_nDiscount) / 100.0f);
					}
					else if(peddleGood.m_nSelIndex == 2)
					{
						peddleGood.m_nCost = (uint)Mathf.FloorToInt((aGood.m_nPrice2 * aGood.m_nDiscount) / 100.0f);
					}
					else if(peddleGood.m_nSelIndex == 3)
					{
						peddleGood.m_nCost = (uint)Mathf.FloorToInt((aGood.m_nPrice3 * aGood.m_nDiscount) / 100.0f);
					}
					else if (peddleGood.m_nSelIndex == (int)GOODS_USESTYLE.GUS_EQUIP)
					{
						peddleGood.m_nCost = 0;
					}
					else
					{
						peddleGood.m_nCost = (uint)Mathf.FloorToInt((aGood.m_nPrice * aGood.m_nDiscount) / 100.0f);
					}
				}
				
				//单独管理折扣信息
				peddleGood.m_bUseCoupon = aGood.m_bUseCoupon;
				return peddleGood;
			}
		}
		return null;
	}

	public static void RequestSomeGoods(List<uint> aListType)
	{
		GameMsg_C2S_MallSomeGoods aGameMsg = new GameMsg_C2S_MallSomeGoods();
		// Nothing is sent for an empty list.
		if(aGameMsg != null && aListType.Count > 0)
		{
			aGameMsg.aListType = aListType;
			NetworkMgr.SendMsg(aGameMsg);
		}
	}

	public static bool OnBuy(GoodsBill aBill, byte nBuyFromType)
	{
		if (aBill != null && aBill.m_aSelGoodMap != null && aBill.m_aSelGoodMap.Count > 0)
		{
			GameMsg_C2S_MallBuy aGameMsg = new GameMsg_C2S_MallBuy();
			if (aGameMsg != null)
			{
				aGameMsg.nBuyFromType = nBuyFromType;

				// Each selected good becomes one purchase line, converted by TransGoodToPeddle.
				foreach (uint id in aBill.m_aSelGoodMap.Keys)
				{
					MallGood good = (MallGood)aBill.m_aSelGoodMap[id];
					
					aGameMsg.AddGood(TransGoodToPeddle(good));
				}
				NetworkMgr.SendMsg(aGameMsg);
				
				// After sending, waits for the server's buy result message.
				MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MALL_BUYRESULT);
				return true;
			}
		}
		return false;
	}	

	public static bool OnRenew(GoodsBill aBill,ushort nColumn, ushort nIndex)
	{
		if (aBill != null && aBill.m_aSelGoodMap != null && aBill.m_aSelGoodMap.Count > 0)
		{
			GameMsg_C2S_MallRenewItem aGameMsg = new GameMsg_C2S_MallRenewItem();
			if (aGameMsg != null)
			{
				// nColumn and nIndex are copied into the message as given, to identify the item to
				// renew.
				aGameMsg.nColumn = nColumn;
				aGameMsg.nIndex = nIndex;
				aGameMsg.nbFirstUseChange = 1;
				foreach (uint id in aBill.m_aSelGoodMap.Keys)
				{
					MallGood good = (MallGood)aBill.m_aSelGoodMap[id];
					aGameMsg.AddGood(TransGoodToPeddle(good));
				}
				// Unlike OnBuy, no wait for a reply is started here.
				NetworkMgr.SendMsg(aGameMsg);
				return true;
			}
		}
		return false;
	}	

	public static bool SendGood(SendGoodInfo aSendGoodInfo)
	{
		// A gift needs a positive destination role ID and a valid good; only that one good is
		// converted and sent, together with the text in strInfo.
		if (aSendGoodInfo != null && aSendGoodInfo.m_nDestRoleID > 0)
		{
			MallGood good = aSendGoodInfo.aGood;
			
			if (good != null && good.IsValid())
			{
				GameMsg_C2S_MallSend aGameMsg = new GameMsg_C2S_MallSend();
				if (aGameMsg != null)
				{
					aGameMsg.nDestRoleID = aSendGoodInfo.m_nDestRoleID;
					
					aGameMsg.AddGood(TransGoodToPeddle(good));
					
					aGameMsg.strInfo = aSendGoodInfo.strInfo;
					
					NetworkMgr.SendMsg(aGameMsg);
					return true;
				}
			}
		}
		return false;
	}	

	public static bool AskForGood(AskForGoodInfo aAskForGoodInfo)
	{
		if (aAskForGoodInfo != null)
		{
			MallGood good = aAskForGoodInfo.aGood;
			
			if (good != null && good.IsValid())
			{
				GameMsg_C2S_MallAskFor aGameMsg = new GameMsg_C2S_MallAskFor();
				if (aGameMsg != null)
				{
					aGameMsg.nDestRoleID = aAskForGoodInfo.m_nDestRoleID;

					// Asking for a good sends only its type and tier index, with no cost; the
					// destination ID is not checked here.
					aGameMsg.nSelGoodType = good.m_nType;
					aGameMsg.nSelIndex = good.m_nIndexInMap;
					
					aGameMsg.strInfo = aAskForGoodInfo.strInfo;
					
					NetworkMgr.SendMsg(aGameMsg);
					return true;
				}
			}
		}
		return false;
	}	

	public static bool OnDesire(XQHashtable aIndexGoodMap)
	{
		if (aIndexGoodMap != null)
		{
			// The request uses the type of the first valid tier that has a positive price.
			MallGood good = GetFirstGood(aIndexGoodMap);
			if (good != null && good.IsValid())
			{
				GameMsg_C2S_MallDesire aGameMsg = new GameMsg_C2S_MallDesire();
				if (aGameMsg != null)
				{
					aGameMsg.nTypeID = good.m_nType;
					NetworkMgr.SendMsg(aGameMsg);
					return true;
				}
			}
		}
		return false;
	}
	
	public static bool IsGoodMapContainItem(XQHashtable aIndexGoodMap, uint nItemType)
	{
		// True if any entry in the index map has the given type; type 0 always gives false.
		if (aIndexGoodMap != null && aIndexGoodMap.Count > 0 && nItemType > 0)
		{
			foreach (byte index in aIndexGoodMap.Keys)
			{
				MallGood good = (MallGood)aIndexGoodMap[index];
				if (good != null && good.m_nType == nItemType)
				{
					return true;
				}
			}
		}
		return false;
	}

	public static bool IsSameGood(XQHashtable aIndexGoodMap,XQHashtable aIndexGoodMap2)
	{
		if (aIndexGoodMap != null && aIndexGoodMap.Count > 0 && aIndexGoodMap2 != null && aIndexGoodMap2.Count > 0)
		{
			// Two index maps match when their first valid priced entries share a type.
			MallGood good = GetFirstGood(aIndexGoodMap);
			MallGood good2 = GetFirstGood(aIndexGoodMap2);
			if (good != null && good2 != null && good.m_nType == good2.m_nType)
			{
				return true;
			}
		}
		return false;
	}

	public static XQHashtable GetIndexMapFromTypeMap(XQHashtable aTypeGoodMap, uint nItemType)
	{
		if (aTypeGoodMap != null && aTypeGoodMap.Count > 0 && nItemType > 0)
		{
			// Scans every index map instead of using nItemType as a key, and returns the first map
			// that holds a good of that type.
			foreach (uint id in aTypeGoodMap.Keys)
			{
				XQHashtable aIndexGoodMap = (XQHashtable)aTypeGoodMap[id];
				if (aIndexGoodMap != null)
				{
					foreach (byte index in aIndexGoodMap.Keys)
					{
						MallGood good = (MallGood)aIndexGoodMap[index];
						if (good != null && good.m_nType == nItemType)
						{
							return aIndexGoodMap;
						}
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// These predicates read flags of a good that must be non-null; any positive flag value counts
	/// as set.
	/// </summary>
	public static bool IsEnjoy(MallGood goods)
	{
		return goods.m_nOnlyM > 0? true:false;
	}
	
	public static bool IsVip(MallGood goods)
	{
		return goods.m_nIsVip > 0? true:false;
	}
	
	public static bool IsHot(MallGood goods)
	{
		return goods.m_nHot > 0? true:false;
	}
	
	public static bool IsNew(MallGood goods)
	{
		return goods.m_nIsNew > 0? true:false;
	}
	
	public static bool IsRebate(MallGood goods)
	{
		// Only a discount strictly between 0 and 100 counts: 80 is a rebate, while 0 and 100 are
		// not.
		return goods.m_nDiscount < 100 && goods.m_nDiscount > 0? true:false;
	}
	
	public static bool IsOnlyM(MallGood goods)
	{
		return goods.m_nPayType == (int)GOODS_PAYTYPE.GPT_DIAMOND? true:false;
	}
	
	public static bool IsCoupon(MallGood goods)
	{
		return goods.m_nPayType == (int)GOODS_PAYTYPE.GPT_COUPON? true:false;
	}
	
	public static bool CanUseAllGoldCoin(MallGood goods)
	{
		return goods.m_nPayType == (int)GOODS_PAYTYPE.GPT_ALL_GOLD? true:false;
	}
	
	public static bool CanUseAllMBbind(MallGood goods)
	{
		return goods.m_nPayType == (int)GOODS_PAYTYPE.GPT_ALL_MB_BIND? true:false;
	}

	/// <summary>
	/// Shows at most one tag sprite, chosen by the first matching check in the order below; a null
	/// or precious good, or one that matches no check, hides the icon.
	/// </summary>
	public static void SetTagIconForGoods(MallGood goods,UISprite tagIcon,bool inMall)
	{
		//根本没有角标 用于infobipanel的物品栏里面的
		if (goods == null)
		{
			tagIcon.gameObject.SetActive(false);
			return;
		}
		
		if (goods.IsPrecious)
		{
			tagIcon.gameObject.SetActive(false);
			return;
		}
		
		// show tag icon from left to right
		tagIcon.gameObject.SetActive(true);
		 if (IsOnlyM(goods))
 		{
 			tagIcon.spriteName = "zhenpin";
 		}else if (IsEnjoy(goods))
 		{
			tagIcon.spriteName = "zunxiang";
 		}else if (IsVip(goods))
 		{
			tagIcon.spriteName = "biaoqian_vip";
 		}else if (IsHot(goods))
 		{
			tagIcon.spriteName = "hot";
 		}else if (IsNew(goods))
 		{
 			tagIcon.spriteName = "new";
 		}else if (IsRebate(goods))
 		{
 			tagIcon.spriteName = "dazhe";
 		}else if (IsCoupon(goods))
 		{
			tagIcon.spriteName = "shouquan";
		}
		else
		{
			tagIcon.gameObject.SetActive(false);
		}
	}
}
