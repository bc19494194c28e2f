/*
 * Holds the client-side mall data shared by the message classes. PeddleGood is the compact
 * purchase entry that buy, send, renew and asked-for send requests encode. MallGood is a mall
 * listing decoded from server replies, with its price tiers, flag bytes and display-price logic.
 * GoodsBill keeps running per-currency totals for the goods a player has selected, keyed by good
 * type, and pairs Add with Reduce so each type is counted once. SendGoodInfo and AskForGoodInfo
 * group a role id, a good and a text.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Data.Item;

namespace PrideLor.Client.Network.Mall
{

    // 商品商城
    // -----------------------------------------------------------------------
    public class PeddleGood
    {
        public uint m_nType;                             // 物品类型
        public byte m_nPayType;                          // 支付方式
        public byte m_nSelIndex;                         // 物品类型所选择的index
        public uint m_nCost;                            // 价格
        public bool m_bUseCoupon;                       // 是否使用次卡

        public PeddleGood()
        {
        }

        /// <summary>
        /// Reads the five fields in exactly the order doEncode writes them: type, pay type,
        /// selected index, cost, coupon flag. A null buffer returns false and leaves every field
        /// unchanged.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_nType = DataIn.GetUInt();
                m_nPayType = DataIn.GetByte();
                m_nSelIndex = DataIn.GetByte();
                m_nCost = DataIn.GetUInt();
                m_bUseCoupon = DataIn.GetBool();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors doDecode field for field, so changing the order on one side requires the same
        /// change on the other. A null buffer writes nothing and returns false.
        /// </summary>
        public bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutUInt(m_nType);
                DataOut.PutByte(m_nPayType);
                DataOut.PutByte(m_nSelIndex);
                DataOut.PutUInt(m_nCost);
                DataOut.PutBool(m_bUseCoupon);
                return true;
            }

            return false;
        }

    }

    // 商城商品
    // -----------------------------------------------------------------------
    public class MallGood
    {
        public uint m_nType;                            // 物品类型
        /// <summary>
        /// These flag bytes are taken straight from the wire and are not interpreted in this class,
        /// except m_nIsPrecious, which IsPrecious reads.
        /// </summary>
        public byte m_nState;
        public byte m_nIsVip;
        public byte m_nIsPrecious;
        public byte m_nIsNew;
        public byte m_nHot;
        public byte m_nRushBuy;
        public byte m_nOnlyM;
        public byte m_nPayType;                         // 支付方式
        public byte m_nUseChangePercent;
        /// <summary>
        /// m_nPrice through m_nPrice3 are alternative price tiers. _ShowPrice uses the first one
        /// above zero, and GoodsBill uses only m_nPrice.
        /// </summary>
        public uint m_nPrice;
        public uint m_nPrice1;
        public uint m_nPrice2;
        public uint m_nPrice3;
        /// <summary>
        /// Not read by doDecode, so it stays null until assigned. IsValid reports only whether it
        /// has been assigned.
        /// </summary>
        public CItemInfo m_ItemInfo;
        /// <summary>
        /// Not part of the MallGood wire format. GameMsg_C2S_MallAskFor sends this byte next to the
        /// type.
        /// </summary>
        public byte m_nIndexInMap;
        public bool m_bUseCoupon;
        public int m_nSortedIndex;
        public uint m_nTopAttrValue;
        public byte m_CheckedPrice;
        /// <summary>
        /// Starts at 100, so a good that has never been decoded counts at full price in GoodsBill;
        /// doDecode overwrites it with the server value.
        /// </summary>
        public byte m_nDiscount = 100;                  // 折扣(百分比)

        public MallGood()
        {
        }

        public bool IsValid()
        {
            return null != m_ItemInfo;
        }

        /// <summary>
        /// The wire order differs from the declaration order. After the uint type come the state
        /// byte, the discount byte, eight flag and pay bytes from IsVip through UseChangePercent,
        /// and then four uint prices. Item info, map index, coupon, sort index and the remaining
        /// fields are not read here.
        /// </summary>
        public bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_nType = DataIn.GetUInt();
                m_nState = DataIn.GetByte();
                m_nDiscount = DataIn.GetByte();
                m_nIsVip = DataIn.GetByte();
                m_nIsPrecious = DataIn.GetByte();
                m_nIsNew = DataIn.GetByte();
                m_nHot = DataIn.GetByte();
                m_nRushBuy = DataIn.GetByte();
                m_nOnlyM = DataIn.GetByte();
                m_nPayType = DataIn.GetByte();
                m_nUseChangePercent = DataIn.GetByte();
                m_nPrice = DataIn.GetUInt();
                m_nPrice1 = DataIn.GetUInt();
                m_nPrice2 = DataIn.GetUInt();
                m_nPrice3 = DataIn.GetUInt();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the decoded fields, the item info, the map index, the coupon flag and the sort
        /// index into a new instance. The caller receives a separate MallGood, so later changes to
        /// its fields do not touch this one.
        /// </summary>
        public MallGood Clone()
        {
            MallGood aGood = new MallGood();
            if (null != aGood)
            {
                aGood.m_nType = m_nType;
                aGood.m_nState = m_nState;
                aGood.m_nDiscount = m_nDiscount;
                aGood.m_nIsVip = m_nIsVip;
                aGood.m_nIsPrecious = m_nIsPrecious;
                aGood.m_nIsNew = m_nIsNew;
                aGood.m_nHot = m_nHot;
                aGood.m_nRushBuy = m_nRushBuy;
                aGood.m_nOnlyM = m_nOnlyM;
                aGood.m_nPayType = m_nPayType;
                aGood.m_nUseChangePercent = m_nUseChangePercent;
                aGood.m_nPrice = m_nPrice;
                aGood.m_nPrice1 = m_nPrice1;
                aGood.m_nPrice2 = m_nPrice2;
                aGood.m_nPrice3 = m_nPrice3;
                aGood.m_ItemInfo = m_ItemInfo;
                aGood.m_nIndexInMap = m_nIndexInMap;
                aGood.m_bUseCoupon = m_bUseCoupon;
                aGood.m_nSortedIndex = m_nSortedIndex;
                return aGood;
            }
            return null;
        }

        // 显示价格(含VIP折扣)
        public uint ShowPrice
        {
            get
            {
                // Applies the main player's VIP mall discount as a percentage to the first nonzero
                // price tier. Without a main player or role attributes the factor stays 100 and
                // the price is unchanged. Example: m_nPrice 0, m_nPrice1 200 and a VIP discount of
                // 80 give 200 * 80 / 100 = 160. The per-good m_nDiscount plays no part here.
                uint nVipDiscount = 100;
                if (CommonLogicData.MainPlayer != null && CommonLogicData.MainPlayer.RoleAttr != null)
                {
                    nVipDiscount = CommonLogicData.MainPlayer.RoleAttr.VIPMallDiscount;
                }
                return _ShowPrice * nVipDiscount / 100;
            }
        }

        /// <summary>
        /// Tiers are checked in order from m_nPrice to m_nPrice3. When every tier is zero the
        /// result is 0, and ShowPrice is then 0 as well.
        /// </summary>
        private uint _ShowPrice
        {
            get
            {
                if (m_nPrice > 0)
                {
                    return m_nPrice;
                }
                if (m_nPrice1 > 0)
                {
                    return m_nPrice1;
                }
                if (m_nPrice2 > 0)
                {
                    return m_nPrice2;
                }
                if (m_nPrice3 > 0)
                {
                    return m_nPrice3;
                }
                return 0;
            }
        }

        public bool IsPrecious
        {
            get
            {
                // Any nonzero byte counts as precious, not only 1.
                return m_nIsPrecious > 0;
            }
        }

        /// <summary>
        /// Returns false for a null argument. Otherwise it returns true only when every decoded
        /// field from type through m_nPrice3 matches. Item info, map index, coupon, sort index and
        /// the other fields that are not decoded are not compared.
        /// </summary>
        public bool IsGoodsChanged(MallGood mg)
        {
            if (null == mg)
            {
                return false;
            }

            return mg.m_nType == m_nType
                && mg.m_nState == m_nState
                && mg.m_nDiscount == m_nDiscount
                && mg.m_nIsVip == m_nIsVip
                && mg.m_nIsPrecious == m_nIsPrecious
                && mg.m_nIsNew == m_nIsNew
                && mg.m_nHot == m_nHot
                && mg.m_nRushBuy == m_nRushBuy
                && mg.m_nOnlyM == m_nOnlyM
                && mg.m_nPayType == m_nPayType
                && mg.m_nUseChangePercent == m_nUseChangePercent
                && mg.m_nPrice == m_nPrice
                && mg.m_nPrice1 == m_nPrice1
                && mg.m_nPrice2 == m_nPrice2
                && mg.m_nPrice3 == m_nPrice3;
        }
    }

    // 账单
    // -----------------------------------------------------------------------
    public class GoodsBill
    {
        /// <summary>
        /// Total for goods whose pay type is MB.
        /// </summary>
        public uint m_nPt;
        /// <summary>
        /// Total for goods whose pay type is MBbind.
        /// </summary>
        public uint m_nPtBind;
        /// <summary>
        /// Shared total for both GlodCoin and MBbindAndGlodCoinPencent goods.
        /// </summary>
        public uint m_nMoney;
        /// <summary>
        /// Selected MallGood objects keyed by m_nType. Add calls Reduce first, so a type is present
        /// at most once.
        /// </summary>
        public XQHashtable m_aSelGoodMap = new XQHashtable();

        public GoodsBill()
        {
        }

        /// <summary>
        /// Adds m_nPrice * m_nDiscount / 100 to a currency total. Pay type MB goes to points,
        /// MBbindAndGlodCoinPencent and GlodCoin both go to money, and MBbind goes to bound points.
        /// Any other pay type adds no cost but the good is still stored. Integer division
        /// truncates: 99 * 50 / 100 = 49.
        /// </summary>
        public void Add(MallGood aGood)
        {
            if (null != aGood && null != m_aSelGoodMap)
            {
                if (aGood.m_nPayType == (byte)Pay_Type.MB)
                {
                    m_nPt = m_nPt + aGood.m_nPrice * aGood.m_nDiscount / 100;
                }
                else if (aGood.m_nPayType == (byte)Pay_Type.MBbindAndGlodCoinPencent)
                {
                    m_nMoney = m_nMoney + aGood.m_nPrice * aGood.m_nDiscount / 100;
                }
                else if (aGood.m_nPayType == (byte)Pay_Type.GlodCoin)
                {
                    m_nMoney = m_nMoney + aGood.m_nPrice * aGood.m_nDiscount / 100;
                }
                else if (aGood.m_nPayType == (byte)Pay_Type.MBbind)
                {
                    m_nPtBind = m_nPtBind + aGood.m_nPrice * aGood.m_nDiscount / 100;
                }

                // Taking out any earlier entry of the same type also subtracts its cost. Re-adding
                // a type therefore replaces it instead of counting it twice. Example: adding a
                // 100-point good twice leaves m_nPt at 100, not 200.
                Reduce(aGood.m_nType);
                m_aSelGoodMap.Add(aGood.m_nType, aGood);
            }
        }

        /// <summary>
        /// Subtracts the stored good's discounted cost from the total for its pay type, then drops
        /// the entry. A type that is not in the map changes nothing. Totals stop at zero instead of
        /// wrapping the unsigned value: m_nPt 30 minus a cost of 49 leaves 0.
        /// </summary>
        public void Reduce(uint nType)
        {
            if (null != m_aSelGoodMap && m_aSelGoodMap.Contains(nType))
            {
                MallGood aGood = (MallGood)m_aSelGoodMap[nType];
                if (null != aGood)
                {
                    // Uses the same price * discount / 100 formula as Add. The amount removed
                    // equals the amount added as long as the stored good's price and discount have
                    // not changed in between.
                    uint nCost = aGood.m_nPrice * aGood.m_nDiscount / 100;
                    if (aGood.m_nPayType == (byte)Pay_Type.MB)
                    {
                        m_nPt = (m_nPt > nCost) ? m_nPt - nCost : 0;
                    }
                    else if (aGood.m_nPayType == (byte)Pay_Type.MBbindAndGlodCoinPencent)
                    {
                        m_nMoney = (m_nMoney > nCost) ? m_nMoney - nCost : 0;
                    }
                    else if (aGood.m_nPayType == (byte)Pay_Type.GlodCoin)
                    {
                        m_nMoney = (m_nMoney > nCost) ? m_nMoney - nCost : 0;
                    }
                    else if (aGood.m_nPayType == (byte)Pay_Type.MBbind)
                    {
                        m_nPtBind = (m_nPtBind > nCost) ? m_nPtBind - nCost : 0;
                    }
                }

                // Sits outside the null check, so a null value stored under this type is still
                // removed.
                m_aSelGoodMap.Remove(nType);
            }
        }

        /// <summary>
        /// Zeroes all three totals and empties the selection, leaving the bill in the same state as
        /// a new one.
        /// </summary>
        public void Clear()
        {
            m_nPt = 0;
            m_nMoney = 0;
            m_nPtBind = 0;
            if (null != m_aSelGoodMap)
            {
                m_aSelGoodMap.Clear();
            }
        }
    }

    // 赠送信息
    public class SendGoodInfo
    {
        public uint m_nDestRoleID;
        public MallGood aGood;
        public string strInfo;

        public SendGoodInfo()
        {
        }
    }

    // 索要信息
    public class AskForGoodInfo
    {
        public uint m_nDestRoleID;
        public MallGood aGood;
        public string strInfo;

        public AskForGoodInfo()
        {
        }
    }
}
