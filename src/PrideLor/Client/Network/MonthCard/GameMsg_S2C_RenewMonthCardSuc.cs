/*
 * Covers month card renewal: an empty client request and two server replies. The success reply
 * decodes like the opening reply but without the gift flag byte, reading state, start and end
 * time, a counted reward list, then the bound currency and money amounts; the failure reply reads
 * one error byte.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.MonthCard
{
    public class GameMsg_S2C_RenewMonthCardSuc : GameMsgBase
    {
        public GameMsg_S2C_RenewMonthCardSuc()
            : base(GameMsgType.MSG_S2C_RenewMonthCardSuc)
        {
        }

        public byte m_MonthCardState;
        public int m_StartTime;
        public int m_EndTime;
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();  //续费成功返回的奖励列表
        public int m_nBindMBill;    //扣取的绑定米比
        public int m_Money;         //扣取的对应RMB

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MonthCardState = DataIn.GetByte();
            m_StartTime = DataIn.GetInt();
            m_EndTime = DataIn.GetInt();
            // The reward count comes before the records; a count of 3, say, decodes three
            // RewardItemElem entries one after another before the two trailing ints are read.
            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; ++i)
            {
                RewardItemElem elem = new RewardItemElem();
                elem.doDecode(DataIn);
                // Appended to the list created with the object, so each message needs a new
                // instance for the list to hold only its own rewards.
                m_RewardList.Add(elem);
            }

            m_nBindMBill = DataIn.GetInt();
            m_Money = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RenewMonthCardSuc();
        }
    }

    public class GameMsg_S2C_RenewMonthCardFail : GameMsgBase
    {
        public GameMsg_S2C_RenewMonthCardFail()
            : base(GameMsgType.MSG_S2C_RenewMonthCardFail)
        {
        }

        public byte m_errorTypes; //失败原因  1 vip等级不足 2 米币余额不足 3 续费失败
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_errorTypes = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RenewMonthCardFail();
        }
    }

    public class GameMsg_C2S_RenewMonthCard : GameMsgBase
    {
        public GameMsg_C2S_RenewMonthCard()
            : base(GameMsgType.MSG_C2S_RenewMonthCard)
        {
        }

        /// <summary>
        /// Sends only the message type; nothing is written after it.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
