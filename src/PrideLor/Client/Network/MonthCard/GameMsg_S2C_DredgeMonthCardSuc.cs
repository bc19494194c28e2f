/*
 * Holds the messages for opening a month card: an empty client request, plus success and failure
 * replies decoded from the server's stream. The success reply reads card state, period, gift flag,
 * a counted reward list and two charged amounts in fixed order; the failure reply reads one error
 * byte. Each reply class has a static CreateMsg that returns a new, empty instance to decode into.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.MonthCard
{
    /// <summary>
    /// 开通月卡,成功返回
    /// </summary>
    public class GameMsg_S2C_DredgeMonthCardSuc : GameMsgBase
    {
        public GameMsg_S2C_DredgeMonthCardSuc()
            : base(GameMsgType.MSG_S2C_DredgeMonthCardSuc)
        {

        }
        public byte m_MonthCardState;   //月卡状态
        public int m_StartTime;         //开始时间
        public int m_EndTime;           //结束时间
        public byte m_GetGift;          //该月卡是否领取过礼品 1 是  0否
        public List<RewardItemElem> m_RewardList = new List<RewardItemElem>();
        public int m_nBindMBill;    //扣取的绑定米比
        public int m_Money;         //扣取的对应RMB

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_MonthCardState = DataIn.GetByte();
            m_StartTime = DataIn.GetInt();
            m_EndTime = DataIn.GetInt();
            m_GetGift = DataIn.GetByte();
            // The ushort count says how many RewardItemElem records follow; with 0 the loop is
            // skipped and the next int read is m_nBindMBill, so these reads must keep this order.
            ushort num = DataIn.GetUShort();
            for (int i = 0; i < num; ++i)
            {
                RewardItemElem elem = new RewardItemElem();
                elem.doDecode(DataIn);
                // Entries are appended to the list created with the object, so decode into a fresh
                // instance each time, or rewards from earlier decodes stay in the list.
                m_RewardList.Add(elem);
            }

            m_nBindMBill = DataIn.GetInt();
            m_Money = DataIn.GetInt();

            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DredgeMonthCardSuc();
        }
    }

    /// <summary>
    /// 开通月卡，失败返回
    /// </summary>
    public class GameMsg_S2C_DredgeMonthCardFail : GameMsgBase
    {
        public GameMsg_S2C_DredgeMonthCardFail()
            : base(GameMsgType.MSG_S2C_DredgeMonthCardFail)
        {

        }

        public byte m_errorTypes; //   失败类型 1 vip等级不足， 2  米币余额不足，月卡购买失败， 3 已经是vip玩家無法領取， 4 玩家等级不足20级无法领取每日礼包
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_errorTypes = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DredgeMonthCardFail();
        }
    }

    /// <summary>
    /// 请求开通月卡
    /// </summary>
    public class GameMsg_C2S_DredgeMonthCard : GameMsgBase
    {
        public GameMsg_C2S_DredgeMonthCard()
            : base(GameMsgType.MSG_C2S_DredgeMonthCard)
        {

        }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }
}
