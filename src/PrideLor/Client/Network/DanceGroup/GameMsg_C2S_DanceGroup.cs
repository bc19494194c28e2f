/*
 * Defines the client–server message formats for the dance-group ceremony, storey challenge and
 * fairyland features, plus three small records that the fairyland messages decode. Each message
 * class passes its GameMsgType to the GameMsgBase constructor. Client-to-server classes override
 * doEncode and write their public fields into a NetWriteBuffer in a fixed order. Server-to-client
 * classes override doDecode and read their fields from a NetReadBuffer in wire order; each also
 * offers a static CreateMsg that returns a blank instance for decoding. Nested records decode
 * themselves from the same buffer, so every read advances one shared position, and the order of
 * reads is the contract with the server.
 */
using UnityEngine;
using System.Collections.Generic;

//=================================================
//--获取舞会祝贺配置表
//--Server->Client
//--Byte:免费祝贺次数	Byte:祝贺消耗货币类型	UInt:祝贺消耗货币数量
//--Byte:免费赞美次数	Byte:赞美消耗货币类型	UInt:赞美消耗货币数量
//--Float:赞美时间
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Holds the ceremony and praise cost settings. Both halves have the same shape: a free count
    /// byte, a currency type byte and a uint amount. The praise half also has a float duration.
    /// </summary>
    public class GameMsg_S2C_SyncCeremonyConfig : GameMsgBase
    {
        public byte m_nFreeCeremonyCount;
        public byte m_nCeremonyMoneyType;
        public uint m_nCeremonyMoneyCount;
        public byte m_nFreePraiseCount;
        public byte m_nPraiseMoneyType;
        public uint m_nPraiseMoneyCount;
        /// <summary>
        /// Despite the n prefix this is a float filled by GetFloat, so it can hold fractional
        /// values, unlike the integer fields beside it.
        /// </summary>
        public float m_nPraiseDuration;

        public GameMsg_S2C_SyncCeremonyConfig() :
            base(GameMsgType.MSG_S2C_SyncCeremonyConfig)
        {

        }

        /// <summary>
        /// Reads the seven values strictly in this order. The buffer is consumed one value after
        /// another, so swapping any two reads would assign every later byte to the wrong field. It
        /// always returns true and never reports a failure.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nFreeCeremonyCount = DataIn.GetByte();
            m_nCeremonyMoneyType = DataIn.GetByte();
            m_nCeremonyMoneyCount = DataIn.GetUInt();
            m_nFreePraiseCount = DataIn.GetByte();
            m_nPraiseMoneyType = DataIn.GetByte();
            m_nPraiseMoneyCount = DataIn.GetUInt();
            m_nPraiseDuration = DataIn.GetFloat();
            return true;
        }

        /// <summary>
        /// Returns an empty instance. Every field keeps its zero default until doDecode fills it.
        /// </summary>
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCeremonyConfig();
        }

    }
}

//=================================================
//--查询庆典次数
//--Server->Client
//--Byte:庆典次数
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The count is a single byte, so its range is 0 to 255.
    /// </summary>
    public class GameMsg_S2C_SyncCermonyApplyTimes : GameMsgBase
    {
        public byte m_nCeremonyApplyCount;

        public GameMsg_S2C_SyncCermonyApplyTimes() :
            base(GameMsgType.MSG_S2C_SyncCermonyApplyTimes)
        {

        }

        /// <summary>
        /// The single byte is the whole payload, and nothing more is read after it.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCeremonyApplyCount = DataIn.GetByte();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncCermonyApplyTimes();
        }
    }
}



//=================================================
//--获取舞会挑战配置表
//--Server->Client
//--Int:可挑战的总层数	UShort:参与挑战最低等级	Byte:鼓励消耗的货币类型	UInt:鼓励消耗的货币数量
//--Perfix:挑战帮助	UShort:参与奖励层数个数	Int[]:参与奖励层数
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The read order in doDecode defines the wire layout, not the field declaration order: an int,
    /// a ushort, a byte, a uint, a prefixed string, then a counted list of ints.
    /// </summary>
    public class GameMsg_S2C_SyncChallengeConfig : GameMsgBase
    {
        public int m_nTotalStoreyCount;
        public string m_strChallengeHelp = string.Empty;
        /// <summary>
        /// The list is created together with the object, and doDecode only appends to it. Each
        /// decode therefore expects a fresh instance, such as the one CreateMsg returns.
        /// </summary>
        public List<int> m_ListRewardStorey = new List<int>();
        public ushort m_nRequestLevel;
        public byte m_nInspireMoneyType;
        public uint m_nInspireMoneyCount;

        public GameMsg_S2C_SyncChallengeConfig()
            : base(GameMsgType.MSG_S2C_SyncChallengeConfig)
        {
        }
        /// <summary>
        /// Each read moves the buffer forward. The help string sits between the fixed numbers and
        /// the reward list, so it must be consumed before the list count can be read.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nTotalStoreyCount = DataIn.GetInt();
            m_nRequestLevel = DataIn.GetUShort();
            m_nInspireMoneyType = DataIn.GetByte();
            m_nInspireMoneyCount = DataIn.GetUInt();
            m_strChallengeHelp = DataIn.GetPerfixString();
            // The ushort count limits the list to 65535 entries. A count of 0 skips the loop and
            // leaves the list empty. Example: a count of 3 followed by the ints 5, 10 and 20 gives
            // a list of [5, 10, 20].
            ushort nRewardStoreyCount = DataIn.GetUShort();

            for (int i = 0; i < nRewardStoreyCount; ++i)
            {
                int nRewardStorey = DataIn.GetInt();
                m_ListRewardStorey.Add(nRewardStorey);
            }

            return true;
        }


        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SyncChallengeConfig();
        }
    }
}

//=================================================
//--请求进入舞会挑战界面
//--Client->Server
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A request that carries no body fields.
    /// </summary>
    public class GameMsg_C2S_RequestEnterChallenge : GameMsgBase
    {
        public GameMsg_C2S_RequestEnterChallenge()
            : base(GameMsgType.MSG_C2S_RequestEnterChallenge)
        {
        }
        /// <summary>
        /// Writes nothing and reports success. The message is told apart from others only by the
        /// type given to the base constructor.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

//=================================================
//--请求进入舞会挑战界面返回
//--Server->Client
//--Byte:0表示舞星挑战开启，1表示服务器维护,2表示舞星挑战没开启
//	如果为1:UInt:舞星挑战开启时间剩余的时间值
//	如果为0:Int:当前通过的层数	Byte:重置层数消耗类型 UInt:重置层数消耗的货币数量
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The status byte comes first, followed by the open-time value, the storey index and the reset
    /// cost fields.
    /// </summary>
    public class GameMsg_S2C_RequestEnterChallengeRes : GameMsgBase
    {
        public byte m_nError;
        public uint m_nOpenTime;
        public int m_nCurStoreyIndex;
        public byte m_nChanceMoneyType;
        public uint m_nChanceMoneyCount;
        public GameMsg_S2C_RequestEnterChallengeRes()
            : base(GameMsgType.MSG_S2C_RequestEnterChallengeRes)
        {
        }
        /// <summary>
        /// Reads all five fields in a fixed order, whatever value m_nError holds. The bytes for the
        /// open time, the storey index and the cost are consumed every time, and a handler decides
        /// from m_nError which of them to use.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nError = DataIn.GetByte();
            m_nOpenTime = DataIn.GetUInt();
            m_nCurStoreyIndex = DataIn.GetInt();
            m_nChanceMoneyType = DataIn.GetByte();
            m_nChanceMoneyCount = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestEnterChallengeRes();
        }
    }
}

//=================================================
//--请求层数列表
//--Client->Server
//--Int:请求的页数     Int:请求的条数
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A paging request: the caller sets the page and the number of entries before the message is
    /// encoded.
    /// </summary>
    public class GameMsg_C2S_RequestChallengeStoreyList : GameMsgBase
    {
        public int m_nRequestPage;
        public int m_nRequestCount;
        public GameMsg_C2S_RequestChallengeStoreyList()
            : base(GameMsgType.MSG_C2S_RequestChallengeStoreyList)
        {
        }
        /// <summary>
        /// The page is written before the count, and both are ints. This order is the wire order.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRequestPage);
            DataOut.PutInt(m_nRequestCount);
            return true;
        }
    }
}

//=================================================
//--请求层数列表返回
//--Server->Client
//--Int:当前的页数	Int:满足请求的总条数	UShort:满足请求的个数	ChallengeStoreyBaseInfo[]:实际数
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Paging data comes first, then a counted list of storey records.
    /// </summary>
    public class GameMsg_S2C_RequestChallengeStoreyListRes : GameMsgBase
    {
        public int m_nCurPage;
        public int m_nTotalCount;
        /// <summary>
        /// The list is filled only by appending in doDecode, so a fresh instance is expected for
        /// each message.
        /// </summary>
        public List<ChallengeStoreyBaseInfo> m_ListStoreyInfo = new List<ChallengeStoreyBaseInfo>();
        public GameMsg_S2C_RequestChallengeStoreyListRes()
            : base(GameMsgType.MSG_S2C_RequestChallengeStoreyListRes)
        {
        }
        /// <summary>
        /// m_nTotalCount is an overall total. The ushort read next counts only the records in this
        /// message, and the loop uses that ushort. Example: a total of 25 with storeyCount 10
        /// decodes ten records here.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurPage = DataIn.GetInt();
            m_nTotalCount = DataIn.GetInt();
            ushort storeyCount = DataIn.GetUShort();

            for (int i = 0; i < storeyCount; ++i)
            {
                ChallengeStoreyBaseInfo info = new ChallengeStoreyBaseInfo();
                // Each record reads its own fields from the shared buffer and moves it forward. A
                // record that reads the wrong number of bytes would shift every record after it.
                info.DoDecode(DataIn);
                m_ListStoreyInfo.Add(info);
            }

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChallengeStoreyListRes();
        }
    }
}

//=================================================
//--请求层数详情
//--Client->Server
//--Int:当前需要的层数信息
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Sends a single storey index.
    /// </summary>
    public class GameMsg_C2S_RequestChallengeStoreyInfo : GameMsgBase
    {
        public int m_nRequestIndex;
        public GameMsg_C2S_RequestChallengeStoreyInfo()
            : base(GameMsgType.MSG_C2S_RequestChallengeStoreyInfo)
        {
        }
        /// <summary>
        /// The int index is the whole payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRequestIndex);
            return true;
        }
    }
}

//=================================================
//--请求层数信息返回
//--Server->Client
//--ChallengeStoreyWholeInfo
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Wraps one complete storey record and adds no fields of its own.
    /// </summary>
    public class GameMsg_S2C_RequestChallengeStoreyInfoRes : GameMsgBase
    {
        public ChallengeStoreyWholeInfo m_StoreyInfo;
        public GameMsg_S2C_RequestChallengeStoreyInfoRes()
            : base(GameMsgType.MSG_S2C_RequestChallengeStoreyInfoRes)
        {
        }
        /// <summary>
        /// Creates a new storey record on every decode and lets it fill itself from the rest of the
        /// buffer, replacing any earlier value.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_StoreyInfo = new ChallengeStoreyWholeInfo();
            m_StoreyInfo.DoDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChallengeStoreyInfoRes();
        }
    }
}

//=================================================
//--请求榜单列表
//--Client->Server
//--Byte:0表示怪物碎片榜,1表示舞星精粹榜	Int:当前请求的层数	Int:请求的页数	Int:请求的数量
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The rank type is a byte, so only values from 0 to 255 can be sent. The other three fields
    /// are ints.
    /// </summary>
    public class GameMsg_C2S_RequestChallengeRankList : GameMsgBase
    {
        public byte m_nRankType;
        public int m_nStoreyIndex;
        public int m_nRequestPage;
        public int m_nRequestCount;
        public GameMsg_C2S_RequestChallengeRankList()
            : base(GameMsgType.MSG_C2S_RequestChallengeRankList)
        {
        }
        /// <summary>
        /// Wire order: the type byte, then the storey, page and count ints.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutByte(m_nRankType);
            DataOut.PutInt(m_nStoreyIndex);
            DataOut.PutInt(m_nRequestPage);
            DataOut.PutInt(m_nRequestCount);
            return true;
        }
    }
}

//=================================================
//--请求榜单列表返回
//--Server->Client
//--Byte:0表示怪物碎片榜,1表示舞星精粹榜 Int:当前层数 Int:当前的页数 Int:满足请求的总条数	UShort:满足请求的个数	ChallengeRankInfo[]:
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The response repeats the rank type and the storey index ahead of the paging data and the
    /// entries.
    /// </summary>
    public class GameMsg_S2C_RequestChallengeRankListRes : GameMsgBase
    {
        public byte m_nRankType;
        public int m_nStoreyIndex;
        public int m_nCurPage;
        public int m_nTotalCount;
        public List<ChallengeRankInfo> m_ListRankInfo = new List<ChallengeRankInfo>();
        public GameMsg_S2C_RequestChallengeRankListRes()
            : base(GameMsgType.MSG_S2C_RequestChallengeRankListRes)
        {

        }

        /// <summary>
        /// Reads the header fields in the same order the request wrote its fields. This order is
        /// the response's layout and must stay fixed.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRankType = DataIn.GetByte();
            m_nStoreyIndex = DataIn.GetInt();
            m_nCurPage = DataIn.GetInt();
            m_nTotalCount = DataIn.GetInt();
            // As with the storey list, m_nTotalCount is the overall figure, and this ushort sets
            // how many ChallengeRankInfo records follow. A count of 0 leaves m_ListRankInfo empty.
            ushort rankedRoleCount = DataIn.GetUShort();

            for (int i = 0; i < rankedRoleCount; ++i)
            {
                ChallengeRankInfo info = new ChallengeRankInfo();
                info.DoDecode(DataIn);
                m_ListRankInfo.Add(info);
            }

            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChallengeRankListRes();
        }
    }
}

//=================================================
//--请求领取层数奖励
//--Client->Server
//--Bool:是否一键领取奖励	Int:当前的层数
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A flag for claiming everything, plus a storey index.
    /// </summary>
    public class GameMsg_C2S_RequestGetChallengeReward : GameMsgBase
    {
        public bool m_bGetAll;
        public int m_nRequestIndex;
        public GameMsg_C2S_RequestGetChallengeReward()
            : base(GameMsgType.MSG_C2S_RequestGetChallengeReward)
        {
        }
        /// <summary>
        /// The bool comes first, then the index. The index is written even when m_bGetAll is true.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutBool(m_bGetAll);
            DataOut.PutInt(m_nRequestIndex);
            return true;
        }
    }
}

//=================================================
//--请求领取层数奖励返回
//--Server->Client
//--Byte:0领取成功，1今日已领取，2缺少资源文件
//--Bool:是否一键领取来的奖励	Int:当前的层数 RewardItemElem[]:领取成功的奖励列表
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The result code, an echo of the request's flag and index, and the list of rewards that were
    /// granted.
    /// </summary>
    public class GameMsg_S2C_RequestGetChallengeRewardRes : GameMsgBase
    {
        public byte m_nErrorType;
        public bool m_bGetAll;
        public int m_nRequestIndex;
        public List<RewardItemElem> m_ListReward = new List<RewardItemElem>();
        public GameMsg_S2C_RequestGetChallengeRewardRes()
            : base(GameMsgType.MSG_S2C_RequestGetChallengeRewardRes)
        {
        }
        /// <summary>
        /// Reads the error byte, the bool, the index and a counted reward list in that order,
        /// whatever the error value. A count of 0 leaves m_ListReward empty.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_bGetAll = DataIn.GetBool();
            m_nRequestIndex = DataIn.GetInt();
            ushort nRewardItemCount = DataIn.GetUShort();

            for (int i = 0; i < nRewardItemCount; ++i)
            {
                RewardItemElem item = new RewardItemElem();
                // RewardItemElem decodes with a lowercase doDecode, unlike the challenge records'
                // DoDecode. Both move the same buffer forward.
                item.doDecode(DataIn);
                m_ListReward.Add(item);
            }

            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestGetChallengeRewardRes();
        }
    }
}

//=================================================
//--有新的奖励可以领取
//--Server->Client
//--Int:玩家的层数
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Carries one storey index and nothing else.
    /// </summary>
    public class GameMsg_S2C_ChallengeRewardNotice : GameMsgBase
    {
        public int m_nStoreyIndex;
        public GameMsg_S2C_ChallengeRewardNotice()
            : base(GameMsgType.MSG_S2C_ChallengeRewardNotice)
        {
        }
        /// <summary>
        /// A single int read makes up the whole body.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nStoreyIndex = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChallengeRewardNotice();
        }
    }
}

//=================================================
//--请求增幅鼓励
//--Client->Server
//--Int:当前的层数
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Sends the storey index to which the inspire request applies.
    /// </summary>
    public class GameMsg_C2S_RequestChallengeInspire : GameMsgBase
    {
        public int m_nRequestIndex;
        public GameMsg_C2S_RequestChallengeInspire()
            : base(GameMsgType.MSG_C2S_RequestChallengeInspire)
        {
        }
        /// <summary>
        /// The int index is the only payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRequestIndex);
            return true;
        }
    }
}

//=================================================
//--请求增幅鼓励返回
//--Server->Client
//--Byte:0表示成功,1表示剩余挑战次数不为0，2表示再已经激励过了
//如果结果为0:
//UShort:当前的增幅值
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A status byte plus a ushort value.
    /// </summary>
    public class GameMsg_S2C_RequestChallengeInspireRes : GameMsgBase
    {
        public byte m_nErrorType;
        public ushort m_nAdditional;
        public GameMsg_S2C_RequestChallengeInspireRes()
            : base(GameMsgType.MSG_S2C_RequestChallengeInspireRes)
        {
        }
        /// <summary>
        /// Both values are read on every decode. The ushort is consumed even when the status is not
        /// 0, so the server has to send it in every case.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nAdditional = DataIn.GetUShort();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestChallengeInspireRes();
        }
    }
}

//=================================================
//--请求购买一次舞会挑战的机会
//--Client->Server
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A request with no body, like the enter-challenge request.
    /// </summary>
    public class GameMsg_C2S_RequestAddChallengeChance : GameMsgBase
    {
        public GameMsg_C2S_RequestAddChallengeChance()
            : base(GameMsgType.MSG_C2S_RequestAddChallengeChance)
        {
        }
        /// <summary>
        /// Writes nothing, and the message type alone identifies the request.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

//=================================================
//--请求购买一次舞会挑战的机会
//--Server->Client
//--Byte:0表示次数已满，无法继续购买，1表示操作成功,2服务器维护
//	如果操作成功:UShort:舞会挑战次数上限	UShort:可剩余的挑战次数	Byte:购买Money类型	UInt:购买Money数量
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A status, chance limits and the next purchase cost.
    /// </summary>
    public class GameMsg_S2C_RequestAddChallengeChanceRes : GameMsgBase
    {
        public byte m_nErrorType;
        public ushort m_nMaxChance;
        public ushort m_nCurChance;
        public byte m_nChanceMoneyType;
        public uint m_nChanceMoneyCount;
        public GameMsg_S2C_RequestAddChallengeChanceRes()
            : base(GameMsgType.MSG_S2C_RequestAddChallengeChanceRes)
        {
        }
        /// <summary>
        /// Reads all five fields in a fixed order whatever the status. The two ushort counts range
        /// from 0 to 65535.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_nMaxChance = DataIn.GetUShort();
            m_nCurChance = DataIn.GetUShort();
            m_nChanceMoneyType = DataIn.GetByte();
            m_nChanceMoneyCount = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestAddChallengeChanceRes();
        }
    }
}

//=================================================
//--通知玩家舞会挑战的次数发生改变
//--Server->Client
//--UShort:舞会挑战次数上限	UShort:可剩余的挑战次数
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Carries the maximum and the remaining chance counts as two ushorts.
    /// </summary>
    public class GameMsg_S2C_RefreshChallengeChanceNotice : GameMsgBase
    {
        public ushort m_nMaxChance;
        public ushort m_nCurChance;
        public GameMsg_S2C_RefreshChallengeChanceNotice()
            : base(GameMsgType.MSG_S2C_RefreshChallengeChanceNotice)
        {
        }
        /// <summary>
        /// The maximum is read before the current count. Swapping the two reads would swap the
        /// meanings of the two fields.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMaxChance = DataIn.GetUShort();
            m_nCurChance = DataIn.GetUShort();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RefreshChallengeChanceNotice();
        }
    }
}

//=================================================
//--请求开启当前层
//--Client->Server
//--Int:请求的层数信息
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Sends the index of the storey to open.
    /// </summary>
    public class GameMsg_C2S_RequestOpenChallengeStorey : GameMsgBase
    {
        public int m_nRequestIndex;
        public GameMsg_C2S_RequestOpenChallengeStorey()
            : base(GameMsgType.MSG_C2S_RequestOpenChallengeStorey)
        {
        }
        /// <summary>
        /// The int index is the only payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRequestIndex);
            return true;
        }
    }
}

//=================================================
//--请求开启当前层返回
//--Server->Client
//--Byte:0表示开启成功,1表示当前的重置编号和服务器的不匹配,2表示开启条件不满足,3表示不是开启的当前层
//--ChallengeStoreyWholeInfo
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A status byte followed by a complete storey record.
    /// </summary>
    public class GameMsg_S2C_RequestOpenChallengeStoreyRes : GameMsgBase
    {
        public byte m_nErrorType;
        public ChallengeStoreyWholeInfo m_StoreyInfo;
        public GameMsg_S2C_RequestOpenChallengeStoreyRes()
            : base(GameMsgType.MSG_S2C_RequestOpenChallengeStoreyRes)
        {
        }
        /// <summary>
        /// The storey record is created and decoded on every message, whatever m_nErrorType holds,
        /// so its bytes are always expected after the status.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_StoreyInfo = new ChallengeStoreyWholeInfo();
            m_StoreyInfo.DoDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestOpenChallengeStoreyRes();
        }
    }
}

//=================================================
//--请求准备开始挑战
//--Client->Server
//--Int:当前层的编号
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Sends the index of the storey to prepare.
    /// </summary>
    public class GameMsg_C2S_RequestPerpareChallenge : GameMsgBase
    {
        public int m_nRequestIndex;
        public GameMsg_C2S_RequestPerpareChallenge()
            : base(GameMsgType.MSG_C2S_RequestPerpareChallenge)
        {
        }
        /// <summary>
        /// The int index is the only payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRequestIndex);
            return true;
        }
    }
}

//=================================================
//--请求准备开始挑战返回
//--Server->Client
//--Byte:0表示准备成功,1-重置已变化,不是当前OPEN的层数,2-层的音乐资源文件损坏,3-准备时间已结束,重置房间为待机状态
//--ChallengeStoreyWholeInfo
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Has the same layout as the open-storey response: a status byte and then a complete storey
    /// record.
    /// </summary>
    public class GameMsg_S2C_RequestPerpareChallengeRes : GameMsgBase
    {
        public byte m_nErrorType;
        public ChallengeStoreyWholeInfo m_StoreyInfo;
        public GameMsg_S2C_RequestPerpareChallengeRes()
            : base(GameMsgType.MSG_S2C_RequestPerpareChallengeRes)
        {
        }
        /// <summary>
        /// The storey record is always decoded after the status byte. Each decode replaces the
        /// earlier record object.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_StoreyInfo = new ChallengeStoreyWholeInfo();
            m_StoreyInfo.DoDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestPerpareChallengeRes();
        }
    }
}

//=================================================
//--请求开始挑战
//--Client->Server
//--Int:当前层的编号	Byte:0Android,1IOS
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Sends the storey index and a one-byte platform code.
    /// </summary>
    public class GameMsg_C2S_RequestStartChallenge : GameMsgBase
    {
        public int m_nRequestIndex;
        public byte m_nPhoneOS;
        public GameMsg_C2S_RequestStartChallenge()
            : base(GameMsgType.MSG_C2S_RequestStartChallenge)
        {
        }
        /// <summary>
        /// The int comes first, then the byte. The platform code has the range 0 to 255.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nRequestIndex);
            DataOut.PutByte(m_nPhoneOS);
            return true;
        }
    }
}

//=================================================
//--请求开始挑战返回
//--Server->Client
//--Byte:0表示请求成功,1表示准备时间已经结束,2表示准备条件不满足，无法开始挑战,3表示准备时请求的层消息无法通过,
//--4表示准备时没有其他成员进入房间,5表示当前房间不是要请求的房间,6表示不是当前开启的层
//--4表示音乐ID不存在,5表示波谱ID不存在,6表示谱面文件不存在
//--Perfix:CheckKey,CheckKey可以空串
//如果为0:
//--Byte[10]:音乐ID，波谱ID信息
//--ChallengeRoomInfo
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A status byte, a check key, a stage byte block and room information.
    /// </summary>
    public class GameMsg_S2C_RequestStartChallengeRes : GameMsgBase
    {
        public byte m_nErrorType;
        /// <summary>
        /// Starts as an empty string, so the field is never null before decoding. GetPerfixString
        /// then replaces it.
        /// </summary>
        public string m_strCheckKey = string.Empty;
        /// <summary>
        /// Null until doDecode runs. GetFixLenBytes then fills it, and the reader, not this class,
        /// decides the length.
        /// </summary>
        public byte[] m_szStage;
        /// <summary>
        /// Created together with the message and filled in place by doDecode, not replaced.
        /// </summary>
        public ChallengeRoomInfo m_RoomInfo = new ChallengeRoomInfo();
        public GameMsg_S2C_RequestStartChallengeRes()
            : base(GameMsgType.MSG_S2C_RequestStartChallengeRes)
        {
        }
        /// <summary>
        /// Reads the status, the key, the stage bytes and the room info in one fixed sequence for
        /// every status value. The key is read even when it is empty, because its length prefix is
        /// still present.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorType = DataIn.GetByte();
            m_strCheckKey = DataIn.GetPerfixString();
            m_szStage = DataIn.GetFixLenBytes();
            m_RoomInfo.DoDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestStartChallengeRes();
        }
    }
}

//=================================================
//--某一阶段结束
//--Server->Client
//--ChallengeScoreInfo
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Wraps one score record for a finished stage.
    /// </summary>
    public class GameMsg_S2C_ChallengeStageEnd : GameMsgBase
    {
        public ChallengeScoreInfo m_ScoreInfo;
        public GameMsg_S2C_ChallengeStageEnd()
            : base(GameMsgType.MSG_S2C_ChallengeStageEnd)
        {
        }
        /// <summary>
        /// Creates a new score record on each decode and lets it read its own fields from the
        /// buffer.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ScoreInfo = new ChallengeScoreInfo();
            m_ScoreInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChallengeStageEnd();
        }
    }
}

//=================================================
//--某一考核层被挑战成功
//--Server->Client
//--Int:通关的层数
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Carries the index of the storey that was cleared.
    /// </summary>
    public class GameMsg_S2C_ChallengeStoreyFinishedNotice : GameMsgBase
    {
        public int m_nStoreyIndex;
        public GameMsg_S2C_ChallengeStoreyFinishedNotice()
            : base(GameMsgType.MSG_S2C_ChallengeStoreyFinishedNotice)
        {
        }
        /// <summary>
        /// A single int read makes up the whole body.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nStoreyIndex = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChallengeStoreyFinishedNotice();
        }
    }
}

//=================================================
//--舞会舞星挑战玩法结束
//--Server->Client

//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A notice with an empty body: the arrival of the message is the whole signal.
    /// </summary>
    public class GameMsg_S2C_ChallengeClosedNotice : GameMsgBase
    {
        public GameMsg_S2C_ChallengeClosedNotice()
            : base(GameMsgType.MSG_S2C_ChallengeClosedNotice)
        {
        }
        /// <summary>
        /// Reads nothing and always succeeds.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChallengeClosedNotice();
        }
    }
}

//=================================================
//--请求检测是否在上届仙境榜单中
//--Client->Server
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// An empty request in the fairyland group, sent with the check-rank message type.
    /// </summary>
    public class GameMsg_C2S_FairyCheckReward : GameMsgBase
    {
        public GameMsg_C2S_FairyCheckReward()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_CHECKISINRANK)
        {
        }
        /// <summary>
        /// Writes no payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

//=================================================
//--请求检测是否在上届仙境榜单中返回
//--Server->Client
//--Int:本届仙境积分
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Returns one int score value.
    /// </summary>
    public class GameMsg_S2C_FairyCheckReward : GameMsgBase
    {
        public int m_nLastRankScore;
        public GameMsg_S2C_FairyCheckReward()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_CHECKISINRANK)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The single int is the whole response body.
            m_nLastRankScore = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyCheckReward();
        }
    }
}

//=================================================
//--请求货币子包数量
//--Client->Server
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// An empty request for the storage box information.
    /// </summary>
    public class GameMsg_C2S_FairyStorageCount : GameMsgBase
    {
        public GameMsg_C2S_FairyStorageCount()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_STORAGEBOX_INFO)
        {
        }

        /// <summary>
        /// Writes no payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

//=================================================
//--请求货币子包数量返回
//--Server->Client
//--int:子包数量
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Returns one int count.
    /// </summary>
    public class GameMsg_S2C_FairyStorageCount : GameMsgBase
    {
        public int m_nStorageCount;
        public GameMsg_S2C_FairyStorageCount()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_STORAGEBOX_INFO)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The single int is the whole body.
            m_nStorageCount = DataIn.GetInt();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyStorageCount();
        }
    }
}

//=================================================
//--请求仙境排行榜规则
//--Client->Server
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// An empty request for the rank rule text.
    /// </summary>
    public class GameMsg_C2S_FairyRankRule : GameMsgBase
    {
        public GameMsg_C2S_FairyRankRule()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_RANK_CONFIG)
        {
        }
        /// <summary>
        /// Writes no payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

//=================================================
//--请求仙境排行榜规则返回
//--Server->Client
//--Perfix:排行榜规则
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Returns the rule text as a prefixed string.
    /// </summary>
    public class GameMsg_S2C_FairyRankRule : GameMsgBase
    {
        public string m_StrRankRule;
        public GameMsg_S2C_FairyRankRule()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_RANK_CONFIG)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The field stays null until this read replaces it with the decoded string.
            m_StrRankRule = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyRankRule();
        }
    }
}

//=================================================
//--请求仙境配置
//--Client->Server
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// An empty request for the fairyland configuration.
    /// </summary>
    public class GameMsg_C2S_FairyConfig : GameMsgBase
    {
        public GameMsg_C2S_FairyConfig()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_CONFIG)
        {
        }
        /// <summary>
        /// Writes no payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

//=================================================
//--请求仙境配置返回
//--Server->Client
//--Int:最大关卡	Perfix:子包规则	Int:默认挑战次数	Int:每日最大挑战次数
//--Byte:购买消费类型	Int:购买消耗数量	Int:已购买次数
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The fields are declared in a different order from the one doDecode reads them in. The wire
    /// places the storage rule string second, right after the maximum level.
    /// </summary>
    public class GameMsg_S2C_FairyConfig : GameMsgBase
    {
        public int m_nMaxLevel;// 最大关卡
        public int m_nDefaultChallengeCount;// 免费挑战次数
        public string m_StrStorageRule; // 子包规则
        public int m_nDefaultBuyTimes; // 每日最大挑战次数
        public byte m_nBuyCostType;// 购买机会损耗类型资源类型
        public int m_nBuyCost; // 购买机会消耗
        public int m_nUsedBuyTimes; // 已购买次数

        public GameMsg_S2C_FairyConfig()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_CONFIG)
        {
        }
        /// <summary>
        /// Reads an int, a prefixed string, three ints, a byte and two more ints. The string's
        /// length prefix has to be consumed before the default challenge count can be read
        /// correctly.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nMaxLevel = DataIn.GetInt();
            m_StrStorageRule = DataIn.GetPerfixString();
            m_nDefaultChallengeCount = DataIn.GetInt();
            m_nDefaultBuyTimes = DataIn.GetInt();
            m_nBuyCostType = DataIn.GetByte();
            m_nBuyCost = DataIn.GetInt();
            m_nUsedBuyTimes = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyConfig();
        }
    }
}

//=================================================
//--请求关卡信息
//--Client->Server
//--Int:关卡
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Sends the number of the level being asked about.
    /// </summary>
    public class GameMsg_C2S_FairyLevelInfo : GameMsgBase
    {
        public int m_nLevel;
        public GameMsg_C2S_FairyLevelInfo()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_CHAPTER_INFO)
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The int level is the only payload.
            DataOut.PutInt(m_nLevel);
            return true;
        }
    }
}

//=================================================
//--请求关卡信息返回
//--Server->Client
//--FairyLevelInfo
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Wraps one FairyLevelInfo record.
    /// </summary>
    public class GameMsg_S2C_FairyLevelInfo : GameMsgBase
    {
        public FairyLevelInfo m_LevelInfo;

        public GameMsg_S2C_FairyLevelInfo()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_CHAPTER_INFO)
        {
        }
        /// <summary>
        /// Creates a new record on each decode and lets its lowercase doDecode fill it from the
        /// buffer.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_LevelInfo = new FairyLevelInfo();
            m_LevelInfo.doDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyLevelInfo();
        }
    }
}

//=================================================
//--舞曲结束
//--Server->Client
//--Int:当前分数	Int:当前层最大分数	Int:子包积分起始位置	Int:子包积分结束位置
//--UShort:分数个数 FairyScoreParam[]:分数统计
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Wraps one FairyDanceResult, whose layout is defined by the class below.
    /// </summary>
    public class GameMsg_S2C_FairyDanceFinish : GameMsgBase
    {
        public FairyDanceResult m_DanceResult;
        public GameMsg_S2C_FairyDanceFinish()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_END_DANCE_INFO)
        {
        }
        /// <summary>
        /// A new result object is built each time, and it reads four ints followed by its counted
        /// score list.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_DanceResult = new FairyDanceResult();
            m_DanceResult.doDecode(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyDanceFinish();
        }
    }
}

//=================================================
//--每日结束奖励
//--Server->Client
//--Byte:奖励类型	Int:绑钻	Int:经验	UShort:奖励数量	RewardItemElem[]:奖励
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The reward type, two int amounts and a counted reward list.
    /// </summary>
    public class GameMsg_S2C_FairyReward : GameMsgBase
    {
        public byte m_RewardType;
        public int m_nBindMCoin; // 绑钻
        public int m_nMoney; //经验
        public List<RewardItemElem> m_RewardList;//奖励

        public GameMsg_S2C_FairyReward()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_REWARD)
        {
        }
        /// <summary>
        /// Unlike the challenge messages, this one allocates the list inside doDecode, so decoding
        /// again replaces the earlier entries instead of adding to them. A count of 0 gives an
        /// empty list that is not null.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_RewardType = DataIn.GetByte();
            m_nBindMCoin = DataIn.GetInt();
            m_nMoney = DataIn.GetInt();
            ushort nItemCount = DataIn.GetUShort();
            // The loop allocates a new element on every pass, so each list entry is a separate
            // object even though one local variable holds them.
            RewardItemElem tempReward = null;
            m_RewardList = new List<RewardItemElem>();
            for (int i = 0; i < nItemCount; i++)
            {
                tempReward = new RewardItemElem();
                tempReward.doDecode(DataIn);
                m_RewardList.Add(tempReward);
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyReward();
        }
    }
}

//=================================================
//--舞曲结束掉落
//--Server->Client
//--RewardItemAndMoney:物品或金币
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A single end-of-dance drop that may be an item or money.
    /// </summary>
    public class GameMsg_S2C_FairyRandomReward : GameMsgBase
    {
        public RewardItemOrMoney m_Reward;
        public RewardItemAndMoney m_Reward2;
        public GameMsg_S2C_FairyRandomReward()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_END_RANDOMREWARD)
        {
        }
        /// <summary>
        /// Fills m_Reward2 through its doDecode_ItemOrMoney reader, which consumes the whole body.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_Reward2 = new RewardItemAndMoney();
            m_Reward2.doDecode_ItemOrMoney(DataIn);
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyRandomReward();
        }
    }
}

//=================================================
//--请求排行榜
//--Client->Server
//--Int:请求的类型
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Holds a type and a group id.
    /// </summary>
    public class GameMsg_C2S_FairyRank : GameMsgBase
    {
        public int m_nType;
        public int m_nGroupId;
        public GameMsg_C2S_FairyRank()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_RANK)
        {
        }
        /// <summary>
        /// Writes only the type, as an int.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutInt(m_nType);
            return true;
        }
    }
}

//=================================================
//--请求排行榜返回
//--Server->Client
//--Int:当前类型 UShort:排行榜数量 RankParam[]：排行榜 Bool:是否最后的数据了
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// The type, a counted list of rank entries and a trailing flag.
    /// </summary>
    public class GameMsg_S2C_FairyRank : GameMsgBase
    {
        public int m_nType;
        public List<FairyRankParam> m_RankList;
        public bool m_IsFinishList;

        public GameMsg_S2C_FairyRank()
            : base(GameMsgType.MSG_S2C_FAIRYLAND_RANK)
        {
        }
        /// <summary>
        /// The list is created new on each decode. The ushort count sets how many FairyRankParam
        /// entries are read, and a count of 0 gives an empty list.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            FairyRankParam temp = null;
            m_nType = DataIn.GetInt();
            ushort nRankCount = DataIn.GetUShort();
            m_RankList = new List<FairyRankParam>();
            for (int i = 0; i < nRankCount; i++)
            {
                temp = new FairyRankParam();
                temp.doDecode(DataIn);
                m_RankList.Add(temp);
            }
            // The flag comes after all the entries. It is read correctly only if every
            // FairyRankParam consumes exactly its own bytes.
            m_IsFinishList = DataIn.GetBool();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyRank();
        }
    }
}

//=================================================
//--请求排行榜奖励
//--Client->Server
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// An empty request for the rank reward.
    /// </summary>
    public class GameMsg_C2S_FairyAward : GameMsgBase
    {
        public GameMsg_C2S_FairyAward()
            : base(GameMsgType.MSG_C2S_FAIRYLAND_GET_YESTERDAY_RANK_REWARD)
        {
        }
        /// <summary>
        /// Writes no payload.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}

//=================================================
//--仙境挑战次数刷新通知
//--Server->Client
//--UShort:挑战次数
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Carries a single ushort challenge count, with a range of 0 to 65535.
    /// </summary>
    public class GameMsg_S2C_FairyChanllegeNotify : GameMsgBase
    {
        public ushort m_nChanllegeCount;
        public GameMsg_S2C_FairyChanllegeNotify()
            : base(GameMsgType.MSG_S2C_FAIRYLandChanllegeTimesNotify)
        {
        }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The ushort is the whole body.
            m_nChanllegeCount = DataIn.GetUShort();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyChanllegeNotify();
        }
    }
}

//=================================================
//--仙境当前关卡更新
//--Server->Client
//--Byte:当前关卡 UInt:关卡总分数（只管界面显示）
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A level id and a total score.
    /// </summary>
    public class GameMsg_S2C_FairyCurLevelNotify : GameMsgBase
    {
        public byte m_nLevelId;
        public uint m_nTotalScore;
        public GameMsg_S2C_FairyCurLevelNotify()
            : base(GameMsgType.MSG_S2C_FAIRYLandCurrentChapterNotify)
        {
        }
        /// <summary>
        /// The level is a byte, from 0 to 255, and it is read before the uint total.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nLevelId = DataIn.GetByte();
            m_nTotalScore = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyCurLevelNotify();
        }
    }
}

//=================================================
//--仙境当前关卡积分更新
//--Server->Client
//--UInt:当前积分
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Carries one uint score.
    /// </summary>
    public class GameMsg_S2C_FairyCurScoreNotify : GameMsgBase
    {
        public uint m_nCurScore;
        public GameMsg_S2C_FairyCurScoreNotify()
            : base(GameMsgType.MSG_S2C_FAIRYLandChapterScoreNotify)
        {
        }
        /// <summary>
        /// The uint is the whole body.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nCurScore = DataIn.GetUInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyCurScoreNotify();
        }
    }
}

//=================================================
//--仙境挑战结束
//--Server->Client
//--Byte:状态
//--如果为1：
//--Byte:当前结束的关卡 UInt: 当前关卡最大积分
//=================================================
namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// A state byte with an optional tail.
    /// </summary>
    public class GameMsg_S2C_FairyStateNotify : GameMsgBase
    {
        public byte m_nState;
        public byte m_nCurLevel;
        public uint m_nCurLevelMaxScore;
        public GameMsg_S2C_FairyStateNotify()
            : base(GameMsgType.MSG_S2C_FAIRYLandStateNotify)
        {
        }
        /// <summary>
        /// Unlike most responses here, the read depends on the status. The level and score bytes
        /// are consumed only when the state is 1.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nState = DataIn.GetByte();
            // Example: with state 1 the message reads one more byte and a uint. With state 0 or 2
            // it stops after one byte, and m_nCurLevel and m_nCurLevelMaxScore keep their defaults
            // of 0 on a fresh instance.
            if (m_nState == 1)
            {
                m_nCurLevel = DataIn.GetByte();
                m_nCurLevelMaxScore = DataIn.GetUInt();
            }
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_FairyStateNotify();
        }
    }
}

//=================================================
//---------------------结构分割线--------------------
//=================================================

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// One fairyland rank entry: a name, a role id and a rank value.
    /// </summary>
    public class FairyRankParam
    {
        public string m_StrName;
        public uint m_RoleId;
        public int m_RankValue;

        public FairyRankParam()
        {
        }
        /// <summary>
        /// Reads the prefixed name first, then a uint id and an int value. The ranking message's
        /// trailing flag depends on this consuming exactly these three values.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_StrName = DataIn.GetPerfixString();
            m_RoleId = DataIn.GetUInt();
            m_RankValue = DataIn.GetInt();
        }
    }
}

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Two level scores, a storage range and a per-role score list.
    /// </summary>
    public class FairyDanceResult
    {
        public int m_nLevelCurScore;
        public int m_nLevelMaxScore;
        public int m_nStorageFrom; //子包范围开始位置
        public int m_nStorageTo; //子包范围结束位置
        public List<FairyScoreParam> m_ScoreList;//分数统计列表

        public FairyDanceResult()
        {
        }
        /// <summary>
        /// Reads four ints, then a ushort count, then that many score records. The list is created
        /// new on each call, so repeated decodes do not add entries onto earlier ones.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            FairyScoreParam temp = null;
            m_nLevelCurScore = DataIn.GetInt();
            m_nLevelMaxScore = DataIn.GetInt();
            m_nStorageFrom = DataIn.GetInt();
            m_nStorageTo = DataIn.GetInt();
            m_ScoreList = new List<FairyScoreParam>();
            // A count of 0 leaves m_ScoreList empty but not null. A count of 2 reads two
            // FairyScoreParam records one after the other.
            ushort scoreCount = DataIn.GetUShort();
            for (int i = 0; i < scoreCount; ++i)
            {
                temp = new FairyScoreParam();
                temp.doDecode(DataIn);
                m_ScoreList.Add(temp);
            }

        }
    }
}

namespace PrideLor.Client.Network.DanceGroup
{
    /// <summary>
    /// Per-role score data: a uint role id followed by three int values.
    /// </summary>
    public class FairyScoreParam
    {
        public uint m_nRoleId;
        public int m_nScore;
        public int m_nVipBuff;
        public int m_nGrade;

        public FairyScoreParam()
        {
        }

        /// <summary>
        /// The role id is read as a uint and the remaining three values as ints, in declaration
        /// order. This order is the wire layout for each entry of FairyDanceResult's score list.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoleId = DataIn.GetUInt();
            m_nScore = DataIn.GetInt();
            m_nVipBuff = DataIn.GetInt();
            m_nGrade = DataIn.GetInt();
        }
    }
}
