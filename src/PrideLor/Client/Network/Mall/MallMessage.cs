/*
 * Defines the mall's network messages. Each C2S class is filled through public fields and
 * serialized by doEncode. Each S2C class fills its fields in doDecode and, like most classes here,
 * has a static CreateMsg factory. Goods lists share one wire pattern: a ushort count followed by
 * that many entries. Outgoing buy, send, renew and asked-for send requests use PeddleGood, while
 * incoming listings are MallGood records stored in XQHashtable maps keyed by good type. Fields are
 * read by position, so each encode or decode must match the peer's order exactly.
 * MallExchangeInfoBase decodes one exchange entry made of a reward item and its required items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

namespace PrideLor.Client.Network.Mall
{
    // 商品商城
    // -----------------------------------------------------------------------

    public class GameMsg_C2S_MallGoodsInfo : GameMsgBase
    {
        /// <summary>
        /// The whole request body is this single byte.
        /// </summary>
        public byte nGoodType;

        public GameMsg_C2S_MallGoodsInfo()
            : base(GameMsgType.MSG_C2S_MALL_GETGOODS)
        {
            nGoodType = 0;
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutByte(nGoodType);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Parameterless factory returning a fresh, empty message. The other CreateMsg methods in
        /// this file follow the same form.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallGoodsInfo();
        }
    }

    public class GameMsg_S2C_MallGoodsInfo : GameMsgBase
    {
        public byte nGoodType;
        /// <summary>
        /// MallGood entries keyed by m_nType. Only doDecode fills it, so it is empty until a decode
        /// has run.
        /// </summary>
        public XQHashtable aGoodMap;

        public GameMsg_S2C_MallGoodsInfo()
            : base(GameMsgType.MSG_S2C_MALL_GETGOODSRESULT)
        {
            nGoodType = 0;
            aGoodMap = new XQHashtable();
        }

        /// <summary>
        /// Reads the category byte, a ushort count and then that many MallGood records. A null
        /// buffer returns false.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                nGoodType = DataIn.GetByte();

                ushort num = DataIn.GetUShort();
                if (num > 0)
                {
                    // Counting down from num simply repeats the body num times. Records are still
                    // consumed in wire order, and a count of 0 reads nothing more.
                    for (ushort i = num; i > 0; i--)
                    {
                        MallGood aGood = new MallGood();
                        if (null != aGood)
                        {
                            aGood.doDecode(DataIn);
                            // A good with type 0 is still fully decoded, which moves the buffer
                            // past it, but it is left out of the map. The remaining records
                            // therefore stay aligned.
                            if (aGood.m_nType > 0)
                            {
                                aGoodMap.Add(aGood.m_nType, aGood);
                            }
                        }
                    }
                }

                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallGoodsInfo();
        }
    }

    // 获取全部商品的响应
    public class GameMsg_S2C_AllMallGoodsInfo : GameMsgBase
    {
        public ushort m_Total;                    // 商品总数
        /// <summary>
        /// Read after m_Total and before the goods count. This class stores it and does not use it.
        /// </summary>
        public ushort m_CurrentIndex;
        public XQHashtable aGoodMap;

        public GameMsg_S2C_AllMallGoodsInfo()
            : base(GameMsgType.MSG_S2C_MALL_AllGoodsInfo)
        {
            aGoodMap = new XQHashtable();
        }

        /// <summary>
        /// Same layout as GameMsg_S2C_MallGoodsInfo, except that two ushorts, the total and the
        /// current index, take the place of the category byte before the count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                m_Total = DataIn.GetUShort();                 // 总共有多少条
                m_CurrentIndex = DataIn.GetUShort();

                ushort num = DataIn.GetUShort();
                if (num > 0)
                {
                    for (ushort i = num; i > 0; i--)           // 翻译所有商品
                    {
                        MallGood aGood = new MallGood();
                        if (null != aGood)
                        {
                            aGood.doDecode(DataIn);
                            if (aGood.m_nType > 0)
                            {
                                aGoodMap.Add(aGood.m_nType, aGood);
                            }
                        }
                    }
                }

                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AllMallGoodsInfo();
        }
    }

    public class GameMsg_C2S_MallSomeGoods : GameMsgBase
    {
        /// <summary>
        /// Must be set before encoding. When it is null, doEncode writes nothing and returns false.
        /// </summary>
        public List<uint> aListType;

        public GameMsg_C2S_MallSomeGoods()
            : base(GameMsgType.MSG_C2S_MALL_GETSOMEGOODS)
        {
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut && null != aListType)
            {
                // The count is cast to ushort, and the loop writes exactly that many ids, so the
                // prefix always matches the body. Example: 70000 ids send a count of 4464 followed
                // by the first 4464 ids.
                ushort num = (ushort)aListType.Count;
                DataOut.PutUShort(num);
                if (num > 0)
                {
                    for (ushort i = 0; i < num; i++)
                    {
                        DataOut.PutUInt(aListType[i]);
                    }
                }

                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallSomeGoods();
        }
    }

    public class GameMsg_S2C_MallSomeGoodsResult : GameMsgBase
    {
        public XQHashtable aGoodMap;

        public GameMsg_S2C_MallSomeGoodsResult()
            : base(GameMsgType.MSG_S2C_MALL_GETSOMEGOODSRESULT)
        {
            aGoodMap = new XQHashtable();
        }

        /// <summary>
        /// Same record loop as the other listing replies, with no header before the count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                ushort num = DataIn.GetUShort();
                if (num > 0)
                {
                    for (ushort i = num; i > 0; i--)
                    {
                        MallGood aGood = new MallGood();
                        if (null != aGood)
                        {
                            aGood.doDecode(DataIn);
                            if (aGood.m_nType > 0)
                            {
                                aGoodMap.Add(aGood.m_nType, aGood);
                            }
                        }
                    }
                }

                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallSomeGoodsResult();
        }
    }
    // 购买相关
    // -----------------------------------------------------------------------

    public class GameMsg_C2S_MallBuy : GameMsgBase
    {
        /// <summary>
        /// Written first, before the goods count. GameMsg_S2C_MallMallBuyResult decodes a byte with
        /// the same name first as well.
        /// </summary>
        public byte nBuyFromType;
        /// <summary>
        /// PeddleGood values keyed by m_nType. AddGood keeps the keys nonzero and unique.
        /// </summary>
        public XQHashtable aGoodMap;

        public GameMsg_C2S_MallBuy()
            : base(GameMsgType.MSG_C2S_MALL_BUY)
        {
            nBuyFromType = 0;
            aGoodMap = new XQHashtable();
        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutByte(nBuyFromType);
                // The count is written before the entries are checked. A value that is not a
                // PeddleGood makes doEncode return false, with the header and any earlier goods
                // already in the buffer.
                DataOut.PutUShort((ushort)aGoodMap.Count);
                if (aGoodMap.Count > 0)
                {
                    // Entries are written in the map's enumeration order.
                    foreach (uint key in aGoodMap.Keys)
                    {
                        PeddleGood gg = (aGoodMap[key] as PeddleGood);
                        if (null != gg)
                        {
                            gg.doEncode(DataOut);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallBuy();
        }

        /// <summary>
        /// Returns false for null, for type 0 and for a type already present. True means the good
        /// was stored and will be encoded.
        /// </summary>
        public bool AddGood(PeddleGood aGood)
        {
            if (null != aGood)
            {
                if (aGood.m_nType > 0 && !aGoodMap.Contains(aGood.m_nType))
                {
                    aGoodMap.Add(aGood.m_nType, aGood);
                    return true;
                }
            }

            return false;
        }
    }

    public class GameMsg_S2C_MallMallBuyResult : GameMsgBase
    {
        public byte nBuyFromType;
        public byte nResult;
        public string strReturn;

        public GameMsg_S2C_MallMallBuyResult()
            : base(GameMsgType.MSG_S2C_MALL_BUYRESULT)
        {
            nBuyFromType = 0;
            nResult = 0;
            strReturn = string.Empty;
        }

        /// <summary>
        /// Reads the buy-source byte, then the result byte, then a string read with
        /// GetPerfixString. A null buffer returns false.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                nBuyFromType = DataIn.GetByte();
                nResult = DataIn.GetByte();
                strReturn = DataIn.GetPerfixString();
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallMallBuyResult();
        }
    }
    // 购买相关
    // -----------------------------------------------------------------------

    // 赠送相关
    // -----------------------------------------------------------------------
    public class GameMsg_C2S_MallSend : GameMsgBase
    {
        public uint nDestRoleID;
        public XQHashtable aGoodMap;
        public byte nbFirstUseChange;
        public string strInfo;

        public GameMsg_C2S_MallSend()
            : base(GameMsgType.MSG_C2S_MALL_SEND)
        {
            nDestRoleID = 0;
            aGoodMap = new XQHashtable();
            nbFirstUseChange = 0;
            strInfo = string.Empty;
        }

        /// <summary>
        /// Layout: receiver role id, goods count, PeddleGood entries, then strInfo.
        /// nbFirstUseChange is not part of this body.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutUInt(nDestRoleID);
                DataOut.PutUShort((ushort)aGoodMap.Count);
                if (aGoodMap.Count > 0)
                {
                    foreach (uint key in aGoodMap.Keys)
                    {
                        PeddleGood gg = (aGoodMap[key] as PeddleGood);
                        if (null != gg)
                        {
                            gg.doEncode(DataOut);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                // The text follows the goods, so the receiver reaches it only after reading every
                // entry.
                DataOut.PutString(strInfo);
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallSend();
        }

        /// <summary>
        /// Same rules as GameMsg_C2S_MallBuy.AddGood: null, type 0 and duplicate types are
        /// rejected.
        /// </summary>
        public bool AddGood(PeddleGood aGood)
        {
            if (null != aGood)
            {
                if (aGood.m_nType > 0 && !aGoodMap.Contains(aGood.m_nType))
                {
                    aGoodMap.Add(aGood.m_nType, aGood);
                    return true;
                }
            }

            return false;
        }
    }

    public class GameMsg_S2C_MallMallSendResult : GameMsgBase
    {
        public byte nResult;
        public string strReturn;

        public GameMsg_S2C_MallMallSendResult()
            : base(GameMsgType.MSG_S2C_MALL_SENDRESULT)
        {
            nResult = 0;
            strReturn = string.Empty;
        }

        /// <summary>
        /// A result byte followed by a GetPerfixString string. The renew, ask-for, desire and
        /// asked-for send results use this same layout.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                nResult = DataIn.GetByte();
                strReturn = DataIn.GetPerfixString();
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallMallSendResult();
        }
    }
    // 赠送相关
    // -----------------------------------------------------------------------

    // 初始化某物品为指定的物品
    // 购买框
    // -----------------------------------------------------------------------
    public class GameMsg_C2S_MallRenewItem : GameMsgBase
    {
        public ushort nColumn;                          // 体型中的那到合法类型栏
        public ushort nIndex;                           // 第几个张体型或者服装
        public XQHashtable aGoodMap;
        public byte nbFirstUseChange;

        public GameMsg_C2S_MallRenewItem()
            : base(GameMsgType.MSG_C2S_MALL_RENEW)
        {
            nColumn = 0;
            nIndex = 0;
            aGoodMap = new XQHashtable();
            nbFirstUseChange = 0;
        }

        /// <summary>
        /// Writes column, index and nbFirstUseChange before the goods count and entries. Unlike the
        /// send messages, no trailing text follows.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutUShort(nColumn);
                DataOut.PutUShort(nIndex);
                DataOut.PutByte(nbFirstUseChange);
                DataOut.PutUShort((ushort)aGoodMap.Count);
                if (aGoodMap.Count > 0)
                {
                    foreach (uint key in aGoodMap.Keys)
                    {
                        PeddleGood gg = (aGoodMap[key] as PeddleGood);
                        if (null != gg)
                        {
                            gg.doEncode(DataOut);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallRenewItem();
        }

        /// <summary>
        /// Same acceptance rules as the other AddGood methods, so the map keys used by doEncode are
        /// nonzero and unique.
        /// </summary>
        public bool AddGood(PeddleGood aGood)
        {
            if (null != aGood)
            {
                if (aGood.m_nType > 0 && !aGoodMap.Contains(aGood.m_nType))
                {
                    aGoodMap.Add(aGood.m_nType, aGood);
                    return true;
                }
            }

            return false;
        }
    }

    public class GameMsg_S2C_MallRenewResult : GameMsgBase
    {
        public byte nResult;
        public string strReturn;

        public GameMsg_S2C_MallRenewResult()
            : base(GameMsgType.MSG_S2C_MALL_RENEWRESULT)
        {
            nResult = 0;
            strReturn = string.Empty;
        }

        /// <summary>
        /// Same result-byte-then-string layout as the send result.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                nResult = DataIn.GetByte();
                strReturn = DataIn.GetPerfixString();
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallRenewResult();
        }
    }

    // 索要相关
    // -----------------------------------------------------------------------
    // 商品索要请求
    // -----------------------------------------------------------------------
    public class GameMsg_C2S_MallAskFor : GameMsgBase
    {
        public uint nDestRoleID;
        public uint nSelGoodType;
        public byte nSelIndex;
        /// <summary>
        /// Goods to ask for. Only their type and m_nIndexInMap go on the wire.
        /// </summary>
        public List<MallGood> lGoods;
        public string strInfo;

        public GameMsg_C2S_MallAskFor()
            : base(GameMsgType.MSG_C2S_MALL_ASKFOR)
        {
            nDestRoleID = 0;
            nSelGoodType = 0;
            lGoods = new List<MallGood>();
            strInfo = string.Empty;
        }

        /// <summary>
        /// Layout: target role id, ushort count, then a uint type and a byte index for each good,
        /// then strInfo. Full MallGood or PeddleGood records are not sent.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutUInt(nDestRoleID);
                DataOut.PutUShort((ushort)lGoods.Count);
                for (int i = lGoods.Count, j = 0; j < i; ++j)
                {
                    MallGood aGood = lGoods[j];
                    // A null entry writes nothing for its slot and logs an error instead.
                    if (null != aGood)
                    {
                        DataOut.PutUInt(aGood.m_nType);
                        DataOut.PutByte(aGood.m_nIndexInMap);
                    }
                    else
                    {
                        Debug.LogError("Msg_Mall GameMsg_C2S_MallAskFor error.MallGood can not be null.");
                    }
                }

                DataOut.PutString(strInfo);
                return true;

            }
            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallAskFor();
        }
    }

    public class GameMsg_S2C_MallMallAskForResult : GameMsgBase
    {
        public byte nResult;
        public string strReturn;

        public GameMsg_S2C_MallMallAskForResult()
            : base(GameMsgType.MSG_S2C_MALL_ASKFORRESULT)
        {
            nResult = 0;
            strReturn = string.Empty;
        }

        /// <summary>
        /// Same result-byte-then-string layout as the other result messages.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                nResult = DataIn.GetByte();
                strReturn = DataIn.GetPerfixString();
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallMallAskForResult();
        }
    }
    // 索要请求
    // -----------------------------------------------------------------------

    public class GameMsg_S2C_MallMallBeAskedFor : GameMsgBase
    {
        public string strAskForRoleName;
        public uint nAskForRoleID;
        public byte nSelIndex;
        public string strInfo;
        public XQHashtable aGoodMap;
        /// <summary>
        /// Selected index for each good type, taken from the pairs that come before the goods list.
        /// </summary>
        public Dictionary<uint, byte> dSelIndices;

        public GameMsg_S2C_MallMallBeAskedFor()
            : base(GameMsgType.MSG_S2C_MALL_BEASKED)
        {
            strAskForRoleName = string.Empty;
            nAskForRoleID = 0;
            nSelIndex = 0;
            strInfo = string.Empty;
            dSelIndices = new Dictionary<uint, byte>();
            aGoodMap = new XQHashtable();
        }

        /// <summary>
        /// Order: requester name, requester role id, a ushort count of type and index pairs, a
        /// ushort count of MallGood records, then the trailing info string. A null buffer returns
        /// false.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                strAskForRoleName = DataIn.GetPerfixString();
                nAskForRoleID = DataIn.GetUInt();
                ushort selCount = DataIn.GetUShort();
                for (ushort j = 0; j < selCount; j++)   
                {
                    uint nType = DataIn.GetUInt();
                    byte nIndex = DataIn.GetByte();
                    // Dictionary.Add throws if the same type appears twice among the pairs.
                    dSelIndices.Add(nType, nIndex);
                }
                ushort num = DataIn.GetUShort();
                if (num > 0)
                {
                    for (ushort i = num; i > 0; i--)           // 翻译所有商品
                    {
                        MallGood aGood = new MallGood();
                        if (null != aGood)
                        {
                            aGood.doDecode(DataIn);
                            if (aGood.m_nType > 0)
                            {
                                aGoodMap.Add(aGood.m_nType, aGood);
                            }
                        }
                    }
                }
                // Read only after every good record, including those with type 0, has been
                // consumed.
                strInfo = DataIn.GetPerfixString();
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallMallBeAskedFor();
        }
    }

    // 索要相关
    // -----------------------------------------------------------------------

    // 缺失物品请求
    // -----------------------------------------------------------------------
    public class GameMsg_C2S_MallDesire : GameMsgBase
    {
        public uint nTypeID;                            // 物品类型

        public GameMsg_C2S_MallDesire()
            : base(GameMsgType.MSG_C2S_MALL_DESIRE)
        {
            nTypeID = 0;
        }

        /// <summary>
        /// The body is only the uint type id. A null buffer returns false.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutUInt(nTypeID);
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_C2S_MallDesire();
        }
    }

    public class GameMsg_S2C_MallDesireResult : GameMsgBase
    {
        public byte nResult;                            // 0:成功 1:失败 2：无需登记
        public string strReturn;

        public GameMsg_S2C_MallDesireResult()
            : base(GameMsgType.MSG_S2C_MALL_DESIRERESULT)
        {
            nResult = 0;
            strReturn = string.Empty;
        }

        /// <summary>
        /// Reads the result byte, whose values the field comment lists, then the GetPerfixString
        /// text.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                nResult = DataIn.GetByte();
                strReturn = DataIn.GetPerfixString();
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_MallDesireResult();
        }
    }
    // 缺失物品请求
    // -----------------------------------------------------------------------
	
	// 取消心愿单
    public class GameMsg_C2S_RemoveDesireItem : GameMsgBase
    {
        /// <summary>
        /// The only field written. It names the good type to take off the wish list.
        /// </summary>
        public uint m_nTypeID;
        
        public GameMsg_C2S_RemoveDesireItem() : base(GameMsgType.MSG_C2S_MALL_REMOVE_DESIRE)
        {
            
        }
        
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if(DataOut != null)
            {
                DataOut.PutUInt(m_nTypeID);
                return true;
            }
            return false;
        }
    }
    
    // 删除心愿单操作失败
    public class GameMsg_S2C_RemoveDesireItemFail : GameMsgBase
    {
        /// <summary>
        /// Text read with GetPerfixString. It stays empty until doDecode runs.
        /// </summary>
        public string m_strEorror = string.Empty;
        
        public GameMsg_S2C_RemoveDesireItemFail() : base(GameMsgType.MSG_S2C_MALL_REMOVE_DESIRE_FAIL)
        {
            
        }
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_strEorror = DataIn.GetPerfixString();
                return true;
            }
            return false;
        }
        
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveDesireItemFail();
        }
    }
    // 索要相关
    // -----------------------------------------------------------------------

    public class GameMSG_C2S_MALL_BEASKED_SEND : GameMsgBase
    {
        public uint nDestRoleID;
        public XQHashtable aGoodMap;
        public byte nbFirstUseChange;
        public string strInfo;

        public GameMSG_C2S_MALL_BEASKED_SEND()
            : base(GameMsgType.MSG_C2S_MALL_BEASKED_SEND)
        {
            nDestRoleID = 0;
            aGoodMap = new XQHashtable();
            nbFirstUseChange = 0;
            strInfo = string.Empty;
        }

        /// <summary>
        /// Same layout as GameMsg_C2S_MallSend: receiver role id, goods count, PeddleGood entries,
        /// then strInfo. A value that is not a PeddleGood stops encoding with false.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            if (null != DataOut)
            {
                DataOut.PutUInt(nDestRoleID);
                DataOut.PutUShort((ushort)aGoodMap.Count);
                if (aGoodMap.Count > 0)
                {
                    foreach (uint key in aGoodMap.Keys)
                    {
                        PeddleGood gg = (aGoodMap[key] as PeddleGood);
                        if (null != gg)
                        {
                            gg.doEncode(DataOut);
                        }
                        else
                        {
                            return false;
                        }
                    }
                }

                DataOut.PutString(strInfo);
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_C2S_MALL_BEASKED_SEND();
        }

        /// <summary>
        /// Rejects null, type 0 and duplicate types, the same as the other AddGood methods.
        /// </summary>
        public bool AddGood(PeddleGood aGood)
        {
            if (null != aGood)
            {
                if (aGood.m_nType > 0 && !aGoodMap.Contains(aGood.m_nType))
                {
                    aGoodMap.Add(aGood.m_nType, aGood);
                    return true;
                }
            }

            return false;
        }

    }

    public class GameMSG_S2C_MALL_BEASKED_SENDRESULT : GameMsgBase
    {
        public byte nResult;
        public string strReturn;

        public GameMSG_S2C_MALL_BEASKED_SENDRESULT()
            : base(GameMsgType.MSG_S2C_MALL_BEASKED_SENDRESULT)
        {
            nResult = 0;
            strReturn = string.Empty;
        }

        /// <summary>
        /// Result byte followed by a GetPerfixString string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (null != DataIn)
            {
                nResult = DataIn.GetByte();
                strReturn = DataIn.GetPerfixString();
                return true;
            }

            return false;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMSG_S2C_MALL_BEASKED_SENDRESULT();
        }
    }

    // ----------------------------------------------------------------------
    // 商城兑换信息
    public class MallExchangeInfoBase : object
    {
        public uint m_nIndex;
        public uint m_nMBCount;                        // MB的花费
        public uint m_nBindMBCount;                    // Bind花费
        public uint m_nGoldCoin;                       // GoldCoin花费
        public bool m_nAlreadyHave;                    // 是否已经拥有该物品
        public RewardItemElem m_ExchangeItem;          // 兑换获得的东西
        public List<RewardItemElem> m_ListRequestItem; // 每次兑换的要求物品

        public MallExchangeInfoBase()
        {
            m_ExchangeItem = new RewardItemElem();
            m_ListRequestItem = new List<RewardItemElem>();
        }

        /// <summary>
        /// DataIn must not be null. Reads the index, the exchange item, a ushort count and that
        /// many required items. Required items are appended, so decoding the same instance twice
        /// doubles the list. The MB, bound MB and gold coin costs and the ownership flag are left
        /// untouched here. Being virtual, a subclass can read further fields.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUInt();
            m_ExchangeItem.doDecode(DataIn);

            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                RewardItemElem ReqItem = new RewardItemElem();
                ReqItem.doDecode(DataIn);

                m_ListRequestItem.Add(ReqItem);
            }
        }
    }

    // ------------------增加预约提示---------------------

    public class GameMsg_C2S_EnterMall : GameMsgBase
    {
        public GameMsg_C2S_EnterMall() :
                base(GameMsgType.MSG_C2S_MALL_EnterMall)
        {
        }

        /// <summary>
        /// The message type alone forms the request, and the body is empty.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

    }

    public class GameMsg_S2C_EnterMallRes : GameMsgBase
    {
        public bool m_bNotify = false;
        public string m_strMallTipTitle = string.Empty;
        public string m_strMallTip = string.Empty;

        public GameMsg_S2C_EnterMallRes()
            : base(GameMsgType.MSG_S2C_MALL_EnterMallRes)
        {

        }

        /// <summary>
        /// DataIn must not be null. Reads the notify flag, then the tip title, then the tip text,
        /// each string with GetPerfixString.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_bNotify = DataIn.GetBool();
            m_strMallTipTitle = DataIn.GetPerfixString();
            m_strMallTip = DataIn.GetPerfixString();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterMallRes();
        }
    }

    // 常规的进入职业商城活动
    public class GameMsg_C2S_MALLAction_EnterMall : GameMsgBase
    {
        public GameMsg_C2S_MALLAction_EnterMall()
            : base(GameMsgType.MSG_C2S_MALLAction_EnterMall)
        {
        }

        /// <summary>
        /// Empty body; only the message type is sent.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    //心愿单获取
    public class GameMsg_C2S_GetDesireList : GameMsgBase
    {
        public GameMsg_C2S_GetDesireList() :
            base(GameMsgType.MSG_C2S_GetDesireList)
        {
        }

        /// <summary>
        /// Empty body; the message type alone asks for the wish list.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }

    }

    public class GameMsg_S2C_GetDesireListSuc : GameMsgBase
    {
        /// <summary>
        /// Wished good type ids in wire order.
        /// </summary>
        public List<uint> mListWish;

        public GameMsg_S2C_GetDesireListSuc()
            : base(GameMsgType.MSG_S2C_GetDesireListSuc)
        {
            mListWish = new List<uint>();
        }

        /// <summary>
        /// DataIn must not be null. Reads a ushort count and that many uint type ids, appending
        /// them to mListWish, so a reused instance keeps its earlier ids.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; i++)
            {
                uint nWishType = DataIn.GetUInt();
                mListWish.Add(nWishType);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetDesireListSuc();
        }
    }
    //从心愿单里删除
    public class GameMsg_S2C_RemoveDesireSuc : GameMsgBase
    {
        public uint m_nTypeID;
        public GameMsg_S2C_RemoveDesireSuc()
            : base(GameMsgType.MSG_S2C_RemoveDesireSuc)
        {

        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                //取得m_nTypeID，使它从心愿单里删除
                m_nTypeID = DataIn.GetUInt();
                return true;
            }
            return false;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RemoveDesireSuc();
        }
    }
}
