/*
 * Client-side messages for the magic array feature. Client requests (C2S) write their fields in
 * doEncode, and server replies (S2C) read theirs in doDecode, each reply offering a static
 * CreateMsg that returns an empty instance to decode into. The info classes at the top each decode
 * one nested record and are called in loops by the reply decoders, with each loop driven by a
 * ushort count read just before its records. The buffer carries no field tags, so reads must
 * follow the server's write order exactly; one missing or reordered read shifts every value after
 * it. Decoders append to lists created with the object, so a second decode of the same instance
 * adds to the entries from the first.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

using System.Security.Cryptography;

namespace PrideLor.Client.Network.MagicArray
{
    #region 信息类

    /// <summary>
    /// 魔术机关基本信息
    /// </summary>
    public class MagicArrayInfo
    {
        public ushort m_nIndex;
        //奖池物品列表
        public List<MagicArrayCallItemInfo> m_ListCallItemInfo = new List<MagicArrayCallItemInfo>();
        //抽一次的货币类型
        public byte m_nMoneyType;
        //抽一次的货币数量
        public int m_nMoneyCount;
        //抽十次的货币数量
        public int m_nMoneyCountTen;
        //免费抽取冷却
        public float m_nFreeChanceCD;
        //是否有免费抽取
        public bool m_bHasMoneyCall;

        /// <summary>
        /// Reads one array record in fixed order: ushort index, ushort item count, that many item
        /// records, then the money type byte, two ints, the float cooldown and the bool flag. For
        /// example, a count of 2 consumes two MagicArrayCallItemInfo records before GetByte, while
        /// a count of 0 leaves the list empty and goes straight to the money type.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            ushort nCount;
            nCount = DataIn.GetUShort();
            // The count is a ushort, so one record lists at most 65535 items; i is an int, so the
            // comparison never wraps.
            for (int i = 0; i < nCount; i++)
            {
                MagicArrayCallItemInfo info = new MagicArrayCallItemInfo();
                info.DoDecode(DataIn);
                m_ListCallItemInfo.Add(info);
            }
            // These trailing fields sit after the variable-length item list, so their position
            // depends on every item record having been read in full.
            m_nMoneyType = DataIn.GetByte();
            m_nMoneyCount = DataIn.GetInt();
            m_nMoneyCountTen = DataIn.GetInt();
            m_nFreeChanceCD = DataIn.GetFloat();
            m_bHasMoneyCall = DataIn.GetBool();
        }
    }

    /// <summary>
    /// 魔术机关配置的物品信息
    /// </summary>
    public class MagicArrayCallItemInfo 
    {
        public uint m_nItemType;
        public int m_nItemCount;
        public int m_nItemCountTen;

        /// <summary>
        /// Each item record is a uint type followed by two int counts, read in that order with
        /// nothing in between.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_nItemType = DataIn.GetUInt();
            m_nItemCount = DataIn.GetInt();
            m_nItemCountTen = DataIn.GetInt();
        }
    }

    /// <summary>
    /// 魔术机关抽取道具后的奖励道具
    /// </summary>
    public class MagicArrayRewardInfo
    {
        //是否是大奖
        public bool m_bIsSpecial;
        //如果是大奖，奖励等级
        public byte m_nRewardLev;
        //奖励道具
        public RewardItemElem m_RewardItem = new RewardItemElem();

        /// <summary>
        /// The flag and level are read before the nested RewardItemElem, whose own doDecode
        /// consumes the rest of the record, so the record's length depends on that class.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_bIsSpecial = DataIn.GetBool();
            m_nRewardLev = DataIn.GetByte();
            m_RewardItem.doDecode(DataIn);
        }
    }

    /// <summary>
    /// 魔术机关物品兑换信息
    /// </summary>
    public class MagicArrayExchangeInfo 
    {
        //兑换道具索引
        public ushort m_nIndex;
        //兑换该道具需要的丽薇币数量
        public int m_nLwCoinCount;
        //兑换道具类型
        public RewardItemElem m_ExchangeItem = new RewardItemElem();

        /// <summary>
        /// Index, coin count and then the nested exchange item, in that order; the item's length is
        /// decided by RewardItemElem.doDecode.
        /// </summary>
        public virtual void DoDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nLwCoinCount = DataIn.GetInt();
            m_ExchangeItem.doDecode(DataIn);
        }
    }

    #endregion

    #region 魔术机关配置同步

    public class GameMsg_C2S_RequestMagicArrayConfig : GameMsgBase
    {
        public GameMsg_C2S_RequestMagicArrayConfig()
            : base(GameMsgType.MSG_C2S_RequestMagicArrayConfig)
        {
        }

        /// <summary>
        /// This request carries no payload: doEncode writes nothing to the buffer and always
        /// returns true.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_SyncMagicArrayConfig : GameMsgBase
    {
        //兑换丽薇币要消耗的道具类型
        public byte m_nExchangeMoneyType;
        //兑换一个丽薇币需要的道具个数
        public int m_mExchangeMoneyCount;

        //机关配置列表
        public List<MagicArrayInfo> m_ListMagicArray = new List<MagicArrayInfo>();
        public GameMsg_S2C_SyncMagicArrayConfig() : base(GameMsgType.MSG_S2C_SyncMagicArrayConfig) { }

        /// <summary>
        /// Layout: byte exchange money type, int exchange count, ushort array count, then that many
        /// MagicArrayInfo records. Each record decodes its own nested item list before the next
        /// record starts.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nExchangeMoneyType = DataIn.GetByte();
            m_mExchangeMoneyCount = DataIn.GetInt();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MagicArrayInfo info = new MagicArrayInfo();
                info.DoDecode(DataIn);
                m_ListMagicArray.Add(info);
            }

            return true;
        }

        /// <summary>
        /// Returns a new, empty instance typed as GameMsgBase; its fields are filled only when
        /// doDecode is called on it.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncMagicArrayConfig();
        }
    };
    #endregion

    #region 魔术机关奖池物品请求

    public class GameMsg_C2S_RequestPreviewReward:GameMsgBase
    {
        //请求索引
        public ushort m_nIndex;
        public byte m_nLevel;
        public int m_nPage;
        public int m_nCount;
        public GameMsg_C2S_RequestPreviewReward()
            : base(GameMsgType.MSG_C2S_RequestPreviewReward)
        {
        }

        /// <summary>
        /// Writes ushort index, byte level, int page and int count, in that order; the server must
        /// read the same widths in the same order.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nIndex);
            DataOut.PutByte(m_nLevel);
            DataOut.PutInt(m_nPage);
            DataOut.PutInt(m_nCount);
            return true;
        }
    }
    public class GameMsg_S2C_RequestPreviewRewardRes : GameMsgBase
    {
        //索引
        public ushort m_nIndex;
        //请求的等级
        public byte m_nLevel;
        //分页信息
        public int m_nPage;
        //总共的数量
        public int m_nTotalCount;
        //对应的索引列表
        public List<RewardItemElem> m_ListReward = new List<RewardItemElem>();
        //对应索引的图标
        public List<string> m_strIconNameList = new List<string>();
        public GameMsg_S2C_RequestPreviewRewardRes() : base(GameMsgType.MSG_S2C_RequestPreviewRewardRes) { }

        /// <summary>
        /// Reads the header fields, then two separately counted lists: reward entries and icon
        /// names. The two counts are independent, so nothing here makes the lists equal in length
        /// or checks either one against m_nTotalCount.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            m_nLevel = DataIn.GetByte();
            m_nPage = DataIn.GetInt();
            m_nTotalCount = DataIn.GetInt();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                RewardItemElem indexInfo = new RewardItemElem();
                indexInfo.doDecode(DataIn);
                m_ListReward.Add(indexInfo);
            }
            //奖励道具图标
            nCount = DataIn.GetUShort();
            // nCount is reused for the icon list; its second value is read only after every reward
            // entry has been consumed.
            for (int i = 0; i < nCount; i++)
            {
                // Each pass reads one icon name with GetPerfixString.
                m_strIconNameList.Add(DataIn.GetPerfixString());
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestPreviewRewardRes();
        }

    };
    #endregion

    #region 魔术机关兑换列表请求

    public class GameMsg_C2S_RequestExchangeList : GameMsgBase
    {
        public GameMsg_C2S_RequestExchangeList()
            : base(GameMsgType.MSG_C2S_RequestExchangeList)
        {
        }

        /// <summary>
        /// Sends no payload; doEncode writes nothing and returns true.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    /// 魔术机关兑换列表请求
    /// </summary>
    public class GameMsg_C2S_RequestRefreshExchangeList : GameMsgBase
    {
        public GameMsg_C2S_RequestRefreshExchangeList()
            : base(GameMsgType.MSG_C2S_RequestRefreshExchangeList)
        {
        }

        /// <summary>
        /// Same empty body as the exchange list request, differing only in the message type passed
        /// to the base constructor.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    /// <summary>
    /// 魔术机关物品兑换信息返回
    /// </summary>
    public class GameMsg_S2C_RequestExchangeListRes : GameMsgBase
    {
        //机关兑换的丽薇币类型ID
        public uint m_nLwCoinID;
        //物品兑换列表
        public List<MagicArrayExchangeInfo> m_ListExchangeItem = new List<MagicArrayExchangeInfo>(); 
        public GameMsg_S2C_RequestExchangeListRes() : base(GameMsgType.MSG_S2C_RequestExchangeListRes) { }

        /// <summary>
        /// Reads the uint coin ID, a ushort count and that many exchange records; a count of 0
        /// leaves m_ListExchangeItem empty.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLwCoinID = DataIn.GetUInt();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MagicArrayExchangeInfo itemInfo = new MagicArrayExchangeInfo();
                itemInfo.DoDecode(DataIn);
                m_ListExchangeItem.Add(itemInfo);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestExchangeListRes();
        }

    };
    /// <summary>
    /// 魔术机关兑换道具重置失败
    /// </summary>
    public class GameMsg_S2C_RequestRefreshExchangeListFail : GameMsgBase
    {
        //错误类型，请查看MagicArrayErrorType的条目
        public byte m_nErrorType;
        public GameMsg_S2C_RequestRefreshExchangeListFail() : base(GameMsgType.MSG_S2C_RequestRefreshExchangeListFail) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The whole body is one error byte, whose values are not defined in this file.
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestRefreshExchangeListFail();
        }

    };

    #endregion

    #region 魔术机兑请求

    /// <summary>
    /// 兑换魔术机关兑换列表请求
    /// </summary>
    public class GameMsg_C2S_RequestDoExchangeItem : GameMsgBase
    {
        //要兑换物品的索引
        public ushort m_nIndex;

        public GameMsg_C2S_RequestDoExchangeItem() : base(GameMsgType.MSG_C2S_RequestDoExchangeItem) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The ushort index is widened and written with PutInt, so it takes int width on the
            // wire.
            DataOut.PutInt(m_nIndex);
            return true;
        }

    };

    public class GameMsg_S2C_RequestDoExchangeItemRes : GameMsgBase
    {
        //错误类型
        public byte m_nErrorType;

        public GameMsg_S2C_RequestDoExchangeItemRes() : base(GameMsgType.MSG_S2C_RequestDoExchangeItemRes) { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The body is a single error byte with no other fields after it.
            m_nErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestDoExchangeItemRes();
        }
    };

    #endregion

    #region 魔术机关抽取

    public class GameMsg_C2S_RequestCallMagicArray : GameMsgBase
    {
        //请求的机关索引
        public ushort m_nIndex;
        //请求抽取的类型
        public byte m_nCallType;
        public GameMsg_C2S_RequestCallMagicArray()
            : base(GameMsgType.MSG_C2S_RequestCallMagicArray)
        {
        }

        /// <summary>
        /// Writes the ushort index and then the byte call type.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUShort(m_nIndex);
            DataOut.PutByte(m_nCallType);
            return true;
        }
    }

    public class GameMsg_S2C_RequestCallMagicArrayRes : GameMsgBase
    {
        //错误类型
        public byte m_nErrorType;
        //机关索引
        public ushort m_nIndex;
        //免费道具冷却
        public float m_nFreeCallCD;
        //抽取到的道具类型
        public uint m_nItemType;
        //抽取到的道具数量
        public int m_nItemCount;
        //抽取到的物品
        public List<MagicArrayRewardInfo> m_ListReward = new List<MagicArrayRewardInfo>();
        public GameMsg_S2C_RequestCallMagicArrayRes() : base(GameMsgType.MSG_S2C_RequestCallMagicArrayRes) { }

        /// <summary>
        /// The error byte is read first, but the index, cooldown, item fields and reward list are
        /// read after it whatever its value, so the server must send the full layout even on error.
        /// A reward count of 3, for example, appends three MagicArrayRewardInfo records.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nIndex = DataIn.GetUShort();
            m_nFreeCallCD = DataIn.GetFloat();
            m_nItemType = DataIn.GetUInt();
            m_nItemCount = DataIn.GetInt();
            ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; i++)
            {
                MagicArrayRewardInfo reward = new MagicArrayRewardInfo();
                reward.DoDecode(DataIn);
                m_ListReward.Add(reward);
            }

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCallMagicArrayRes();
        }

    };

    /// <summary>
    /// 魔术机关免费抽取描述
    /// </summary>
    public class GameMsg_S2C_NoticeFreeCallMagicArray : GameMsgBase
    {
        //机关索引
        public ushort m_nIndex;
        public GameMsg_S2C_NoticeFreeCallMagicArray() : base(GameMsgType.MSG_S2C_NoticeFreeCallMagicArray) { }

        /// <summary>
        /// The body is only the ushort index.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nIndex = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NoticeFreeCallMagicArray();
        }
    };

    #endregion
}
