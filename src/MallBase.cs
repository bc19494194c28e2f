/*
 * Static helpers for mall goods kept in XQHashtable maps, and for the client-to-server mall
 * messages. Goods sit in two levels: a type map keyed by item type id, and under each type an
 * index map keyed by byte 0–3, with one entry per positive price tier. Lookup helpers walk these
 * maps. The buy, renew, send, ask-for and desire methods turn goods into a PeddleGood or a type id
 * and send a message through NetworkMgr; they return false without sending when input is missing
 * or invalid.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Network;
using PrideLor.Client.Data;
using PrideLor.Client.Network.Chat;
using PrideLor.Client.Data.GeneEffect;
using PrideLor.Client.Data.Tips;

using PrideLor.Client.Logic.Tips;

public class MallBase
{
    /// <summary>
    /// Returns false for null input, type 0, a good that is still invalid after an item info
    /// lookup, or a type already in the map, so the first good added for a type wins and later ones
    /// are not merged. It returns true even when no price is positive, in which case the type gets
    /// an empty index map.
    /// </summary>
    public static bool AddGood(XQHashtable aTypeGoodMap, MallGood aGood)
    {
        if (aTypeGoodMap == null || aGood == null || aGood.m_nType == 0)
            return false;
        // A good failing IsValid gets item info looked up by its type from static data, and is
        // then checked again.
        if (!aGood.IsValid())
        {
            CItemInfo item = PrideLor.Client.Data.StaticData.ItemDataMgr.GetByID(aGood.m_nType);
            if (item != null)
            {
                aGood.m_ItemInfo = item;
            }
        }
        if (!aGood.IsValid()) 
            return false;
        if(!aTypeGoodMap.Contains(aGood.m_nType))
        {
            XQHashtable aIndexGoodMap = new XQHashtable();
            if (aIndexGoodMap != null)
            {
                // Index 0 holds the passed object itself, so the caller's good has m_nIndexInMap
                // set to 0; tiers 1–3 are clones.
                aGood.m_nIndexInMap = 0;
                if(aGood.m_nPrice > 0)
                {
                    aIndexGoodMap.Add((byte)0, aGood);
                }
                // Each tier becomes its own entry whose m_nPrice is that tier's price; for
                // example, prices 100, 0, 300, 0 give keys 0 and 2, with entry 2 a clone priced
                // 300.
                if (aGood.m_nPrice1 > 0)
                {
                    MallGood aGood1 = aGood.Clone();
                    if (aGood1 != null)
                    {
                        aGood1.m_nIndexInMap = 1;
                        aGood1.m_nPrice = aGood1.m_nPrice1;
                        aIndexGoodMap.Add((byte)1, aGood1);
                    }
                }
                if (aGood.m_nPrice2 > 0)
                {
                    MallGood aGood2 = aGood.Clone();
                    if (aGood2 != null)
                    {
                        aGood2.m_nIndexInMap = 2;
                        aGood2.m_nPrice = aGood.m_nPrice2;
                        aIndexGoodMap.Add((byte)2, aGood2);
                    }
                }
                if (aGood.m_nPrice3 > 0)
                {
                    MallGood aGood3 = aGood.Clone();
                    if (aGood3 != null)
                    {
                        aGood3.m_nIndexInMap = 3;
                        aGood3.m_nPrice = aGood.m_nPrice3;
                        aIndexGoodMap.Add((byte)3, aGood3);
                    }
                }
                aTypeGoodMap.Add(aGood.m_nType, aIndexGoodMap);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the first entry, in the map's enumeration order, that is non-null, valid and has a
    /// positive price; it returns null for an empty or null map.
    /// </summary>
    public static PrideLor.Client.Network.Mall.MallGood GetFirstGood(XQHashtable aIndexGoodMap)
    {
        if (aIndexGoodMap != null && aIndexGoodMap.Count > 0)
        {
            foreach (byte pkey in aIndexGoodMap.Keys)
            {
                PrideLor.Client.Network.Mall.MallGood tmpGood = (PrideLor.Client.Network.Mall.MallGood)aIndexGoodMap[pkey];
                if (tmpGood != null && tmpGood.IsValid() && tmpGood.m_nPrice > 0)
                {
                    return tmpGood;
                }
            }
        }
        return null;
    }
        
    /// <summary>
    /// Builds a new type map from a flat map of goods; goods that AddGood rejects are skipped
    /// without notice. nType ends as the type of the last good enumerated (0 if that one is null),
    /// which may not be a type that was added. It returns null for null or empty input.
    /// </summary>
    public static XQHashtable CreateTypeGoodMap(XQHashtable aGoodMap, ref uint nType)
    {
        if (aGoodMap != null && aGoodMap.Count > 0)
        {
            XQHashtable aTypeGoodMap = new XQHashtable();
            if (aTypeGoodMap != null)
            {
                foreach (uint pkey in aGoodMap.Keys)
                {
                    PrideLor.Client.Network.Mall.MallGood tmpGood = (PrideLor.Client.Network.Mall.MallGood)aGoodMap[pkey];
                    AddGood(aTypeGoodMap,tmpGood);
                    nType = tmpGood != null ? tmpGood.m_nType : 0;
                }
                return aTypeGoodMap;
            }
        }
        return null;
    }

    /// <summary>
    /// m_nSelIndex carries the chosen price tier. The cost applies the discount as a percentage,
    /// for example a price of 250 at discount 80 gives 250 × 80 / 100 = 200. It returns null for a
    /// null or invalid good.
    /// </summary>
    public static PeddleGood TransGoodToPeddle(PrideLor.Client.Network.Mall.MallGood aGood)
    {
        if (aGood != null && aGood.IsValid())
        {
            PeddleGood tmpGood = new PeddleGood();
            if (tmpGood != null)
            {
                tmpGood.m_nType = aGood.m_nType;
                tmpGood.m_nPayType = aGood.m_nPayType;
                tmpGood.m_nSelIndex = aGood.m_nIndexInMap;
                tmpGood.m_nCost = aGood.m_nPrice * aGood.m_nDiscount / 100;
                return tmpGood;
            }
        }
        return null;
    }

    /// <summary>
    /// Nothing is sent for an empty list; the message holds the caller's list itself.
    /// </summary>
    public static void RequestSomeGoods(List<uint> aListType)
    {
        GameMsg_C2S_MallSomeGoods tmpMsg = new GameMsg_C2S_MallSomeGoods();
        if (tmpMsg != null && aListType.Count > 0)
        {
            tmpMsg.aListType = aListType;
            NetworkMgr.SendMsg(tmpMsg);
        }
    }

    /// <summary>
    /// Sends every selected good in the bill in one buy message and returns true once it is sent;
    /// an empty or missing bill sends nothing.
    /// </summary>
    public static bool OnBuy(GoodsBill aBill, byte nBuyFromType)
    {
        if (aBill != null && aBill.m_aSelGoodMap != null && aBill.m_aSelGoodMap.Count > 0)
        {
            GameMsg_C2S_MallBuy tmpMsg = new GameMsg_C2S_MallBuy();
            if (tmpMsg != null)
            {
                tmpMsg.nBuyFromType = nBuyFromType;
                foreach(uint pkey in aBill.m_aSelGoodMap.Keys)
                {
                    MallGood tmpGood = (MallGood)aBill.m_aSelGoodMap[pkey];
                    tmpMsg.AddGood(TransGoodToPeddle(tmpGood));
                }

                NetworkMgr.SendMsg(tmpMsg);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Like OnBuy, but it also names the column and index of the item being renewed, and always
    /// sets nbFirstUseChange to 1.
    /// </summary>
    public static bool OnRenew(GoodsBill aBill, ushort nColumn, ushort nIndex)
    {
        if (aBill != null && aBill.m_aSelGoodMap != null && aBill.m_aSelGoodMap.Count > 0)
        {
            GameMsg_C2S_MallRenewItem tmpMsg = new GameMsg_C2S_MallRenewItem();
            if (tmpMsg != null)
            {
                tmpMsg.nColumn = nColumn;
                tmpMsg.nIndex = nIndex;
                tmpMsg.nbFirstUseChange = 1;
                foreach (uint pkey in aBill.m_aSelGoodMap.Keys)
                {
                    MallGood tmpGood = (MallGood)aBill.m_aSelGoodMap[pkey];
                    tmpMsg.AddGood(TransGoodToPeddle(tmpGood));
                }

                NetworkMgr.SendMsg(tmpMsg);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Needs a destination role id above 0 and a valid good; only that one good is sent, with the
    /// note text.
    /// </summary>
    public static bool SendGood(SendGoodInfo aSendGoodInfo)
    {
        if (aSendGoodInfo != null && aSendGoodInfo.m_nDestRoleID > 0)
        {
            MallGood aGood = aSendGoodInfo.aGood;
            if(aGood != null && aGood.IsValid())
            {
                GameMsg_C2S_MallSend tmpMsg = new GameMsg_C2S_MallSend();
                if (tmpMsg != null)
                {
                    tmpMsg.nDestRoleID = aSendGoodInfo.m_nDestRoleID;
                    tmpMsg.AddGood(TransGoodToPeddle(aGood));
                    tmpMsg.strInfo = aSendGoodInfo.strInfo;

                    NetworkMgr.SendMsg(tmpMsg);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Sends the good's type and price tier index instead of a PeddleGood; the destination id is
    /// not checked here, unlike in SendGood.
    /// </summary>
    public static bool AskForGood(AskForGoodInfo aAskForGoodInfo)
    {
        if (aAskForGoodInfo != null)
        {
            MallGood aGood = aAskForGoodInfo.aGood;
            if (aGood != null && aGood.IsValid())
            {
                GameMsg_C2S_MallAskFor tmpMsg = new GameMsg_C2S_MallAskFor();
                if (tmpMsg != null)
                {
                    tmpMsg.nDestRoleID = aAskForGoodInfo.m_nDestRoleID;
                    tmpMsg.nSelGoodType = aGood.m_nType;
                    tmpMsg.nSelIndex = aGood.m_nIndexInMap;
                    tmpMsg.strInfo = aAskForGoodInfo.strInfo;

                    NetworkMgr.SendMsg(tmpMsg);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Uses the type of the first priced, valid good in the index map.
    /// </summary>
    public static bool OnDesire(XQHashtable aIndexGoodMap)
    {
        if (aIndexGoodMap != null)
        {
            MallGood aGood = GetFirstGood(aIndexGoodMap);
            if (aGood != null && aGood.IsValid())
            {
                GameMsg_C2S_MallDesire tmpMsg = new GameMsg_C2S_MallDesire();
                if (tmpMsg != null)
                {
                    tmpMsg.nTypeID = aGood.m_nType;

                    NetworkMgr.SendMsg(tmpMsg);
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True when any entry in the index map has the given type; type 0 always gives false.
    /// </summary>
    public static bool IsGoodMapContainItem(XQHashtable aIndexGoodMap, uint nItemType)
    {
        if (aIndexGoodMap != null && aIndexGoodMap.Count > 0 && nItemType > 0)
        {
            foreach (byte pkey in aIndexGoodMap.Keys)
            {
                MallGood tmpGood = (MallGood)aIndexGoodMap[pkey];
                if (tmpGood!=null && tmpGood.m_nType == nItemType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Two index maps count as the same good when their first priced goods share a type; it is
    /// false if either has no such good.
    /// </summary>
    public static bool IsSameGood(XQHashtable aIndexGoodMap, XQHashtable aIndexGoodMap2)
    {
        if (aIndexGoodMap != null && aIndexGoodMap.Count > 0
         && aIndexGoodMap2 != null && aIndexGoodMap2.Count > 0)
        {
            MallGood aGood = GetFirstGood(aIndexGoodMap);
            MallGood aGood2 = GetFirstGood(aIndexGoodMap2);
            if (aGood != null && aGood2 != null && aGood.m_nType == aGood2.m_nType)
            {
                return true;
            }
        }
        return false;
    }
        
    /// <summary>
    /// Scans every index map and its entries, and returns the first index map holding a good of the
    /// given type, or null.
    /// </summary>
    public static XQHashtable GetIndexMapFromTypeMap(XQHashtable aTypeGoodMap, uint nItemType)
    {
        if (aTypeGoodMap != null && aTypeGoodMap.Count > 0 && nItemType > 0)
        {
            foreach (uint pkey in aTypeGoodMap.Keys)
            {
                XQHashtable aIndexGoodMap = (XQHashtable)aTypeGoodMap[pkey];
                if (aIndexGoodMap != null)
                {
                    foreach (byte pkey2 in aIndexGoodMap.Keys)
                    {
                        MallGood aGood = (MallGood)aIndexGoodMap[pkey2];
                        if (aGood != null && aGood.m_nType == nItemType)
                        {
                            return aIndexGoodMap;
                        }
                    }
                }
            }
        }
        return null;
    }
}
