/*
 * Holds the item-award messages and two server pushes. GameMsg_C2S_ItemAward sends a redeem code.
 * The server answers with GameMsg_S2C_ItemAwardSuc, carrying an item ID and count, or with
 * GameMsg_S2C_ItemAwardFail, carrying an error string. GameMsg_S2C_InTimeOnlineReward pushes a
 * timed reward with money and items. GameMsg_S2C_UpdateExtraExpActivityState pushes the
 * extra-experience window and its rate.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Activity
{
    /// <summary>
    /// 兑换道具信息 GameMsg_C2S_ItemAward
    /// </summary>
    public class GameMsg_C2S_ItemAward : GameMsgBase
    {
        public string m_strAwardCode = string.Empty; //道具兑换码
        public GameMsg_C2S_ItemAward()
            : base(GameMsgType.MSG_C2S_ItemAward) { }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is only the code string, written with PutString.
            DataOut.PutString(m_strAwardCode);
            return true;
        }
    }

    /// <summary>
    /// 兑换道具成功返回 MSG_S2C_ItemAwardSuc
    /// </summary>
    public class GameMsg_S2C_ItemAwardSuc : GameMsgBase
    {
        public int m_nItemID = 0;       //兑换的到道具ID
        public int m_nItemCount = 0;       //兑换的到道具个数
        public GameMsg_S2C_ItemAwardSuc()
            : base(GameMsgType.MSG_S2C_ItemAwardSuc) { }
        /// <summary>
        /// The success body is two ints, item ID then item count.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nItemID = DataIn.GetInt();
            m_nItemCount = DataIn.GetInt();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ItemAwardSuc();
        }
    }

    /// <summary>
    /// 兑换道具失败返回 MSG_S2C_ItemAwardFail
    /// </summary>
    public class GameMsg_S2C_ItemAwardFail : GameMsgBase
    {
        public string m_strError = string.Empty;
        public GameMsg_S2C_ItemAwardFail()
            : base(GameMsgType.MSG_S2C_ItemAwardFail) { }
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The failure body is one prefixed error string.
            m_strError = DataIn.GetPerfixString();
            return true;
        }
        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ItemAwardFail();
        }
    }

    /// <summary>
    /// 假日时间身上有韩币活动奖励 MSG_S2C_InTimeOnlineReward
    /// </summary>
    public class GameMsg_S2C_InTimeOnlineReward : GameMsgBase
    {
        public byte m_nRewardHour = 0;          //奖励时间的小时
        public byte m_nRewardMinute = 0;        //奖励时间的分钟
        public int m_nRewardMoney = 0;          //奖励的充值币
        public List<RewardItemElem> m_RewardItemList = new List<RewardItemElem>();  //奖励道具列表

        public GameMsg_S2C_InTimeOnlineReward()
            : base(GameMsgType.MSG_S2C_InTimeOnlineReward) { }
        /// <summary>
        /// The layout is hour byte, minute byte, money int, ushort item count, then the items. The
        /// item list is not cleared, so items from an earlier decode of this instance stay.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nRewardHour = DataIn.GetByte();
            m_nRewardMinute = DataIn.GetByte();
            m_nRewardMoney = DataIn.GetInt();

			ushort nCount = DataIn.GetUShort();
            for (int i = 0; i < nCount; ++i)
            {
                RewardItemElem itemElem = new RewardItemElem();
                itemElem.doDecode(DataIn);
                m_RewardItemList.Add(itemElem);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_InTimeOnlineReward();
        }
    }

    /// <summary>
    /// 更新领取在线经验活动的状态 MSG_S2C_UpdateExtraExpActivityState
    /// </summary>
    public class GameMsg_S2C_UpdateExtraExpActivityState : GameMsgBase
    {
        public int m_nActivityID = 0;           //活动ID 一定时间内一个活动的ID不会变 活动过去后ID才会变
        public bool m_bOpening = false;         //本活动是否开放 true开 false关
        public byte m_nStartHour = 0;           //活动开始的时间 小时
        public byte m_nStartMinute = 0;         //活动开始的时间 分钟
        public byte m_nStopHour = 0;            //活动结束的时间 小时
        public byte m_nStopMinute = 0;          //活动结束的时间 分钟
        /// <summary>
        /// Per the scale in the field's own comment, a value of 500 means 50% extra and 1500 means
        /// 150%. The ushort caps the rate at 65535, which is 6553.5%.
        /// </summary>
        public ushort m_nRewardExpRate = 0;        //奖励的额外经验百分比 每1000经验的百分比 1000代表100% 2000代表200%
        public GameMsg_S2C_UpdateExtraExpActivityState()
            : base(GameMsgType.MSG_S2C_UpdateExtraExpActivityState) { }
        /// <summary>
        /// The fixed layout is ID int, open bool, four bytes (start hour, start minute, stop hour,
        /// stop minute), then the rate ushort. That adds up to 11 bytes if int and ushort are four
        /// and two bytes.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nActivityID = DataIn.GetInt();
            m_bOpening = DataIn.GetBool();
            m_nStartHour = DataIn.GetByte();
            m_nStartMinute = DataIn.GetByte();
            m_nStopHour = DataIn.GetByte();
            m_nStopMinute = DataIn.GetByte();
            m_nRewardExpRate = DataIn.GetUShort();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateExtraExpActivityState();
        }
    }
}
